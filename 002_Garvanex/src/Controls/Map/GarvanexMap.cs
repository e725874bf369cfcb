/*
 * Hosts a map surface with optional horizontal and vertical scroll bars and places all three by
 * hand. Two private flags, both true by default, record which bars are wanted, and
 * IsScrollbarsVisible sets both at once. OnLayout reads the flags and gives the host whatever
 * client area the wanted bars leave, while OnResize repaints the bars that are showing. Layout
 * waits until the constructor has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.D2D;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Map
{
	public partial class GarvanexMap : Controls.GarvanexXtraUserControl
	{
		/// <summary>
		/// Stays false through InitializeComponent and the scroll bar setup below, so OnLayout
		/// leaves the designer positions alone until construction ends.
		/// </summary>
		private readonly bool _isInitialized;

		public GarvanexMap()
		{
			InitializeComponent();
			_mapHost.BackColor = Color.LightGray;

			// Both flags start true, so this flips each one and each setter calls OnResize;
			// OnLayout still skips arranging because _isInitialized is not yet set.
			IsScrollbarsVisible = false;

			_isInitialized = true;
		}

		public BetterWfHost MapWfHost
		{
			get
			{
				return _mapHost;
			}
		}
		
		private bool _isHorizontalScrollbarVisible = true;

		private bool IsHorizontalScrollbarVisible
		{
			get
			{
				return _isHorizontalScrollbarVisible;
			}
			set
			{
				// Only a real change calls OnResize, so assigning the current value again does
				// nothing.
				if (_isHorizontalScrollbarVisible != value)
				{
					_isHorizontalScrollbarVisible = value; 
					OnResize(EventArgs.Empty);
				}
			}
		}

		private bool _isVerticalScrollbarVisible = true;

		private bool IsVerticalScrollbarVisible
		{
			get
			{
				return _isVerticalScrollbarVisible;
			}
			set
			{
				if (_isVerticalScrollbarVisible != value)
				{ 
					_isVerticalScrollbarVisible = value; 
					OnResize(EventArgs.Empty);
				}
			}
		}

		[UsedImplicitly]
		public bool IsScrollbarsVisible
		{
			get
			{
				// Reads true only when both bars are wanted; with just one on, it reads false.
				return IsVerticalScrollbarVisible && IsHorizontalScrollbarVisible;
			}
			set
			{
				IsVerticalScrollbarVisible = value;
				IsHorizontalScrollbarVisible = value;
			}
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// Hidden bars are not repainted.
			if (_hScrollBar.Visible)
			{
				_hScrollBar.Invalidate();
			}
			if (_vScrollBar.Visible)
			{
				_vScrollBar.Invalidate();
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (_isInitialized)
			{
				// Example with the 753x370 designer size and 17-pixel bars: hSize becomes 736x17,
				// vSize 17x353, the host 735x352, the horizontal bar starts at y 353 and the
				// vertical bar at x 736.
				if (_isHorizontalScrollbarVisible && _isVerticalScrollbarVisible)
				{
					// Only the height of hSize and the width of vSize are kept from the preferred
					// sizes; the 100 is just a proposed value for the other side.
					Size hSize = _hScrollBar.GetPreferredSize(new Size(ClientRectangle.Width, 100));
					Size vSize = _vScrollBar.GetPreferredSize(new Size(100, ClientRectangle.Height));

					hSize = new Size(ClientRectangle.Width - vSize.Width, hSize.Height);
					vSize = new Size(vSize.Width, ClientRectangle.Height - hSize.Height);

					Size heightWidth = new Size(ClientSize.Width - vSize.Width - 1, ClientSize.Height - hSize.Height - 1);

					_mapHost.Location = new Point(0, 0);
					_mapHost.Size = heightWidth;
					_mapHost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					_mapHost.Visible = true;

					_hScrollBar.Location = new Point(0, heightWidth.Height +1);
					_hScrollBar.Size = hSize;
					_hScrollBar.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
					_hScrollBar.Visible = true;

					_vScrollBar.Location = new Point(heightWidth.Width + 1, 0);
					_vScrollBar.Size = vSize;
					_vScrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
					_vScrollBar.Visible = true;
				}
				else if (_isHorizontalScrollbarVisible)
				{
					Size hSize = _hScrollBar.GetPreferredSize(new Size(ClientRectangle.Width, 100));

					hSize = new Size(ClientRectangle.Width, hSize.Height);

					Size heightWidth = new Size(ClientSize.Width, ClientSize.Height - hSize.Height - 1);

					_mapHost.Location = new Point(0, 0);
					_mapHost.Size = heightWidth;
					_mapHost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					_mapHost.Visible = true;

					_hScrollBar.Location = new Point(0, heightWidth.Height + 1);
					_hScrollBar.Size = hSize;
					_hScrollBar.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
					_hScrollBar.Visible = true;

					_vScrollBar.Visible = false;
				}
				else if (_isVerticalScrollbarVisible)
				{
					Size vSize = _vScrollBar.GetPreferredSize(new Size(100, ClientRectangle.Height));

					vSize = new Size(vSize.Width, ClientRectangle.Height);

					Size heightWidth = new Size(ClientSize.Width - vSize.Width - 1, ClientSize.Height);

					_mapHost.Location = new Point(0, 0);
					_mapHost.Size = heightWidth;
					_mapHost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					_mapHost.Visible = true;

					_hScrollBar.Visible = false;

					_vScrollBar.Location = new Point(heightWidth.Width + 1, 0);
					_vScrollBar.Size = vSize;
					_vScrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
					_vScrollBar.Visible = true;
				}
				else
				{
					// With no bars wanted, the host fills the whole client area.
					_hScrollBar.Visible = false;
					_vScrollBar.Visible = false;

					_mapHost.Location = new Point(0, 0);
					_mapHost.Size = ClientSize;
					_mapHost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					_mapHost.Visible = true;
				}
			}

			// Runs after the manual placement, and also before initialization when that placement
			// is skipped.
			base.OnLayout(levent);
		}
	}
}
