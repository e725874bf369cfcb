/*
 * Lays out the recording config's Details page as a title text box and a picker box. On binding it
 * ties them to a RecordingConfigurationDetailViewModel: the title box to Title, the picker's text
 * and image to ProfileOrScheduleId, and the picker's button to the command that opens the
 * selection.
 */
using System.Windows.Forms;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.RecordingConfig
{
    /// <summary>
    /// The recording config's Details page: title and the recording profile or schedule it uses.
    /// </summary>
    public class RecordingConfigDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _title;
        private readonly GarvanexIconEditBox _profileOrSchedule;

        public RecordingConfigDetailView()
        {
            _title = AddTextBox(Resources.TableView_TitleColumn_Caption);
            _profileOrSchedule = AddPickerBox(Resources.RecordingConfigDetailView_ProfileOrSchedule_Caption);
        }

        protected override void OnBindViewModel()
        {
            // Throws InvalidCastException if a different view model is bound.
            var vm = (RecordingConfigurationDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
            // The picker's text and image update the view model on every property change, whereas
            // the title uses the binding's default mode.
            ControlBindings.AddBinding(_profileOrSchedule.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.ProfileOrScheduleId.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_profileOrSchedule.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.ProfileOrScheduleId.Image, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_profileOrSchedule.GarvanexIconTextEditButton.SimpleButton, vm.SelectProfileOrScheduleCommand);
        }
    }
}
