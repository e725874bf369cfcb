/*
 * Edits one portal-item resource and exposes it through EditValue as its integer id, with 0
 * meaning none. Setting EditValue looks the resource up in the session cache and refreshes the
 * icon and text without raising EditValueChanged. The button opens a selection dialog limited to
 * PORTAL_ITEM resources, and a confirmed choice refreshes the control and raises the event.
 */
using System;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Shared.Editors
{
	public partial class PortalLinkedResourceEditor: GarvanexIconTextEditButton, IEditValue
	{
		IResource _resource;
		public PortalLinkedResourceEditor()
		{
			InitializeComponent();
			SimpleButton.Click += SimpleButton_Click;
		}

		public object EditValue
		{
			get
			{
				return _resource != null ? _resource.Id : 0;
			}
			// A value that is not a boxed int reads as 0 and clears the resource; UpdateControl is
			// skipped then, so the previous icon and text stay on screen.
			set { _resource = (value as int? ?? 0) != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>((int)value) : null; if (_resource != null) UpdateControl(); }
		}

		public event EventHandler EditValueChanged;

		protected virtual void OnEditValueChanged()
		{
			var handler = EditValueChanged;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		private void SimpleButton_Click(object sender, EventArgs e)
		{
			// The dialog receives _resource by ref and may replace it; a true result means a
			// choice was confirmed.
			if (Utils.SelectAddableResource(
												ref _resource,
												Resources.PortalLinkedResourceEditor_SelectAddableResource_Caption,
												Resources.PortalLinkedResourceEditor_SelectAddableResource_TableCaption,
												x => x.Type == ResourceType.PORTAL_ITEM,
												new DefaultResource(CSObjectTypes.Resource, ResourceType.PORTAL_ITEM, Resources.PortalLinkedResourceEditor_DefaultTitle),
												null,
												false))
			{
				UpdateControl();
				OnEditValueChanged();
			}
		}

		/// <summary>
		/// Dereferences _resource, so callers invoke it only after a resource is set.
		/// </summary>
		private void UpdateControl()
		{
			IconTextEdit.Properties.Image = _resource.GetImage16(ImageType.None);
			IconTextEdit.Text = _resource.GetDisplayTitle();
		}

	}
}
