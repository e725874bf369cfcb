/*
 * Lays out the image map page from a title box, an organization picker, a load image button and a
 * picture that zooms the map's image. Binding ties each control to MapDetailViewModel: title and
 * organization both ways, the commands to the buttons and the picture one way.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Map
{
    /// <summary>
    /// The image map's Details page: title, organization, the button that loads the background
    /// image and the image itself.
    /// </summary>
    public class MapDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _title;
        private readonly GarvanexIconEditBox _organization;
        private readonly GarvanexSimpleButton _loadImage;
        private readonly PictureBox _picture;

        public MapDetailView()
        {
            _title = AddTextBox(Resources.TableView_TitleColumn_Caption);
            _organization = AddPickerBox(Resources.UserDetailView_Organization_Caption);
            _loadImage = AddButton(Resources.MapDetailView_LoadImage_Text);
            _picture = new PictureBox { Name = "_picture", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            Panel.Controls.Add(_picture);
            // WinForms lays out docked controls from the back, so the front-most Fill control
            // takes the space the other controls leave.
            _picture.BringToFront();
        }

        protected override void OnBindViewModel()
        {
            var vm = (MapDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
            // The organization's text and image both come from the model's organization sub-model
            // and update on each change.
            ControlBindings.AddBinding(_organization.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.OrganizationId.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_organization.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.OrganizationId.Image, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_organization.GarvanexIconTextEditButton.SimpleButton, vm.ChangeOrganizationCommand);
            ControlBindings.AddCommandBinding(_loadImage, vm.LoadImageCommand);
            // One way only, since the image is owned by the parent map model and changed through
            // LoadImage.
            ControlBindings.AddOneWayBinding(_picture, x => x.Image, vm, x => x.Image);
        }
    }
}
