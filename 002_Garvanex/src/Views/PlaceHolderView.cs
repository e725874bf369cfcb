/*
 * Holds at most one child control, exposed through the Control property; the ControlAdded and
 * ControlRemoved handlers keep _control in step with Controls, including when children are added
 * or removed directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Garvanex.Views {
    public class PlaceHolderView : GarvanexView {
        private Control _control;
        private IContainer components;

        public PlaceHolderView() {
            InitializeComponent();

            ControlAdded+=ViewPlaceHolder_ControlAdded;
            ControlRemoved+=ViewPlaceHolder_ControlRemoved;
        }

        private void ViewPlaceHolder_ControlRemoved(object sender, ControlEventArgs e) {
            // The setter's Clear also lands here before ControlAdded records the replacement.
            _control = null;
        }

        private void ViewPlaceHolder_ControlAdded(object sender, ControlEventArgs e) {
            // The new child is already counted, so two means a second child was added.
            if (Controls.Count > 1) {
                throw new InvalidOperationException("Already contains control");
            }
            _control = e.Control;
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
        public Control Control {
            get { return _control; }
            set {
                // Assigning the current control again skips the clear and re-add.
                if (_control == value) {
                    return;
                }
                if(value == null) {
                    Controls.Clear();
                } else {
                    Controls.Clear();
                    Controls.Add(value);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
   }
}
