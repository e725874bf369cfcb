/*
 * Groups the designer-visible appearance settings of a control into one object that the property
 * grid shows as an expandable node, summarised by its ToString text. The base class tracks a
 * ControlStyleKind for any Control and applies it at once only while the owner is in design mode.
 * It also subscribes to the owner's HandleCreated so derived classes can react by overriding
 * OnOwnerHandleCreated. The derived classes narrow the owner to a DevExpress BaseControl or
 * BaseEdit and add a style-controller selection that is pushed to the owner on every assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Ui;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexControlProperties
    {
        /// <summary>
        /// Set once in the constructor; the same instance receives the HandleCreated subscription
        /// and is the target of design-time style application.
        /// </summary>
        readonly Control _owner;
        ControlStyleKind _controlStyle;

        public GarvanexControlProperties(Control owner)
        {
            _owner = owner;
            // The subscription is made at construction, so it fires for handles created after this
            // object exists; the handler in this class does nothing.
            owner.HandleCreated += OnOwnerHandleCreated;
        }

        [UsedImplicitly, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Control Owner
        {
            get { return _owner; }
        }

        [DefaultValue(ControlStyleKind.None),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Appearance"), UsedImplicitly]
        public ControlStyleKind ControlStyle
        {
            get { return _controlStyle; }
            set
            {
                // Outside design mode the new kind is only stored here, and GetControlStyle
                // returns its definition on request.
                PropertyChangedNotifier.SetField(ref _controlStyle, value);
                if (_owner.IsDesignMode())
                {
                    Ui.ApplyControlStyle(_owner, _controlStyle);
                }
            }
        }

        public ControlStyle GetControlStyle()
        {
            // Looks up the style definition in Ui.ControlStyles using the current ControlStyle
            // value as the key.
            return Ui.ControlStyles[ControlStyle];
        }

        /// <summary>
        /// Protected virtual with an empty body, so a derived class can override it to run when the
        /// owner's window handle is created.
        /// </summary>
        protected virtual void OnOwnerHandleCreated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the dictionary values are joined, so the keys never appear in the text; with
        /// ControlStyle None the result is "None".
        /// </summary>
        public override string ToString()
        {
            var values = new Dictionary<string, string> 
            {
                {"UiStyle", ControlStyle.ToString()}
            };
            return String.Join(", ", values.Values);
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexBaseControlProperties : GarvanexControlProperties
    {
        /// <summary>
        /// Stored again with the narrower BaseControl type because the base class field is private
        /// and typed as Control, and StyleController exists only on BaseControl.
        /// </summary>
        readonly BaseControl _owner;
        StyleControllers.Style _uiStyleControllerStyle;

        public GarvanexBaseControlProperties(BaseControl owner) : base(owner)
        {
            _owner = owner;
        }

        [UsedImplicitly,
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        DefaultValue(StyleControllers.Style.None), 
        Category("Appearance")]
        public StyleControllers.Style UiStyleConrtollerStyle
        {
            get { return _uiStyleControllerStyle; }
            // Unlike ControlStyle, this setter is not limited to design mode: every assignment
            // replaces the owner's StyleController with the entry from Ui.StyleControllers.
            set
            {
                _uiStyleControllerStyle = value;
                _owner.StyleController = Ui.StyleControllers[_uiStyleControllerStyle];
            }
        }

        public override string ToString()
        {
            var values = new Dictionary<string, string> 
            {
                {"UiStyle", ControlStyle.ToString()},
                {"UiStyleConrtollerStyle", UiStyleConrtollerStyle.ToString()}
            };
            return String.Join(", ", values.Values);
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexBaseEditProperties : GarvanexBaseControlProperties
    {
        /// <summary>
        /// Requires a BaseEdit owner but adds no members; it passes the owner on as a BaseControl.
        /// </summary>
        public GarvanexBaseEditProperties(BaseEdit owner) : base(owner)
        {
        }
    }
}
