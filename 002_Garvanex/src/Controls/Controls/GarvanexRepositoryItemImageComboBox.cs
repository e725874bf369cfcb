/*
 * Repository item for an image combo box that turns mouse-wheel changes off by default and carries
 * the changed-field colour settings. The colours are read from UiGlobals for each instance, and
 * changing UseChangedBackColor calls OnPropertiesChanged so editors using the item refresh.
 */
using System.ComponentModel;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    public class GarvanexRepositoryItemImageComboBox : DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox
    {
        private bool _useChangedBackColor;
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;

        #region Constructors

        public GarvanexRepositoryItemImageComboBox()
        {
            // Matches the DefaultValue(false) on the redeclared AllowMouseWheel, so the designer
            // does not write a false value.
            AllowMouseWheel = false;
        }

        #endregion Constructors

        [DefaultValue(false)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new bool AllowMouseWheel
        {
            get { return base.AllowMouseWheel; }
            set { base.AllowMouseWheel = value; }
        }

        [DXCategory(CategoryName.Appearance)]
        public Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }

        [DXCategory(CategoryName.Appearance)]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }

        [DefaultValue(false)]
        [DXCategory(CategoryName.Behavior)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                // A false result from SetField ends the setter without notifying editors.
                if(!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value)) return;
                OnPropertiesChanged();
            }
        }
    }
}
