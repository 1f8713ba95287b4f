namespace UssManagement.Localization {

    /// <summary>
    ///   Класс ресурса со строгой типизаций для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан генератором классов StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UssManagement.Localization.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Отмена.
        /// </summary>
        public static string btnSettingsCancel {
            get {
                return ResourceManager.GetString("btnSettingsCancel", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверить подключение.
        /// </summary>
        public static string btnSettingsCheckConnection {
            get {
                return ResourceManager.GetString("btnSettingsCheckConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Сохранить.
        /// </summary>
        public static string btnSettingsSave {
            get {
                return ResourceManager.GetString("btnSettingsSave", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Начать загрузку.
        /// </summary>
        public static string btnStartUpdate {
            get {
                return ResourceManager.GetString("btnStartUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Остановить загрузку.
        /// </summary>
        public static string btnStopUpdate {
            get {
                return ResourceManager.GetString("btnStopUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить пакет обновления.
        /// </summary>
        public static string btnUpdatesDeletePackage {
            get {
                return ResourceManager.GetString("btnUpdatesDeletePackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удаляет все загруженные пакеты обновлений для выбранных компонент, кроме пакета, который в настоящее время установлен..
        /// </summary>
        public static string btnUpdatesDeletePackageTooltip {
            get {
                return ResourceManager.GetString("btnUpdatesDeletePackageTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Открыть пакет обновления.
        /// </summary>
        public static string btnUpdatesOpenPackage {
            get {
                return ResourceManager.GetString("btnUpdatesOpenPackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Открывает загруженный пакет обновлений для выбранной компоненты..
        /// </summary>
        public static string btnUpdatesOpenPackageTooltip {
            get {
                return ResourceManager.GetString("btnUpdatesOpenPackageTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Откатить обновления.
        /// </summary>
        public static string btnUpdatesRollbackPackage {
            get {
                return ResourceManager.GetString("btnUpdatesRollbackPackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Откатить установку обновлений на указанную дату..
        /// </summary>
        public static string btnUpdatesRollbackPackageTooltip {
            get {
                return ResourceManager.GetString("btnUpdatesRollbackPackageTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ежедневно.
        /// </summary>
        public static string cbSettingsScheduleDaily {
            get {
                return ResourceManager.GetString("cbSettingsScheduleDaily", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Отключено.
        /// </summary>
        public static string cbSettingsScheduleDisabled {
            get {
                return ResourceManager.GetString("cbSettingsScheduleDisabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пятница.
        /// </summary>
        public static string cbSettingsScheduleFriday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleFriday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ежечасно.
        /// </summary>
        public static string cbSettingsScheduleHourly {
            get {
                return ResourceManager.GetString("cbSettingsScheduleHourly", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Понедельник.
        /// </summary>
        public static string cbSettingsScheduleMonday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleMonday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ежемесячно.
        /// </summary>
        public static string cbSettingsScheduleMonthly {
            get {
                return ResourceManager.GetString("cbSettingsScheduleMonthly", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Суббота.
        /// </summary>
        public static string cbSettingsScheduleSaturday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleSaturday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Воскресенье.
        /// </summary>
        public static string cbSettingsScheduleSunday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleSunday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Четверг.
        /// </summary>
        public static string cbSettingsScheduleThursday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleThursday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 0:00.
        /// </summary>
        public static string cbSettingsScheduleTime0 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime0", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 1:00.
        /// </summary>
        public static string cbSettingsScheduleTime1 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 10:00.
        /// </summary>
        public static string cbSettingsScheduleTime10 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime10", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 11:00.
        /// </summary>
        public static string cbSettingsScheduleTime11 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime11", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 12:00.
        /// </summary>
        public static string cbSettingsScheduleTime12 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime12", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 13:00.
        /// </summary>
        public static string cbSettingsScheduleTime13 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime13", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 14:00.
        /// </summary>
        public static string cbSettingsScheduleTime14 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime14", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 15:00.
        /// </summary>
        public static string cbSettingsScheduleTime15 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime15", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 16:00.
        /// </summary>
        public static string cbSettingsScheduleTime16 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime16", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 17:00.
        /// </summary>
        public static string cbSettingsScheduleTime17 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime17", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 18:00.
        /// </summary>
        public static string cbSettingsScheduleTime18 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime18", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 19:00.
        /// </summary>
        public static string cbSettingsScheduleTime19 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime19", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 2:00.
        /// </summary>
        public static string cbSettingsScheduleTime2 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime2", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 20:00.
        /// </summary>
        public static string cbSettingsScheduleTime20 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime20", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 21:00.
        /// </summary>
        public static string cbSettingsScheduleTime21 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime21", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 22:00.
        /// </summary>
        public static string cbSettingsScheduleTime22 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime22", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 23:00.
        /// </summary>
        public static string cbSettingsScheduleTime23 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime23", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 3:00.
        /// </summary>
        public static string cbSettingsScheduleTime3 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime3", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 4:00.
        /// </summary>
        public static string cbSettingsScheduleTime4 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime4", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 5:00.
        /// </summary>
        public static string cbSettingsScheduleTime5 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime5", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 6:00.
        /// </summary>
        public static string cbSettingsScheduleTime6 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime6", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 7:00.
        /// </summary>
        public static string cbSettingsScheduleTime7 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime7", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 8:00.
        /// </summary>
        public static string cbSettingsScheduleTime8 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime8", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на 9:00.
        /// </summary>
        public static string cbSettingsScheduleTime9 {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTime9", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Вторник.
        /// </summary>
        public static string cbSettingsScheduleTuesday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleTuesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Среда.
        /// </summary>
        public static string cbSettingsScheduleWednesday {
            get {
                return ResourceManager.GetString("cbSettingsScheduleWednesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Еженедельно.
        /// </summary>
        public static string cbSettingsScheduleWeekly {
            get {
                return ResourceManager.GetString("cbSettingsScheduleWeekly", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Использовать авторизацию.
        /// </summary>
        public static string cbSettingsUseAuth {
            get {
                return ResourceManager.GetString("cbSettingsUseAuth", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Закрыть приложение \ Закрыть окно.
        /// </summary>
        public static string dialogAppExitQuestion {
            get {
                return ResourceManager.GetString("dialogAppExitQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка удаления.
        /// </summary>
        public static string dialogDeleteUpdatesError {
            get {
                return ResourceManager.GetString("dialogDeleteUpdatesError", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось удалить архив для пакетов: {0}. См. журнал обновлений для получения подробной информации об ошибках..
        /// </summary>
        public static string dialogDeleteUpdatesErrorInfo {
            get {
                return ResourceManager.GetString("dialogDeleteUpdatesErrorInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить пакеты обновлений?.
        /// </summary>
        public static string dialogDeleteUpdatesQuestion {
            get {
                return ResourceManager.GetString("dialogDeleteUpdatesQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удаление...
        /// </summary>
        public static string dialogDeleteUpdatesTitle {
            get {
                return ResourceManager.GetString("dialogDeleteUpdatesTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Каталог &apos;{0}&apos; не обнаружен. Проверьте доступность каталога в параметрах обновления и повторите запрос. .
        /// </summary>
        public static string dialogInvalidPackagesPathText {
            get {
                return ResourceManager.GetString("dialogInvalidPackagesPathText", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Каталог не доступен.
        /// </summary>
        public static string dialogInvalidPackagesPathTitle {
            get {
                return ResourceManager.GetString("dialogInvalidPackagesPathTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Для компоненты {0} не обнаружен пакет обновлений. Если данная компонента установлена на данном автоматизированном рабочем месте и пакет обновлений создан, то следует обратиться к сайту для первичной инициализации компоненты..
        /// </summary>
        public static string dialogInvalidPackagesText {
            get {
                return ResourceManager.GetString("dialogInvalidPackagesText", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пакет обновления не обнаружен.
        /// </summary>
        public static string dialogInvalidPackagesTitle {
            get {
                return ResourceManager.GetString("dialogInvalidPackagesTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Нет.
        /// </summary>
        public static string dialogNo {
            get {
                return ResourceManager.GetString("dialogNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ok.
        /// </summary>
        public static string dialogOk {
            get {
                return ResourceManager.GetString("dialogOk", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка отката.
        /// </summary>
        public static string dialogRollbackUpdatesError {
            get {
                return ResourceManager.GetString("dialogRollbackUpdatesError", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось откатить установку обновлений для компонент: {0}. См. журнал обновлений для получения подробной информации об ошибках..
        /// </summary>
        public static string dialogRollbackUpdatesErrorInfo {
            get {
                return ResourceManager.GetString("dialogRollbackUpdatesErrorInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Откатить установку обновлений?.
        /// </summary>
        public static string dialogRollbackUpdatesQuestion {
            get {
                return ResourceManager.GetString("dialogRollbackUpdatesQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Откат…
        /// </summary>
        public static string dialogRollbackUpdatesTitle {
            get {
                return ResourceManager.GetString("dialogRollbackUpdatesTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Да.
        /// </summary>
        public static string dialogYes {
            get {
                return ResourceManager.GetString("dialogYes", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Приложение обновлений уже запущено. Нельзя запустить более одного экземпляра. .
        /// </summary>
        public static string exceptionAppAlreadyStarted {
            get {
                return ResourceManager.GetString("exceptionAppAlreadyStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Диалог уже зарегистрирован..
        /// </summary>
        public static string exceptionDialogAlreadyRegistered {
            get {
                return ResourceManager.GetString("exceptionDialogAlreadyRegistered", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Для указанной модели не зарегистрирован диалог..
        /// </summary>
        public static string exceptionDialogForModelNotRegistered {
            get {
                return ResourceManager.GetString("exceptionDialogForModelNotRegistered", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Данная операция не поддерживается..
        /// </summary>
        public static string exceptionDialogNotSupported {
            get {
                return ResourceManager.GetString("exceptionDialogNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Задача, которая должна выполнять загрузки, не инициализирована. Возможно, не правильно выполнены настройки выполнения и расписания..
        /// </summary>
        public static string exceptionDownloadGroupTaskNotInitialized {
            get {
                return ResourceManager.GetString("exceptionDownloadGroupTaskNotInitialized", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не выполнена инициализация приложения: {0}. {1}. См. журнал действий..
        /// </summary>
        public static string exceptionErrorAppInitialization {
            get {
                return ResourceManager.GetString("exceptionErrorAppInitialization", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не выполнена инициализация прокси: {0}. {1}. См. журнал действий..
        /// </summary>
        public static string exceptionErrorProxyInitialization {
            get {
                return ResourceManager.GetString("exceptionErrorProxyInitialization", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Неверный XML компонентов, в каталоге {0}. Требуется указать атрибуты name и dist_path для всех компонентов..
        /// </summary>
        public static string exceptionFailedToParseComponentsXml {
            get {
                return ResourceManager.GetString("exceptionFailedToParseComponentsXml", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Для указанной операции не определен обработчик..
        /// </summary>
        public static string exceptionHandlerForOperationNotRegistered {
            get {
                return ResourceManager.GetString("exceptionHandlerForOperationNotRegistered", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось определить название компоненты для загрузки информации о доступных обновлениях на сайте {0}. Настройте пожалуйста название компоненты вручную или проверьте параметры подключения..
        /// </summary>
        public static string exceptionNoSuitableComponentName {
            get {
                return ResourceManager.GetString("exceptionNoSuitableComponentName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не найден ни один из допустимых вариантов версии схемы..
        /// </summary>
        public static string exceptionNoSuitableSchemaVersionName {
            get {
                return ResourceManager.GetString("exceptionNoSuitableSchemaVersionName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не определено наименование ветки для сайта с обновлениями: {0}..
        /// </summary>
        public static string exceptionNoSuitableSuiteName {
            get {
                return ResourceManager.GetString("exceptionNoSuitableSuiteName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Результат выполнения операции не является типом {0}..
        /// </summary>
        public static string exceptionOpResultIsNotType {
            get {
                return ResourceManager.GetString("exceptionOpResultIsNotType", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не задан каталог для прослушивания..
        /// </summary>
        public static string exceptionPathForWatchNotSet {
            get {
                return ResourceManager.GetString("exceptionPathForWatchNotSet", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка при обработке запроса операции..
        /// </summary>
        public static string exceptionProcessOpRequest {
            get {
                return ResourceManager.GetString("exceptionProcessOpRequest", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка при обработке ответа операции..
        /// </summary>
        public static string exceptionProcessOpResponse {
            get {
                return ResourceManager.GetString("exceptionProcessOpResponse", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Причина ошибки: {0}..
        /// </summary>
        public static string exceptionReason {
            get {
                return ResourceManager.GetString("exceptionReason", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось опеределить сайт для обновлений..
        /// </summary>
        public static string exceptionSiteIsNotAvailable {
            get {
                return ResourceManager.GetString("exceptionSiteIsNotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Для файла в каталоге {0} требуется указать атрибуты name и action. Например: .
        /// </summary>
        public static string exceptionXmlElementsRequired {
            get {
                return ResourceManager.GetString("exceptionXmlElementsRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Событие.
        /// </summary>
        public static string gridStateHeaderAdded {
            get {
                return ResourceManager.GetString("gridStateHeaderAdded", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Компонент.
        /// </summary>
        public static string gridStateHeaderComponent {
            get {
                return ResourceManager.GetString("gridStateHeaderComponent", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Инициатор.
        /// </summary>
        public static string gridStateHeaderInitiator {
            get {
                return ResourceManager.GetString("gridStateHeaderInitiator", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Состояние.
        /// </summary>
        public static string gridStateHeaderStatus {
            get {
                return ResourceManager.GetString("gridStateHeaderStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Сессия.
        /// </summary>
        public static string gridStateRowSession {
            get {
                return ResourceManager.GetString("gridStateRowSession", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Дата обновления.
        /// </summary>
        public static string gridUpdatesHeaderDate {
            get {
                return ResourceManager.GetString("gridUpdatesHeaderDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Компонент.
        /// </summary>
        public static string gridUpdatesHeaderName {
            get {
                return ResourceManager.GetString("gridUpdatesHeaderName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Размер.
        /// </summary>
        public static string gridUpdatesHeaderSize {
            get {
                return ResourceManager.GetString("gridUpdatesHeaderSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Статус.
        /// </summary>
        public static string gridUpdatesHeaderStatus {
            get {
                return ResourceManager.GetString("gridUpdatesHeaderStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Версия установленная в компоненте.
        /// </summary>
        public static string gridUpdatesHeaderVersion {
            get {
                return ResourceManager.GetString("gridUpdatesHeaderVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пакет обновлений для комопонент установлен..
        /// </summary>
        public static string gridUpdatesStatusCurrentTooltip {
            get {
                return ResourceManager.GetString("gridUpdatesStatusCurrentTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пакет обновлений для ПО не загружен..
        /// </summary>
        public static string gridUpdatesStatusNoAvailTooltip {
            get {
                return ResourceManager.GetString("gridUpdatesStatusNoAvailTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пакет обновления для загружен. Ожидается его установка..
        /// </summary>
        public static string gridUpdatesStatusReservedTooltip {
            get {
                return ResourceManager.GetString("gridUpdatesStatusReservedTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Компонента.
        /// </summary>
        public static string journalComponent {
            get {
                return ResourceManager.GetString("journalComponent", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Компоненты....
        /// </summary>
        public static string journalComponentList {
            get {
                return ResourceManager.GetString("journalComponentList", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Дата и время.
        /// </summary>
        public static string journalDateAndTimeHeader {
            get {
                return ResourceManager.GetString("journalDateAndTimeHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Операция.
        /// </summary>
        public static string journalDescriptionHeader {
            get {
                return ResourceManager.GetString("journalDescriptionHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Убедитесь что прокси-сервер запущен и правильно сконфигурирован для связи с настроенным сайтом обновлений и повторите операцию снова..
        /// </summary>
        public static string journalDialogCheckConnectionText {
            get {
                return ResourceManager.GetString("journalDialogCheckConnectionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось установить соединение с сервером обновлений.
        /// </summary>
        public static string journalDialogCheckConnectionTitle {
            get {
                return ResourceManager.GetString("journalDialogCheckConnectionTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить журнал обновлений?.
        /// </summary>
        public static string journalDialogClearQuestion {
            get {
                return ResourceManager.GetString("journalDialogClearQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Журнал обновлений.
        /// </summary>
        public static string journalDialogClearTitle {
            get {
                return ResourceManager.GetString("journalDialogClearTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Код ошибки.
        /// </summary>
        public static string journalErrorCode {
            get {
                return ResourceManager.GetString("journalErrorCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Описание.
        /// </summary>
        public static string journalErrorDescription {
            get {
                return ResourceManager.GetString("journalErrorDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверить подключение к серверу обновлений.
        /// </summary>
        public static string journalEventCheckConnection {
            get {
                return ResourceManager.GetString("journalEventCheckConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить пакеты обновлений.
        /// </summary>
        public static string journalEventDeletePackage {
            get {
                return ResourceManager.GetString("journalEventDeletePackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Операция.
        /// </summary>
        public static string journalEventHeader {
            get {
                return ResourceManager.GetString("journalEventHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Загрузить обновления.
        /// </summary>
        public static string journalEventLoadUpdates {
            get {
                return ResourceManager.GetString("journalEventLoadUpdates", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Регистрация установленных компонентов.
        /// </summary>
        public static string journalEventRegisterComponents {
            get {
                return ResourceManager.GetString("journalEventRegisterComponents", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Откатить обновления.
        /// </summary>
        public static string journalEventRollback {
            get {
                return ResourceManager.GetString("journalEventRollback", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Настройки.
        /// </summary>
        public static string journalEventSetConfiguration {
            get {
                return ResourceManager.GetString("journalEventSetConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Остановить загрузку обновлений.
        /// </summary>
        public static string journalEventStopLoadUpdates {
            get {
                return ResourceManager.GetString("journalEventStopLoadUpdates", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Внутренняя ошибка. См. подробности в журнале работы приложения во внутреннем хранилище.
        /// </summary>
        public static string journalInternalError {
            get {
                return ResourceManager.GetString("journalInternalError", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Очистить журнал....
        /// </summary>
        public static string journalMenuClear {
            get {
                return ResourceManager.GetString("journalMenuClear", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Копировать.
        /// </summary>
        public static string journalMenuCopy {
            get {
                return ResourceManager.GetString("journalMenuCopy", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Нет выбранных пакетов обновлений для удаления.
        /// </summary>
        public static string journalNoPackagesForDeletion {
            get {
                return ResourceManager.GetString("journalNoPackagesForDeletion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка.
        /// </summary>
        public static string journalOpFinishError {
            get {
                return ResourceManager.GetString("journalOpFinishError", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Завершено.
        /// </summary>
        public static string journalOpFinishSuccess {
            get {
                return ResourceManager.GetString("journalOpFinishSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Начало....
        /// </summary>
        public static string journalOpStart {
            get {
                return ResourceManager.GetString("journalOpStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Статус.
        /// </summary>
        public static string journalStatusHeader {
            get {
                return ResourceManager.GetString("journalStatusHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверка подключения с хостом {0} порт {1}. Не удалось установить подключение..
        /// </summary>
        public static string journalTestConnectionFail {
            get {
                return ResourceManager.GetString("journalTestConnectionFail", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверка подключения с хостом {0} порт {1}. Подключение установлено..
        /// </summary>
        public static string journalTestConnectionSuccess {
            get {
                return ResourceManager.GetString("journalTestConnectionSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Журнал действий.
        /// </summary>
        public static string journalTitle {
            get {
                return ResourceManager.GetString("journalTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновление версии {1} до {2}.
        /// </summary>
        public static string journalUpdatePackage {
            get {
                return ResourceManager.GetString("journalUpdatePackage", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки с названием компании.
        /// </summary>
        public static string lbAboutCompanyName {
            get {
                return ResourceManager.GetString("lbAboutCompanyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Официальный сайт:.
        /// </summary>
        public static string lbAboutCompanySite {
            get {
                return ResourceManager.GetString("lbAboutCompanySite", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Электронная почта службы технической поддержки:.
        /// </summary>
        public static string lbAboutCompanySupportEmail {
            get {
                return ResourceManager.GetString("lbAboutCompanySupportEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки со знаком © и годом {0}.
        /// </summary>
        public static string lbAboutCopyrightYear {
            get {
                return ResourceManager.GetString("lbAboutCopyrightYear", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на UssManagement.
        /// </summary>
        public static string lbAboutProductName {
            get {
                return ResourceManager.GetString("lbAboutProductName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Версия: {0}.
        /// </summary>
        public static string lbAboutProductVersion {
            get {
                return ResourceManager.GetString("lbAboutProductVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Данные изменены..
        /// </summary>
        public static string lbDataWasChanged {
            get {
                return ResourceManager.GetString("lbDataWasChanged", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Программный комплекс «Автомат».
        /// </summary>
        public static string lbProductNameSuite {
            get {
                return ResourceManager.GetString("lbProductNameSuite", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Попыток на один сервер:.
        /// </summary>
        public static string lbSettingsAttemptCount {
            get {
                return ResourceManager.GetString("lbSettingsAttemptCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Попыток.
        /// </summary>
        public static string lbSettingsAttempts {
            get {
                return ResourceManager.GetString("lbSettingsAttempts", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на байт.
        /// </summary>
        public static string lbSettingsBytes {
            get {
                return ResourceManager.GetString("lbSettingsBytes", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Блок кэширования в памяти:.
        /// </summary>
        public static string lbSettingsDownloadBlockSize {
            get {
                return ResourceManager.GetString("lbSettingsDownloadBlockSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Максимальное время на одну загрузку:.
        /// </summary>
        public static string lbSettingsDownloadTimeout {
            get {
                return ResourceManager.GetString("lbSettingsDownloadTimeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Напрямую с указанного сервера обновлений.
        /// </summary>
        public static string lbSettingsInfDirectlyFrom {
            get {
                return ResourceManager.GetString("lbSettingsInfDirectlyFrom", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Из указанного каталога.
        /// </summary>
        public static string lbSettingsInfFromDir {
            get {
                return ResourceManager.GetString("lbSettingsInfFromDir", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Местный сервер обновений.
        /// </summary>
        public static string lbSettingsInfLocalServer {
            get {
                return ResourceManager.GetString("lbSettingsInfLocalServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пакеты обновлений:.
        /// </summary>
        public static string lbSettingsInfTitle {
            get {
                return ResourceManager.GetString("lbSettingsInfTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Источник обновлений:.
        /// </summary>
        public static string lbSettingsInfUpdateFrom {
            get {
                return ResourceManager.GetString("lbSettingsInfUpdateFrom", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Сетевые параметры.
        /// </summary>
        public static string lbSettingsNetworkParamsTitle {
            get {
                return ResourceManager.GetString("lbSettingsNetworkParamsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверять обновления для компонент:.
        /// </summary>
        public static string lbSettingsPackagesCount {
            get {
                return ResourceManager.GetString("lbSettingsPackagesCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Время хранения загружаемых компонент, дней:.
        /// </summary>
        public static string lbSettingsPackagesTimeStore {
            get {
                return ResourceManager.GetString("lbSettingsPackagesTimeStore", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Адрес прокси-сервера:.
        /// </summary>
        public static string lbSettingsProxyAddress {
            get {
                return ResourceManager.GetString("lbSettingsProxyAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Порт прокси-сервера:.
        /// </summary>
        public static string lbSettingsProxyPort {
            get {
                return ResourceManager.GetString("lbSettingsProxyPort", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Дата:.
        /// </summary>
        public static string lbSettingsScheduleDayOfMonth {
            get {
                return ResourceManager.GetString("lbSettingsScheduleDayOfMonth", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на День недели:.
        /// </summary>
        public static string lbSettingsScheduleDayOfWeek {
            get {
                return ResourceManager.GetString("lbSettingsScheduleDayOfWeek", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Режим:.
        /// </summary>
        public static string lbSettingsScheduleFrequency {
            get {
                return ResourceManager.GetString("lbSettingsScheduleFrequency", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Время:.
        /// </summary>
        public static string lbSettingsScheduleTime {
            get {
                return ResourceManager.GetString("lbSettingsScheduleTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Расписание загрузки обновлений.
        /// </summary>
        public static string lbSettingsScheduleTitle {
            get {
                return ResourceManager.GetString("lbSettingsScheduleTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на секунд.
        /// </summary>
        public static string lbSettingsSeconds {
            get {
                return ResourceManager.GetString("lbSettingsSeconds", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Интервал обновления баз сигнатур (будет выполняться в текущем автомате).
        /// </summary>
        public static string lbSettingsSignatureBasesTitle {
            get {
                return ResourceManager.GetString("lbSettingsSignatureBasesTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры хранения.
        /// </summary>
        public static string lbSettingsStorageParamsTitle {
            get {
                return ResourceManager.GetString("lbSettingsStorageParamsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Период, в днях:.
        /// </summary>
        public static string lbSettingsStoreDays {
            get {
                return ResourceManager.GetString("lbSettingsStoreDays", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Период, в количестве пакетов:.
        /// </summary>
        public static string lbSettingsStorePackagesCount {
            get {
                return ResourceManager.GetString("lbSettingsStorePackagesCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновлять все компоненты.
        /// </summary>
        public static string lbSettingsUpdateAll {
            get {
                return ResourceManager.GetString("lbSettingsUpdateAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Источник обновлений.
        /// </summary>
        public static string lbSettingsUpdateSource {
            get {
                return ResourceManager.GetString("lbSettingsUpdateSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Имя пользователя:.
        /// </summary>
        public static string lbSettingsUserName {
            get {
                return ResourceManager.GetString("lbSettingsUserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Пароль:.
        /// </summary>
        public static string lbSettingsUserPass {
            get {
                return ResourceManager.GetString("lbSettingsUserPass", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Время ожидания перед возобновлением загрузки обновлений в случае сбоя:.
        /// </summary>
        public static string lbSettingsWaitTimeRetryDownload {
            get {
                return ResourceManager.GetString("lbSettingsWaitTimeRetryDownload", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Текущее состояние.
        /// </summary>
        public static string lbStateCurrentStatus {
            get {
                return ResourceManager.GetString("lbStateCurrentStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Расписание загрузки.
        /// </summary>
        public static string lbStateDownloadSchedule {
            get {
                return ResourceManager.GetString("lbStateDownloadSchedule", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Свободно:.
        /// </summary>
        public static string lbStateFreeSpace {
            get {
                return ResourceManager.GetString("lbStateFreeSpace", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на ГБ.
        /// </summary>
        public static string lbStateGb {
            get {
                return ResourceManager.GetString("lbStateGb", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Последнее успешное обновление.
        /// </summary>
        public static string lbStateLastSuccessUpdateTime {
            get {
                return ResourceManager.GetString("lbStateLastSuccessUpdateTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не загруженно.
        /// </summary>
        public static string lbStateNotDownloaded {
            get {
                return ResourceManager.GetString("lbStateNotDownloaded", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполняется.
        /// </summary>
        public static string lbStateRunning {
            get {
                return ResourceManager.GetString("lbStateRunning", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Не настроено.
        /// </summary>
        public static string lbStateScheduleNotConfigured {
            get {
                return ResourceManager.GetString("lbStateScheduleNotConfigured", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Операций:.
        /// </summary>
        public static string lbStateTasks {
            get {
                return ResourceManager.GetString("lbStateTasks", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Всего:.
        /// </summary>
        public static string lbStateTotalSpace {
            get {
                return ResourceManager.GetString("lbStateTotalSpace", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Каталог с пакетами обновления:.
        /// </summary>
        public static string lbStateUpdateStorage {
            get {
                return ResourceManager.GetString("lbStateUpdateStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Занято:.
        /// </summary>
        public static string lbStateUsedSpace {
            get {
                return ResourceManager.GetString("lbStateUsedSpace", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Ожидается запуск.
        /// </summary>
        public static string lbStateWaiting {
            get {
                return ResourceManager.GetString("lbStateWaiting", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на в .
        /// </summary>
        public static string lbTimeAt {
            get {
                return ResourceManager.GetString("lbTimeAt", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на день.
        /// </summary>
        public static string lbTimeDay {
            get {
                return ResourceManager.GetString("lbTimeDay", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на час.
        /// </summary>
        public static string lbTimeHour {
            get {
                return ResourceManager.GetString("lbTimeHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Текущий сайт обновлений:.
        /// </summary>
        public static string lbUpdateSite {
            get {
                return ResourceManager.GetString("lbUpdateSite", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на О программе.
        /// </summary>
        public static string lwAbout {
            get {
                return ResourceManager.GetString("lwAbout", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Журнал.
        /// </summary>
        public static string lwJournal {
            get {
                return ResourceManager.GetString("lwJournal", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры.
        /// </summary>
        public static string lwSettings {
            get {
                return ResourceManager.GetString("lwSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Состояние.
        /// </summary>
        public static string lwState {
            get {
                return ResourceManager.GetString("lwState", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновление компонентов.
        /// </summary>
        public static string lwUpdates {
            get {
                return ResourceManager.GetString("lwUpdates", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновления.
        /// </summary>
        public static string mainTitle {
            get {
                return ResourceManager.GetString("mainTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Приложение будет закрыто. После этого, Вы сможете вернуться к работе с ним при следующем оповещении об обновлениях (через {0})..
        /// </summary>
        public static string popupSettingsComponentsChanged {
            get {
                return ResourceManager.GetString("popupSettingsComponentsChanged", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Удаление пакетов обновлений..
        /// </summary>
        public static string popupSettingsDeletePackages {
            get {
                return ResourceManager.GetString("popupSettingsDeletePackages", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Загрузка обновлений из указанного источника обновлений..
        /// </summary>
        public static string popupSettingsLoadPackages {
            get {
                return ResourceManager.GetString("popupSettingsLoadPackages", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновления компонент выключены..
        /// </summary>
        public static string popupSettingsMessageDownloadOff {
            get {
                return ResourceManager.GetString("popupSettingsMessageDownloadOff", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновления компонент включены..
        /// </summary>
        public static string popupSettingsMessageDownloadOn {
            get {
                return ResourceManager.GetString("popupSettingsMessageDownloadOn", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Процесс обновления активен, новые операции производить нельзя..
        /// </summary>
        public static string popupTooltipDownloadTaskIsRunning {
            get {
                return ResourceManager.GetString("popupTooltipDownloadTaskIsRunning", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Использовать ручные настройки прокси.
        /// </summary>
        public static string rbSettingsManualProxy {
            get {
                return ResourceManager.GetString("rbSettingsManualProxy", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Использовать системные настройки прокси.
        /// </summary>
        public static string rbSettingsSystemProxy {
            get {
                return ResourceManager.GetString("rbSettingsSystemProxy", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Официальный сайт обновлений компонент.
        /// </summary>
        public static string rbSettingsUpdateSourceCompany {
            get {
                return ResourceManager.GetString("rbSettingsUpdateSourceCompany", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Из сетевого каталога .
        /// </summary>
        public static string rbSettingsUpdateSourceFromDir {
            get {
                return ResourceManager.GetString("rbSettingsUpdateSourceFromDir", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Из сетевого каталога с местным сервером обновлений.
        /// </summary>
        public static string rbSettingsUpdateSourceLocalServer {
            get {
                return ResourceManager.GetString("rbSettingsUpdateSourceLocalServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Подключаться напрямую.
        /// </summary>
        public static string rbSettingsWithoutProxy {
            get {
                return ResourceManager.GetString("rbSettingsWithoutProxy", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Активные загрузки.
        /// </summary>
        public static string tabItemActiveDownloads {
            get {
                return ResourceManager.GetString("tabItemActiveDownloads", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Конфигурация обновлений.
        /// </summary>
        public static string tabItemAvconfDisplayName {
            get {
                return ResourceManager.GetString("tabItemAvconfDisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Государственные сигнатуры.
        /// </summary>
        public static string tabItemAvgovDisplayName {
            get {
                return ResourceManager.GetString("tabItemAvgovDisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Сетевые сигнатуры.
        /// </summary>
        public static string tabItemNipsDisplayName {
            get {
                return ResourceManager.GetString("tabItemNipsDisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Состояние сервера.
        /// </summary>
        public static string tabItemServerStatus {
            get {
                return ResourceManager.GetString("tabItemServerStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Подключение.
        /// </summary>
        public static string tabSettingsConnection {
            get {
                return ResourceManager.GetString("tabSettingsConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Загрузка.
        /// </summary>
        public static string tabSettingsDownload {
            get {
                return ResourceManager.GetString("tabSettingsDownload", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры.
        /// </summary>
        public static string tabSettingsParameters {
            get {
                return ResourceManager.GetString("tabSettingsParameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Расписание.
        /// </summary>
        public static string tabSettingsSchedule {
            get {
                return ResourceManager.GetString("tabSettingsSchedule", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Начать загрузку обновлений для данного компонента..
        /// </summary>
        public static string tooltipStartDownloadTask {
            get {
                return ResourceManager.GetString("tooltipStartDownloadTask", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Неверный формат IP адреса или полное доменное имя.
        /// </summary>
        public static string validationInvalidAddressFormat {
            get {
                return ResourceManager.GetString("validationInvalidAddressFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Недопустимый символ.
        /// </summary>
        public static string validationNotValidCharacter {
            get {
                return ResourceManager.GetString("validationNotValidCharacter", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение вне диапазона. Допускаются только числовые значения..
        /// </summary>
        public static string validationOutOfRange {
            get {
                return ResourceManager.GetString("validationOutOfRange", resourceCulture);
            }
        }
    }
}
