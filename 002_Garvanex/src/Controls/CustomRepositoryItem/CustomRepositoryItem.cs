using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.CustomRepositoryItem
{
    /// <summary>
    /// Editor settings that show a user control of ControlType in a cell; the control must
    /// implement IEditValue. One instance of the control is kept for drawing the cells.
    /// </summary>
    public class CustomRepositoryItem : RepositoryItem, ICustomRepositoryItem
    {
        private Type _controlType;
        private Control _drawControl;

        public Type ControlType
        {
            get { return _controlType; }
            set
            {
                if (_controlType == value)
                    return;

                _controlType = value;
                if (_drawControl != null)
                {
                    _drawControl.Dispose();
                    _drawControl = null;
                }
            }
        }

        /// <summary>
        /// The control used to draw cell values; created on first use.
        /// </summary>
        public Control DrawControl
        {
            get
            {
                if (_drawControl == null && _controlType != null)
                    _drawControl = (Control)Activator.CreateInstance(_controlType);
                return _drawControl;
            }
        }

        public bool IsInstantUpdate { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _drawControl != null)
            {
                _drawControl.Dispose();
                _drawControl = null;
            }

            base.Dispose(disposing);
        }
    }
}
