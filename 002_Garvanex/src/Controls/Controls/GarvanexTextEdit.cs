/*
 * Builds a text editor registered with GarvanexRepositoryItemTextEdit as its repository item, so
 * Properties exposes the changed-colour settings that IsChanged uses. Unlike the other Garvanex
 * controls here, it takes GarvanexBaseEditProperties for styling. CustomIconTextEditControl
 * derives from it and replaces its registration.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using ControlStyles = System.Windows.Forms.ControlStyles;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Текстовое редактирование.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexTextEdit : TextEdit, IGarvanexBaseEdit
    {
        #region Static Fields

        /// <summary>
        /// Registers this editor with its own repository item type so the designer and Properties
        /// create the Garvanex item, not the plain text item.
        /// </summary>
        private static readonly EditorClassInfo GarvanexTextEditEditorClassInfo = new EditorClassInfo(typeof(GarvanexTextEdit).Name, typeof(GarvanexTextEdit), typeof(GarvanexRepositoryItemTextEdit), typeof(DevExpress.XtraEditors.ViewInfo.TextEditViewInfo), new DevExpress.XtraEditors.Drawing.TextEditPainter(), true, EditImageIndexes.TextEdit, typeof(DevExpress.Accessibility.TextEditAccessible));

        #endregion Static Fields

        #region Fields

        private bool _isChanged;

        #endregion Fields

        #region Constructors

        public GarvanexTextEdit()
        {
            // With FixedHeight off, the editor height can be changed.
            SetStyle(ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseEditProperties(this) { ControlStyle = ControlStyleKind.Default, UiStyleConrtollerStyle = Style.Editor};
        }

        #endregion Constructors
        #region Properties

        protected override EditorClassInfo EditorClassInfo
        {
            // Returning this static registration makes the base create the Garvanex item that
            // Properties casts to.
            get { return GarvanexTextEditEditorClassInfo; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory(CategoryName.Properties)]
        [SmartTagSearchNestedProperties]
        public new GarvanexRepositoryItemTextEdit Properties
        {
            // The EditorClassInfo above makes the base item a GarvanexRepositoryItemTextEdit;
            // under another registration this would be null.
            get { return base.Properties as GarvanexRepositoryItemTextEdit; }
        }

        [Category(CategoryName.Appearance)]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool IsChanged
        {
            get { return _isChanged; }
            set {
                // A false result from SetField ends the setter. The colour is applied only while
                // UseChangedBackColor is on: ChangedBackColor for true, DefaultBackColor for
                // false.
                if(!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;
                _isChanged = value;
                if(!Properties.UseChangedBackColor) return;
                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        /// <summary>
        /// Created in the constructor with this control as its owner; content serialization stores
        /// its settings in the designer file.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category(CategoryName.Appearance)]
        [UsedImplicitly]
        public GarvanexBaseEditProperties GarvanexControlProperties { get; private set; }

        #endregion Properties
    }
}
