using System.ComponentModel;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Repository item for customized text box control
    /// </summary>
    public class GarvanexRepositoryItemTextEdit : RepositoryItemTextEdit
    {
        #region Fields
        /// <summary>
        /// Background color for text box control when it's value changed
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;

        /// <summary>
        /// Background color for text box control 
        /// </summary>
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;

        /// <summary>
        /// Flag determining whether "use changed back color" functionality is enabled or disabled
        /// </summary>
        private bool _useChangedBackColor;

        #endregion

        #region Properties

        /// <summary>
        /// Background color for text box control when it's value changed
        /// </summary>
        [DXCategory("Appearance")]
        public Color ChangedBackColor
        {
            // This property is read-only and fixed from UiGlobals when the item is created, so the
            // designer cannot change it.
            get { return _changedBackColor; }
        }

        /// <summary>
        /// Background color for text box control 
        /// </summary>
        [DXCategory("Appearance")]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }

        /// <summary>
        /// Flag determining whether "use changed back color" functionality is enabled or disabled
        /// </summary>
        [DefaultValue( false )]
        [DXCategory( "Behavior" )]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }

            set
            {
                // SetField reports whether the value actually changed. Only a real change reaches
                // OnPropertiesChanged, so setting the same value repaints nothing.
                if (!PropertyChangedNotifier.SetField( ref _useChangedBackColor, value ))
                {
                    return;
                }
                OnPropertiesChanged();
            }
        }
        #endregion
    }
}
