/*
 * Edits a RecordingConfig's title and the single id it records by, which names either a recording
 * profile or a recording schedule. Load shows the schedule id when one is set and the profile id
 * otherwise. Save looks the picked id up in the session's cached resources to decide which of the
 * two fields receives it. The select command opens a picker seeded with the current id. Validation
 * requires a title that is not blank and a picked value that is neither null nor 0.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Resource = CentralServer.Resource;

namespace Garvanex.Shell.Views.DetailViews.RecordingConfig
{
    /// <summary>
    /// The recording config's Details page: its title and what it records by, a recording profile
    /// (always) or a recording schedule (profiles by time of week).
    /// </summary>
    public class RecordingConfigurationDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
    {
        /// <summary>
        /// The attribute marks the field for change tracking.
        /// </summary>
        [TrackChanges]
        private string _title;

        public RecordingConfigurationDetailViewModel()
        {
            ProfileOrScheduleId = new ResourceIdImageTextProperty();
            RegisterSubModel(() => ProfileOrScheduleId);
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title),
                x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            // A null value or the int 0 means nothing is selected.
            ProfileOrScheduleId.AddValidationRule(x => x.Text, () => ProfileOrScheduleId, x => !Equals(x.Value, 0) && x.Value != null,
                x => string.Format(Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
            RegisterCommand(SelectProfileOrScheduleCommand = new HardCommand(ExecuteSelectProfileOrScheduleCommand));
        }

        public ICommand SelectProfileOrScheduleCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty ProfileOrScheduleId { get; private set; }

        public string Title
        {
            get { return _title; }
            set { SetProperty2(ref _title, value, "Title"); }
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            var config = (CentralServer.RecordingConfig)resource;
            // The field is set directly, without SetProperty2; ResetChanges then treats the loaded
            // values as unchanged.
            _title = config.Title;
            // Example: ScheduleId 12 with RecordingProfileId 5 loads as 12, while ScheduleId 0
            // with RecordingProfileId 5 loads as 5.
            ProfileOrScheduleId.Reset(config.ScheduleId != 0 ? config.ScheduleId : config.RecordingProfileId);
            ResetChanges();
            UpdateState();
        }

        /// <summary>
        /// The picked object decides the field: a schedule clears the profile and the reverse.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            var config = (CentralServer.RecordingConfig)resource;
            config.Title = Title;
            // No selection is saved as 0.
            var id = (int)(ProfileOrScheduleId.Value ?? 0);
            var picked = id != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<Resource>(id) : null;
            // An id that is missing from the cache or is not a schedule is stored as the profile
            // id; for example, id 0 gives a null lookup and clears both fields.
            if (picked != null && picked.Type == ResourceType.RecordingSchedule)
            {
                config.ScheduleId = id;
                config.RecordingProfileId = 0;
            }
            else
            {
                config.RecordingProfileId = id;
                config.ScheduleId = 0;
            }
        }

        private void ExecuteSelectProfileOrScheduleCommand()
        {
            // The picker starts from the current id, or 0; the property changes only if the picker
            // returns true.
            IResource selected = new Resource { Id = (int)(ProfileOrScheduleId.Value ?? 0) };
            if (Utils.SelectRecordingProfileOrSchedule(ref selected))
                ProfileOrScheduleId.Value = selected.Id;
        }
    }
}
