/*
 * Lays out a navigation bar beside a view collection in a split container and wraps the bar in a
 * manager. Designer-visible properties toggle the two top border lines and whether the navigation
 * pane is shown.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Editors;
using Garvanex.Controls.UserControls;

namespace Garvanex.Views
{
	/// <summary>
	/// Navigator와 Views를 갖는 UserControl입니다.
	/// </summary>
	public partial class NavigatableViewsControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region Properties

		public NavigatableViewsControl()
		{
			InitializeComponent();
			// The manager is created after InitializeComponent because Navigator exists only once
			// that has run.
			this.NavBarManager = new Garvanex.Controls.NavBar.GarvanexNavBarManager(this.Navigator);
		}

		public Garvanex.Controls.NavBar.GarvanexNavBarManager NavBarManager
		{
			get;
			private set;
		}

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IsNavigatorTopBorderVisible
		{
			get { return _navigtorTopBorderLine.Visible; }
			set { _navigtorTopBorderLine.Visible = value; }
		}

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IsViewCollectionTopBorderVisible
		{
			get { return _viewCollectionTopBorderLine.Visible; }
			set { _viewCollectionTopBorderLine.Visible = value; }
		}

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(true)]
		public bool IsNavBarVisible
		{
			get { return _spiltContainer.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both; }
			// False leaves only Panel2, the view collection, visible; the getter is true only
			// while both panels show.
			set { _spiltContainer.PanelVisibility = value ? DevExpress.XtraEditors.SplitPanelVisibility.Both : DevExpress.XtraEditors.SplitPanelVisibility.Panel2; }
		}

		#endregion
	}
}
