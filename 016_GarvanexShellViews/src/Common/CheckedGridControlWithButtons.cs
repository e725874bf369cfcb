/*
 * Adds a command strip with one clear button, under a horizontal divider line, to the checked
 * grid. The button calls ClearAll. Each change to the selected-objects list sets whether the
 * button is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.Common
{
    public class CheckedGridControlWithButtons : CheckedGridControl
    {
        private IContainer components;
        private GarvanexLine garvanexLine1;
        private GarvanexFlowLayoutPanel _commandFlowLayout;
        private GarvanexSimpleButton _clearButton;

        public CheckedGridControlWithButtons()
        {
            InitializeComponent();
            // The click handler is attached when the control loads, not in the constructor.
            Load += UserControl1_Load;
        }

        private void UserControl1_Load(object sender, EventArgs e)
        {
            _clearButton.Click += (s, ea) => ClearAll();
        }

        protected override void OnSelectedObjectsListChanged(object sender, ListChangedEventArgs e)
        {
            // This is checked again on every list change, so removing the last selected object
            // disables the button.
            _clearButton.Enabled=SelectedObjects.Any();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(CheckedGridControlWithButtons));
            garvanexLine1 = new GarvanexLine();
            _commandFlowLayout = new GarvanexFlowLayoutPanel();
            _clearButton = new GarvanexSimpleButton();
            ((ISupportInitialize)_grid).BeginInit();
            _commandFlowLayout.SuspendLayout();
            SuspendLayout();
            // 
            // _grid
            // 
            resources.ApplyResources(_grid, "_grid");
            // 
            // garvanexLine1
            // 
            resources.ApplyResources(garvanexLine1, "garvanexLine1");
            garvanexLine1.LineWidth = 1;
            garvanexLine1.Name = "garvanexLine1";
            garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _commandFlowLayout
            // 
            resources.ApplyResources(_commandFlowLayout, "_commandFlowLayout");
            _commandFlowLayout.Controls.Add(_clearButton);
            _commandFlowLayout.GarvanexControlProperties.ControlStyle = ControlStyleKind.CommandPanel;
            _commandFlowLayout.Name = "_commandFlowLayout";
            // 
            // _clearButton
            // 
            resources.ApplyResources(_clearButton, "_clearButton");
            _clearButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.CommandButton;
            _clearButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _clearButton.Name = "_clearButton";
            _clearButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // CheckedGridControlWithButtons
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(garvanexLine1);
            Controls.Add(_commandFlowLayout);
            Name = "CheckedGridControlWithButtons";
            Controls.SetChildIndex(_commandFlowLayout, 0);
            Controls.SetChildIndex(_grid, 0);
            Controls.SetChildIndex(garvanexLine1, 0);
            ((ISupportInitialize)_grid).EndInit();
            _commandFlowLayout.ResumeLayout(false);
            _commandFlowLayout.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
