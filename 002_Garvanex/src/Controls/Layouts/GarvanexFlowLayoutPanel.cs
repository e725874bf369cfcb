/*
 * A flow layout panel with double-buffered painting and GarvanexControlProperties whose control
 * style is None. When AutoSize is on outside design mode, its preferred size is the bottom-right
 * extent of its visible children, including their margins, plus the right and bottom padding. Each
 * resize queues one extra PerformLayout through BeginInvoke, and a flag keeps it to one pending at
 * a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Layouts
{
	public class GarvanexFlowLayoutPanel : FlowLayoutPanel, IGarvanexControl
	{
		#region Fields

		private bool _isExtraResizeNeeded;

		#endregion Fields

		#region C-tors

		public GarvanexFlowLayoutPanel()
		{
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

			GarvanexControlProperties = new GarvanexControlProperties(this) { ControlStyle = ControlStyleKind.None };
		}

		#endregion C-tors

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[UsedImplicitly]
		[Category("Appearance")]
		public GarvanexControlProperties GarvanexControlProperties { get; private set; }

		#endregion Properties

		public override Size GetPreferredSize(Size proposedSize)
		{
			if (DesignMode || !AutoSize)
				return base.GetPreferredSize(proposedSize);

			// No visible children gives Size.Empty. Otherwise, e.g. Right 100, Margin.Right 3 and
			// Padding.Right 5 give a width of 108.
			var contents = Controls.OfType<Control
				>()
				.Where(x => x.Visible)
				.ToList();

			if (!contents.Any())
				return Size.Empty;

			var x1 = contents.Max(c => c.Right + c.Margin.Right) + Padding.Right;
			var y1 = contents.Max(c => c.Bottom + c.Margin.Bottom) + Padding.Bottom;

			return new Size(x1, y1);
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);

			if (DesignMode || !IsHandleCreated || _isExtraResizeNeeded)
				return;

			_isExtraResizeNeeded = true;
			BeginInvoke(new Action(() =>
			{
				PerformLayout();
				_isExtraResizeNeeded = false;
			}));
		}
	}
}
