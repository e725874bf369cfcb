/*
 * Declares an image combo box editor that registers its own EditorClassInfo, so the editor
 * framework builds a GarvanexRepositoryItemImageComboBox for it. Painting, view info and
 * accessibility stay those of the stock image combo box. The constructor turns off fixed height
 * and attaches Garvanex styling properties, and the Properties override exposes the repository
 * item with its derived type.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;

using DevExpress.Accessibility;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Image combo box registered with its own repository item type, so its Properties carry the
    /// Garvanex item and styling.
    /// </summary>
    [ToolboxItem(true)]
    internal class GarvanexImageComboBoxEdit : DevExpress.XtraEditors.ImageComboBoxEdit, IGarvanexBaseControl
    {
		/// <summary>
		/// One instance is shared by every editor and returned by the EditorClassInfo override. Its
		/// third argument is the repository item type that is created for each editor.
		/// </summary>
		static readonly EditorClassInfo GarvanexImageComboBoxEditEditorClassInfo = new EditorClassInfo(typeof(GarvanexImageComboBoxEdit).Name,
						   typeof(GarvanexImageComboBoxEdit),
						   typeof(GarvanexRepositoryItemImageComboBox),
						   typeof(ImageComboBoxEditViewInfo),
						   new ImageComboBoxEditPainter(),
						   true,
						   EditImageIndexes.ImageComboBox,
						   typeof(ComboBoxEditAccessible)
							);

        public GarvanexImageComboBoxEdit()
            : base()
        {
            // Clearing FixedHeight lets the editor's height be set freely instead of being fixed
            // by the control style.
            this.SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);
            this.GarvanexControlProperties = new GarvanexBaseControlProperties(this) { ControlStyle = ControlStyleKind.Default, UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor };
        }

		/// <summary>
		/// Shadows the base Properties with the derived repository type, so designer serialization
		/// and smart tags see the Garvanex item's members.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SmartTagSearchNestedProperties()]
        [DXCategory("Properties")]
		public GarvanexRepositoryItemImageComboBox Properties
		{
			get
			{
				// The as-cast would return null only if the repository item were of another type.
				// The registered class info creates a GarvanexRepositoryItemImageComboBox.
				return base.Properties as GarvanexRepositoryItemImageComboBox;
			}
		}

		protected override EditorClassInfo EditorClassInfo
		{
			get
			{
				return GarvanexImageComboBoxEditEditorClassInfo;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [Infrastructure.Annotations.UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

	}
}
