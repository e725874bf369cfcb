/*
 * Wraps the DevExpress ProgressBarControl with the shared Garvanex styling properties and forwards
 * Minimum, Maximum and FlowAnimationEnabled to its Properties object. It can also replace the text
 * the bar draws. The replacement runs through the CustomDisplayText event, which the constructor
 * subscribes to on the control itself; the handler swaps in DisplayText only while UseDisplayText
 * is true. Setting either of those two properties calls OnPropertiesChanged to signal the change.
 */
using System.ComponentModel;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// контрол со стилем GARVANEX
    /// поведение: отображаемый текст может заменяться заданным
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexProgressBar : ProgressBarControl, IGarvanexBaseControl
    {
        #region конструктор

        /// <summary>
        /// инициализирует экземпляр
        /// </summary>
        public GarvanexProgressBar()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Default,
            };
            // The control handles its own event, so the text override needs no wiring by whoever
            // places the bar on a form.
            CustomDisplayText += GarvanexProgressBar_CustomDisplayText;
        }

        #endregion
        #region полось

        /// <summary>
        /// минимум
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Minimum
        {
            get { return Properties.Minimum; }
            set { Properties.Minimum = value; }
        }

        /// <summary>
        /// максимум
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Maximum
        {
            get { return Properties.Maximum; }
            set { Properties.Maximum = value; }
        }

        /// <summary>
        /// если true, на контроле отображается DisplayText
        /// </summary>
        [DefaultValue(false)]
        public bool UseDisplayText
        {
            get { return _useDisplayText; }
            set
            {
                // There is no equality check, so every assignment, even of the same value, raises
                // the properties change.
                _useDisplayText = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// имя задачи, отображаемое на контроле
        /// </summary>
        [DefaultValue(null)]
        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                _displayText = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// анимация движения по полосе прогресса
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FlowAnimationEnabled
        {
            get { return Properties.FlowAnimationEnabled; }
            set { Properties.FlowAnimationEnabled = value; }
        }

        #endregion
        #region реализация класса

        /// <summary>
        /// These back the two text properties and start as false and null, matching their
        /// DefaultValue attributes.
        /// </summary>
        bool _useDisplayText;
        string _displayText;

        private void GarvanexProgressBar_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (_useDisplayText)
            {
                // DisplayText is assigned as it stands, null included; when UseDisplayText is
                // false the event args are left untouched and the text computed by the base stays.
                e.DisplayText = _displayText;
            }
        }

        #endregion

        /// <summary>
        /// свойства видимости
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; } 
   }
}
