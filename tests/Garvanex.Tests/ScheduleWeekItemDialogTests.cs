using System.Linq;
using CentralServer;
using Garvanex.Shell;
using Garvanex.Shell.Views.DetailViews.RecordingSchedule;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The week item of a recording schedule, as its Add button opens it.
    /// </summary>
    [Collection("Central server")]
    public class ScheduleWeekItemDialogTests
    {
        [Fact]
        public void PickingOnlyTheRecordingProfileEnablesOk()
        {
            using (new ConsoleTestSession())
            {
                // The profile selector lists the cached resources.
                Globals.CurrentSession.DataReader.Refresh<Resource>();
                var profile = Globals.CurrentSession.DataReader.GetData<RecordingProfile>().Values.First(x => x.Title == "Continuous recording");
                var item = new RecordingScheduleItemViewModel(new RecordingScheduleItem { Id = Globals.CurrentSession.ObjectFactory.GetNextId() });
                Assert.False(item.OkCommand.CanExecute(null));

                item.RecordingProfile = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(profile.Id);

                Assert.True(item.OkCommand.CanExecute(null));
            }
        }
    }
}
