/*
 * A text editor with a search icon that raises SearchTextChanged once typing pauses or the icon is
 * clicked. Each text change restarts a 250 ms timer. The timer's tick, or an icon click, stops the
 * timer and calls ProcessChanges, which fires the event only when Text differs from the last
 * reported string held in _searchString. The icon images, the hover image swapping and all event
 * handlers are wired up when the window handle is created.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;

using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Controls
{
	[ToolboxItem(true)]
	public class GarvanexSearchControl : CustomIconTextEditControl, IGarvanexBaseControl
	{
		private readonly Timer _timer;
		/// <summary>
		/// Last text reported through SearchTextChanged; it starts null.
		/// </summary>
		private string _searchString;

		public GarvanexSearchControl()
		{
			// Allows the control to be resized vertically.
			SetStyle(ControlStyles.FixedHeight, false);
			_timer = new Timer { Interval = 250 };

			HandleCreated += GarvanexSearchControl_HandleCreated;

			GarvanexControlProperties = new GarvanexBaseControlProperties(this)
			{
				ControlStyle = Helpers.ControlStyleKind.DefaultEditor,
				UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
			};

		}

		void GarvanexSearchControl_HandleCreated(object sender, EventArgs e)
		{
			Properties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Right;

			ImageActive = Images.icon_16_search_active;
			ImageInactive = Images.icon_16_search_inactive;
			Properties.Image = ImageInactive;
			IconMouseEnter += SearchControl_IconMouseEnter;
			IconMouseLeave += SearchControl_IconMouseLeave;
			IconClick += SearchControl2_IconClick;

			TextChanged += SearchControl_TextChanged;

			_timer.Tick += _timer_Tick;
		}

		void SearchControl_IconMouseLeave(object sender, EventArgs e)
		{
			Properties.Image = ImageInactive;
		}



		void SearchControl_IconMouseEnter(object sender, EventArgs e)
		{
			Properties.Image = ImageActive;
		}

	

		private void SearchControl2_IconClick(object sender, MouseEventArgs e)
		{
			_timer.Stop();
			ProcessChanges();
		}

		private void ProcessChanges()
		{
			// Repeated values are filtered out here, so typing a letter and deleting it before the
			// timer fires reports nothing.
			if (_searchString != this.Text)
			{
				_searchString = this.Text;
				this.OnSearchTextChanged(new SearchTextChangedEventArgs() { SearchString = _searchString });
			}
		}

		void _timer_Tick(object sender, EventArgs e)
		{
			_timer.Stop();
			ProcessChanges();
		}

		void SearchControl_TextChanged(object sender, EventArgs e)
		{
			// Stop then Start resets the interval, so the event waits until 250 ms pass without
			// further typing.
			_timer.Stop();
			_timer.Start();
		}

		public event EventHandler<SearchTextChangedEventArgs> SearchTextChanged;

		protected virtual void OnSearchTextChanged([NotNull] SearchTextChangedEventArgs e)
		{
			// Copying to a local means a handler removed between the check and the call cannot
			// cause a null invocation.
			EventHandler<SearchTextChangedEventArgs> handler = SearchTextChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		[NotNull, UsedImplicitly]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

		[Category("Appearance")]
		[UsedImplicitly]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Image ImageActive { get; set; }

		[UsedImplicitly]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Image ImageInactive { get; set; }
	}

	public class SearchTextChangedEventArgs : EventArgs
	{
		public string SearchString { get; set; }
	}
}
