/*
 * Backs a device-channel detail page with two commands: one asks the channel's server to show its
 * properties dialog, and the other opens the channel's device in the default browser. Load stores
 * the channel that the properties command reads, so it must run before that command is evaluated.
 * The browser command instead reads the device from the parent ChannelViewModel. A processing flag
 * disables the properties command while the server call runs.
 */
#region

using System.Diagnostics;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Data = Garvanex.Data;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    public class ChannelConfigurationViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, IViewModel
    {
        #region Constructors

        /// <summary>
        /// Both commands are created here, each pairing its execute method with its can-execute
        /// predicate.
        /// </summary>
        public ChannelConfigurationViewModel()
        {
            // Resigter commands
            RegisterCommand(OpenChannelPropertiesCommand = new HardCommand(ExecuteOpenChannelPropertiesCommand, CanExecuteOpenChannelPropertiesCommand));
            RegisterCommand(OpenDeviceInBrowserCommand = new HardCommand(ExecuteOpenInBrowserCommand, CanExecuteOpenInBrowserCommand));
        }

        #endregion

        #region Public Members

        #region Commands

        public ICommand OpenChannelPropertiesCommand { get; private set; }
        public ICommand OpenDeviceInBrowserCommand { get; private set; }

        public bool CanExecuteOpenChannelPropertiesCommand()
        {
            // The command is enabled only when no call is running, ServerId is nonzero,
            // ReplicationChannelId is zero and the session is not in organization mode.
            return !_isProcessing
                && _resource.ServerId != 0
                && _resource.ReplicationChannelId == 0
                && !Globals.CurrentSession.IsOrganizationMode;
        }

        public void ExecuteOpenChannelPropertiesCommand()
        {
            // This is set before the server call so the check above returns false while the call
            // runs; the finally block clears it even when the call throws.
            _isProcessing = true;
            try
            {
                ServerHelpers.Execute<bool>(_resource.ServerId,
                    x => x.ShowChannelProperties(Handle, _resource.Title, _resource.Id));
            }
            catch (GarvanexException x)
            {
                // Only GarvanexException is caught and shown; any other exception propagates after
                // the finally block has reset the flag.
                DialogUtils.ShowError(x.Message);
            }
            finally
            {
                _isProcessing = false;
            }
            UpdateState();
        }

        public bool CanExecuteOpenInBrowserCommand()
        {
            if (ChannelViewModel.Device == null) return false;
            if (!ChannelViewModel.Device.ConfigFlags.HasFlag(DeviceModelCapabilities.WebConfiguring)) return false;
            if (string.IsNullOrWhiteSpace(ChannelViewModel.Device.Host)) return false;

            return true;
        }

        public void ExecuteOpenInBrowserCommand()
        {
            if (ChannelViewModel.Device != null)
            {
                var host = ChannelViewModel.Device.Host;
                var port = ChannelViewModel.Device.Port;
                var p = host.Trim();
                if (port != 0) p = p + ":" + port;

                try
                {
                    Process.Start(string.Format("http://{0}", p));
                }
                catch (System.Exception)
                {
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Passed as the first argument of ShowChannelProperties.
        /// </summary>
        public int Handle { get; set; }

        #endregion

        #region IPageViewModel Members

		public void Load(ICSObject resource, CentralServer.ObjectResult response)
		{
			// The response is ignored, and the cast requires the loaded resource to be a
			// DeviceChannel.
			_resource = (CentralServer.DeviceChannel)resource;
			UpdateState();
		}

		public void Save(ICSObject resource, CentralServer.UpdateRequest request)
		{
            
		}

        #endregion
        #endregion

        #region Private Members

        #region Properties

        public ChannelViewModel ChannelViewModel
        {
            // Throws InvalidCastException if the parent is not a ChannelViewModel.
            get { return (ChannelViewModel)ParentViewModel; }
        }
        #endregion
        #endregion

        #region Fields

        private DeviceChannel _resource;
        private bool _isProcessing;
        #endregion
    }
}
