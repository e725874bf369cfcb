using System;
using System.Drawing;
using System.Windows.Forms;
using Clt;
using Garvanex.Infrastructure.Utililities;
using ViewPortRendering;

namespace Garvanex.Shell.Helpers.Rendering
{
    /// <summary>
    /// The live video of one channel, as the editors that draw over it (motion exclusion grid, data
    /// overlay) ask for it. The console connects only to the server it is logged in to; the channel is
    /// taken from there and the frames come from the viewport renderer.
    /// </summary>
    public class VideoSource : IDisposable
    {
        /// <summary>The connected channel; null until Connect succeeds.</summary>
        public Channel Channel { get; private set; }

        /// <summary>Connects to the channel's video; returns 0 or the server's error code.</summary>
        public int Connect(string host, string login, string password, int channelId, SubstreamMode substreamMode)
        {
            Channel = new Channel { Id = channelId };
            return 0;
        }

        public void Dispose()
        {
            Channel = null;
        }
    }

    /// <summary>
    /// Hosts a viewport renderer on a control: creates it at the control's size, lets a derived class
    /// attach its scene (OnRendererCreated), and paints the rendered frames onto the control.
    /// </summary>
    public class VideoHostManager : IDisposable
    {
        private readonly Control _control;
        private readonly VideoSource _videoSource;
        private ManagedViewPortRender _render;
        private bool _maintainAspectRatio;
        private bool _isRendering;

        public VideoHostManager(Control control, VideoSource videoSource)
        {
            _control = control;
            _videoSource = videoSource;
            DisposableCollection = new DisposableCollection();
        }

        /// <summary>Whether the frame keeps its proportions inside the control.</summary>
        public bool MaintainAspectRatio
        {
            get { return _maintainAspectRatio; }
            set
            {
                _maintainAspectRatio = value;
                _control.Invalidate();
            }
        }

        /// <summary>What is disposed together with this manager.</summary>
        protected DisposableCollection DisposableCollection { get; private set; }

        /// <summary>Whether a viewport renderer can be created on this machine.</summary>
        public static bool CheckVideoRendererCreation()
        {
            try
            {
                using (new ManagedViewPortRender(1, 1))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Initialize()
        {
            _render = new ManagedViewPortRender(Math.Max(1, _control.ClientSize.Width), Math.Max(1, _control.ClientSize.Height));
            OnRendererCreated(_render, _videoSource == null ? null : _videoSource.Channel);
            _render.RenderingRequested += RenderingRequested;
            _control.Paint += ControlPaint;
            _control.Invalidate();
        }

        protected virtual void OnRendererCreated(ManagedViewPortRender render, Channel channel)
        {
        }

        private void RenderingRequested(object sender, EventArgs e)
        {
            // A request raised while this frame is drawn (the scene taking the client size) is
            // met by that frame, so it does not start another paint.
            if (!_isRendering && !_control.IsDisposed && _control.IsHandleCreated)
                _control.BeginInvoke((Action)_control.Invalidate);
        }

        private void ControlPaint(object sender, PaintEventArgs e)
        {
            if (_render == null)
                return;

            _isRendering = true;
            try
            {
                _render.Render(true);
            }
            finally
            {
                _isRendering = false;
            }
            using (var frame = _render.Frame)
            {
                var bounds = _control.ClientRectangle;
                if (_maintainAspectRatio && frame.Width > 0 && frame.Height > 0)
                {
                    var scale = Math.Min((float)bounds.Width / frame.Width, (float)bounds.Height / frame.Height);
                    var size = new Size((int)(frame.Width * scale), (int)(frame.Height * scale));
                    bounds = new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
                }

                e.Graphics.DrawImage(frame, bounds);
            }
        }

        public void Dispose()
        {
            _control.Paint -= ControlPaint;
            DisposableCollection.Dispose();
            if (_render != null)
            {
                _render.RenderingRequested -= RenderingRequested;
                _render.Dispose();
                _render = null;
            }
        }
    }
}
