/*
 * Wraps the DevExpress MarqueeProgressBarControl, a busy indicator, with the shared Garvanex
 * styling properties. It surfaces the Stopped and Paused flags of its Properties object directly
 * on the control. Both flags are hidden from designer serialization, so they are set from code at
 * run time and are not saved with the form.
 */
using System.ComponentModel;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// контрол отображения занятости, показывает, что операция выполняется
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexMarqueeProgressbar : MarqueeProgressBarControl, IGarvanexBaseControl
    {
        #region конструктор

        /// <summary>
        /// инициализирует экземпляр
        /// </summary>
        public GarvanexMarqueeProgressbar()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
              ControlStyle  =  ControlStyleKind.Default,
              UiStyleConrtollerStyle = Style.Default,
            };
        }

        #endregion
        #region полость
        
        /// <summary>
        /// останавливает анимацию
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Stopped
        {
            // Reads and writes go straight to Properties, so the control keeps no state of its own
            // for this flag.
            get
            {
                return Properties.Stopped;
            } 
            set
            {
                Properties.Stopped = value;
            }
        }

        /// <summary>
        /// приостанавливает анимацию
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Paused
        {
               // Forwarded to Properties the same way as Stopped; this class adds no check between
               // the two flags.
               get
            {
                return Properties.Paused;
            } 
            set
            {
                Properties.Paused = value;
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
