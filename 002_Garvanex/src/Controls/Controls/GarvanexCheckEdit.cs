/*
 * Registers a DevExpress check editor with its own repository item and view info, and adds a
 * "changed" flag that can recolor the control. The editor and the repository item both return the
 * same EditorClassInfo, and that shared instance ties the three classes together. Setting
 * IsChanged stores the flag through PropertyChangedNotifier.SetField. When the repository item's
 * UseChangedBackColor is on, it also switches BackColor between the item's changed and default
 * colors. The view info adds one step to the base check setup: it makes itself the HTML context of
 * the check object.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Localization;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Style = Garvanex.Controls.Helpers.StyleControllers.Style;

namespace Garvanex.Controls.Controls {
    [ToolboxItem(true)]
    public class GarvanexCheckEdit : CheckEdit, IGarvanexBaseControl {
        /// <summary>
        /// The editor and its repository item both return this one instance, so the designer and
        /// repository pair this editor with GarvanexRepositoryItemCheckEdit and
        /// GarvanexCheckEditViewInfo.
        /// </summary>
        public static readonly EditorClassInfo GarvanexCheckEditEditorClassInfo =
            new EditorClassInfo(typeof (GarvanexCheckEdit).Name, typeof (GarvanexCheckEdit),
                typeof (GarvanexRepositoryItemCheckEdit), typeof (GarvanexCheckEditViewInfo),
                new CheckEditPainter(), true, EditImageIndexes.CheckEdit, typeof (CheckEditAccessible));

        /// <summary>
        /// Backing field for IsChanged; it starts false, which matches the property's
        /// DefaultValue(false).
        /// </summary>
        private bool _isChanged;

        public GarvanexCheckEdit() {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.None
            };
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Properties")]
        [SmartTagSearchNestedProperties]
        public GarvanexRepositoryItemCheckEdit Properties {
            // Relies on the repository item being GarvanexRepositoryItemCheckEdit, which
            // EditorClassInfo arranges; any other item type makes this null.
            get { return base.Properties as GarvanexRepositoryItemCheckEdit; }
        }

        [UsedImplicitly]
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool IsChanged {
            get {
                return _isChanged;
            }
            set {
                // When SetField returns false the setter stops here, so BackColor is not touched.
                if (!PropertyChangedNotifier.SetField(ref _isChanged, value))
                    return;
                // With UseChangedBackColor off, the flag is still stored but not shown. Turning
                // the option on later does not repaint the control until IsChanged changes again.
                if (!Properties.UseChangedBackColor)
                    return;
                // Example: IsChanged = true gives ChangedBackColor (UiGlobals.UpdatedFieldColor),
                // and setting it back to false gives DefaultBackColor (UiGlobals.ControlColor).
                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        /// <summary>
        /// The repository item overrides the same member with the same instance, so both sides
        /// report one registration.
        /// </summary>
        protected override EditorClassInfo EditorClassInfo {
            get { return GarvanexCheckEditEditorClassInfo; }
        }
    }

    public class GarvanexRepositoryItemCheckEdit : RepositoryItemCheckEdit {
        /// <summary>
        /// Both colors are read from UiGlobals once, when the item is constructed, and are exposed
        /// only through read-only properties.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private bool _useChangedBackColor;

        protected override EditorClassInfo EditorClassInfo {
            get { return GarvanexCheckEdit.GarvanexCheckEditEditorClassInfo; }
        }

        [DXCategory("Appearance")]
        public Color ChangedBackColor {
            get {
                return _changedBackColor;
            }
        }

        [DefaultValue(false)]
        [DXCategory("Behavior")]
        public bool UseChangedBackColor {
            get {
                return _useChangedBackColor;
            }
            set {
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;
                // Runs only when SetField returns true, so the editor is notified just for an
                // actual change.
                OnPropertiesChanged();
            }
        }

        [DXCategory("Appearance")]
        public Color DefaultBackColor {
            get {
                return _defaultBackColor;
            }
        }
    }

    public class GarvanexCheckEditViewInfo : CheckEditViewInfo {
        public GarvanexCheckEditViewInfo(RepositoryItem item)
            : base(item) {
        }

        protected override void UpdateCheckProperties(BaseCheckObjectInfoArgs e) {
            base.UpdateCheckProperties(e);
            // Assigned after the base call so that the base setup cannot overwrite it.
            e.HtmlContext = this;
        }
    }
}
