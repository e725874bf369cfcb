using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.D2D;
using Garvanex.D2D.ExclusionGrid;
using Garvanex.Shell.Views.DetailViews.Channel;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>Dialogs of the storage and channel screens as they are drawn.</summary>
    [Collection("Central server")]
    public class StorageDialogsTests
    {
        /// <summary>
        /// The exclusion grid is drawn again only when it changes: a frame that takes the client
        /// size does not ask for the next frame, so the dialog's other controls get painted too.
        /// </summary>
        [Fact]
        public void ExclusionGridIsRepaintedOnlyWhenItChanges()
        {
            using (var form = new Form { ClientSize = new Size(320, 240) })
            using (var video = new CustomDrawControl { Dock = DockStyle.Fill })
            using (var controller = new ExclusionGridController(new WfUiEventSource(video)))
            using (var timer = new System.Windows.Forms.Timer { Interval = 500 })
            {
                form.Controls.Add(video);
                controller.Resize(32, 32);
                var paints = 0;
                video.Paint += (s, e) => paints++;
                var counts = new List<int>();
                // The form's own message loop runs for a second; the paints are counted at its
                // middle and at its end.
                timer.Tick += (s, e) =>
                {
                    counts.Add(paints);
                    if (counts.Count == 2)
                        form.Close();
                };
                using (var manager = new MotionExclusionGridManager(video, null, controller))
                {
                    form.Shown += (s, e) =>
                    {
                        manager.Initialize();
                        timer.Start();
                    };
                    Application.Run(form);
                }
                Assert.True(counts[0] > 0);
                Assert.Equal(counts[0], counts[1]);
            }
        }
    }
}
