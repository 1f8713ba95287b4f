/*
 * Defines the shapes exchanged with the update service as XML and the editable models that
 * settings screens bind to. Types tagged command_data are request bodies and types tagged data are
 * response bodies, matching the XML shown above each; the DTOs beneath them carry component,
 * package, download and proxy settings and compare by value. The domain models build on
 * EditableObject and DomainModelBase, set fields through SetProperty with the property name, and
 * validate text input through IDataErrorInfo indexers that pass each field's min and max to
 * ValidateIntegralProperty. ComponentInfoDomainModel keeps a second, date-ordered copy of its
 * package list in step with the first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace UssManagement.Models
{
    /// <summary>
    /// An empty data element in a response maps to this type; the explicit parameterless
    /// constructor is what XmlSerializer needs to create it.
    /// </summary>
    [XmlType(TypeName = "data")]
    public class UpdateComponentInfoCommandResponse
    {
        public UpdateComponentInfoCommandResponse() { }
    }

    /// <summary>
    /// <kbupdate>
    ///   <command name="delete_download_package">
    ///     <command_data>
    ///       <package_id>00000014</package_id>
    ///     </command_data>
    ///   </command>
    ///   <data />
    /// </kbupdate>
    /// </summary>
    [XmlType(TypeName = "command_data")]
    public class DeleteDownloadPackageCommandRequest
    {
        /// <summary>
        /// Serialized as a plain decimal element, so the padded value 00000014 in the sample reads
        /// back as 14.
        /// </summary>
        [XmlElement("package_id")]
        public uint PackageId { get; set; }
    }

    [XmlType(TypeName = "data")]
    public class DeleteDownloadPackageCommandResponse
    {
        public DeleteDownloadPackageCommandResponse() { }
    }

    /// <summary>
    /// <kbupdate>
    ///   <command name="get_current_download_package">
    ///     <command_data>
    ///       <component_id>00000015</component_id>
    ///     </command_data>
    ///   </command>
    /// </kbupdate>
    /// </summary>
    [XmlType(TypeName = "command_data")]
    public class GetCurrentDownloadPackageCommandRequest
    {
        /// <summary>
        /// Names the component whose current package is requested; the response carries the same id
        /// back as component_id inside download_package.
        /// </summary>
        [XmlElement("component_id")]
        public uint ComponentId { get; set; }

    }

    /// <summary>
    ///  <kbupdate>
    ///  <data>
    ///     <download_package>
    ///       <package_id>00000014</package_id>
    ///       <component_id>00000015</component_id>
    ///       <version>string</version>
    ///       <size>4.2949672960e+009</size>
    ///       <file_name>product_update_upd_bss_4051D22388_0005_Software_4051D17532_4051D22367_20160630_160448.kud</file_name>
    ///       <download_date>412111708817284864</download_date>
    ///     </download_package>
    ///  </data>
    ///</kbupdate>
    /// </summary>
    [XmlType(TypeName = "data")]
    public class GetCurrentDownloadPackageCommandResponse
    {
        /// <summary>
        /// Left null when the response contains no download_package element.
        /// </summary>
        [XmlElement("download_package")]
        public DownloadPackageDto DownloadPackage { get; set; }
    }

    /// <summary>
    /// <kbupdate>
    ///   <command name="get_active_download_tasks">
    ///     <command_data />
    ///   </command>
    /// </kbupdate>
    /// </summary>
    [XmlType(TypeName = "command_data")]
    public class GetActiveDownloadTasksCommandRequest
    {
        /// <summary>
        /// Serializes as the empty command_data element shown in the sample; the command name alone
        /// selects the query.
        /// </summary>
        public GetActiveDownloadTasksCommandRequest() { }
    }

    /// <summary>
    /// <kbupdate>
    ///   <data>
    ///     <download_tasks>
    ///       <download_task>
    ///         <package_id>00000016</package_id>
    ///         <component_id>00000021</component_id>
    ///         <version>1.0</version>
    ///         <size>2.5559758080e+009</size>
    ///       </download_task>
    ///     </download_tasks>
    ///   </data>
    /// </kbupdate>
    /// </summary>
    [XmlType(TypeName = "data")]
    public class GetActiveDownloadTasksCommandResponse
    {
        /// <summary>
        /// XmlArray names the wrapping download_tasks element and XmlArrayItem names each
        /// download_task child, so the list holds one ActiveDownloadTaskDto per child in document
        /// order.
        /// </summary>
        [XmlArray("download_tasks")]
        [XmlArrayItem("download_task")]
        public List<ActiveDownloadTaskDto> ActiveDownloadTasks { get; set; }
    }

    /// <summary>
    /// <kbupdate>
    ///   <command name="get_last_successful_update_time">
    ///     <command_data />
    ///   </command>
    /// </kbupdate>
    /// </summary>
    [XmlType(TypeName = "command_data")]
    public class GetLastSuccessfullUpdateTimeCommandRequest
    {
        /// <summary>
        /// Also serializes as an empty command_data element; nothing beyond the command name is
        /// sent.
        /// </summary>
        public GetLastSuccessfullUpdateTimeCommandRequest() { }
    }

    /// <summary>
    /// <kbupdate>
    ///   <data>
    ///     <last_success_update_time>635651804812363113</last_success_update_time>
    ///   </data>
    /// </kbupdate>
    /// </summary>
    [XmlType(TypeName = "data")]
    public class GetLastSuccessfullUpdateTimeCommandResponse
    {
        /// <summary>
        /// Read as a 64-bit integer so the full sample value fits; only the element name matters
        /// for XML, not the differently spelled property name.
        /// </summary>
        [XmlElement("last_success_update_time")]
        public long LastSucessFullUpdateTime { get; set; }
    }

    [XmlType(TypeName = "component")]
    public class ComponentDto
    {
        [XmlElement("component_id")]
        public uint ComponentId { get; set; }

        [XmlElement("name")]
        public string ShortName { get; set; }

        [XmlElement("schema_version_name")]
        public string SchemaVersion { get; set; }

        [XmlElement("suite_name")]
        public string SuiteName { get; set; }

        [XmlElement("auto_download")]
        public bool AutoDownload { get; set; }

        /// <summary>
        /// Equal when ComponentId and AutoDownload match and the three names match ignoring case.
        /// Two null strings compare equal; a null and a non-null string do not.
        /// </summary>
        public override bool Equals (object obj)
        {
            var target = obj as ComponentDto;
            return
                target != null &&
                ComponentId == target.ComponentId &&
                String.Compare(ShortName, target.ShortName, true) == 0 &&
                String.Compare(SchemaVersion, target.SchemaVersion, true) == 0 &&
                String.Compare(SuiteName, target.SuiteName, true) == 0 &&
                AutoDownload == target.AutoDownload;
        }

        /// <summary>
        /// Every instance hashes to 1, which keeps hashing consistent with the case-insensitive
        /// Equals; hashed collections then put all items in one bucket and decide by Equals alone.
        /// </summary>
        public override int GetHashCode()
        {
            return 1;
        }
    }

    /// <summary>
    /// Treats two component models as equal whenever their AutoDownload flags match, regardless of
    /// every other field.
    /// </summary>
    internal class ComponentAutoDownloadComparer : IEqualityComparer<ComponentInfoDomainModel>
    {
        public bool Equals(ComponentInfoDomainModel c1, ComponentInfoDomainModel c2)
        {
            return c1.AutoDownload == c2.AutoDownload;
        }

        /// <summary>
        /// Delegates to ComponentInfoDomainModel.GetHashCode, which hashes ComponentId.
        /// </summary>
        public int GetHashCode(ComponentInfoDomainModel c)
        {
            return c.GetHashCode();
        }
    }

    /// <summary>
    /// Editable view of one component, holding its packages in Packages and a newest-first copy of
    /// them in PackagesSorted.
    /// </summary>
    public sealed class ComponentInfoDomainModel : Helpers.EditableObject<ComponentInfoDomainModel>
    {
        /// <summary>
        /// Hooks the initial Packages collection so PackagesSorted follows it from the start; the
        /// Packages setter moves this subscription when the collection is replaced.
        /// </summary>
        public ComponentInfoDomainModel()
        {
            Packages.CollectionChanged += Packages_CollectionChanged;
        }

        private uint _componentId;
        public uint ComponentId
        {
            get {
                return _componentId;
            }
            set 
            {
                SetProperty(ref _componentId, value, "ComponentId");
            }
        }

        private string _suiteDisplayName;
        public string SuiteDisplayName
        {
            get
            {
                return _suiteDisplayName;
            }
            set
            {
                SetProperty(ref _suiteDisplayName, value, "SuiteDisplayName");
            }
        }

 
        private string _suiteShortName;
        public string SuiteShortName
        {
            get
            {
                return _suiteShortName;
            }
            set
            {                
                // SuiteShortName, ShortName and SchemaShortVersion are assigned directly, whereas
                // the display properties go through SetProperty.
                _suiteShortName = value;            
            }
        }

        private string _displayName;
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                SetProperty(ref _displayName, value, "DisplayName");
            }
        }

        private string _shortName;
        public string ShortName
        {
            get
            {
                return _shortName ;
            }
            set
            {                
                _shortName = value;                
            }
        }

        private string _schemaDisplayVersion;
        public string SchemaDisplayVersion
        {
            get
            {
                return _schemaDisplayVersion;
            }
            set
            {
                SetProperty(ref _schemaDisplayVersion, value, "SchemaDisplayVersion");
            }
        }
        private string _schemaShortVersion;
        public string SchemaShortVersion
        {
            get
            {
                return _schemaShortVersion;
            }
            set
            {
                _schemaShortVersion = value;
            }
        }

        private bool _autoDownload;
        public bool AutoDownload
        {
            get
            {
                return _autoDownload;
            }
            set
            {                
                SetProperty(ref _autoDownload, value, "AutoDownload");
            }
        }

        /// <summary>
        /// Rebuilds PackagesSorted from scratch on every change rather than applying the single
        /// change, ordering by DownloadDate with the largest first. Dates 5, 9, 7 give 9, 7, 5, and
        /// equal dates keep their Packages order because OrderByDescending is stable. The event
        /// arguments are never read, which lets the Packages setter call this with null.
        /// </summary>
        void Packages_CollectionChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            PackagesSorted.Clear();
            foreach (var p in Packages.OrderByDescending(pack => pack.DownloadDate))
            {
                PackagesSorted.Add(p);
            }
        }

        private ObservableCollection<DownloadPackageInfoDomainModel> _packages = new ObservableCollection<DownloadPackageInfoDomainModel>();

        public ObservableCollection<DownloadPackageInfoDomainModel> Packages
        {
            get { return _packages; }
            set
            {
                // Detaching before the swap stops the old collection from rewriting PackagesSorted
                // after it is replaced. The new value must be non-null, since the handler is
                // attached to it next.
                _packages.CollectionChanged -= Packages_CollectionChanged;
                SetProperty(ref _packages, value, "Packages");
                _packages.CollectionChanged += Packages_CollectionChanged;
                // Refills PackagesSorted at once, because swapping the collection raises no
                // CollectionChanged of its own.
                Packages_CollectionChanged(_packages, null);
            }
        }

        private ObservableCollection<DownloadPackageInfoDomainModel> _packagesSorted = new ObservableCollection<DownloadPackageInfoDomainModel>();

        /// <summary>
        /// Replacing this collection is allowed; the handler always writes into whichever
        /// PackagesSorted is current, so the next Packages change fills the new one.
        /// </summary>
        public ObservableCollection<DownloadPackageInfoDomainModel> PackagesSorted { get { return _packagesSorted; } set { SetProperty(ref _packagesSorted, value, "PackagesSorted"); } }

        /// <summary>
        /// Builds a separate model with the same field values and a new Packages collection holding
        /// the same package objects. Adding or removing packages in the copy leaves the original
        /// list alone, but edits to a shared package show in both. Packages goes through its
        /// setter, so the copy's PackagesSorted is rebuilt too.
        /// </summary>
        public ComponentInfoDomainModel Copy ()
        {
            return new ComponentInfoDomainModel 
                {
                    ComponentId = ComponentId,
                    AutoDownload = AutoDownload,
                    SuiteDisplayName = SuiteDisplayName,
                    SuiteShortName = SuiteShortName,
                    DisplayName = DisplayName,
                    ShortName = ShortName,
                    SchemaDisplayVersion = SchemaDisplayVersion,
                    SchemaShortVersion = SchemaShortVersion,
                    Packages = new ObservableCollection<DownloadPackageInfoDomainModel>(Packages)
                };
        }

        /// <summary>
        /// The hash depends only on ComponentId, so a model must not change ComponentId while it
        /// sits in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return ComponentId.GetHashCode();
        }
    }

    /// <summary>
    /// Package record as it appears inside download_package in responses.
    /// </summary>
    [XmlType(TypeName = "download_package")]
    public class DownloadPackageDto
    {
        [XmlElement("package_id")]
        public uint PackageId { get; set; }

        [XmlElement("component_id")]
        public uint ComponentId { get; set; }

        [XmlElement("version")]
        public string Version { get; set; }

        /// <summary>
        /// Size arrives in exponent notation, as in the sample, which is why it is a double.
        /// </summary>
        [XmlElement("size")]
        public double Size { get; set; }

        [XmlElement("file_name")]
        public string FileName { get; set; }

        /// <summary>
        /// Kept as a raw 64-bit value; the domain model's field of the same name is what
        /// ComponentInfoDomainModel sorts packages by.
        /// </summary>
        [XmlElement("download_date")]
        public long DownloadDate { get; set; }      

        /// <summary>
        /// Every field takes part in the comparison. FileName is compared with case, Version
        /// without, and Size with exact double equality, so sizes differing in any digit make the
        /// records unequal.
        /// </summary>
        public override bool Equals (object obj)
        {
            var target = obj as DownloadPackageDto;
            return
                target != null &&
                DownloadDate == target.DownloadDate &&
                String.Compare(FileName, target.FileName) == 0 &&
                Size == target.Size &&
                String.Compare(Version, target.Version, true) == 0 &&
                ComponentId == target.ComponentId &&
                PackageId == target.PackageId;
        }

        /// <summary>
        /// Constant hash, as in ComponentDto, so hashing never disagrees with the field-by-field
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 1;
        }
    }

    /// <summary>
    /// Defers entirely to the package model's own Equals and GetHashCode, so packages are matched
    /// by PackageId alone.
    /// </summary>
    internal class PackageEqualityComparer : IEqualityComparer<DownloadPackageInfoDomainModel>
    {
        public bool Equals(DownloadPackageInfoDomainModel p1, DownloadPackageInfoDomainModel p2)
        {
            return p1.Equals(p2);
        }

        public int GetHashCode(DownloadPackageInfoDomainModel p)
        {
            return p.GetHashCode();
        }
    }

    /// <summary>
    /// Observable package entry; identity is PackageId, so Status and the other fields can change
    /// without affecting equality.
    /// </summary>
    public sealed class DownloadPackageInfoDomainModel : Helpers.DomainModelBase
    {
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, "Name");
            }
        }

        private string _version;
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                SetProperty(ref _version, value, "Version");
            }
        }

        private uint _packageId;
        public uint PackageId
        {
            get
            {
                return _packageId;
            }
            set
            {
                SetProperty(ref _packageId, value, "PackageId");
            }
        }

        private uint _componentId;
        public uint ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                SetProperty(ref _componentId, value, "ComponentId");
            }
        }

        private long _downloadDate;
        public long DownloadDate
        {
            get
            {
                return _downloadDate;
            }
            set
            {
                SetProperty(ref _downloadDate, value, "DownloadDate");
            }
        }

        private double _size;
        public double Size
        {
            get
            {
                return _size;
            }
            set
            {
                SetProperty(ref _size, value, "Size");
            }
        }

        private string _displayProductName;
        public string DisplayProductName
        {
            get { return _displayProductName; }
            set 
            {
                SetProperty(ref _displayProductName, value, "DisplayProductName");
            }
        }

        private PackageStatus _status;
        public PackageStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                SetProperty(ref _status, value, "Status");
            }
        }

        /// <summary>
        /// Two models with the same PackageId are equal even if Status, Version or dates differ.
        /// GetHashCode uses the same field, so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            var target = obj as DownloadPackageInfoDomainModel;
            return
                target != null &&
                PackageId == target.PackageId;
        }

        public override int GetHashCode()
        {
            return PackageId.GetHashCode();
        }
    }

    /// <summary>
    /// Numeric download tuning values as sent over XML; NetworkParametersDomainModel holds the same
    /// six values as text, each with its own range.
    /// </summary>
    [XmlType(TypeName = "download_parameters")]
    public class DownloadParametersDto
    {
        [XmlElement("download_block_size")]
        public uint DownloadBlockSize { get; set; }

        [XmlElement("download_timeout")]
        public uint DownloadTimeout { get; set; }

        [XmlElement("wait_time_retry_download")]
        public uint WaitTimeRetryDownload { get; set; }

        [XmlElement("retry_download_count")]
        public ushort RetryDownloadCount { get; set; }

        [XmlElement("stored_downloads_count")]
        public ushort StoreUpdatesCount { get; set; }

        [XmlElement("time_store_performed_tasks")]
        public ushort DaysStorePerformedTasks { get; set; }

        /// <summary>
        /// Equal only when all six numbers match exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            var target = obj as DownloadParametersDto;
            return
                target != null &&
                DownloadBlockSize == target.DownloadBlockSize &&
                DownloadTimeout == target.DownloadTimeout &&
                WaitTimeRetryDownload == target.WaitTimeRetryDownload &&
                RetryDownloadCount == target.RetryDownloadCount &&
                StoreUpdatesCount == target.StoreUpdatesCount &&
                DaysStorePerformedTasks == target.DaysStorePerformedTasks;
        }

        public override int GetHashCode()
        {
            return 1;
        }
    }

    /// <summary>
    /// Top-level download settings grouping the URL with nested proxy, schedule and parameter
    /// blocks.
    /// </summary>
    [XmlType(TypeName = "download_settings")]
    public class DownloadSettingsDto
    {
        [XmlElement("url")]
        public string Url { get; set; }

        [XmlElement("proxy")]
        public ProxySettingsDto Proxy { get; set; }

        [XmlElement("download_task")]
        public DownloadTaskScheduleDto TaskSchedule { get; set; }

        [XmlElement("download_parameters")]
        public DownloadParametersDto DownloadParameters { get; set; }

        /// <summary>
        /// Url is compared ignoring case, and the nested blocks use their own Equals. Proxy,
        /// TaskSchedule and DownloadParameters must therefore be non-null on this instance, while a
        /// null on the target side just yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var target = obj as DownloadSettingsDto;
            return
                target != null &&
                String.Compare(Url, target.Url, true) == 0 &&
                Proxy.Equals(target.Proxy) &&
                TaskSchedule.Equals(target.TaskSchedule) &&
                DownloadParameters.Equals(target.DownloadParameters);
        }

        public override int GetHashCode()
        {
            return 1;
        }
    }

    [XmlType(TypeName = "download_task")]
    public class DownloadTaskScheduleDto
    {
        /// <summary>
        /// Frequency travels as a string and is compared ignoring case in Equals.
        /// </summary>
        [XmlElement("upd_freq")]
        public string UpdateFrequency { get; set; }

        [XmlElement("day_of_month")]
        public ushort DayOfMonth { get; set; }

        [XmlElement("day_of_week")]
        public ushort DayOfWeek { get; set; }

        [XmlElement("hour")]
        public ushort Hour { get; set; }

        /// <summary>
        /// Equal when the frequency text matches ignoring case and the day and hour numbers match
        /// exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            var target = obj as DownloadTaskScheduleDto;
            return
                target != null &&
                String.Compare(UpdateFrequency, target.UpdateFrequency, true) == 0 &&
                DayOfMonth == target.DayOfMonth &&
                DayOfWeek == target.DayOfWeek &&
                Hour == target.Hour;

        }

        public override int GetHashCode()
        {
            return 1;
        }
    }

    [XmlType(TypeName = "proxy")]
    public class ProxySettingsDto
    {
        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("address")]
        public string Address { get; set; }

        [XmlElement("port")]
        public ushort Port { get; set; }

        [XmlElement("user")]
        public string User { get; set; }

        [XmlElement("password")]
        public string Password { get; set; }

        [XmlElement("use_authorization")]
        public bool UseAuthorization { get; set; }

        /// <summary>
        /// Type, User and Password are compared with case; only Address ignores case, so host names
        /// differing only in letter case count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var target = obj as ProxySettingsDto;
            return
                target != null &&
                String.Compare(Type, target.Type, false) == 0 &&
                String.Compare(Address, target.Address, true) == 0 &&
                Port == target.Port &&
                String.Compare(User, target.User) == 0 &&
                String.Compare(Password, target.Password, false) == 0 &&
                UseAuthorization == target.UseAuthorization;
        }

        public override int GetHashCode()
        {
            return 1;
        }

    }

    /// <summary>
    /// Editable form of DownloadParametersDto with every number held as text. The UI can keep input
    /// that does not parse and report it through the IDataErrorInfo indexer instead of losing it.
    /// </summary>
    public sealed class NetworkParametersDomainModel : Helpers.EditableObject<NetworkParametersDomainModel>, IDataErrorInfo
    {
        private string _downloadBlockSize;
        /// <summary>
        /// Bounds passed to ValidateIntegralProperty for DownloadBlockSize; each property below has
        /// its own min and max pair, used the same way.
        /// </summary>
        private const uint _minDownloadBlockSize = 1024;
        private const uint _maxDownloadBlockSize = 10485760; // 10Mb
        public string DownloadBlockSize
        {
            get
            {
                return _downloadBlockSize;
            }
            set
            {
                SetProperty(ref _downloadBlockSize, value, "DownloadBlockSize");
            }
        }

        private string _downloadTimeout;
        private const uint _minDownloadTimeout = 100;
        private const uint _maxDownloadTimeout = 36000;
        public string DownloadTimeout
        {
            get
            {
                return _downloadTimeout;
            }
            set
            {
                SetProperty(ref _downloadTimeout, value, "DownloadTimeout");
            }
        }

        private string _waitTimeRetryDownload;
        private const uint _minWaitTimeRetryDownload = 1;
        private const uint _maxWaitTimeRetryDownload = 100;
        public string WaitTimeRetryDownload
        {
            get
            {
                return _waitTimeRetryDownload;
            }
            set
            {
                SetProperty(ref _waitTimeRetryDownload, value, "WaitTimeRetryDownload");
            }
        }

        private string _retryDownloadCount;
        private const ushort _minRetryDownloadCount = 1;
        private const ushort _maxRetryDownloadCount = 500;
        public string RetryDownloadCount
        {
            get
            {
                return _retryDownloadCount;
            }
            set
            {
                SetProperty(ref _retryDownloadCount, value, "RetryDownloadCount");
            }
        }

        private string _storeUpdatesCount;
        private const ushort _minStoreUpdatesCount = 1;
        private const ushort _maxStoreUpdatesCount = 100;
        public string StoreUpdatesCount
        {
            get
            {
                return _storeUpdatesCount;
            }
            set
            {
                SetProperty(ref _storeUpdatesCount, value, "StoreUpdatesCount");
            }
        }

        private string _daysStorePerformedTasks;
        private const ushort _minDaysStorePerformedTasks = 1;
        private const ushort _maxDaysStorePerformedTasks = 365;
        public string DaysStorePerformedTasks
        {
            get
            {
                return _daysStorePerformedTasks;
            }
            set
            {
                SetProperty(ref _daysStorePerformedTasks, value, "DaysStorePerformedTasks");
            }
        }


        /// <summary>
        /// Null means no object-wide error; problems are reported per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the message from ValidateIntegralProperty for the named property: uint for the
        /// first three, ushort for the last three, so each bound fits its type. Any other name
        /// yields an empty string, which binding reads as no error. Case labels must match the
        /// property names exactly, since binding passes the property name as columnName.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var errors = string.Empty;
                switch (columnName)
                {
                    case "DownloadBlockSize":
                        errors = ValidateIntegralProperty<uint>(columnName, _minDownloadBlockSize, _maxDownloadBlockSize, _downloadBlockSize);
                        break;
                    case "DownloadTimeout":
                        errors = ValidateIntegralProperty<uint>(columnName, _minDownloadTimeout, _maxDownloadTimeout, _downloadTimeout);
                        break;
                    case "WaitTimeRetryDownload":
                        errors = ValidateIntegralProperty<uint>(columnName, _minWaitTimeRetryDownload, _maxWaitTimeRetryDownload, _waitTimeRetryDownload);
                        break;
                    case "RetryDownloadCount":
                        errors = ValidateIntegralProperty<ushort>(columnName, _minRetryDownloadCount, _maxRetryDownloadCount, _retryDownloadCount);
                        break;
                    case "StoreUpdatesCount":
                        errors = ValidateIntegralProperty<ushort>(columnName, _minStoreUpdatesCount, _maxStoreUpdatesCount, _storeUpdatesCount);
                        break;
                    case "DaysStorePerformedTasks":
                        errors = ValidateIntegralProperty<ushort>(columnName, _minDaysStorePerformedTasks, _maxDaysStorePerformedTasks, _daysStorePerformedTasks);
                        break;
                }
                return errors;
            }
        }
    }

    /// <summary>
    /// Editable download-source and proxy settings, with the port kept as text and validation that
    /// depends on the chosen source and proxy type.
    /// </summary>
    public sealed class ProxyParametersDomainModel : Helpers.EditableObject<ProxyParametersDomainModel>, IDataErrorInfo
    {
        public ProxyParametersDomainModel()
        {
            DownloadSource = DownloadSourceOptions.KbServer;
        }

        private ProxyOptions _proxyType;
        public ProxyOptions Type
        {
            get
            {
                return _proxyType;
            }
            set
            {
                SetProperty(ref _proxyType, value, "Type");
            }
        }

        private DownloadSourceOptions _downloadSource;
        public DownloadSourceOptions DownloadSource
        {
            get 
            {
                return _downloadSource;
            }
            set
            {
                SetProperty(ref _downloadSource, value, "DownloadSource");
            }
        }

        private string _proxyAddress;
        public string Address
        {
            get
            {
                return _proxyAddress;
            }
            set
            {
                SetProperty(ref _proxyAddress, value, "Address");
            }
        }

        private string _proxyPort;
        private const ushort _minProxyPort = 1;
        private const ushort _maxProxyPort = 65535;
        public string Port
        {
            get
            {
                return _proxyPort;
            }
            set
            {
                SetProperty(ref _proxyPort, value, "Port");
            }
        }

        private bool _proxyUseAuthorization;
        public bool UseAuthorization
        {
            get
            {
                return _proxyUseAuthorization;
            }
            set
            {
                SetProperty(ref _proxyUseAuthorization, value, "UseAuthorization");
            }
        }

        private string _proxyUser;
        public string User
        {
            get
            {
                return _proxyUser;
            }
            set
            {
                SetProperty(ref _proxyUser, value, "User");
            }
        }

        private string _proxyPassword;
        public string Password
        {
            get
            {
                return _proxyPassword;
            }
            set
            {
                SetProperty(ref _proxyPassword, value, "Password");
            }
        }

        /// <summary>
        /// The initializer can use the constant declared on the next line because consts are
        /// compile-time values.
        /// </summary>
        private string _sourceLocalServer = _httpsPrefix;
        private const string _httpsPrefix = "https://";
        public string SourceLocalServer
        {
            get 
            {
                return _sourceLocalServer;
            }
            set 
            {
                SetProperty(ref _sourceLocalServer, value, "SourceLocalServer");
            }
        }

        private string _sourceFromDirectory;
        public string SourceFromDirectory
        {
            get 
            {
                return _sourceFromDirectory;
            }
            set 
            {
                SetProperty(ref _sourceFromDirectory, value, "SourceFromDirectory");
            }
        }

        private string _url;
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                SetProperty(ref _url, value, "Url");
            }
        }

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Validates Port only while the proxy is manual_defined, and SourceLocalServer only while
        /// the source is LocalServer. In every other state this returns an empty string and leaves
        /// an error already recorded for SourceLocalServer in place, which IsValidModel accounts
        /// for.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var errors = string.Empty;
                switch (columnName)
                {
                    case "Port":
                        if (Type == ProxyOptions.manual_defined)
                        {
                            errors = ValidateIntegralProperty<ushort>(columnName, _minProxyPort, _maxProxyPort, _proxyPort);
                        }
                        break;
                    case "SourceLocalServer":
                        if (DownloadSource == DownloadSourceOptions.LocalServer)
                        {
                            errors = ValidateHttpsAddress(columnName, _sourceLocalServer);
                        }
                        break;
                }
                return errors;
            }
        }

        public string ValidateHttpsAddress (string propertyName, string currentValue)
        {
            var error = string.Empty;
            var colonsCount = currentValue.Split(':').Length - 1;
            var httpsIndex = currentValue.IndexOf(_httpsPrefix);            
            
            if (colonsCount > 1 || httpsIndex == -1)
            {
                error = Localization.Strings.validationInvalidAddressFormat;
                AddError(propertyName, error);
            }
            else
            {
                RemoveError(propertyName);
            }
            OnPropertyChanged("IsValid");
            return error;
        }

        /// <summary>
        /// Combines the recorded validation state with checks that the selected source has its
        /// required fields filled.
        /// </summary>
        public bool IsValidModel()
        {
            var isValid = IsValid;

            var isSourceValid = true;
            switch (DownloadSource)
            {
                case DownloadSourceOptions.KbServer:
                    // Only a manual_defined proxy needs fields; with any other proxy type the KB
                    // server source passes as is.
                    if (Type==ProxyOptions.manual_defined)
                    {
                        // if manual parameters defined
                        isSourceValid = !(string.IsNullOrEmpty(Address) || string.IsNullOrEmpty(Port));
                        if (UseAuthorization)
                        {
                            // if Proxy server true => user/password requered
                            isSourceValid = isSourceValid && !(string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password));
                        }
                    }
                    break;
                case DownloadSourceOptions.LocalServer:
                    isSourceValid = SourceLocalServer.Length > _httpsPrefix.Length;
                    break;
                case DownloadSourceOptions.FromDirectory:
                    isSourceValid = !string.IsNullOrEmpty(SourceFromDirectory);
                    break;
            }
            // A SourceLocalServer error can outlive a switch to another source, because the
            // indexer stops revalidating that field. When it is the only recorded error it is
            // ignored; any second error keeps the model invalid.
            if (!isValid && ErrorExists("SourceLocalServer"))
            {
                if (DownloadSource != DownloadSourceOptions.LocalServer)
                {
                    isValid = ErrorsCount == 1;
                }
            }

            return isValid && isSourceValid;
        }
    }

    /// <summary>
    /// Editable download schedule, with fixed choice lists for the day and hour pickers and a
    /// view-mode tag that follows the selected frequency.
    /// </summary>
    public sealed class ScheduleParametersDomainModel : Helpers.EditableObject<ScheduleParametersDomainModel>
    {
        public ScheduleParametersDomainModel()
        {
            // Assigning the frequency here also sets ScheduleViewMode to the disable tag, so a new
            // instance never starts with a null view mode.
            DownloadFrequency = TaskSchedulerOptions.disable;
        }

        /// <summary>
        /// Holds 1 to 31 for day of month; WeekDays runs 0 to 6 and Hours 0 to 23. These instance
        /// initializers can read the static counts declared at the end, because static fields are
        /// set before any instance is built.
        /// </summary>
        private List<ushort> _monthDays = new List<ushort>( Enumerable.Range(1, _daysInMonth).Select(num => (ushort)num));
        public List<ushort> MonthDays
        {
            get 
            {
                return _monthDays;
            }
        }

        private List<ushort> _weekDays = new List<ushort>(Enumerable.Range(0, _daysInWeek).Select(num => (ushort)num));
        public List<ushort> WeekDays
        {
            get
            {
                return _weekDays;
            }
        }

        private List<ushort> _hours = new List<ushort>(Enumerable.Range(0, _hoursInDay).Select(num => (ushort)num));
        public List<ushort> Hours
        {
            get
            {
                return _hours;
            }
        }

        private string _scheduleViewMode;
        public string ScheduleViewMode
        {
            get
            {
                return _scheduleViewMode;
            }
            set
            {
                SetProperty(ref _scheduleViewMode, value, "ScheduleViewMode");
            }
        }

        private TaskSchedulerOptions _downloadFrequency;
        public TaskSchedulerOptions DownloadFrequency
        {
            get
            {
                return _downloadFrequency;
            }
            set
            {
                SetProperty(ref _downloadFrequency, value, "DownloadFrequency");
                // Runs after SetProperty whether or not the frequency actually changed, keeping
                // the tag tied to the current frequency.
                ScheduleViewMode = GetScheduleViewModeStr(value);
            }
        }

        /// <summary>
        /// Day of month and day of week both start at 1 and Hour at 0, all within the ranges the
        /// lists above offer.
        /// </summary>
        private ushort _dayOfMonth = 1;
        public ushort DayOfMonth
        {
            get
            {
                return _dayOfMonth;
            }
            set
            {
                SetProperty(ref _dayOfMonth, value, "DayOfMonth");
            }
        }

        private ushort _dayOfWeek = 1;
        public ushort DayOfWeek
        {
            get
            {
                return _dayOfWeek;
            }
            set
            {
                SetProperty(ref _dayOfWeek, value, "DayOfWeek");
            }
        }

        private ushort _hour;
        public ushort Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                SetProperty(ref _hour, value, "Hour");
            }
        }

        /// <summary>
        /// Maps each frequency to the tag string stored in ScheduleViewMode; any value not listed
        /// yields an empty string.
        /// </summary>
        private string GetScheduleViewModeStr (TaskSchedulerOptions schedulerOptions)
        {
            switch (schedulerOptions) 
            {
                case TaskSchedulerOptions.disable:
                    return "tagSchedulerDisable";
                case TaskSchedulerOptions.monthly:
                    return "tagSchedulerMonthly";
                case TaskSchedulerOptions.weekly:
                    return "tagSchedulerWeekly";
                case TaskSchedulerOptions.daily:
                    return "tagSchedulerDaily";
                case TaskSchedulerOptions.hourly:
                    return "tagSchedulerHourly";
                default:
                    return String.Empty;
            }
        }

        private static readonly int _daysInMonth = 31;
        private static readonly int _daysInWeek = 7;
        private static readonly int _hoursInDay = 24;
    }
}
