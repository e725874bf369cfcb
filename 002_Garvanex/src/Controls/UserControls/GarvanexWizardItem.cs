/*
 * A wizard step tile that shows an icon, a step caption, a description and a completion mark, laid
 * out in a bordered table. IsDone, DoneBackColor and UndoneBackColor each store their value and
 * call UpdateControl when SetField returns true. UpdateControl then shows or hides the mark and
 * picks the background color. Because UpdateControl does nothing before the window handle exists,
 * the Load handler applies whatever was set earlier.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Controls.UserControls
{
	public class GarvanexWizardItem : GarvanexXtraUserControl
	{
		private bool _isDone;
		private Color _doneBackColor;
		private Color _undoneBackColor;

		#region Ctor

		public GarvanexWizardItem()
		{
			InitializeComponent();
			// Values assigned before the handle exists are applied only here, since UpdateControl
			// skips its work until then.
			Load += GarvanexWizardItem_Load;
		}

		#endregion

		#region Event Handlers

		void GarvanexWizardItem_Load(object sender, EventArgs e)
		{
			UpdateControl();
		}

		#endregion

		#region Designer/UI Properies

		/// <summary>
		/// Gets or sets an icon image.	
		/// </summary>
		[UsedImplicitly]
		[Category("Appearance")]
		public Image Image
		{
			get { return _iconImage.Image; }
			set { _iconImage.Image = value; }
		}
		/// <summary>
		/// Gets or sets a step number.	
		/// </summary>
		[UsedImplicitly]
		[Category("Appearance")]
		[Localizable(true)]
		public string Step
		{
			get { return _step.Text; }
			set { _step.Text = value; }
		}
		/// <summary>
		/// Gets or sets a step description.	
		/// </summary>
		[UsedImplicitly]
		[Category("Appearance")]
		[Localizable(true)]
		public string Description
		{
			get { return _description.Text; }
			set { _description.Text = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether item should be rendered as complete (checked) one.	
		/// </summary>
		[UsedImplicitly]
		[Category("Appearance")]
		public bool IsDone
		{
			get { return _isDone; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _isDone, value))
				{
					UpdateControl();
				}
			}
		}

		private void UpdateControl()
		{
			if (!IsHandleCreated)
			{
				return;
			}

			using (this.NoRedraw())
			{
				_markImage.Visible = _isDone;
				// For example, with IsDone true the mark appears and DoneBackColor fills the tile;
				// with IsDone false the mark hides and UndoneBackColor is used instead.
				BackColor = _isDone ? DoneBackColor : UndoneBackColor;
			}
		}

		/// <summary>
		/// Gets or sets a background color for done item.	
		/// </summary>
		[DefaultValue(typeof(Color), "Transparent")]
		[UsedImplicitly]
		[Category("Appearance")]
		public Color DoneBackColor
		{
			get { return _doneBackColor; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _doneBackColor, value))
				{
					UpdateControl();
				}
			}
		}
		/// <summary>
		/// Gets or sets a background color for undone item.	
		/// </summary>
		[DefaultValue(typeof (Color), "Transparent")]
		[UsedImplicitly]
		[Category("Appearance")]
		public Color UndoneBackColor
		{
			get { return _undoneBackColor; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _undoneBackColor, value))
				{
					UpdateControl();
				}
			}
		}

		#endregion

		#region IDisposable Methods

		protected override void Dispose(bool disposing)
		{
			// Releases the designer container on explicit disposal, then lets the base class
			// dispose the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The table has five columns and four rows, with 4-pixel outer columns and rows framing
		/// the content. The icon (column 1) and the mark (column 3) each span rows 1 and 2. The
		/// step caption and description stack in column 2, which takes the remaining width at 100
		/// percent.
		/// </summary>
		private void InitializeComponent()
		{
			_tableLayout = new GarvanexTableLayoutPanel();
			_markImage = new PictureBox();
			_iconImage = new PictureBox();
			_step = new GarvanexLabel();
			_description = new GarvanexLabel();
			_tableLayout.SuspendLayout();
			((ISupportInitialize)(_markImage)).BeginInit();
			((ISupportInitialize)(_iconImage)).BeginInit();
			SuspendLayout();
			// 
			// _tableLayout
			// 
			_tableLayout.AutoSize = true;
			_tableLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_tableLayout.BackColor = Color.Transparent;
			_tableLayout.ColumnCount = 5;
			_tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 4F));
			_tableLayout.ColumnStyles.Add(new ColumnStyle());
			_tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			_tableLayout.ColumnStyles.Add(new ColumnStyle());
			_tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 4F));
			_tableLayout.Controls.Add(_markImage, 3, 1);
			_tableLayout.Controls.Add(_iconImage, 1, 1);
			_tableLayout.Controls.Add(_step, 2, 1);
			_tableLayout.Controls.Add(_description, 2, 2);
			_tableLayout.Dock = DockStyle.Fill;
			_tableLayout.Location = new Point(0, 0);
			_tableLayout.Name = "_tableLayout";
			_tableLayout.RowCount = 4;
			_tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 4F));
			_tableLayout.RowStyles.Add(new RowStyle());
			_tableLayout.RowStyles.Add(new RowStyle());
			_tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 4F));
			_tableLayout.Size = new Size(174, 58);
			_tableLayout.TabIndex = 1;
			// 
			// _markImage
			// 
			_markImage.Dock = DockStyle.Fill;
			_markImage.Image = Images.icon_32_step_done;
			_markImage.Location = new Point(133, 9);
			_markImage.Margin = new Padding(5);
			_markImage.Name = "_markImage";
			_tableLayout.SetRowSpan(_markImage, 2);
			_markImage.Size = new Size(32, 40);
			_markImage.SizeMode = PictureBoxSizeMode.CenterImage;
			_markImage.TabIndex = 7;
			_markImage.TabStop = false;
			// 
			// _iconImage
			// 
			_iconImage.Dock = DockStyle.Fill;
			_iconImage.Image = Images.icon_32_search_active;
			_iconImage.Location = new Point(9, 9);
			_iconImage.Margin = new Padding(5);
			_iconImage.Name = "_iconImage";
			_tableLayout.SetRowSpan(_iconImage, 2);
			_iconImage.Size = new Size(44, 40);
			_iconImage.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconImage.TabIndex = 6;
			_iconImage.TabStop = false;
			// 
			// _step
			// 
			_step.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Default;
			_step.Location = new Point(63, 9);
			_step.Margin = new Padding(5, 5, 5, 0);
			_step.Name = "_step";
			_step.Size = new Size(27, 19);
			_step.TabIndex = 3;
			_step.Text = "Step";
			// 
			// _description
			// 
			_description.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.Default;
			_description.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.SmallDescriptionLabel;
			_description.Location = new Point(63, 28);
			_description.Margin = new Padding(5, 0, 5, 5);
			_description.Name = "_description";
			_description.Size = new Size(60, 15);
			_description.TabIndex = 4;
			_description.Text = "Description";
			// 
			// GarvanexWizardItem
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(_tableLayout);
			Name = "GarvanexWizardItem";
			Size = new Size(174, 58);
			_tableLayout.ResumeLayout(false);
			_tableLayout.PerformLayout();
			((ISupportInitialize) (_markImage)).EndInit();
			((ISupportInitialize) (_iconImage)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private IContainer components;
		private GarvanexTableLayoutPanel _tableLayout;
		private GarvanexLabel _step;
		private GarvanexLabel _description;
		private PictureBox _markImage;
		private PictureBox _iconImage;

		#endregion
	}
}
