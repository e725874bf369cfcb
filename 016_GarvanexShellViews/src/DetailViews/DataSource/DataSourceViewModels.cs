/*
 * Three view models work together to edit one data source object in a multi-page dialog. The
 * dialog view model owns a DataSourceViewModel, which works on the object returned by CloneEx
 * rather than on the object passed in. It hands that clone to every page through Load(resource,
 * response) and then calls the parameterless Load. The detail page copies the title, server,
 * profile and type into bindable properties and picks a type-specific config view model. On Apply,
 * the pages write their values back into the clone, the clone is packed into an update request,
 * and for new objects the server's id mapping replaces the local id.
 */
using System;
using System.Collections.Generic;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using CentralServer;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.DataSource
{
    [View(typeof(DataSourceDetailPageView))]
    public class DataSourceDetailViewModel : PageViewModel, ISaveLoadUpdateRequest, ITitleProvider
    {
        private DataSourceViewModel _parent;
        
        private string _title;
        
        private CentralServer.DataSource _resource;

        private CentralServer.DataSourceTypes _dataSourceType;

        /// <summary>
        /// One config view model per type, created once in the constructor. Switching the type back
        /// and forth reuses the same instance and keeps its edited values. Only COM, TCP and UDP
        /// have entries, so looking up any other type throws KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<DataSourceTypes, DataSourceConfigViewModel> _configViewModels =
            new Dictionary<DataSourceTypes, DataSourceConfigViewModel>();
        
        /// <summary>
        /// The config view model currently shown. It is set only through the DataSourceType setter
        /// and is registered as a submodel by SetSubmodel.
        /// </summary>
        private object _configModel;

        public DataSourceDetailViewModel(DataSourceViewModel parent)
        {
            _parent = parent;

            ServerId = new ResourceIdImageTextProperty();
            RegisterSubModel(() => ServerId);
            DataSourceProfileId = new ResourceIdImageTextProperty();
            RegisterSubModel(() => DataSourceProfileId);

            // The title must contain a non-whitespace character, and the type must not be NONE.
            // The server rule compares Value with the int 0 but reports its message against the
            // Text property.
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), _ => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            ServerId.AddValidationRule(x => x.Text, () => ServerId, x => !Equals(x.Value, 0), _ => string.Format(Properties.Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
            AddValidationRule(() => DataSourceType, () => this, x => x.DataSourceType != DataSourceTypes.NONE, _ => string.Format(Properties.Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
            // IsNew is registered as an extra is-changed source, alongside tracked edits.
            RegisterGetIsChangedDelegate(() => IsNew);

            var selectServerIdCommand = new HardCommand(ExecuteSelectServerIdCommand, CanExecuteSelectServerIdCommand);
            SelectServerIdCommand = selectServerIdCommand;
            RegisterCommand(selectServerIdCommand);

            var selectDataSourceProfileIdCommand = new HardCommand(ExecuteSelectDataSourceProfileIdCommand, CanExecuteSelectDataSourceProfileIdCommand);
            SelectDataSourceProfileIdCommand = selectDataSourceProfileIdCommand;
            RegisterCommand(selectDataSourceProfileIdCommand);

            _configViewModels.Add(DataSourceTypes.COM, new ComPortConfigViewModel(this));
            _configViewModels.Add(DataSourceTypes.TCP, new TcpConfigViewModel());
            _configViewModels.Add(DataSourceTypes.UDP, new UdpConfigViewModel());
        }

        public ICommand SelectServerIdCommand { get; private set; }

        public ICommand SelectDataSourceProfileIdCommand { get; private set; }

        public bool CanExecuteSelectServerIdCommand()
        {
            return true;
        }

        public void ExecuteSelectServerIdCommand()
        {
            // A null Value becomes Id 0 for the selection dialog. The chosen Id is written back
            // only when the dialog returns true, so cancelling keeps the old server.
            IResource serverObject = new Resource { Id = (int?)ServerId.Value ?? 0 };
            if (Utils.SelectServerForDevice(ref serverObject, true, false))
            {
                ServerId.Value = serverObject.Id;
            }
        }

        public bool CanExecuteSelectDataSourceProfileIdCommand()
        {
            return true;
        }

        public void ExecuteSelectDataSourceProfileIdCommand()
        {
            // Same pattern as the server selection, applied to the profile property.
            IResource profileObject = new Resource { Id = (int?)DataSourceProfileId.Value ?? 0 };
            if (Utils.SelectDataSourceProfile(ref profileObject, true))
            {
                DataSourceProfileId.Value = profileObject.Id;
            }
        }
        
        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty ServerId { get; private set; }
        
        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty DataSourceProfileId { get; private set; }
        
        [TrackChanges]
        public DataSourceTypes DataSourceType
        {
            get { return _dataSourceType; }
            set
            {
                // SetProperty returns false when the value is equal. For example, setting COM
                // while COM is already selected skips the config swap and UpdateState.
                if (!SetProperty(ref _dataSourceType, value)) return;
                ConfigModel = _configViewModels[value];
                UpdateState();
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IsNew { get; private set; }

        [TrackChanges]
        public string Title
        {
            get { return _title; }
            set { SetProperty2(ref _title, value); }
        }

        /// <summary>
        /// Only stores the resource. The parameterless Load reads _resource, so it must run after
        /// this call or it fails on a null reference.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = (CentralServer.DataSource)resource;
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public object ConfigModel
        {
            get { return _configModel; }
            private set { this.SetSubmodel(ref _configModel, value, true); }
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            var datasource = (CentralServer.DataSource)resource;
            // Every config view model must implement ISaveable, because the cast is done without a
            // check.
            var config = (ISaveable)ConfigModel;

            datasource.Title = Title;
            // This unboxes Value as int, so a null or non-int Value throws here.
            datasource.ServerId = (int) ServerId.Value;
            datasource.ProfileId = (int) DataSourceProfileId.Value;

            // Type-specific settings are written last, after the common fields.
            config.Save(datasource);
        }

        public override void Load()
        {
            // A negative Id marks an object that has not yet been stored on the server.
            IsNew = _resource.Id < 0;
            Title = _resource.Title;
            ServerId.Value = _resource.ServerId;
            DataSourceProfileId.Value = _resource.ProfileId;

            // A resource without a type gets a fresh COM port config before the type-keyed lookup
            // below.
            if (_resource.DataSourceType == DataSourceTypes.NONE)
            {
                _resource.SetComPortConfig(new DataSourceComPortConfig());
            }
            // The config model is loaded before DataSourceType is set. That way, when the setter
            // swaps ConfigModel, the selected instance already holds the resource's values.
            ILoadable configModel = _configViewModels[_resource.DataSourceType];
            configModel.Load(_resource);

            DataSourceType = _resource.DataSourceType;

            // Resetting after all assignments makes the loaded values the baseline, so loading
            // itself does not count as an edit.
            ResetChanges();
            UpdateState();
        }
    }

    public sealed class DataSourceDialogViewModel : MultiPageDialogViewModel, ICsObjectEditorProvider
    {
        public DataSourceDialogViewModel()
        {
            // Only the initial caption. The Updating handler replaces it with a changed or
            // unchanged format.
            Caption = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSource).Name;
            MultiPageViewModel = new DataSourceViewModel();
            Updating += DataSourceDialogViewModel_Updating;
            // The dialog shares the inner view model's result object, so the Id and IsApplied set
            // in Apply are visible through the dialog.
            Result = DataSourceViewModel.Result;
            IconBitmap = Images.icon_16_data_source;
        }

        public DataSourceViewModel DataSourceViewModel
        {
            get { return (DataSourceViewModel)MultiPageViewModel; }
        }

        public ICsObjectEditor CsObjectEditor
        {
            get { return DataSourceViewModel; }
        }

        private void DataSourceDialogViewModel_Updating(object sender, EventArgs e)
        {
            // Picks the format from IsChanged and fills it with the object type name and the
            // current title.
            Caption = string.Format(
                IsChanged
                    ? Properties.Resources.GarvanexObjectViewModel_Caption_Changed_Format
                    : Properties.Resources.GarvanexObjectViewModel_Caption_NotChanged_Format,
                ServerModelHelpers.GetCsObjectName(CSObjectTypes.DataSource),
                DataSourceViewModel.Title);
        }
    }

    public class DataSourceViewModel : MultiPageViewModel, ITitleProvider, ICsObjectEditor, ISaveLoadUpdateRequest
    {
        private CentralServer.DataSource _clone;

        private CentralServer.DataSource _object;

        public DataSourceViewModel()
        {
            // Groups and items are later read by enum index, so the order of these Add calls must
            // match DataSourceViewGroup and DataSourceViewItem.
            Groups.Add(new NavBarGroupViewModel
            {
                Image = ImageHelper.GetImage16(ImageType.DataSource),
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSource).Name
            });

            Items.Add(new NavBarItemViewModel
            {
                Image = ImageHelper.GetImage16(ImageType.File),
                Text = Properties.Resources.DataSourceView_Details,
                Group = Groups[(int)DataSourceViewGroup.General],
                Value = DataSourceViewItem.General
            });

            // The detail page is tied to the General navigation item and registered as a submodel
            // of the multi-page model.
            Pages.Add(DataSourceDetailViewModel = new DataSourceDetailViewModel(this) { NavBarItem = Items[(int)DataSourceViewItem.General] });
            RegisterSubModel(() => DataSourceDetailViewModel);
            
            Result = new CsObjectViewDialogResult();
        }

        public DataSourceDetailViewModel DataSourceDetailViewModel { get; private set; }

        /// <summary>
        /// The order matters: the clone is handed to the pages first, then the parameterless Load
        /// runs.
        /// </summary>
        public void LoadObject(object @object)
        {
            _object = (CentralServer.DataSource)@object;
            _clone = _object.CloneEx();
            Load(_clone, null); 
            Load();
        }

        public void CreateObject()
        {
            CentralServer.DataSource dataSource = new CentralServer.DataSource();
            // The new object takes its Id from the session's object factory before being loaded
            // like an existing one.
            dataSource.Id = Globals.CurrentSession.ObjectFactory.GetNextId();
            CentralServer.DataSource @object = dataSource;
            LoadObject(@object);
        }

        public ResourceContext Context { get; set; }

        public CsObjectViewDialogResult Result { get; private set; }

        /// <summary>
        /// The resource argument is ignored and every page receives _clone. A page not implementing
        /// ISaveLoadUpdateRequest throws InvalidCastException.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            foreach (var page in Pages)
            {
                ((ISaveLoadUpdateRequest)page).Load(_clone, response);
            }
        }

        /// <summary>
        /// Like Load, this writes every page into _clone, not into the passed resource.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            foreach (var page in Pages)
            {
                ((ISaveLoadUpdateRequest)page).Save(_clone, request);
            }
        }

        public string Title { get { return DataSourceDetailViewModel.Title; } }

        public override bool Apply()
        {
            try
            {
                var request = CreateUpdateRequest();

                var result = Utils.UpdateObjects(request);

                // A null result or a non-zero ErrorCode returns false and leaves Result untouched.
                if (result == null || result.ErrorCode != 0)
                    return false;

                //if new object, update id from server result
                if (_clone.IsNew())
                {
                    // Map is keyed by the local Id sent in the request. A missing key throws,
                    // which the catch below reports as an error.
                    int id = result.Map[_clone.Id];
                    _clone.Id = id;
                }

                Result.Id = _clone.Id;
                Result.IsApplied = true;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception during the update is shown to the user and turns into a false
                // result instead of propagating.
                DialogUtils.ShowError(ex.Message);
                return false;
            }
        }
        
        protected virtual UpdateRequest CreateUpdateRequest()
        {
            var request = new UpdateRequest();
            // Pages save into the clone before ToUpdateRequestObject runs, so the request carries
            // the edited values.
            Save(_clone, request);
            request.UpdateRequestObjects.Add(_clone.ToUpdateRequestObject());
            return request;
        }
    }
}
