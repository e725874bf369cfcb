/*
 * Makes a DevExpress label act as a Windows Forms button, and lets it clip itself to an ellipse.
 * It implements IButtonControl, so a form can press it and pick up its DialogResult. The
 * constructor centres the image and puts it to the right of the text. It also forwards every
 * Appearance change to OnPropertiesChanged so the label repaints. IsRounded and Inflate shape the
 * ellipse, but the clip region is built only in OnResize.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Buttons
{
    [ToolboxItem(true)]
    public class ImageButton : LabelControl, IButtonControl
    {
        public ImageButton()
        {
            Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            AutoSizeMode = LabelAutoSizeMode.Default;
            ImageAlignToText = ImageAlignToText.RightCenter;
            Appearance.Changed += Appearance_Changed;
        }

        #region HDCode

        private int _inflate;
        private bool _isRounded;

        [DefaultValue("")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsRounded
        {
            get { return _isRounded; }
            set
            {
                // A repaint is requested only when SetField reports a change. The clip region
                // itself waits for the next resize.
                if (PropertyChangedNotifier.SetField(ref _isRounded, value))
                    OnPropertiesChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Inflate
        {
            get { return _inflate; }
            set
            {
                if (PropertyChangedNotifier.SetField(ref _inflate, value))
                    OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Left empty: the control draws no separate default-button state when a form assigns it as
        /// AcceptButton.
        /// </summary>
        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            // A disabled button does nothing. Otherwise the form's DialogResult is set before
            // Click is raised, so Click handlers can already read it. With None, the form's result
            // is left as it was.
            if (Enabled)
            {
                var form = FindForm();
                if (form != null && DialogResult != DialogResult.None)
                    form.DialogResult = DialogResult;
                OnClick(EventArgs.Empty);
            }
        }

        public DialogResult DialogResult { get; set; }

        #endregion //HDCode

        private void Appearance_Changed(object sender, EventArgs e)
        {
            OnPropertiesChanged();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (_isRounded)
            {
                using (var path = new GraphicsPath())
                {
                    // The ellipse starts at -Inflate but only grows by Inflate, so only the left
                    // and top edges move out. For example, Width 40 and Inflate 4 give the
                    // rectangle (-4,-4,44,44), which spans -4 to 40.
                    path.AddEllipse(new System.Drawing.Rectangle(-_inflate, -_inflate, Width + _inflate, Height + _inflate));
                    Region = new System.Drawing.Region(path);
                }
            }
        }
    } //end of ImageButton class
}//end of Garvanex.Controls.Buttons namespace
