/*
 * Converts between a CentralServer.VideoWall and the VideoWallData that the screens scene edits.
 * Load builds fresh data from the wall's grid and screens and clears the change state. Save copies
 * the grid and the screens back onto the wall that was loaded last. Save needs Load to have run,
 * because it writes to the stored wall and not to the resource it is given. Apart from Load, the
 * page's changed state moves only through SetIsChanged, which the view calls.
 */
using System.Linq;
using CentralServer;
using Garvanex.D2D.VideoWall;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Map
{
    /// <summary>
    /// The screens of a video wall as the video-wall scene edits them: read from the wall's grid and
    /// screens, written back to them on save.
    /// </summary>
    public class VideoWallScreensPageViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        private CentralServer.VideoWall _wall;
        private bool _isChanged;

        public VideoWallScreensPageViewModel()
        {
            Data = new VideoWallData();
            // IsChanged is read from _isChanged alone.
            RegisterGetIsChangedDelegate(() => _isChanged);
        }

        public VideoWallData Data { get; private set; }

        public void Load(ICSObject resource, ObjectResult response)
        {
            _wall = (CentralServer.VideoWall)resource;
            var data = new VideoWallData();
            // If either columns or rows is zero or negative, the grid is ignored and the data
            // keeps the grid size it was created with.
            if (_wall.Columns > 0 && _wall.Rows > 0)
                data.GridSize = new SharpDX.Size2(_wall.Columns, _wall.Rows);
            // A wall with no screen list loads as no screens.
            foreach (var screen in _wall.Screens ?? Enumerable.Empty<VideoWallScreen>())
                data.Items.Add(new Screen(new SharpDX.Rectangle(screen.Left, screen.Top, screen.Width, screen.Height), data) { IsUsed = screen.IsUsed, Title = screen.Title });
            // Each load replaces Data with a new object rather than refilling the old one.
            Data = data;
            _isChanged = false;
            ResetChanges();
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            _wall.Columns = Data.GridSize.Width;
            _wall.Rows = Data.GridSize.Height;
            // The wall's screen list is replaced by a new list built from each screen's cell, use
            // flag and title.
            _wall.Screens = Data.Screens.Select(x => new VideoWallScreen
            {
                Left = x.Cell.Left, Top = x.Cell.Top, Width = x.Cell.Width, Height = x.Cell.Height, IsUsed = x.IsUsed, Title = x.Title
            }).ToList();
        }

        public void SetIsChanged(bool value)
        {
            // Setting the same value again does not call UpdateState.
            if (_isChanged == value)
                return;

            _isChanged = value;
            UpdateState();
        }
    }
}
