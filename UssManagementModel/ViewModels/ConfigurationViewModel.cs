/*
 * Backs a settings view for update downloads. It holds three editable parameter models (network,
 * proxy/source and schedule), turns their values into XML requests for the get-configuration,
 * save-configuration and check-connection operations, and fills the models back from the
 * configuration the server returns. Each operation is an OperationContext that pairs a
 * request-building lambda with a response handler and is passed to the IOperationDispatcher; the
 * handlers deserialize the reply, write entries to the operation journal and, for the connection
 * check, show an information dialog. Saving and cancelling accept or reject pending edits on the
 * three models, while the component table is coordinated only through EventAggregator events,
 * whose replies set the NewComponentsFor*Exist and ComponentsDirty flags registered in
 * RegisterMeWith. The constructor sends a get-configuration request straight away through its own
 * default dispatcher, before SetOperationDispatcher can replace it.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using UssManagement.Helpers;
using UssManagement.Localization;
using UssManagement.Models;


namespace UssManagement.ViewModels
{
    /// <summary>
    /// Конфигурация программы. 
    /// UI - параметры доступа к серверу обновлений и параметры обновлений
    /// </summary>
    public class ConfigurationViewModel : EditableObject<ConfigurationViewModel>, IViewModel, Events.IRegisterable
    {
        #region Fields
        /// <summary>
        /// Journal that receives the start, success, error and internal-error entries;
        /// LogOperationToJournal throws ArgumentNullException if it is null, so it must be set
        /// through the constructor before any operation runs.
        /// </summary>
        private JournalViewModel _operationJournal;
        /// <summary>
        /// Aggregator used to raise the component-related events; RegisterMeWith subscribes on
        /// whichever aggregator it is given, which need not be this one.
        /// </summary>
        private Events.EventAggregator _ea;
        private IDialogService _dialogService;
        /// <summary>
        /// Executes every OperationContext built here; the constructor creates a default
        /// OperationDispatcher, and SetOperationDispatcher can replace it later.
        /// </summary>
        private IOperationDispatcher _operationDispatcher;
        /// <summary>
        /// Shared state model; UpdateConfiguration pushes the loaded schedule into it, and
        /// StateModel exposes this same instance to the view.
        /// </summary>
        private StateDomainModel _stateModel;

        /// <summary>
        ///  Признак наличия новых компонентов, которые нужно скачать в соответствии с новыми настройками.
        ///  Если есть новые компоненты - то кнопки CancelDownloadPackagesForComponentsCommand и
        ///   DownloadPackagesForNewCheckedComponentsCommand доступны.
        ///   Иначе - недоступны.
        /// </summary>
        private bool _newComponentsForDownloadExist = false;
        /// <summary>
        ///  Признак наличия новых компонентов, у которых требуется отменить скачивание пакетов согласно
        ///   новым настройкам.
        ///  Если новых компонентов - то кнопки CancelRemovePackagesForComponentsCommand и 
        ///  RemovePackagesForNewUncheckedComponentsCommand доступны
        ///   Иначе - недоступны.
        /// </summary>
        private bool _newComponentsForRemoveExist = false;
        /// <summary>
        /// Признак наличия измений в компонентах по информации от компонента Components. 
        /// </summary>
        private bool _componentsDirty = false;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Wiring order matters: the models and commands are created first because the
        /// GetConfigurationRequestHandler call at the end of the constructor may reach
        /// UpdateConfiguration, which writes into all three models.
        /// </summary>
        public ConfigurationViewModel(StateDomainModel stateModel, JournalViewModel operationJournal, 
                                      Events.EventAggregator ea, IDialogService dialogService)
        {
            InteropCommandService.LogStack();

            _stateModel = stateModel;            
            _dialogService = dialogService;            
            _operationJournal = operationJournal;
            _ea = ea;
            // Default dispatcher used by the initial configuration request in this constructor; a
            // dispatcher passed later to SetOperationDispatcher affects only later operations.
            _operationDispatcher = new OperationDispatcher();            
            // Fresh models hold their defaults until a successful GetConfiguration response
            // overwrites them; if the server has no stored configuration, these defaults stay on
            // screen.
            NetworkParametersModel = new NetworkParametersDomainModel();
            ProxyParametersModel = new ProxyParametersDomainModel();
            ScheduleParametersModel = new ScheduleParametersDomainModel();

            // Save is enabled only while the network model reports IsValid and the proxy model
            // passes IsValidModel; the schedule model plays no part in this predicate.
            SaveConfigurationCommand = new RelayCommand(SetConfigurationRequestHandler,
                            () => 
                            {
                                return (NetworkParametersModel.IsValid &&
                                        ProxyParametersModel.IsValidModel());
                            });

            GetConfigurationCommand = new RelayCommand(GetConfigurationRequestHandler);
            
            // The connection check is disabled for the directory source, since only a URL-based
            // source has a connection to test, and it also needs valid proxy values.
            CheckConnectionCommand = new RelayCommand(CheckConnectionRequestHandler,
                            () =>
                            {
                                return (ProxyParametersModel.DownloadSource != DownloadSourceOptions.FromDirectory &&
                                        ProxyParametersModel.IsValidModel());
                            });
                        
            // Enabled only for the directory source, the one case that reads SourceFromDirectory
            // when building the request.
            ChooseUpdatesDirectoryCommand = new RelayCommand(ChooseDirectoryHandler,
                            () => 
                            {
                                return (ProxyParametersModel.DownloadSource ==
                                                     DownloadSourceOptions.FromDirectory);
                            });

            //Отменить внесение изменений в текущую конфигурацию.
            CancelChangeConfigurationCommand = new RelayCommand(CancelChangeConfiguration);

            //Отменить закачку пакетов для компонентов со снятыми чекбоксами.
            CancelDownloadPackagesForComponentsCommand = new RelayCommand(
                () =>
                {
                    // Only raises the event; any action on packages is taken by the aggregator's
                    // subscribers for NeedCancelDownloadPackagesEvent.
                    _ea.Trigger(new Events.NeedCancelDownloadPackagesEvent());
                });

            //Отменить удаление пакетов для компонентов с установленными чекбоксами.
            CancelRemovePackagesForComponentsCommand = new RelayCommand(
                () =>
                {
                    // Only raises NeedCancelRemovePackagesEvent; the subscribers decide what is
                    // restored.
                    _ea.Trigger(new Events.NeedCancelRemovePackagesEvent());
                });

            //Закачать пакеты для новых компонентов со снятыми чекбоксами.
            DownloadPackagesForNewCheckedComponentsCommand = new RelayCommand(
                () =>
                {
                    // Only raises DownloadPackagesForNewCheckedComponentsEvent for the subscribers
                    // to act on.
                    _ea.Trigger(new Events.DownloadPackagesForNewCheckedComponentsEvent());
                });

            //Удалить пакеты для новых компонентов с установленными чекбоксами.
            RemovePackagesForNewUncheckedComponentsCommand = new RelayCommand(
                () =>
                {
                    // Only raises RemovePackagesForNewUncheckedComponentsEvent for the subscribers
                    // to act on.
                    _ea.Trigger(new Events.RemovePackagesForNewUncheckedComponentsEvent());
                });

            // Runs synchronously on the constructing thread, unlike Refresh, which wraps the same
            // request in Task.Run; request-side failures are caught and logged inside the handler,
            // so construction does not fail because of them.
            GetConfigurationRequestHandler();
        }
       
        #endregion Constructors

        #region Commands
        /// <summary>
        /// Команда сохранения текущих значений в программе - сохранение конфигурации.
        /// </summary>
        public RelayCommand SaveConfigurationCommand {get;set;}

        /// <summary>
        /// Команда получения текущих значений из программы - значения конфигурации из менеджера. 
        /// </summary>
        public RelayCommand GetConfigurationCommand { get; set; }
        /// <summary>
        /// Команда проверки наличия соединения с источником обновлений.
        /// </summary>
        public RelayCommand CheckConnectionCommand { get; set; }

        /// <summary>
        /// Команда отмены внесения изменений в текущую конфигурацию.
        /// </summary>
        public RelayCommand CancelChangeConfigurationCommand { get; set; }


        /// <summary>
        /// Команда выбора директории для источника закачки обновлений.
        /// </summary>
        public RelayCommand ChooseUpdatesDirectoryCommand { get; set; }

        /// <summary>
        /// Команда отмены закачки обновлений для компонентов, у которых
        /// IsChecked - false при условии, что ранее закачанные обновления не будут
        /// удаляться из репозитория в случае, если они могут понадобиться другим компонентам.
        /// </summary>
        public RelayCommand CancelDownloadPackagesForComponentsCommand { get; set; }

        /// <summary>
        /// Команда отмены удаления ранее закачанных обновлений из репозитория
        /// для компонентов, у которых IsChecked - true.
        /// </summary>
        public RelayCommand CancelRemovePackagesForComponentsCommand { get; set; }

        /// <summary>
        /// Команда закачки обновлений для новых компонентов, у которых IsChecked - false.
        /// </summary>
        public RelayCommand DownloadPackagesForNewCheckedComponentsCommand { get; set; }

        /// <summary>
        /// Команда удаления ранее закачанных обновлений
        /// из репозитория для новых компонентов, у которых IsChecked - true.
        /// </summary>
        public RelayCommand RemovePackagesForNewUncheckedComponentsCommand { get; set; }
        #endregion Commands

        #region Properties
        /// <summary>
        /// Параметры доступа к сети.
        /// </summary>
        public NetworkParametersDomainModel NetworkParametersModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Параметры прокси-сервера.
        /// </summary>
        public ProxyParametersDomainModel ProxyParametersModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Параметры расписания повторного скачивания обновлений
        /// </summary>
        public ScheduleParametersDomainModel ScheduleParametersModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Состояние программы. Модель.
        /// </summary>
        public StateDomainModel StateModel
        {
            // Returns the instance given to the constructor, so the view and UpdateConfiguration
            // share the same schedule information.
            get
            {
                return _stateModel;
            }
        }

        /// <summary>
        /// Признак наличия новых компонентов, которые нужно скачать в соответствии с новыми настройками.
        /// Если есть новые компоненты - то кнопки CancelDownloadPackagesForComponentsCommand и 
        /// DownloadPackagesForNewCheckedComponentsCommand доступны. Иначе - недоступны.
        /// </summary>
        public bool NewComponentsForDownloadExist
        {
            get
            {
                return _newComponentsForDownloadExist;
            }
            set
            {
                // Set from the NewComponentsForDownloadExistEvent handler registered in
                // RegisterMeWith.
                SetProperty(ref _newComponentsForDownloadExist, value);
            }
        }

        /// <summary>
        /// Признак наличия новых компонентов, у которых требуется отменить скачивание пакетов согласно
        /// новым настройкам.
        /// Если новых компонентов - то кнопки CancelRemovePackagesForComponentsCommand и
        /// RemovePackagesForNewUncheckedComponentsCommand доступны. Иначе - недоступны.
        /// </summary>
        public bool NewComponentsForRemoveExist
        { 
            get
            {
                return _newComponentsForRemoveExist;
            }
            set
            {
                // Set from the NewComponentsForRemoveExistEvent handler registered in
                // RegisterMeWith.
                SetProperty(ref _newComponentsForRemoveExist, value);
            }
        }

        /// <summary>
        /// Признак наличия измененных данных в таблице компонентов.
        /// </summary>
        public bool ComponentsDirty
        {
            get
            {
                return _componentsDirty;
            }
            set
            {
                // Set from ComponentsDirtyChangedEvent; Save, Cancel and UpdateConfiguration check
                // it to decide whether to raise the accept or reject event for the components.
                SetProperty(ref _componentsDirty, value);
            }
        }

        #endregion Properties

        #region Methods
        public string UpdateServerUrl
        {
            get
            {                
                // Localized resource text that serves two purposes: GetCurrentConfigurationForSet
                // sends it as the URL for the KbServer source, and UpdateConfiguration searches
                // for it inside a loaded URL to recognize that source again.
                return Strings.lbUpdateSite;
            }
        }

        public void SetOperationDispatcher(IOperationDispatcher operationDispatcher)
        {
            // Null is rejected before assignment, so _operationDispatcher never becomes null
            // through this method; the exception's parameter name is the type name of the concrete
            // OperationDispatcher.
            InteropCommandService.LogStack();

            if (operationDispatcher == null)
            {
                throw new ArgumentNullException(typeof(OperationDispatcher).Name);
            }

            _operationDispatcher = operationDispatcher;
        }

        //IRegisterable
        public void RegisterMeWith(Events.EventAggregator ea)
        {
            // Each handler below only copies the event's flag into a property; the component view
            // raises these events and the flags are read back here.
            if (ea == null)
            {
                throw new ArgumentNullException(typeof(Events.EventAggregator).Name);
            }

            //Регистрация обработчика события - изменение информации о том,
            // существуют ли новые компоненты - нужно-не нужно скачивать для них пакеты обновлений.            
            ea.Register<Events.NewComponentsForDownloadExistEvent>(
                (ev) =>
                {
                    // Mirrors the component side's IsExist value; no other state changes.
                    NewComponentsForDownloadExist = ev.IsExist;
                });

            // Same pattern as above, for components whose downloaded packages are due to be
            // removed.
            ea.Register<Events.NewComponentsForRemoveExistEvent>(
                (ev) =>
                {
                    NewComponentsForRemoveExist = ev.IsExist;
                });

            //Регистрация обработчика события - обновление информации о наличии необходимости серверной
            //настройки при получении информации об изменениях в компонентах Components.
            ea.Register<Events.ComponentsDirtyChangedEvent>(
                (ev) =>
                {
                    // Only the debug log records the notification; the flag is what later makes
                    // Save, Cancel and UpdateConfiguration raise the components accept or reject
                    // events.
                    InteropCommandService.LogDebug("Notification about unsaved components changes has been received.");
                    ComponentsDirty = ev.IsDirty;
                });
        }

        /// <summary>
        /// Добавление записи в оперативный журнал.
        /// </summary>
        /// <param name="eventName">Имя события</param>
        /// <param name="eventDescription">Описание события</param>
        /// <param name="operationStatus">Статус операции</param>
        private void LogOperationToJournal(string eventName, string eventDescription,
                                        JournalStatus operationStatus)
        {
            // Builds one journal entry whose timestamp is whole seconds since 1970-01-01, computed
            // from the current UTC time.
            InteropCommandService.LogStack();

            if (_operationJournal == null)
            {
                throw new ArgumentNullException(typeof(JournalViewModel).Name);
            }
            
            // Kind is not consulted when DateTime values are subtracted, so the result depends
            // only on the tick difference from UtcNow; for example, 90.4 seconds after the epoch
            // gives a TimeSpan of 90.4 seconds.
            DateTime startDateUtc = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified);
            // Convert.ToInt64 rounds the double to the nearest whole number instead of truncating,
            // so 90.4 becomes 90 and 90.6 becomes 91.
            long currentUtcUnixTime = Convert.ToInt64((DateTime.UtcNow - startDateUtc).TotalSeconds);

            _operationJournal.AddEntry(new JournalEntry
            {
                Status = operationStatus,
                DateAndTime = currentUtcUnixTime,
                EventName = eventName,
                EventDescription = eventDescription
            });
        }

        private void LogException(string errorMessage)
        {
            // Writes only to the debug log; callers that also want a journal entry add their own
            // internal-error entry afterwards.
            InteropCommandService.LogStack();

            InteropCommandService.LogDebug(errorMessage);
        }

        /// <summary>
        /// Подготовить информацию об ошибке, произошедшей при выполнении операции.
        /// </summary>
        /// <param name="retCode"></param>
        /// <param name="errorDescription"></param>
        /// <returns>Текстовое описание ошибки</returns>
        private string CreateOperationErrorInfo(int retCode, string errorDescription)
        {
            // Produces the text "<journalErrorCode> <retCode>, <journalErrorDescription>
            // <description>"; for retCode 5 and description X that is the error-code label, " 5,
            // ", the description label, then " X".
            InteropCommandService.LogStack();

            // 512 is only the starting capacity; longer descriptions make the builder grow.
            StringBuilder journalOpErrorInfo = new StringBuilder(512);
            journalOpErrorInfo.Append(Strings.journalErrorCode);
            journalOpErrorInfo.Append(" ");
            journalOpErrorInfo.Append(retCode);
            journalOpErrorInfo.Append(", ");
            journalOpErrorInfo.Append(Strings.journalErrorDescription);
            journalOpErrorInfo.Append(" ");
            journalOpErrorInfo.Append(errorDescription);
            return journalOpErrorInfo.ToString();
        }

        /// <summary>
        /// Обновить конфигурацию на вкладке настроек.
        /// </summary>
        public async void Refresh()
        {
            // Fire-and-forget: as an async void method, Refresh returns to its caller at the first
            // await, and the configuration request then runs on a thread-pool thread.
            InteropCommandService.LogStack();

            // GetConfigurationRequestHandler catches and logs its own exceptions, so the awaited
            // task normally completes without faulting.
            await GetConfigurationRequestHandlerAsync();
        }

        /// <summary>
        /// Обработчик события, вызываемого при выборе директории для источника закачки.
        /// </summary>
        protected void ChooseDirectoryHandler()
        {
            // Lets the user pick the folder used as the update source; the dialog is disposed when
            // the using block ends.
            InteropCommandService.LogStack();

            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                // Preselects the currently stored folder so the dialog opens there when the
                // directory source is active.
                if (ProxyParametersModel.DownloadSource == DownloadSourceOptions.FromDirectory)
                {
                    if (ProxyParametersModel.SourceFromDirectory != String.Empty || ProxyParametersModel.SourceFromDirectory != null)
                    {
                        fbd.SelectedPath = ProxyParametersModel.SourceFromDirectory;
                    }
                }

                // Only an OK result changes SourceFromDirectory; cancelling or closing the dialog
                // leaves the previous path in place.
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    ProxyParametersModel.SourceFromDirectory = fbd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Обработчик события, вызываемого при нажатии кнопки Сохранить (конфигурацию) окна Настройки.
        /// </summary>
        protected void SetConfigurationRequestHandler()
        {
            // Sends the edited settings to the server, then accepts the local edits only if
            // nothing was thrown on the request side.
            InteropCommandService.LogStack();

            // Set by either catch block; it gates both the AcceptChanges calls in finally and the
            // internal-error journal entry after it.
            bool isExceptionOccur = false;

            try
            {
                // The lambda builds the XML request body from the current model values when the
                // context invokes it, and SetConfigurationResponseHandler processes the reply.
                OperationContext commonCtx = new OperationContext(OperationContextName.SetConfigurationCtx,
                                                                  false,
                                                                  () =>
                                                                  {
                                                                      // Besides building the DTO, this call rewrites
                                                                      // ProxyParametersModel.Url and, for the local-server
                                                                      // and directory sources, Type, so the model ends up
                                                                      // matching what is sent.
                                                                      DownloadSettingsDto newConfiguration = GetCurrentConfigurationForSet();
                                                                      SetConfigurationCommandRequest requestBody = new SetConfigurationCommandRequest
                                                                      {
                                                                          DownloadSettings = newConfiguration
                                                                      };
                                                                      var requestDto = new DownloadServerCommandRequestTemplate<SetConfigurationCommandRequest>
                                                                      {
                                                                          RequestBody = requestBody
                                                                      };
                                                                      // The request is a
                                                                      // DownloadServerCommandRequestTemplate wrapping a
                                                                      // SetConfigurationCommandRequest, serialized to an
                                                                      // XML string.
                                                                      return SerializationHelper.SerializeObjectToXmlString(requestDto);
                                                                  },
                                                                  SetConfigurationResponseHandler);
                // The start entry is written before ExecuteCommand, so a failed request still
                // leaves a start entry followed by the internal-error entry.
                LogOperationToJournal(Strings.journalEventSetConfiguration,
                                                  Strings.journalOpStart,
                                                  JournalStatus.Information);

                // Any exception thrown from ExecuteCommand lands in the catch blocks below, which
                // skip the UpdateComponentsInfoEvent on the next line.
                _operationDispatcher.ExecuteCommand(commonCtx);
                // Raised as soon as ExecuteCommand returns, without regard to the RetCode the
                // response handler received.
                _ea.Trigger(new Events.UpdateComponentsInfoEvent());
                
            }
            catch (InvalidOperationException e)
            {
                // Both catch blocks do the same thing; the InvalidOperationException branch
                // differs only in being listed separately.
                isExceptionOccur = true;
                string errorMessage = Strings.exceptionProcessOpRequest + "SetConfiguration. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);

            }
            catch (System.Exception e)
            {
                isExceptionOccur = true;
                string errorMessage = Strings.exceptionProcessOpRequest + "SetConfiguration. " + 
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }
            finally
            {
                //Если есть изменения в параметрах прокси-сервера- применяем их
                //Если есть изменения в параметрах подключения - тоже применяем
                if (!isExceptionOccur && ProxyParametersModel.IsDirty == true)
                {
                    // The accept steps in finally depend only on isExceptionOccur from the request
                    // side, so a server reply with a non-zero RetCode does not prevent the local
                    // edits from being accepted.
                    ProxyParametersModel.AcceptChanges();
                }

                // Each model is accepted separately and only when it reports IsDirty, so models
                // with no edits are left as they are.
                if (!isExceptionOccur && NetworkParametersModel.IsDirty == true)
                {
                    NetworkParametersModel.AcceptChanges();
                }

                // The schedule model is accepted under the same rule as the proxy and network
                // models.
                if (!isExceptionOccur && ScheduleParametersModel.IsDirty == true)
                {
                    ScheduleParametersModel.AcceptChanges();
                }

                // Pending component edits are accepted through the aggregator, because this class
                // keeps no component data itself.
                if (!isExceptionOccur && ComponentsDirty == true)
                {
                    //Создать настройки для компонентов (если есть несохраненные изменения).
                    _ea.Trigger(new Events.ComponentsNeedAcceptChangesEvent());
                }
            }
            // Runs after the finally block, so the internal-error entry follows the start entry
            // written earlier; its status is Information rather than Error.
            if (isExceptionOccur)
            {
                LogOperationToJournal(Strings.journalEventSetConfiguration,
                                                  Strings.journalInternalError,
                                                  JournalStatus.Information);
            }


        }

        /// <summary>
        /// Обработчик ответа сервера на операцию сохранения конфигурации.
        /// </summary>
        /// <param name="operationResult">Результат операции</param>
        protected void SetConfigurationResponseHandler(IOperationResult operationResult)
        {
            // Turns the server's reply to SetConfiguration into exactly one journal entry:
            // success, error with code and description, or internal error.
            InteropCommandService.LogStack();

            bool isExceptionOccur = false;
            try
            {
                // A null result or a result that is not a SyncOperationResult throws here and ends
                // in the catch blocks, which log it and add the internal-error journal entry.
                if (operationResult == null)
                {
                    throw new ArgumentNullException(typeof(IOperationResult).Name);
                }

                var syncOperationResult = operationResult as SyncOperationResult;
                if (syncOperationResult == null)
                {
                    throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
                }

                // Deserializes DtoResponseObjectXml into the response template; a malformed XML
                // string makes the deserializer throw, which the catch blocks handle.
                var responseTemplateDto = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<SetConfigurationCommandResponse>>(syncOperationResult.DtoResponseObjectXml);
                // Any non-zero RetCode counts as failure; the entry combines journalOpFinishError
                // with CreateOperationErrorInfo on the next lines, e.g. code 3 gives the
                // error-code label followed by " 3, " and the description.
                if (responseTemplateDto.RetCode != 0)
                {
                    LogOperationToJournal(Strings.journalEventSetConfiguration,
                                                  Strings.journalOpFinishError + Environment.NewLine +
                                                    CreateOperationErrorInfo(responseTemplateDto.RetCode,
                                                                         responseTemplateDto.Description),
                                                  JournalStatus.Error);
                    // Returning here leaves the success entry unwritten; isExceptionOccur is still
                    // false, so no internal-error entry is added either.
                    return;
                }

                LogOperationToJournal(Strings.journalEventSetConfiguration,
                                                  Strings.journalOpFinishSuccess,
                                                  JournalStatus.Information);
            }
            catch (InvalidOperationException e)
            {
                isExceptionOccur = true;
                string errorMessage = Strings.exceptionProcessOpResponse + "SetConfiguration. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);

            }
            catch (System.Exception e)
            {
                isExceptionOccur = true;
                string errorMessage = Strings.exceptionProcessOpResponse + "SetConfiguration. " + 
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }

            // Reached only after an exception, since a successful path or a RetCode error already
            // wrote its own entry.
            if (isExceptionOccur)
            {
                LogOperationToJournal(Strings.journalEventSetConfiguration,
                                                  Strings.journalInternalError,
                                                  JournalStatus.Information);
            }
        }

        /// <summary>
        /// Wraps the synchronous request in Task.Run so that Refresh can await it without blocking
        /// its caller while ExecuteCommand runs.
        /// </summary>
        private async Task GetConfigurationRequestHandlerAsync()
        {
            InteropCommandService.LogStack();

            await Task.Run(() =>
                            {
                                GetConfigurationRequestHandler();
                            });
        }

        /// <summary>
        /// Обработчик события, вызываемого при нажатии Получить (конфигурацию) на окне настроек.
        /// </summary>
        protected void GetConfigurationRequestHandler()
        {
            // Requests the stored configuration; unlike Save and CheckConnection, it writes no
            // journal entries on the request side and only logs exceptions to the debug log.
            InteropCommandService.LogStack();

            try
            {
                // The request body is an empty GetConfigurationCommandRequest;
                // GetConfigurationResponseHandler fills the models from the reply.
                OperationContext commonCtx = new OperationContext(OperationContextName.GetConfigurationCtx,
                                                                  false,
                                                                  () =>
                                                                  {
                                                                      var request = new GetConfigurationCommandRequest();
                                                                      var requestDto = new DownloadServerCommandRequestTemplate<GetConfigurationCommandRequest>
                                                                      {
                                                                          RequestBody = request
                                                                      };
                                                                      return SerializationHelper.SerializeObjectToXmlString(requestDto);
                                                                  },
                                                                  GetConfigurationResponseHandler);

                // Exceptions from ExecuteCommand are logged and swallowed, so callers such as the
                // constructor and Refresh keep running with whatever the models already hold.
                _operationDispatcher.ExecuteCommand(commonCtx);
                //и далее получаем успешный ответ на операцию - нужно обновить настройки
                //на Properties - обновляются поля класса узла Proxy.
                
            }
            catch (InvalidOperationException e)
            {
                string errorMessage = Strings.exceptionProcessOpRequest + "GetConfiguration. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);

            }
            catch (System.Exception e)
            {
                string errorMessage = Strings.exceptionProcessOpRequest + "GetConfiguration. " + 
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }
        }

        /// <summary>
        /// Обработчик ответа сервера на операцию получения конфигурации.
        /// </summary>
        /// <param name="operationResult">Результат операции</param>
        protected void GetConfigurationResponseHandler(IOperationResult operationResult)
        {
            // Copies a successful configuration reply into the models; failures and an absent
            // configuration leave the models unchanged and write nothing to the journal.
            InteropCommandService.LogStack();

            try
            {
                // Null or wrong-typed results throw here and are only logged to the debug log by
                // the catch blocks below.
                if (operationResult == null)
                {
                    throw new ArgumentNullException(typeof(IOperationResult).Name);
                }

                var syncOperationResult = operationResult as SyncOperationResult;
                if (syncOperationResult == null)
                {
                    throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
                }

                // Same template shape as the Set reply, carrying a GetConfigurationCommandResponse
                // whose DownloadSettings holds the stored configuration.
                var responseTemplateDto = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<GetConfigurationCommandResponse>>(syncOperationResult.DtoResponseObjectXml);
                // The || short-circuits, so ResponseBody is read only when RetCode is 0; if
                // RetCode is 0 but ResponseBody is null, the resulting NullReferenceException goes
                // to the generic catch and is only logged.
                if (responseTemplateDto.RetCode != 0 || responseTemplateDto.ResponseBody.DownloadSettings == null)
                {
                    //Операция завершилась ошибкой либо конфигурации в файле еще нет
                    //и поэтому нет смысла обновлять - данные по умолчанию в ProxyParametersModel и ScheduleParametersModel.
                    //и NetworkParametersModel
                    return;
                }

                // Exceptions thrown in UpdateConfiguration, such as a URL that UriBuilder rejects
                // or a null Proxy section, also land in this method's catch blocks.
                UpdateConfiguration(responseTemplateDto.ResponseBody.DownloadSettings);
            }
            catch (InvalidOperationException e)
            {
                string errorMessage = Strings.exceptionProcessOpResponse + "GetConfiguration. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);

            }
            catch (System.Exception e)
            {
                string errorMessage = Strings.exceptionProcessOpResponse + "GetConfiguration. " + 
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }
        }

        /// <summary>
        /// Обработчик события, вызываемого при нажатии кнопки Тестировать
        /// (проверка соединения) на окне Настройки.
        /// </summary>
        protected void CheckConnectionRequestHandler()
        {
            // Tests the source URL and proxy from the current edits without saving them; the reply
            // arrives in CheckConnectionResponseHandler.
            InteropCommandService.LogStack();

            bool isExceptionOccur = false;

            try
            {
                // This context passes true where Get and Set pass false, and its handler is the
                // only one that expects an AsyncOperationResult.
                OperationContext commonCtx = new OperationContext(OperationContextName.CheckConnectionCtx,
                                                                  true,
                                                                  () =>
                                                                  {
                                                                      // The full settings are built, but only Proxy and
                                                                      // Url go into the request; building them still
                                                                      // rewrites ProxyParametersModel.Url and Type as a
                                                                      // side effect.
                                                                      DownloadSettingsDto configurationForCheck = GetCurrentConfigurationForSet();
                                                                      CheckConnectionCommandRequest requestBody = new CheckConnectionCommandRequest
                                                                      {
                                                                          Proxy = configurationForCheck.Proxy,
                                                                          Url = configurationForCheck.Url
                                                                      };
                                                                      var requestDto = new DownloadServerCommandRequestTemplate<CheckConnectionCommandRequest>
                                                                      {
                                                                          RequestBody = requestBody
                                                                      };
                                                                      return SerializationHelper.SerializeObjectToXmlString(requestDto);
                                                                  },
                                                                  CheckConnectionResponseHandler);
                // The start entry is written before ExecuteCommand, matching the Save flow.
                LogOperationToJournal(Strings.journalEventCheckConnection,
                                                  Strings.journalOpStart,
                                                  JournalStatus.Information);

                // A thrown exception skips nothing else here except normal completion; the catch
                // blocks and the check below then add the internal-error entry.
                _operationDispatcher.ExecuteCommand(commonCtx);
                
            }
            catch (InvalidOperationException e)
            {
                isExceptionOccur = true;
                string errorMessage = Strings.exceptionProcessOpRequest + "CheckConnection. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }
            catch (System.Exception e)
            {
                isExceptionOccur = true;
                string errorMessage = Strings.exceptionProcessOpRequest + "CheckConnection. " + 
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }

            // Added once, after either catch block; status is Information, as in the other
            // handlers.
            if (isExceptionOccur)
            {
                LogOperationToJournal(Strings.journalEventCheckConnection, Strings.journalInternalError,
                                                  JournalStatus.Information);
            }
        }

        /// <summary>
        /// Обработчик результата операции "тестировать" соединение.
        /// </summary>
        /// <param name="operationResult">Результат операции</param>
        protected void CheckConnectionResponseHandler(IOperationResult operationResult)
        {
            // Every path ends in the finally block, which shows exactly one information dialog;
            // the journal gets a result entry, an error entry or an internal-error entry.
            InteropCommandService.LogStack();

            bool isExceptionOccur = false;
            // Starts empty; a branch below replaces it, and the dialog in finally shows whatever
            // value it holds by then.
            string dialogMessage = string.Empty;

            try
            {
                if (operationResult == null)
                {
                    throw new ArgumentNullException(typeof(IOperationResult).Name);
                }

                // Here the result must be an AsyncOperationResult; a SyncOperationResult would
                // throw ArgumentException and lead to the internal-error dialog.
                var asyncOperationResult = operationResult as AsyncOperationResult;
                if (asyncOperationResult == null)
                {
                    throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(AsyncOperationResult).Name);
                }

                // Only Completed and Failed are handled; for any other AsyncStatus no case
                // matches, no journal entry is written, and the dialog in finally shows the empty
                // dialogMessage.
                switch (asyncOperationResult.AsyncStatus)
                {                    
                    case AsyncOperationStatus.Completed:
                        // The XML is deserialized only for Completed, because a Failed result is
                        // described by ErrorCode and ErrorDescription instead.
                        var checkConnectionResponseTemplateDto = 
                                 SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<CheckConnectionCommandResponse>>(asyncOperationResult.DtoResponseObjectXml);
                        // A completed operation can still report no connection; that outcome is
                        // logged with Information status and includes the server's Description.
                        if (checkConnectionResponseTemplateDto.ResponseBody.Connection)
                        {
                            dialogMessage = Strings.journalTestConnectionSuccess;
                            LogOperationToJournal(Strings.journalEventCheckConnection,
                                                  Strings.journalTestConnectionSuccess,
                                                  JournalStatus.Information);
                        }
                        else
                        {
                            // The dialog text uses "\n", while the journal text uses
                            // Environment.NewLine.
                            dialogMessage = Strings.journalTestConnectionFail + "\n" + Strings.journalDialogCheckConnectionText;
                            LogOperationToJournal(Strings.journalEventCheckConnection, Strings.journalTestConnectionFail + Environment.NewLine +
                                                  Strings.journalErrorDescription + checkConnectionResponseTemplateDto.Description,
                                                  JournalStatus.Information);
                        }
                        break;
                    case AsyncOperationStatus.Failed:
                        // Failure of the operation itself shows the same dialog text as a missing
                        // connection, but the journal entry carries Error status and the code and
                        // description from CreateOperationErrorInfo.
                        dialogMessage = Strings.journalTestConnectionFail + "\n" + Strings.journalDialogCheckConnectionText;
                        LogOperationToJournal(Strings.journalEventCheckConnection, Strings.journalOpFinishError + Environment.NewLine +
                                                  CreateOperationErrorInfo(asyncOperationResult.ErrorCode,
                                                                         asyncOperationResult.ErrorDescription),
                                                  JournalStatus.Error);
                        break;
                }
            }
            catch (InvalidOperationException e)
            {
                isExceptionOccur = true;
                dialogMessage = Strings.journalInternalError + "\n" + Strings.journalDialogCheckConnectionText;
                string errorMessage = Strings.exceptionProcessOpResponse + "CheckConnection. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }
            catch (System.Exception e)
            {
                isExceptionOccur = true;
                dialogMessage = Strings.journalInternalError + "\n" + Strings.journalDialogCheckConnectionText;
                string errorMessage = Strings.exceptionProcessOpResponse + "CheckConnection. " +
                                        Strings.exceptionReason + e.Message;
                LogException(errorMessage);
            }
            finally
            {
                // Inside finally, so the dialog appears even after an exception, showing the
                // internal-error text set in the catch blocks.
                _dialogService.ShowDialog<InformationDialogModel>(new InformationDialogModel
                                                            {
                                                                Title = Strings.journalDialogCheckConnectionTitle,
                                                                InformationText = dialogMessage
                                                            });
            }

            // Written after the dialog is shown, so on an exception the internal-error entry is
            // added once the user has seen the dialog.
            if (isExceptionOccur)
            {
                LogOperationToJournal(Strings.journalEventCheckConnection, Strings.journalInternalError,
                                                  JournalStatus.Information);
            }
        }

        /// <summary>
        /// Обработчик события, вызываемого при нажатии Отмена на странице Настройки.
        /// </summary>
        protected void CancelChangeConfiguration()
        {
            // Rolls back the edits in each dirty model and asks the component side to roll back
            // its edits; models without edits are left as they are.
            InteropCommandService.LogStack();

            if (ProxyParametersModel.IsDirty == true)
            {
                ProxyParametersModel.RejectChanges();
            }

            if (NetworkParametersModel.IsDirty == true)
            {
                NetworkParametersModel.RejectChanges();
            }

            if (ScheduleParametersModel.IsDirty == true)
            {
                ScheduleParametersModel.RejectChanges();
            }

            // Component edits are rejected only when the last ComponentsDirtyChangedEvent reported
            // them dirty.
            if (ComponentsDirty == true)
            {
                //Успешно применить - отменить изменения в компонентах (если они есть)
                _ea.Trigger(new Events.ComponentsNeedRejectChangesEvent());
            }
        }
        
        /// <summary>
        /// Добавление специального префикса "https://" для адреса сервера в случае, если в нем нет схемы
        /// </summary>
        private string GetPreparedServerUrl(string rawUrl)
        {
            InteropCommandService.LogStack();

            string preparedValue = rawUrl;
            string specialPrefix = "https://";

            // IndexOf on a null rawUrl throws NullReferenceException, and callers let it reach
            // their catch blocks.
            if (preparedValue.IndexOf("://") == -1)
            {
                preparedValue = specialPrefix + preparedValue;
            }

            return preparedValue;
        }

        /// <summary>
        /// Получить текущую конфигурацию для установки на сервере. 
        /// </summary>
        /// <returns>Конфигурация</returns>
        protected DownloadSettingsDto GetCurrentConfigurationForSet()
        {
            // Builds the DTO sent by Save and CheckConnection from the models' current values, and
            // normalizes ProxyParametersModel.Url and Type in the process.
            InteropCommandService.LogStack();

            // The model values are converted to unsigned integers; text such as "70000" for a
            // UInt16 field throws OverflowException and non-numeric text throws FormatException,
            // and in both cases the operation stops.
            var downloadParametersDto = new DownloadParametersDto
            {
                DaysStorePerformedTasks = Convert.ToUInt16(NetworkParametersModel.DaysStorePerformedTasks),
                DownloadBlockSize = Convert.ToUInt32(NetworkParametersModel.DownloadBlockSize),
                RetryDownloadCount = Convert.ToUInt16(NetworkParametersModel.RetryDownloadCount),
                StoreUpdatesCount = Convert.ToUInt16(NetworkParametersModel.StoreUpdatesCount),
                DownloadTimeout = Convert.ToUInt32(NetworkParametersModel.DownloadTimeout),
                WaitTimeRetryDownload = Convert.ToUInt32(NetworkParametersModel.WaitTimeRetryDownload)
            };

            // DownloadFrequency is sent as its enum name, which UpdateConfiguration parses back
            // with Enum.TryParse when the configuration is loaded.
            var taskSchedulerDto = new DownloadTaskScheduleDto
            {
                UpdateFrequency = ScheduleParametersModel.DownloadFrequency.ToString(),
                DayOfMonth = ScheduleParametersModel.DayOfMonth,
                DayOfWeek = ScheduleParametersModel.DayOfWeek,
                Hour = ScheduleParametersModel.Hour
            };                       

            // The Url and Type writes happen inside an Untrack scope on the proxy model, and the
            // scope ends before the DTO reads those properties back.
            using (UntrackedContext<ProxyParametersDomainModel>.Untrack(ProxyParametersModel))
            {
                // Url always ends up derived from the chosen source; a DownloadSource outside
                // these three cases leaves Url and Type untouched.
                switch (ProxyParametersModel.DownloadSource)
                {
                    //1) Хотим скачивать на сервер обновлений - значит url не модифицирем, но добавим префикс https://
                    //если его нет.
                    case DownloadSourceOptions.KbServer:
                        ProxyParametersModel.Url = GetPreparedServerUrl(UpdateServerUrl);
                        break;
                    //2) Хотим скачивать от локального сервера обновлений.
                    //Если свойства не менялись (то есть еще ни разу не выставлялись,
                    //то даже не пытаемся сбрасывать IsDirty, так как в настройках изменений
                    //не было - постоянное изменение IsDirty- оно только нужно, чтобы была возможность
                    //выдавать диалог подтверждения отмены применения новой конфигурации!!!!)
                    case DownloadSourceOptions.LocalServer:
                        ProxyParametersModel.Url = GetPreparedServerUrl(ProxyParametersModel.SourceLocalServer);
                        ProxyParametersModel.Type = ProxyOptions.none;
                        break;
                    //3) В прокси сервере нет необходимости
                    case DownloadSourceOptions.FromDirectory:
                        // The folder path is sent unchanged as Url, with no scheme added, which
                        // lets UpdateConfiguration recognize it as a file URI on reload.
                        ProxyParametersModel.Url = ProxyParametersModel.SourceFromDirectory;
                        ProxyParametersModel.Type = ProxyOptions.none;
                        break;
                }
            }
            

            // Read after the switch, so Type reflects the forced none for local-server and
            // directory sources; a Port above 65535 throws OverflowException in Convert.ToUInt16.
            var proxySettingsDto = new ProxySettingsDto
            {
                Type = ProxyParametersModel.Type.ToString(),
                Address = ProxyParametersModel.Address,
                Port = Convert.ToUInt16(ProxyParametersModel.Port),
                UseAuthorization = ProxyParametersModel.UseAuthorization,
                User = ProxyParametersModel.User,
                Password = ProxyParametersModel.Password
            };

            // Url comes from the model value set in the switch above, so the DTO and the proxy
            // model hold the same URL.
            return new DownloadSettingsDto
            {
                Url = ProxyParametersModel.Url,
                Proxy = proxySettingsDto,
                TaskSchedule = taskSchedulerDto,
                DownloadParameters = downloadParametersDto
            };
        }

        /// <summary>
        /// Обновить конфигурацию на GUI.
        /// </summary>
        /// <param name="newSettings">Новые настройки для отображения на GUI</param>
        protected void UpdateConfiguration(DownloadSettingsDto newSettings)
        {
            // Reverses GetCurrentConfigurationForSet: the source type is inferred from the loaded
            // URL, and each model is filled and then accepted so it no longer reports IsDirty.
            InteropCommandService.LogStack();

            //ProxyParametersModel не экземпляр IDirtyChecking, поэтому устанавливаем все его свойства сами,
            //после чего явно вызываем его AcceptChanges, чтобы он перешел в clean-состояние.
            using (UntrackedContext<ProxyParametersDomainModel>.Untrack(ProxyParametersModel))
            {
                // UriBuilder treats text without a scheme as an http address and a rooted local
                // path as a file URI; AbsoluteUri and IsFile below are read from this parsed form.
                var uriAnalyzer = new UriBuilder(newSettings.Url).Uri;

                //1) Если обновляем через сервер обновлений - то 
                if (uriAnalyzer.AbsoluteUri.IndexOf(UpdateServerUrl) != -1)
                {
                    // Chosen when the update-server text occurs anywhere in the absolute URI; this
                    // check runs before the file check, so it takes priority.
                    ProxyParametersModel.DownloadSource = DownloadSourceOptions.KbServer;
                }
                else
                {
                    //2) Если обновляем через директорию - то 
                    if (uriAnalyzer.IsFile)
                    {
                        // For a file URI the raw Url string is kept as the folder, matching what
                        // GetCurrentConfigurationForSet sends for the directory source.
                        ProxyParametersModel.DownloadSource = DownloadSourceOptions.FromDirectory;
                        ProxyParametersModel.SourceFromDirectory = newSettings.Url;
                    }
                    //3) Иначе - через локальный сервер
                    else
                    {
                        ProxyParametersModel.DownloadSource = DownloadSourceOptions.LocalServer;
                        ProxyParametersModel.SourceLocalServer = GetPreparedServerUrl(newSettings.Url);
                    }
                }

                ProxyParametersModel.Url = uriAnalyzer.IsFile ? newSettings.Url : GetPreparedServerUrl(newSettings.Url);

                // If Type does not name a ProxyOptions member, TryParse fails and proxy is left at
                // the enum's default value, which is then stored.
                ProxyOptions proxy;
                Enum.TryParse<ProxyOptions>(newSettings.Proxy.Type, out proxy);
                ProxyParametersModel.Type = proxy;
                ProxyParametersModel.Address = newSettings.Proxy.Address;
                // The numeric port is stored as text in the model, the reverse of the
                // Convert.ToUInt16 in GetCurrentConfigurationForSet.
                ProxyParametersModel.Port = Convert.ToString(newSettings.Proxy.Port);
                ProxyParametersModel.UseAuthorization = newSettings.Proxy.UseAuthorization;
                ProxyParametersModel.User = newSettings.Proxy.User;
                ProxyParametersModel.Password = newSettings.Proxy.Password;
            }

            // The proxy model is accepted only if it still reports IsDirty after the untracked
            // writes, so that the loaded values count as its unchanged state.
            if (ProxyParametersModel.IsDirty == true)
            {
                ProxyParametersModel.AcceptChanges();
            }

            // A missing TaskSchedule section switches the schedule off; a present one whose
            // frequency name cannot be parsed falls back to weekly.
            using (UntrackedContext<ScheduleParametersDomainModel>.Untrack(ScheduleParametersModel))
            {
                if (newSettings.TaskSchedule != null)
                {
                    TaskSchedulerOptions downloadFreqParsed;
                    // E.g. UpdateFrequency "weekly" parses directly, while an unknown name also
                    // yields TaskSchedulerOptions.weekly.
                    ScheduleParametersModel.DownloadFrequency = (Enum.TryParse<TaskSchedulerOptions>(newSettings.TaskSchedule.UpdateFrequency,
                                                                out downloadFreqParsed))
                                                              ? (downloadFreqParsed) : TaskSchedulerOptions.weekly;
                    ScheduleParametersModel.DayOfMonth = newSettings.TaskSchedule.DayOfMonth;
                    ScheduleParametersModel.DayOfWeek = newSettings.TaskSchedule.DayOfWeek;
                    ScheduleParametersModel.Hour = newSettings.TaskSchedule.Hour;
                }
                else
                {
                    // With no schedule section, only DownloadFrequency changes; DayOfMonth,
                    // DayOfWeek and Hour keep their previous values.
                    ScheduleParametersModel.DownloadFrequency = TaskSchedulerOptions.disable;
                }
            }

            // Accepted under the same rule as the proxy model, so loaded schedule values are not
            // treated as user edits.
            if (ScheduleParametersModel.IsDirty == true)
            {
                ScheduleParametersModel.AcceptChanges();
            }

            // Numeric limits are stored as strings for editing; a null DownloadParameters section
            // throws here, and the exception reaches GetConfigurationResponseHandler's catch
            // blocks.
            using (UntrackedContext<NetworkParametersDomainModel>.Untrack(NetworkParametersModel))
            {
                // Each value is converted with Convert.ToString, the reverse of the
                // Convert.ToUInt16 and Convert.ToUInt32 calls used when sending.
                NetworkParametersModel.DownloadBlockSize = Convert.ToString(newSettings.DownloadParameters.DownloadBlockSize);
                NetworkParametersModel.DownloadTimeout = Convert.ToString(newSettings.DownloadParameters.DownloadTimeout);
                NetworkParametersModel.WaitTimeRetryDownload = Convert.ToString(newSettings.DownloadParameters.WaitTimeRetryDownload);
                NetworkParametersModel.RetryDownloadCount = Convert.ToString(newSettings.DownloadParameters.RetryDownloadCount);
                NetworkParametersModel.StoreUpdatesCount = Convert.ToString(newSettings.DownloadParameters.StoreUpdatesCount);
                NetworkParametersModel.DaysStorePerformedTasks = Convert.ToString(newSettings.DownloadParameters.DaysStorePerformedTasks);
                    
            }

            // After this step none of the three models reports IsDirty, so Cancel has nothing to
            // roll back until the user edits again.
            if (NetworkParametersModel.IsDirty == true)
            {
                NetworkParametersModel.AcceptChanges();
            }

            // A configuration load also accepts pending component edits, if the last
            // ComponentsDirtyChangedEvent reported any.
            if (ComponentsDirty == true)
            {
                //Создать настройки для компонентов (если есть несохраненные изменения).
                _ea.Trigger(new Events.ComponentsNeedAcceptChangesEvent());
            }

            // Runs last, so the state model receives the schedule values just loaded, including
            // the disable frequency used when the schedule section is missing.
            _stateModel.UpdateScheduleInfo(ScheduleParametersModel.DownloadFrequency,
                ScheduleParametersModel.DayOfMonth, ScheduleParametersModel.DayOfWeek,
                ScheduleParametersModel.Hour);
        }
        #endregion Methods
    }
}
