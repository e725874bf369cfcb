/*
 * Makes a DevExpress date editor part of the Garvanex styling scheme. The constructor allows the
 * height to change and attaches a GarvanexBaseControlProperties bound to this control, styled as
 * DefaultEditor with the Editor controller style.
 */
using System.ComponentModel;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using ControlStyles = System.Windows.Forms.ControlStyles;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Дата-выбор.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexDateEdit : DevExpress.XtraEditors.DateEdit, IGarvanexBaseControl
    {
        #region Constructors

        public GarvanexDateEdit()
        {
            // With FixedHeight off, WinForms no longer holds the editor at a fixed height when it
            // is auto-scaled.
            SetStyle(ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) { ControlStyle = ControlStyleKind.DefaultEditor, UiStyleConrtollerStyle = Style.Editor};
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Content serialization makes the designer write the style settings inside this object
        /// instead of replacing it, which is why the setter can stay private.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category(CategoryName.Appearance)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        #endregion Properties
    }
}
