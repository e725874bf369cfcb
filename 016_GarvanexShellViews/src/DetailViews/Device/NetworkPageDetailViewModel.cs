/*
 * Edits a device's network settings (host, port, username, password): Load copies them from a
 * CentralServer.Device, and Save writes them back, including the password only when IsSetPassword
 * is set. Validation rules on Host gate two commands. One opens host[:port] in the browser over
 * http. The other runs a ping through a server connection. The ping keeps state across calls.
 * ExecutePingDeviceCommand sets IsPingingDevice and takes a connection reference and a HostPing,
 * and StopPingingDevice releases both and clears the flag. The result arrives in
 * OnHostPingComplete and is posted to the captured synchronization context. A dropped connection
 * or the parent closing stops the ping without a result. OnParent must run before either command
 * is evaluated, because both read DeviceViewModel.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using CentralServer;
using Garvanex.Data;
using DevExpress.XtraEditors;
using DialogResult = System.Windows.Forms.DialogResult;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Shell.Views.DetailViews.Device
{
	/// <summary>
	/// Модель представления страницы "Сетевые настройки" устройства
	/// </summary>
	public class NetworkPageDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, IHostPingHandler
	{
        /// <summary>
        /// Контекст синхронизации для обработчика IHostPingHandler
        /// </summary>
	    private readonly SynchronizationContext _synchronizationContext;

        private GarvanexConnection _connection;

		/// <summary>
		/// Редактируемый объект
		/// </summary>
		private ICSObject _resource;

		/// <summary>
		/// Модель представления устройства
		/// </summary>
		public DeviceViewModel DeviceViewModel { get; private set; }

		/// <summary>
		/// Хост
		/// </summary>
		private string _host;

			/// <summary>
		/// Порт
		/// </summary>
		private int _port;

		/// <summary>
		/// Имя пользователя
		/// </summary>
		private string _username;

		/// <summary>
		/// Пароль
		/// </summary>
		private string _password;

		/// <summary>
		/// Пароль
		/// </summary>
		private string _password2;

		/// <summary>
		/// Новый объект
		/// </summary>
		public bool IsNew { get; private set; }

		/// <summary>
		/// Признак выполнения запроса ping
		/// </summary>
		private bool _isPingingDevice;

		/// <summary>
		/// Флаг установки пароля
		/// </summary>
		private bool _isSetPassword;

		/// <summary>
		/// Обект запроса ping
		/// </summary>
		private PingInfo _pingInfo;

		/// <summary>
		/// Команда открытия устройства в браузере
		/// </summary>
		public ICommand OpenDeviceInBrowserCommand { get; private set; }

		/// <summary>
		/// Команда проверки доступности устройства
		/// </summary>
		public ICommand PingDeviceCommand { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public NetworkPageDetailViewModel()
        {
            // Captures the context of the constructing thread so that OnHostPingComplete, which
            // can be called from elsewhere, posts its property updates and dialogs back to it.
            _synchronizationContext = SynchronizationContext.Current;

            // The first Host rule rejects empty or whitespace input. The next rule requires a
            // valid host name or IP address. CanExecuteOpenInBrowserCommand and
            // CanExecutePingDeviceCommand both check these through ValidateProperty on Host.
            AddValidationRule(() => Host, () => this, 
				x => !string.IsNullOrWhiteSpace(x.Host), 
				x => Properties.Resources.NetworkPageDetailViewModel_HostField_Empty_Error);

            AddValidationRule(() => Host, () => this, 
				x => ValidationHelpers.IsValidHostName(x.Host) || ValidationHelpers.IsValidIpAddress(x.Host), 
				x => Properties.Resources.NetworkPageDetailViewModel_HostField_NoValid_Error);

			// Neither command's CanExecute validates Port, so this rule does not disable them.
			AddValidationRule(() => Port, () => this,
				x => ValidationHelpers.IsValidPort(x.Port),
				x => Properties.Resources.NetworkPageDetailViewModel_PortField_Error);

		    RegisterCommand(OpenDeviceInBrowserCommand = new HardCommand(ExecuteOpenInBrowserCommand, CanExecuteOpenInBrowserCommand));
		    RegisterCommand(PingDeviceCommand = new HardCommand(ExecutePingDeviceCommand, CanExecutePingDeviceCommand));

            // Tracking is registered on the backing fields, which Load assigns directly and then
            // calls ResetChanges on.
            TrackChanges(() => _username);
            TrackChanges(() => _host);
            TrackChanges(() => _port);
            TrackChanges(() => _password);
            TrackChanges(() => _isSetPassword);
        }

        #region Host
        /// <summary>
		/// Хост
		/// </summary>
		public string Host 
		{
			get { return _host; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _host, value, "Host");
			}
		}
		#endregion

		#region Port
		/// <summary>
		/// Порт
		/// </summary>
		public int Port 
		{
			get { return _port; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _port, value, "Port");
			}
		}
		#endregion

		#region Username
		/// <summary>
		/// Имя пользователя
		/// </summary>
		public string Username 
		{
			get { return _username; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _username, value, "Username");
			}
		}
		#endregion		

		#region Password
		/// <summary>
		/// Пароль
		/// </summary>
		public string Password
		{
			get { return _password; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _password, value, "Password");
			}
		}
		#endregion			

		#region Password2
		/// <summary>
		/// Пароль
		/// </summary>
		public string Password2
		{
			get { return _password2; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _password2, value, "Password2");
			}
		}
		#endregion			

		#region IsSetPassword
		/// <summary>
		/// Признак установки пароля
		/// </summary>
		public bool IsSetPassword 
		{
			get { return _isSetPassword; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _isSetPassword, value, "IsSetPassword");
			}
		}
		#endregion

		#region IsPingingDevice

		/// <summary>
		/// Признак выполнения проверки доступности устройства
		/// </summary>
		public bool IsPingingDevice 
		{
			// Set to true only by ExecutePingDeviceCommand and set to false only by
			// StopPingingDevice. It blocks a second ping and makes stopping a no-op once the ping
			// is finished.
			get { return _isPingingDevice; }
			set
			{
				SetProperty2(ref _isPingingDevice, value, "IsPingingDevice");
			}
		}

		#endregion

		/// <summary>
		/// Загрузка объекта
		/// </summary>
		/// <param name="resource"></param>
		/// <param name="response"></param>
		public void Load(ICSObject resource, ObjectResult response)
		{
			_resource = resource;

			// The cast throws InvalidCastException if the loaded object is not a
			// CentralServer.Device.
			var device = (CentralServer.Device) _resource;

			_host = device.Host;
			_port = device.Port;
			_username = device.Username;
			_password = device.Password;

			// A negative Id marks an unsaved device. For Id -1, IsNew and the password flag both
			// start true, so the first Save writes the password. For Id 5 the flag starts false,
			// and Save leaves device.Password as it is unless the user sets the flag.
			IsNew = device.Id < 0;
		    _isSetPassword = IsNew;

			// Runs after all the field assignments, so the loaded values become the unchanged
			// baseline.
			ResetChanges();
			UpdateState();
		}

        /// <summary>
        /// Сохранение объекта
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="request"></param>
        public void Save(ICSObject resource, UpdateRequest request)
		{
			// Only Host, Port and Username are always copied. Password2 is not written to the
			// device.
			var device = (CentralServer.Device) resource;

			device.Host = _host;
			device.Port = _port;
			device.Username = _username;

			if (_isSetPassword)
			{
				device.Password = _password;
			}
		}

        #region Работа с сетевыми настройками под

        /// <summary>
        /// Runs the handling on the captured context. IsPingingDevice is checked inside the posted
        /// delegate because the ping may already have been stopped by a disconnect or by closing.
        /// In that case _pingInfo is null and the response is dropped.
        /// </summary>
        public void OnHostPingComplete(HostPingResponse response)
        {
            Garvanex.Infrastructure.Bindings.Helpers.Post(_synchronizationContext, () =>
            {
                if (IsPingingDevice)
                {
                    _pingInfo.HostPingResponse = response;
                    StopPingingDevice(true);
                }
            });
        }

        #region OpenInBrowserCommand

        /// <summary>
        /// Условие выполнения команды "Открыть страницу устройства в браузере"
        /// </summary>
        /// <returns>Признак выполнения</returns>
        public bool CanExecuteOpenInBrowserCommand()
        {
            // The device model must have the Network capability, which is read through the parent
            // set in OnParent.
            if (!DeviceViewModel.DeviceDetailViewModel.DeviceModel.Capabilities.HasFlag(CentralServer.DeviceModelCapabilities.Network))
            {
                return false;
            }

            if (!ValidateProperty((NetworkPageDetailViewModel x) => x.Host))
            {
                return false;
            }

            //хост, на который хотим перейти
            var deviceUrl = GetDeviceUrl(Host, Port);
            // After Host has passed validation, GetDeviceUrl returns a non-blank string, so this
            // only guards the blank-host case.
            return !string.IsNullOrWhiteSpace(deviceUrl);
        }

        /// <summary>
        /// Выполнение команды "Открыть страницу устройства в браузере"
        /// </summary>
        public void ExecuteOpenInBrowserCommand()
        {
            var deviceUrl = GetDeviceUrl(Host, Port);

            try
            {
                Process.Start(string.Format("http://{0}", deviceUrl));
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Получить url
        /// </summary>
        /// <param name="host">имя или ip хоста</param>
        /// <param name="port">порт</param>
        /// <returns>полный url, если возможно, иначе null или пустую строку</returns>
        private string GetDeviceUrl(string host, int port)
        {
            //если неверно заполнено поле host (пустое или null)
            if (string.IsNullOrWhiteSpace(host))
            {
                // Returning null makes CanExecuteOpenInBrowserCommand return false.
                return null;
            }

            //полученную строку сдвигаем вперед, если пользователь случайно ввел пробелы
            var resultHost = host.Trim();

            //если порт не равен 0...по умолчанию обращение по http как к web сервису идет через 80 порт
            if (port != 0)
            {
                //добавляем к строке порт
                resultHost = resultHost + ":" + port;
            }

            // The port is appended only when it is non-zero, and the host is trimmed but not
            // otherwise altered.
            return resultHost;
        }

        #region PingDeviceCommand

        /// <summary>
        /// Проверка возможности выполнения команды "Проверить доступность устройства"
        /// </summary>
        /// <returns></returns>
        public bool CanExecutePingDeviceCommand()
        {
            // Only one ping at a time; the flag stays set until StopPingingDevice runs.
            if (IsPingingDevice)
            {
                return false;
            }

            // A server Id of 0 disables pinging. ExecutePingDeviceCommand opens its connection by
            // this same server Id.
            if (DeviceViewModel.DeviceDetailViewModel.Get(x => x.Server.Id) == 0)
            {
                return false;
            }
            
			if (!DeviceViewModel.DeviceDetailViewModel.DeviceModel.Capabilities.HasFlag(CentralServer.DeviceModelCapabilities.Network))
			{
				return false;
			}

			if (!ValidateProperty((NetworkPageDetailViewModel x) => x.Host))
			{
				return false;
			}

		    return true;
		}

        /// <summary>
        /// Выполнение команды "Проверить доступность устройства"
        /// </summary>
        public void ExecutePingDeviceCommand()
        {
            try
            {
                // Set first because StopPingingDevice acts only while this flag is true, so a
                // failure in any later step still gets cleaned up.
                IsPingingDevice = true;

                _connection = Globals.OpenConnection(DeviceViewModel.DeviceDetailViewModel.Server.Id);
                // This reference is balanced by ReleaseRef in StopPingingDevice.
                _connection.AddRef();

                _connection.StateChanged += _connection_StateChanged;

                var hostPing = _connection.DataManager.AdminSession.CreateHostPing();
                // Registers this instance so the response comes back through OnHostPingComplete.
                hostPing.SetHandler(this);

                // The trimmed host is stored so that the request and the result message use the
                // same string.
                _pingInfo = new PingInfo
                {
                    Host = Host.Trim(),
                    HostPing = hostPing
                };

                hostPing.StartPing(_pingInfo.Host, 5 * 1000);
            }
            catch (Exception)
            {
                // Undoes whatever was set up before the failure, shows no dialog, and rethrows to
                // the caller.
                StopPingingDevice(false);
                throw;
            }
        }

        #endregion

        void _connection_StateChanged(object sender, EventArgs e)
        {
            // Losing the connection ends the ping with success false, so no result dialog is
            // shown.
            if (!_connection.IsConnected)
            {
                StopPingingDevice(false);
            }
        }

        protected override void OnParent(IGarvanexObjectViewModel viewModel)
        {
            // Throws if the parent is not a DeviceViewModel. Both commands' CanExecute methods
            // read this property.
            DeviceViewModel = (DeviceViewModel) viewModel;

            viewModel.GarvanexPageViewModelStateChanged += viewModel_GarvanexPageViewModelStateChanged;
            viewModel.Closing += viewModel_Closing;
        }

        void viewModel_Closing(object sender, ClosingEventArgs e)
        {
            // Closing the parent stops any running ping and releases its connection and HostPing.
            StopPingingDevice(false);
        }

        private void viewModel_GarvanexPageViewModelStateChanged(object sender, GarvanexPageViewModelStateChangedEventArgs e)
        {
            // Refreshes only for state changes raised by other pages and ignores events raised for
            // this page.
            if (!ReferenceEquals(e.ViewModel, this))
            {
                UpdateState();
            }
        }

        #endregion

        /// <summary>
        /// Holds one ping's host, request object and response from start until StopPingingDevice
        /// clears it.
        /// </summary>
        private class PingInfo
        {
            public string Host;
            public HostPing HostPing;
            public HostPingResponse HostPingResponse;
        }

        /// <summary>
        /// success is true only when called from OnHostPingComplete. Other paths pass false, so
        /// they release resources silently.
        /// </summary>
        private void StopPingingDevice(bool success)
        {
            if (IsPingingDevice)
            {
                IsPingingDevice = false;

                if (_connection != null)
                {
                    // Unsubscribes before releasing the reference, so this handler no longer
                    // reacts to that connection's state changes.
                    _connection.StateChanged -= _connection_StateChanged;
                    try
                    {
                        _connection.ReleaseRef();
                    }
                    catch (Exception)
                    {
                    }

                    _connection = null;
                }
                
                if (_pingInfo != null)
                {
                    try
                    {
                        // The handler is detached and the HostPing disposed separately, and each
                        // step catches its own exception so a failure in one does not skip the
                        // other.
                        _pingInfo.HostPing.SetHandler(null);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        _pingInfo.HostPing.Dispose();
                    }
                    catch (Exception)
                    {
                    }

                    _pingInfo.HostPing = null;

			        // A dialog appears only for a recorded response with success true. A stop
			        // caused by closing or a disconnect shows nothing.
			        if (_pingInfo.HostPingResponse != null)
			        {
			            if (success)
			            {
			                // ErrorCode 0 shows TimeMs for the host. Any other code shows a
			                // warning with the code and the message CSException.GetErrorMessage
			                // gives for it.
			                if (_pingInfo.HostPingResponse.ErrorCode == 0)
			                {
			                    DialogUtils.ShowInformation(Properties.Resources.NetworkPageDetailViewModel_Request_completed_successfully,
			                        string.Format(Properties.Resources.NetworkPageDetailViewModel_Ping_Completed_Successfully_Format, _pingInfo.Host,
			                            _pingInfo.HostPingResponse.TimeMs), Properties.Resources.NetworkPageDetailViewModel_Request_Completed_Caption, MessageBoxIcon.Information);
			                }

			                else
			                {
			                    DialogUtils.ShowWarning(Properties.Resources.NetworkPageDetailViewModel_Request_failed,
			                        string.Format(Properties.Resources.NetworkPageDetailViewModel_Ping_Failed_Format, _pingInfo.Host,
			                            _pingInfo.HostPingResponse.ErrorCode,
			                            CSException.GetErrorMessage(_pingInfo.HostPingResponse.ErrorCode)), Properties.Resources.NetworkPageDetailViewModel_Request_Failed_Caption);
			                }
			            }
			        }
                }

                // Cleared after the dialog, so a later OnHostPingComplete finds IsPingingDevice
                // false and does nothing.
                _pingInfo = null;
            }
        }
    }
}
