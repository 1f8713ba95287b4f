// Stand-in for SNS.ds_proxy.dll, the native proxy of the security product's update download service,
// which can't be had here. It keeps the service's state in files: the folder named by the environment
// variable SNS_DS_PROXY_HOME, by default "sns_ds_proxy" under the temp directory (TMPDIR or /tmp).
// Downloads run without any network: a package file is written into the packages folder.
// Strings cross as UTF-16; strings handed back are released by free_string.
#include <arpa/inet.h>
#include <netdb.h>
#include <poll.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <fcntl.h>
#include <unistd.h>

#include <atomic>
#include <chrono>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <ctime>
#include <fstream>
#include <map>
#include <mutex>
#include <sstream>
#include <string>
#include <thread>
#include <vector>

typedef void (*CallbackCompleted)(int64_t taskId, const char16_t* responseXml);
typedef void (*CallbackFailed)(int64_t taskId, int32_t errorCode, const char16_t* errorDescription);
typedef void (*CallbackNotify)(int64_t taskId, const char16_t* interimResponseXml);

namespace {

std::mutex g_lock;
std::atomic<bool> g_unloaded(false);
std::atomic<bool> g_logging(true);

struct Task {
    uint32_t componentId;
    int64_t startTime;
    std::string initiator;
    CallbackCompleted completed;
    CallbackFailed failed;
    CallbackNotify notify;
    bool cancelled;
};
std::map<int64_t, Task> g_tasks;   // running downloads
int64_t g_nextTaskId = 1;

// ---- strings ----
std::string ToUtf8(const char16_t* s) {
    std::string out;
    if (!s) return out;
    for (; *s; ++s) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) out += char(c);
        else if (c < 0x800) { out += char(0xC0 | c >> 6); out += char(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out += char(0xE0 | c >> 12); out += char(0x80 | ((c >> 6) & 0x3F)); out += char(0x80 | (c & 0x3F)); }
        else { out += char(0xF0 | c >> 18); out += char(0x80 | ((c >> 12) & 0x3F)); out += char(0x80 | ((c >> 6) & 0x3F)); out += char(0x80 | (c & 0x3F)); }
    }
    return out;
}

std::u16string ToUtf16(const std::string& s) {
    std::u16string out;
    for (size_t i = 0; i < s.size();) {
        unsigned char b = s[i];
        uint32_t c; int n;
        if (b < 0x80) { c = b; n = 1; } else if (b < 0xE0) { c = b & 0x1F; n = 2; } else if (b < 0xF0) { c = b & 0x0F; n = 3; } else { c = b & 0x07; n = 4; }
        for (int k = 1; k < n && i + k < s.size(); ++k) c = (c << 6) | (s[i + k] & 0x3F);
        i += n;
        if (c >= 0x10000) { c -= 0x10000; out += char16_t(0xD800 + (c >> 10)); out += char16_t(0xDC00 + (c & 0x3FF)); }
        else out += char16_t(c);
    }
    return out;
}

char16_t* NewString(const std::string& s) {
    std::u16string w = ToUtf16(s);
    char16_t* p = static_cast<char16_t*>(malloc((w.size() + 1) * sizeof(char16_t)));
    memcpy(p, w.c_str(), (w.size() + 1) * sizeof(char16_t));
    return p;
}

std::string Escape(const std::string& s) {
    std::string out;
    for (char c : s) {
        switch (c) {
            case '&': out += "&amp;"; break;
            case '<': out += "&lt;"; break;
            case '>': out += "&gt;"; break;
            case '"': out += "&quot;"; break;
            default: out += c;
        }
    }
    return out;
}

std::string Unescape(std::string s) {
    const char* entities[][2] = {{"&lt;", "<"}, {"&gt;", ">"}, {"&quot;", "\""}, {"&apos;", "'"}, {"&amp;", "&"}};
    for (auto& e : entities)
        for (size_t p; (p = s.find(e[0])) != std::string::npos;) s.replace(p, strlen(e[0]), e[1]);
    return s;
}

// ---- xml: the flat elements of the requests ----
// Whole element <name>...</name> (or <name />) found from 'from'; empty if none.
std::string Element(const std::string& xml, const std::string& name, size_t* from = nullptr) {
    size_t start = from ? *from : 0;
    while ((start = xml.find("<" + name, start)) != std::string::npos) {
        char next = xml[start + name.size() + 1];
        if (next == '>' || next == ' ' || next == '/') break;
        start += name.size() + 1;
    }
    if (start == std::string::npos) return "";
    size_t tagEnd = xml.find('>', start);
    size_t end = xml[tagEnd - 1] == '/' ? tagEnd + 1 : xml.find("</" + name + ">", tagEnd);
    if (end == std::string::npos) return "";
    if (xml[tagEnd - 1] != '/') end += name.size() + 3;
    if (from) *from = end;
    return xml.substr(start, end - start);
}

std::string Text(const std::string& xml, const std::string& name) {
    std::string e = Element(xml, name);
    size_t open = e.find('>');
    if (e.empty() || e[open - 1] == '/') return "";
    return Unescape(e.substr(open + 1, e.size() - open - 1 - name.size() - 3));
}

std::vector<std::string> Elements(const std::string& xml, const std::string& name) {
    std::vector<std::string> out;
    size_t from = 0;
    for (std::string e; !(e = Element(xml, name, &from)).empty();) out.push_back(e);
    return out;
}

std::string Response(const std::string& data, int retCode = 0, const std::string& description = "") {
    return "<op_res ret_code=\"" + std::to_string(retCode) + "\" description=\"" + Escape(description) + "\">" + data + "</op_res>";
}

// ---- state in files ----
std::string Home() {
    const char* home = getenv("SNS_DS_PROXY_HOME");
    if (home && *home) return home;
    const char* tmp = getenv("TMPDIR");
    return std::string(tmp && *tmp ? tmp : "/tmp") + "/sns_ds_proxy";
}

std::string PackagesDir() { return Home() + "/packages"; }

std::string ReadFile(const std::string& name) {
    std::ifstream in(Home() + "/" + name, std::ios::binary);
    std::stringstream ss;
    ss << in.rdbuf();
    return ss.str();
}

void WriteFile(const std::string& name, const std::string& content) {
    mkdir(Home().c_str(), 0755);
    std::ofstream(Home() + "/" + name, std::ios::binary | std::ios::trunc) << content;
}

// Tab-separated records, one a line
std::vector<std::vector<std::string>> ReadRecords(const std::string& name) {
    std::vector<std::vector<std::string>> records;
    std::istringstream in(ReadFile(name));
    for (std::string line; std::getline(in, line);) {
        if (line.empty()) continue;
        std::vector<std::string> fields;
        std::istringstream fs(line);
        for (std::string f; std::getline(fs, f, '\t');) fields.push_back(f);
        records.push_back(fields);
    }
    return records;
}

void WriteRecords(const std::string& name, const std::vector<std::vector<std::string>>& records) {
    std::string content;
    for (auto& r : records) {
        for (size_t i = 0; i < r.size(); ++i) content += (i ? "\t" : "") + r[i];
        content += "\n";
    }
    WriteFile(name, content);
}

// components.txt: id, suite, name, schema, auto_download; packages.txt: id, component id, version, size,
// file name, download date; current.txt: component id, package id
std::string ComponentXml(const std::vector<std::string>& c) {
    return "<component><component_id>" + c[0] + "</component_id><name>" + Escape(c[2]) + "</name><schema_version_name>" +
           Escape(c[3]) + "</schema_version_name><suite_name>" + Escape(c[1]) + "</suite_name><auto_download>" + c[4] +
           "</auto_download></component>";
}

std::string PackageXml(const std::vector<std::string>& p) {
    return "<download_package><package_id>" + p[0] + "</package_id><component_id>" + p[1] + "</component_id><version>" +
           Escape(p[2]) + "</version><size>" + p[3] + "</size><file_name>" + Escape(p[4]) + "</file_name><download_date>" +
           p[5] + "</download_date></download_package>";
}

uint32_t NextId(const std::vector<std::vector<std::string>>& records) {
    uint32_t id = 0;
    for (auto& r : records) id = std::max<uint32_t>(id, std::stoul(r[0]));
    return id + 1;
}

int64_t Now() { return time(nullptr); }

std::string Initiator() {
    return "S-1-22-1-" + std::to_string(getuid()) + ";" + std::to_string(getsid(0));
}

void Log(const std::string& level, const std::string& message) {
    if (!g_logging) return;
    mkdir(Home().c_str(), 0755);
    std::ofstream(Home() + "/ds_proxy.log", std::ios::app) << Now() << " [" << level << "] " << message << "\n";
}

int Sync(const char16_t* requestXml, char16_t** responseXml, int (*operation)(const std::string&, std::string&)) {
    std::lock_guard<std::mutex> guard(g_lock);
    std::string data;
    int ret = operation(ToUtf8(requestXml), data);
    *responseXml = NewString(ret == 0 ? Response(data) : Response("<data />", ret, data));
    return ret;
}

// ---- async tasks ----
uint32_t StartTask(CallbackCompleted completed, CallbackFailed failed, CallbackNotify notify, uint32_t componentId,
                   void (*work)(int64_t, std::string), const std::string& request) {
    std::lock_guard<std::mutex> guard(g_lock);
    int64_t id = g_nextTaskId++;
    g_tasks[id] = Task{componentId, Now(), Initiator(), completed, failed, notify, false};
    std::thread(work, id, request).detach();
    return uint32_t(id);
}

// Ends a task: calls back completed with the data, or failed when errorCode isn't 0
void EndTask(int64_t id, int errorCode, const std::string& dataOrDescription) {
    Task task;
    {
        std::lock_guard<std::mutex> guard(g_lock);
        task = g_tasks[id];
        g_tasks.erase(id);
    }
    if (errorCode == 0) {
        if (task.completed) task.completed(id, ToUtf16(Response(dataOrDescription)).c_str());
    } else if (task.failed) {
        task.failed(id, errorCode, ToUtf16(dataOrDescription).c_str());
    }
}

const int ErrorNotFound = 2;
const int ErrorCancelled = 1223;

uint32_t g_lastPackageId = 0;

// Writes the package file step by step, reporting progress; false when the task is cancelled
bool WritePackage(int64_t id, const std::string& fileName, uint64_t total) {
    const uint64_t steps = 10;
    std::ofstream out(fileName, std::ios::binary);
    for (uint64_t step = 1; step <= steps; ++step) {
        Task task;
        {
            std::lock_guard<std::mutex> guard(g_lock);
            task = g_tasks[id];
        }
        if (task.cancelled) {
            out.close();
            unlink(fileName.c_str());
            return false;
        }
        out << std::string(total / steps + (step == steps ? total % steps : 0), char('0' + step % 10));
        out.flush();
        std::string progress = "<op_res ret_code=\"0\"><in_progress><current_value>" + std::to_string(std::min(total, step * (total / steps))) +
                               "</current_value><total_value>" + std::to_string(total) + "</total_value></in_progress></op_res>";
        if (task.notify) task.notify(id, ToUtf16(progress).c_str());
        std::this_thread::sleep_for(std::chrono::milliseconds(30));
    }
    return true;
}

void DownloadWork(int64_t id, std::string request) {
    const uint64_t total = 64 * 1024;
    std::vector<std::string> component;
    uint32_t packageId;
    {
        std::lock_guard<std::mutex> guard(g_lock);
        for (auto& c : ReadRecords("components.txt"))
            if (c[0] == std::to_string(g_tasks[id].componentId)) component = c;
        packageId = g_lastPackageId = std::max(g_lastPackageId + 1, NextId(ReadRecords("packages.txt")));
    }
    if (component.empty()) return EndTask(id, ErrorNotFound, "Component is not registered");

    char stamp[32];
    time_t now = time(nullptr);
    strftime(stamp, sizeof stamp, "%Y%m%d_%H%M%S", gmtime(&now));
    mkdir(PackagesDir().c_str(), 0755);
    std::string fileName = PackagesDir() + "/" + component[1] + "_" + component[2] + "_" + component[3] + "_" + stamp + "_" +
                           std::to_string(packageId) + ".kud";
    if (!WritePackage(id, fileName + ".part", total)) return EndTask(id, ErrorCancelled, "Task was cancelled");
    rename((fileName + ".part").c_str(), fileName.c_str());
    {
        std::lock_guard<std::mutex> guard(g_lock);
        auto packages = ReadRecords("packages.txt");
        packages.push_back({std::to_string(packageId), component[0], component[3] + "." + std::to_string(packageId),
                            std::to_string(total), fileName, std::to_string(Now())});
        WriteRecords("packages.txt", packages);
        auto current = ReadRecords("current.txt");
        for (auto it = current.begin(); it != current.end();) it = (*it)[0] == component[0] ? current.erase(it) : it + 1;
        current.push_back({component[0], std::to_string(packageId)});
        WriteRecords("current.txt", current);
        WriteFile("last_update.txt", std::to_string(Now()));
    }
    EndTask(id, 0, "<data />");
}

// Opens a TCP connection to host:port, waiting 5 s at the most
bool CanConnect(const std::string& host, const std::string& port) {
    addrinfo hints{}, *addresses = nullptr;
    hints.ai_socktype = SOCK_STREAM;
    if (host.empty() || getaddrinfo(host.c_str(), port.c_str(), &hints, &addresses) != 0) return false;
    bool connected = false;
    for (addrinfo* a = addresses; a && !connected; a = a->ai_next) {
        int s = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (s < 0) continue;
        fcntl(s, F_SETFL, O_NONBLOCK);
        if (connect(s, a->ai_addr, a->ai_addrlen) == 0) connected = true;
        else if (errno == EINPROGRESS) {
            pollfd p{s, POLLOUT, 0};
            int error = 0;
            socklen_t length = sizeof error;
            connected = poll(&p, 1, 5000) == 1 && getsockopt(s, SOL_SOCKET, SO_ERROR, &error, &length) == 0 && error == 0;
        }
        close(s);
    }
    freeaddrinfo(addresses);
    return connected;
}

void CheckConnectionWork(int64_t id, std::string request) {
    std::string url = Text(request, "url");
    bool connection;
    size_t scheme = url.find("://");
    if (url.compare(0, 5, "file:") == 0 || scheme == std::string::npos) {
        std::string path = url.compare(0, 7, "file://") == 0 ? url.substr(7) : url;
        struct stat st;
        connection = stat(path.c_str(), &st) == 0 && S_ISDIR(st.st_mode);
    } else if (Text(request, "type") == "manual_defined") {
        connection = CanConnect(Text(request, "address"), Text(request, "port"));
    } else {
        std::string rest = url.substr(scheme + 3);
        std::string hostPort = rest.substr(0, rest.find_first_of("/?#"));
        size_t colon = hostPort.rfind(':');
        std::string host = hostPort.substr(0, colon);
        std::string port = colon == std::string::npos ? (url.compare(0, 5, "https") == 0 ? "443" : "80") : hostPort.substr(colon + 1);
        connection = CanConnect(host, port);
    }
    EndTask(id, 0, std::string("<data><connection>") + (connection ? "true" : "false") + "</connection></data>");
}

void RollbackWork(int64_t id, std::string request) {
    std::string packageId = Text(request, "package_id");
    std::unique_lock<std::mutex> guard(g_lock);
    for (auto& p : ReadRecords("packages.txt")) {
        if (p[0] != packageId || access(p[4].c_str(), F_OK) != 0) continue;
        auto current = ReadRecords("current.txt");
        for (auto it = current.begin(); it != current.end();) it = (*it)[0] == p[1] ? current.erase(it) : it + 1;
        current.push_back({p[1], p[0]});
        WriteRecords("current.txt", current);
        guard.unlock();
        return EndTask(id, 0, "<data />");
    }
    guard.unlock();
    EndTask(id, ErrorNotFound, "Package " + packageId + " is not found");
}

void DeleteWork(int64_t id, std::string request) {
    std::string packageId = Text(request, "package_id");
    std::unique_lock<std::mutex> guard(g_lock);
    auto packages = ReadRecords("packages.txt");
    for (auto it = packages.begin(); it != packages.end(); ++it) {
        if ((*it)[0] != packageId) continue;
        unlink((*it)[4].c_str());
        packages.erase(it);
        WriteRecords("packages.txt", packages);
        auto current = ReadRecords("current.txt");
        for (auto c = current.begin(); c != current.end();) c = (*c)[1] == packageId ? current.erase(c) : c + 1;
        WriteRecords("current.txt", current);
        guard.unlock();
        return EndTask(id, 0, "<data />");
    }
    guard.unlock();
    EndTask(id, ErrorNotFound, "Package " + packageId + " is not found");
}

}  // namespace

extern "C" {

void free_string(char16_t* s) { free(s); }

void add_message_to_log(const char16_t* level, const char16_t* message) {
    std::lock_guard<std::mutex> guard(g_lock);
    Log(ToUtf8(level), ToUtf8(message));
}

int initialize_module(char16_t** errorDescription) {
    mkdir(Home().c_str(), 0755);
    mkdir(PackagesDir().c_str(), 0755);
    struct stat st;
    bool ok = stat(PackagesDir().c_str(), &st) == 0 && S_ISDIR(st.st_mode);
    *errorDescription = NewString(ok ? "" : "Cannot create " + PackagesDir());
    g_unloaded = false;
    return ok ? 0 : ErrorNotFound;
}

void unload_module() {
    std::lock_guard<std::mutex> guard(g_lock);
    for (auto& t : g_tasks) t.second.cancelled = true;
    g_unloaded = true;
}

int is_module_unloaded() { return g_unloaded ? 1 : 0; }

void stop_audit_and_logging() { g_logging = false; }

int initialize_localization() { return 0; }

int check_protection_from_admin_gui() { return 0; }

void get_packages_destination_directory(char16_t** directoryName) { *directoryName = NewString(PackagesDir()); }

void get_current_tasks_initiator(char16_t** initiator) { *initiator = NewString(Initiator()); }

int is_package_exist(int64_t packageId) {
    std::lock_guard<std::mutex> guard(g_lock);
    for (auto& p : ReadRecords("packages.txt"))
        if (p[0] == std::to_string(packageId)) return 1;
    return 0;
}

int get_configuration(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string&, std::string& data) {
        data = "<data>" + ReadFile("configuration.xml") + "</data>";
        return 0;
    });
}

int set_configuration(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string& request, std::string& data) {
        std::string settings = Element(request, "download_settings");
        if (settings.empty()) {
            data = "No download_settings in the request";
            return 87;
        }
        WriteFile("configuration.xml", settings);
        data = "<data />";
        return 0;
    });
}

int register_components(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string& request, std::string& data) {
        auto components = ReadRecords("components.txt");
        for (auto& c : Elements(request, "component")) {
            std::vector<std::string> given = {"", Text(c, "suite_name"), Text(c, "name"), Text(c, "schema_version_name"), Text(c, "auto_download")};
            bool known = false;
            for (auto& k : components)
                if (k[1] == given[1] && k[2] == given[2] && k[3] == given[3]) known = true;
            if (!known) {
                given[0] = std::to_string(NextId(components));
                components.push_back(given);
            }
        }
        WriteRecords("components.txt", components);
        data = "<data />";
        return 0;
    });
}

int get_registered_components(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string&, std::string& data) {
        data = "<data><components>";
        for (auto& c : ReadRecords("components.txt")) data += ComponentXml(c);
        data += "</components></data>";
        return 0;
    });
}

int update_components_info(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string& request, std::string& data) {
        auto components = ReadRecords("components.txt");
        for (auto& c : Elements(request, "component"))
            for (auto& k : components)
                if (k[0] == Text(c, "component_id")) k[4] = Text(c, "auto_download");
        WriteRecords("components.txt", components);
        data = "<data />";
        return 0;
    });
}

int get_component_download_packages(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string&, std::string& data) {
        data = "<data><download_packages>";
        for (auto& p : ReadRecords("packages.txt")) data += PackageXml(p);
        data += "</download_packages></data>";
        return 0;
    });
}

int get_component_current_package(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string& request, std::string& data) {
        std::string packageId, componentId = Text(request, "component_id");
        for (auto& c : ReadRecords("current.txt"))
            if (c[0] == componentId) packageId = c[1];
        data = "<data>";
        for (auto& p : ReadRecords("packages.txt"))
            if (p[0] == packageId) data += PackageXml(p);
        data += "</data>";
        return 0;
    });
}

int get_active_download_tasks(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string&, std::string& data) {
        auto components = ReadRecords("components.txt");
        data = "<data><download_tasks>";
        for (auto& t : g_tasks) {
            if (t.second.componentId == 0) continue;
            data += "<download_task><task_id>" + std::to_string(t.first) + "</task_id><task_start_time>" +
                    std::to_string(t.second.startTime) + "</task_start_time><initiator>" + Escape(t.second.initiator) + "</initiator>";
            for (auto& c : components)
                if (c[0] == std::to_string(t.second.componentId)) data += ComponentXml(c);
            data += "</download_task>";
        }
        data += "</download_tasks></data>";
        return 0;
    });
}

int get_last_successful_update_time(const char16_t* requestXml, char16_t** responseXml) {
    return Sync(requestXml, responseXml, [](const std::string&, std::string& data) {
        std::string last = ReadFile("last_update.txt");
        data = "<data><last_success_update_time>" + (last.empty() ? "0" : last) + "</last_success_update_time></data>";
        return 0;
    });
}

uint32_t run_download(const char16_t* requestXml, CallbackCompleted completed, CallbackFailed failed, CallbackNotify notify) {
    std::string request = ToUtf8(requestXml);
    return StartTask(completed, failed, notify, std::stoul("0" + Text(request, "component_id")), DownloadWork, request);
}

uint32_t check_connection(const char16_t* requestXml, CallbackCompleted completed, CallbackFailed failed, CallbackNotify notify) {
    return StartTask(completed, failed, notify, 0, CheckConnectionWork, ToUtf8(requestXml));
}

uint32_t rollback_to_download_package(const char16_t* requestXml, CallbackCompleted completed, CallbackFailed failed, CallbackNotify notify) {
    return StartTask(completed, failed, notify, 0, RollbackWork, ToUtf8(requestXml));
}

uint32_t delete_download_package(const char16_t* requestXml, CallbackCompleted completed, CallbackFailed failed, CallbackNotify notify) {
    return StartTask(completed, failed, notify, 0, DeleteWork, ToUtf8(requestXml));
}

void cancel_async_task(int64_t taskId) {
    std::lock_guard<std::mutex> guard(g_lock);
    auto task = g_tasks.find(taskId);
    if (task != g_tasks.end()) task->second.cancelled = true;
}

int assign_active_download_task(int64_t taskId, CallbackCompleted completed, CallbackFailed failed, CallbackNotify notify) {
    std::lock_guard<std::mutex> guard(g_lock);
    auto task = g_tasks.find(taskId);
    if (task == g_tasks.end()) return 0;
    task->second.completed = completed;
    task->second.failed = failed;
    task->second.notify = notify;
    return 1;
}

}  // extern "C"
