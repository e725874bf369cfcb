/*
 * Holds the title, organization and background image of an image map page while it is edited. The
 * image belongs to the parent MapViewModel: this model reads it from there, passes loaded file
 * bytes to it and raises Image when the parent changes it. Load sets the title and organization
 * and then marks them unchanged; Save writes them back to the map.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;
using Resource = CentralServer.Resource;

namespace Garvanex.Shell.Views.DetailViews.Map
{
    /// <summary>
    /// The image map's Details page: title, organization and the background image, which is read
    /// from a file and checked against the size limits of the map.
    /// </summary>
    public class MapDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
    {
        /// <summary>
        /// Changes to the title count toward IsChanged.
        /// </summary>
        [TrackChanges]
        private string _title;

        public MapDetailViewModel()
        {
            OrganizationId = new ResourceIdImageTextProperty();
            // As a sub-model, the organization's changes count toward this page's state.
            RegisterSubModel(() => OrganizationId);
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title),
                x => Resources.MapDetailViewModel_TitleField_Error);

            RegisterCommand(ChangeOrganizationCommand = new HardCommand(ExecuteChangeOrganizationCommand, CanExecuteChangeOrganizationCommand));
            RegisterCommand(LoadImageCommand = new HardCommand(ExecuteLoadImageCommand));
        }

        public ICommand ChangeOrganizationCommand { get; private set; }

        public ICommand LoadImageCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty OrganizationId { get; private set; }

        public bool IsNew { get; private set; }

        public string Title
        {
            get { return _title; }
            set { SetProperty2(ref _title, value, "Title"); }
        }

        public Image Image
        {
            get
            {
                // Without a MapViewModel parent the page has no image.
                var parent = ParentViewModel as MapViewModel;
                return parent != null ? parent.Image : null;
            }
        }

        protected override void OnParent(IGarvanexObjectViewModel viewModel)
        {
            base.OnParent(viewModel);
            var parent = viewModel as MapViewModel;
            if (parent != null)
                parent.ImageChanged += (sender, e) => OnPropertyChanged("Image");
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            var map = (CentralServer.Map)resource;
            // Set directly, then ResetChanges marks the loaded values as unchanged.
            _title = map.Title;
            OrganizationId.Reset(map.OrganizationId);
            // A map not yet saved has a negative id.
            IsNew = map.Id < 0;
            ResetChanges();
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            var map = (CentralServer.Map)resource;
            map.Title = Title;
            // With no organization chosen, 0 is stored.
            map.OrganizationId = (int)(OrganizationId.Value ?? 0);
        }

        /// <summary>
        /// A file over the map's size or resolution limit is refused with a message and leaves the
        /// image as it was.
        /// </summary>
        public void LoadImage(string path)
        {
            // This path needs a MapViewModel parent; the cast throws otherwise.
            var parent = (MapViewModel)ParentViewModel;
            try
            {
                // The parent checks the data: its size and resolution limits raise
                // GarvanexException, shown as is, and bytes that are not an image come back as
                // ArgumentException.
                parent.SetImageData(File.ReadAllBytes(path));
            }
            catch (GarvanexException ex)
            {
                DialogUtils.ShowError(ex.Message);
                return;
            }
            catch (ArgumentException)
            {
                DialogUtils.ShowError(Resources.MapDetailViewModel_NotAnImage_Error);
                return;
            }
            OnPropertyChanged("Image");
            UpdateState();
        }

        private void ExecuteLoadImageCommand()
        {
            using (var dialog = new OpenFileDialog { Filter = Resources.MapDetailViewModel_ImageFilter })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    LoadImage(dialog.FileName);
            }
        }

        private bool CanExecuteChangeOrganizationCommand()
        {
            // The organization can change only for a new map, and only when the session has no
            // current organization.
            return Globals.CurrentSession.CurrentOrganizationId == 0 && IsNew;
        }

        private void ExecuteChangeOrganizationCommand()
        {
            // The picker opens on the current organization, or id 0 when none is set.
            IResource selected = new Resource { Id = (int)(OrganizationId.Value ?? 0) };
            if (Utils.SelectOrganization(ref selected))
                OrganizationId.Value = selected.Id;
        }
    }
}
