/*
 * Edits a device's title, model, parent server and hardware or generated external source code on a
 * detail page. Load copies values from a CentralServer.Device into private fields. It looks up the
 * model in the session's cached data and the server in the cache, or uses a placeholder server
 * when ParentId is 0. It then resets change tracking. Save writes the fields back onto a device
 * object. Three commands let the user pick a model (new devices only), pick a server (unless the
 * device's flags fix it) and regenerate the external code. Validation requires a non-blank title
 * and a chosen model.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using CentralServer;

namespace Garvanex.Shell
{
    namespace Views.DetailViews.Device
    {
        public class DeviceDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
        {
            private Garvanex.Data.DeviceModelWrapper _deviceModel;
            private string _hardwareId;
            private CentralServer.Device _resource;
            private CentralServer.IResource _server;
            private string _title;

            public DeviceDetailViewModel()
            {
                // The model rule is attached to DeviceModelName, the text the page shows, but it
                // tests DeviceModel itself.
                AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => Properties.Resources.DeviceDetailViewModel_TitleField_Error);
                AddValidationRule(() => DeviceModelName, () => this, x => x.DeviceModel != null, x => Properties.Resources.DeviceDetailViewModel_ModelField_Error);
                ICommand command = SelectServerCommand = new HardCommand(ExecuteSelectServerCommand, CanExecuteSelectServerCommand);
                RegisterCommand(command);
                ICommand command1 = SelectDeviceModelCommand = new HardCommand(ExecuteSelectDeviceModelCommand, CanExecuteSelectDeviceModelCommand);
                RegisterCommand(command1);
                ICommand command2 = GenerateExternalSourceCodeCommand = new HardCommand(ExecuteGenerateExternalSourceCodeCommand, CanExecuteGenerateExternalSourceCodeCommand);
                RegisterCommand(command2);
                RegisterProperty<DeviceDetailViewModel, string>(x => x.ServerName, false);
                RegisterProperty<DeviceDetailViewModel, Image>(x => x.ServerImage, false);
                RegisterProperty<DeviceDetailViewModel, string>(x => x.DeviceModelName, false);
                RegisterProperty<DeviceDetailViewModel, Image>(x => x.DeviceModelImage, false);
                RegisterProperty<DeviceDetailViewModel, string>(x => x.ExternalSourceCode, false);
                // Loaded values are written straight into these fields, and Load then calls
                // ResetChanges, so only later edits count as changes.
                TrackChanges(() => _title);
                TrackChanges(() => _deviceModel);
                TrackChanges(() => _server);
                TrackChanges(() => _hardwareId);
                TrackChanges(() => ExternalSourceCode);
            }

            public ICommand SelectDeviceModelCommand { get; private set; }

            public ICommand SelectServerCommand { get; private set; }

            public ICommand GenerateExternalSourceCodeCommand { get; private set; }

            public string Title
            {
                get { return _title; }
                [UsedImplicitly]
                set { SetProperty2(ref _title, value, "Title"); }
            }

            public bool IsTitleEditable { get; private set; }

            public DeviceModelWrapper DeviceModel
            {
                get { return _deviceModel; }
                private set { SetProperty2(ref _deviceModel, value, "DeviceModel"); }
            }

            public IResource Server
            {
                get { return _server; }
                set { SetProperty2(ref _server, value, "Server"); }
            }

            public string DeviceModelName
            {
                // No model gives an empty name, while ServerName gives null when there is no
                // server.
                get { return DeviceModel == null ? string.Empty : CsObjectHelpers.GetDisplayTitle(DeviceModel); }
            }

            public Image DeviceModelImage
            {
                get { return DeviceModel == null ? null : ImageHelper.GetImage16(ImageType.DeviceModelNew); }
            }

            public string ServerName
            {
                get { return Server == null ? null : CsObjectHelpers.GetDisplayTitle(Server); }
            }

            public Image ServerImage
            {
                // A server with Id 0 gets no icon, just like a missing one.
                get { return Server == null || Server.Id == 0 ? null : ImageHelper.GetImage16(Server); }
            }

            public string HardwareId
            {
                get { return _hardwareId; }
                [UsedImplicitly]
                set { SetProperty2(ref _hardwareId, value, "HardwareId"); }
            }

            public bool IsNew { get; private set; }

            public string ExternalSourceCode { get; private set; }

            public void Load(ICSObject resource, ObjectResult response)
            {
                // The cast throws InvalidCastException if the object is not a Device.
                _resource = (CentralServer.Device) resource;

                _hardwareId = _resource.HardwareId;
                // Both fields start with the stored HardwareId; Save later keeps one of them
                // depending on the model.
                ExternalSourceCode = _resource.HardwareId;

                // This is null when ModelId is not in the cached models, which leaves the model
                // validation rule failing.
                var deviceModel = Globals.CurrentSession.DataReader
                    .GetCachedDataDirect<DeviceModelWrapper>().GetValueOrDefault(_resource.ModelId);
                _deviceModel = deviceModel;

                // A negative Id marks a device not yet stored; for example, Id -1 gives IsNew
                // true.
                IsNew = _resource.Id < 0;
                _server = _resource.ParentId == 0
                    ? new DefaultResource(CSObjectTypes.Server, ResourceType.Server, Properties.Resources.DeviceDetailViewModel_ServerTitle_Empty)
                    : Globals.CurrentSession.DataReader.GetCachedItem<Resource>(_resource.ParentId);
                _title = _resource.Title;
                IsTitleEditable = !_resource.ConfigFlags.HasFlag(DeviceModelCapabilities.FixedTitle);

                // A new device gets its code before ResetChanges, so the generated code is part of
                // the starting state rather than an edit.
                if (IsNew)
                    UpdateExternalSourceCode();

                ResetChanges();
                UpdateState();
            }

            public void Save(ICSObject resource, UpdateRequest request)
            {
                var item = (CentralServer.Device) resource;
                item.Title = _title;
                // Save dereferences _server and _deviceModel, so it expects both to be set; the
                // model validation rule demands the model.
                item.ParentId = _server.Id;
                item.ModelId = _deviceModel.Id;
                // For external-source models the generated code is stored as HardwareId; otherwise
                // the typed hardware id is stored.
                if (DeviceModel.IsExternalSource())
                    item.HardwareId = ExternalSourceCode;
                else
                    item.HardwareId = _hardwareId;
                // The model's capabilities become the device's flags, which Load and
                // CanExecuteSelectServerCommand later read for FixedTitle and FixedServer.
                item.ConfigFlags = _deviceModel.Capabilities;
            }

            private bool CanExecuteSelectDeviceModelCommand()
            {
                return IsNew;
            }

            private void ExecuteSelectDeviceModelCommand()
            {
                var model = DeviceModel;
                // The picker offers only models without FixedTitle, Internal or FixedServer, and
                // DeviceModel changes only when a selection is confirmed.
                if (Views.Common.Utils.SelectDeviceModel(x => !x.Capabilities.HasAnyFlag(DeviceModelCapabilities.FixedTitle | DeviceModelCapabilities.Internal | DeviceModelCapabilities.FixedServer), ref model))
                {
                    DeviceModel = model;
                }
            }

            private bool CanExecuteSelectServerCommand()
            {
                // Server choice is disabled when the stored device's flags contain FixedServer;
                // Get supplies false as its fallback.
                return _resource.Get(x => !x.ConfigFlags.HasAnyFlag(DeviceModelCapabilities.FixedServer), false);
            }

            private void ExecuteSelectServerCommand()
            {
                var resource = Server;
                if (Views.Common.Utils.SelectServerForDevice(ref resource, true, true))
                {
                    Server = resource;
                }
            }

            public bool CanExecuteGenerateExternalSourceCodeCommand()
            {
                // Enabled only when the chosen model is an external source, with false as the
                // fallback when Get cannot evaluate it.
                return DeviceModel.Get(x => x.IsExternalSource(), false);
            }

            public void ExecuteGenerateExternalSourceCodeCommand()
            {
                UpdateExternalSourceCode();
                UpdateState();
            }

            private void UpdateExternalSourceCode()
            {
                // Produces "CODE:" followed by 8 characters drawn from A–Z and 0–9, for example
                // "CODE:7QX2M9AB".
                ExternalSourceCode =
                    string.Format("CODE:{0}", Misc.RandomString(8, "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray()));
            }
        }

    }
}
