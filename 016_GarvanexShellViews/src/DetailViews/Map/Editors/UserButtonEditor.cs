/*
 * Property-grid editor for a user button's linked resource. It displays the selected resource's
 * icon and title and offers a button to choose another. EditValue is the resource id, and 0 stands
 * for no selection.
 */
using System;
using CentralServer;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;


namespace Garvanex.Shell.Views.DetailViews.Map.Editors {
	public class UserButtonEditor : Controls.UserControls.GarvanexIconTextEditButton, IEditValue {
		/// <summary>
		/// Limits the picker to resources of type UserButton.
		/// </summary>
		private static readonly Func<IResource, bool> RoomFilter = x => x.Type == ResourceType.UserButton;
		private IResource _resource;

		public UserButtonEditor() {
			this.InitializeComponent();
			SimpleButton.Click += SimpleButton_Click;
		}

		public object EditValue {
			get {
				return _resource == null ? 0 : _resource.Id;
			}
			// A null, non-int or zero value clears _resource. The display is refreshed only when a
			// cached resource was found, since UpdateControl reads it.
			set { _resource = (value as int? ?? 0) != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>((int)value) : null; if (_resource != null) UpdateControl(); }
		}

		public event EventHandler EditValueChanged;

		private void UpdateControl() {
			IconTextEdit.Properties.Image = ImageHelper.GetImage16(_resource, ImageType.None);
			IconTextEdit.Text = _resource.GetDisplayTitle();
		}

		protected virtual void OnEditValueChanged() {
			// The local copy keeps the handler from turning null between the test and the
			// invocation.
			var handler = EditValueChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		private void SimpleButton_Click(object sender, EventArgs e) {
			var resource = new DefaultResource(CSObjectTypes.UserButton, ResourceType.UserButton, Resources.UserButtonEditor_DefaultTitle);
			// _resource is replaced through ref. The icon, text and EditValueChanged update only
			// when the call returns true.
			if (Utils.SelectAddableResource(ref _resource, Resources.UserButtonEditor_SelectAddableResource_Caption, Resources.UserButtonEditor_SelectAddableResource_TableCaption, RoomFilter, resource)) {
				UpdateControl();
				OnEditValueChanged();
			}
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// UserButtonEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.EditorHost;
			this.MinimumSize = new System.Drawing.Size(0, 30);
			this.Name = "UserButtonEditor";
			this.Size = new System.Drawing.Size(0, 30);
		    this.ResumeLayout(false);
		    this.PerformLayout();
		}
	}
}
