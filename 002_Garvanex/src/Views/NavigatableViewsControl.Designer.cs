namespace Garvanex.Views
{
	partial class NavigatableViewsControl
	{
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		/// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 구성 요소 디자이너에서 생성한 코드

		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.Navigator = new Garvanex.Controls.NavBar.GarvanexNavBarControl();
			this.ViewCollection = new Garvanex.Views.ViewCollection();
			this._spiltContainer = new Garvanex.Controls.Controls.GarvanexSplitContainer();
			this._navigtorTopBorderLine = new Garvanex.Controls.UserControls.GarvanexLine();
			this._viewCollectionTopBorderLine = new Garvanex.Controls.UserControls.GarvanexLine();
			((System.ComponentModel.ISupportInitialize)(this.Navigator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._spiltContainer)).BeginInit();
			this._spiltContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// Navigator
			// 
			this.Navigator.ActiveGroup = null;
			this.Navigator.AllowGlyphSkinning = true;
			this.Navigator.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Navigator.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
			this.Navigator.LinkSelectionMode = DevExpress.XtraNavBar.LinkSelectionModeType.OneInGroupAndAllowAutoSelect;
			this.Navigator.Location = new System.Drawing.Point(0, 0);
			this.Navigator.Margin = new System.Windows.Forms.Padding(0);
			this.Navigator.Name = "Navigator";
			this.Navigator.OptionsNavPane.ExpandedWidth = 223;
			this.Navigator.OptionsNavPane.ShowExpandButton = false;
			this.Navigator.OptionsNavPane.ShowOverflowButton = false;
			this.Navigator.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
			this.Navigator.Size = new System.Drawing.Size(223, 610);
			this.Navigator.TabIndex = 0;
			this.Navigator.Text = "NavigationView";
			this.Navigator.View = new Garvanex.Controls.NavBar.GarvanexSkinNavigationPaneViewInfoRegistrator("GARVANEX Default");
			// 
			// ViewCollection
			// 
			this.ViewCollection.ActiveViewIndex = 0;
			this.ViewCollection.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.ViewCollection.Appearance.Options.UseBackColor = true;
			this.ViewCollection.AutoScroll = true;
			this.ViewCollection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ViewCollection.Location = new System.Drawing.Point(0, 0);
			this.ViewCollection.Margin = new System.Windows.Forms.Padding(0);
			this.ViewCollection.Name = "ViewCollection";
			this.ViewCollection.Size = new System.Drawing.Size(788, 610);
			this.ViewCollection.TabIndex = 2;
			// 
			// _spiltContainer
			// 
			this._spiltContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._spiltContainer.Location = new System.Drawing.Point(0, 0);
			this._spiltContainer.Name = "_spiltContainer";
			this._spiltContainer.Panel1.Controls.Add(this._navigtorTopBorderLine);
			this._spiltContainer.Panel1.Controls.Add(this.Navigator);
			this._spiltContainer.Panel1.Text = "Panel1";
			this._spiltContainer.Panel2.Controls.Add(this._viewCollectionTopBorderLine);
			this._spiltContainer.Panel2.Controls.Add(this.ViewCollection);
			this._spiltContainer.Panel2.Text = "Panel2";
			this._spiltContainer.Size = new System.Drawing.Size(1012, 610);
			this._spiltContainer.SplitterPosition = 223;
			this._spiltContainer.TabIndex = 4;
			this._spiltContainer.Text = "garvanexSplitContainer1";
			// 
			// _navigtorTopBorderLine
			// 
			this._navigtorTopBorderLine.AutoSize = true;
			this._navigtorTopBorderLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._navigtorTopBorderLine.Dock = System.Windows.Forms.DockStyle.Top;
			this._navigtorTopBorderLine.LineWidth = 1;
			this._navigtorTopBorderLine.Location = new System.Drawing.Point(0, 0);
			this._navigtorTopBorderLine.Margin = new System.Windows.Forms.Padding(0);
			this._navigtorTopBorderLine.Name = "_navigtorTopBorderLine";
			this._navigtorTopBorderLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			this._navigtorTopBorderLine.Size = new System.Drawing.Size(223, 1);
			this._navigtorTopBorderLine.TabIndex = 4;
			this._navigtorTopBorderLine.Visible = false;
			// 
			// _viewCollectionTopBorderLine
			// 
			this._viewCollectionTopBorderLine.AutoSize = true;
			this._viewCollectionTopBorderLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._viewCollectionTopBorderLine.Dock = System.Windows.Forms.DockStyle.Top;
			this._viewCollectionTopBorderLine.LineWidth = 1;
			this._viewCollectionTopBorderLine.Location = new System.Drawing.Point(0, 0);
			this._viewCollectionTopBorderLine.Margin = new System.Windows.Forms.Padding(0);
			this._viewCollectionTopBorderLine.Name = "_viewCollectionTopBorderLine";
			this._viewCollectionTopBorderLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			this._viewCollectionTopBorderLine.Size = new System.Drawing.Size(788, 1);
			this._viewCollectionTopBorderLine.TabIndex = 5;
			this._viewCollectionTopBorderLine.Visible = false;
			// 
			// NavigatableViewsControl
			// 
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._spiltContainer);
			this.LookAndFeel.SkinName = "GARVANEX Default";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "NavigatableViewsControl";
			this.Size = new System.Drawing.Size(1012, 610);
			((System.ComponentModel.ISupportInitialize)(this.Navigator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._spiltContainer)).EndInit();
			this._spiltContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public Garvanex.Controls.NavBar.GarvanexNavBarControl Navigator;
		public ViewCollection ViewCollection;
		private Garvanex.Controls.Controls.GarvanexSplitContainer _spiltContainer;
		private Garvanex.Controls.UserControls.GarvanexLine _navigtorTopBorderLine;
		private Garvanex.Controls.UserControls.GarvanexLine _viewCollectionTopBorderLine;
	}
}
