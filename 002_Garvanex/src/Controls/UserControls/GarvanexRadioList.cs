/*
 * Shows a single-choice list in which each RadioListItem becomes a radio-style check edit, a grey
 * description label under it and a spacer, all rebuilt whenever Items changes. SelectedValue holds
 * the chosen item's Key. Setting it checks the matching edit, and checking an edit by click, by
 * its label or by Bind's default choice writes the key back and raises SelectedValueChanged. A
 * SimpleMonitor guards the setter so the check-state handler does not re-enter it while
 * UpdateChecks runs. Building the controls waits for the window handle.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Padding = System.Windows.Forms.Padding;
using Panel = System.Windows.Forms.Panel;

namespace Garvanex.Controls.UserControls
{
    public class GarvanexRadioList : GarvanexXtraUserControl
    {
        public GarvanexRadioList()
        {
            this.InitializeComponent();
            // Subscribed after InitializeComponent, so later changes to Items rebuild the controls
            // through Bind.
            this._items.CollectionChanged += this.Items_CollectionChanged;
        }

        /// <summary>
        /// Content serialization makes the designer add each item to this collection rather than
        /// replace it. Each Add raises CollectionChanged and triggers a full rebuild.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Data")]
        public ICollection<RadioListItem> Items
        {
           get { return this._items; }
        }

        [Category("Data")]
        public Object SelectedValue
        {
            get
            {
                return this._selectedValue;
            }
            set
            {
                // object.Equals treats two nulls as equal and otherwise defers to the key's
                // Equals, so assigning an equal key again does nothing.
                if (Equals(this._selectedValue, value) == false)
                {
                    // While the monitor is in use, checkEdit_CheckStateChanged ignores the check
                    // that UpdateChecks makes, so the setter is not entered again and the event
                    // fires once.
                    using (this._monitor.Use())
                    {
                        // The field is stored before UpdateChecks runs. If no item has this key,
                        // no edit changes, but the value is kept and the event still fires.
                        this._selectedValue = value;
                        this.UpdateChecks(value);
                        this.OnSelectedValueChanged(EventArgs.Empty);
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Gives an empty list one sample item at design time so the designer surface shows
            // something. At run time this branch never runs.
            if (this.DesignMode && this.Items.Count == 0)
            {
                this.Items.Add(new RadioListItem()
                                       {
                                           Description = "Item 1 Description",
                                           Text = "Item 1",
                                           Key = 1
                                       });
            }
        }

        private void Items_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Bind();
        }

	    /// <summary>
	    /// Runs parallel to _items: entry i is the check edit built for item i, which holds that
	    /// item in its Tag.
	    /// </summary>
	    private readonly IList<GarvanexCheckEdit> _checkEdits = new List<GarvanexCheckEdit>();
        private readonly ResetableObservableCollection<RadioListItem> _items = new ResetableObservableCollection<RadioListItem>();

        /// <summary>
        /// Marks the span in which the SelectedValue setter itself changes checks.
        /// </summary>
        private readonly SimpleMonitor _monitor = new SimpleMonitor();
        private object _selectedValue;

        public void SetData(IEnumerable<ILookupEntryWithDescription> lookup)
        {
	        // Replaces the whole list in one Reset. A null lookup throws from Select before
	        // anything changes.
	        this._items.Reset(lookup.Select(x => new RadioListItem()
		        {
			        Description = x.Description,
			        Text = x.Text,
			        Key = x.Key
		        }));
        }

        /// <summary>
        /// Fires when the selected value changes
        /// </summary>
        public event EventHandler SelectedValueChanged;

        protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            EventHandler h = this.SelectedValueChanged;
            if (h != null)
            {
                h(this, e);
            }
        }

        private void Bind()
        {
            // Controls are built only once the handle exists. Until then Bind subscribes to
            // HandleCreated, and that handler calls Bind again.
            if (this.IsHandleCreated == false)
            {
                this.HandleCreated += this.GarvanexRadioList_HandleCreated;
                return;
            }

            using (this.NoRedraw())
            {
                this.SuspendLayout();
                var controls = new List<Control>();
                // Bindings are cleared and the old controls disposed before new ones are made, so
                // no binding stays attached to a disposed control.
                foreach (Control control in this.Controls)
                {
                    control.DataBindings.Clear();
                }
                var oldControls = this.Controls.Cast<Control>().ToList();
                this.Controls.Clear();
                this._checkEdits.Clear();
                foreach (var oldControl in oldControls)
                {
                    oldControl.Dispose();
                }
                for (var i = 0; i < this._items.Count; i++)
                {
                    var radioItem = this._items[i];

                    //create the radio button
                    var radioButton = new GarvanexCheckEdit()
                    {
                        Dock = DockStyle.Top, 
                        Margin = new Padding(0), 
                        AutoSize = true,
                        Padding = new Padding(0),
                        Tag = radioItem,
                        TabStop = true,
                        TabIndex = i,
                        GarvanexControlProperties = {
                                                                                                ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor,
                                                                                                UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default
                                                                                            }
                    };
                    radioButton.Properties.AllowFocused = true;
                    radioButton.Properties.AutoHeight = true;
                    radioButton.Properties.FullFocusRect = true;
                    radioButton.Properties.CheckStyle = CheckStyles.Radio;
                    // Edits that share RadioGroupIndex 0 in the same parent act as one group.
                    // Checking one unchecks the others, and their Unchecked notifications are
                    // ignored by the handler.
                    radioButton.Properties.RadioGroupIndex = 0;
                    radioButton.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
                    radioButton.Properties.Appearance.Options.UseTextOptions = true;
                    radioButton.Text = radioItem.Text;
                    radioButton.CheckStateChanged += this.checkEdit_CheckStateChanged;
                    controls.Add(radioButton);
                    this._checkEdits.Add(radioButton);
                    
                    Garvanex.Controls.Controls.GarvanexLabel labelEdit = new GarvanexLabel()
                                                                           {
                                                                               Dock = DockStyle.Top,
                                                                               Padding = new Padding(20, 0, 0, 0),
                                                                               AutoSizeMode = LabelAutoSizeMode.Vertical,
                                                                               Margin = new Padding(0),
                                                                               Tag = radioItem,
                                                                               GarvanexControlProperties = { ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default,
                                                                                                UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray }
                                                                                
                            
                        
                    };
                    labelEdit.Appearance.TextOptions.WordWrap =
                            WordWrap.Wrap;
                    labelEdit.Appearance.Options.UseTextOptions = true;
                    labelEdit.Text = radioItem.Description;
                    // Clicking the description selects its item, just as clicking the radio does.
                    labelEdit.Click += this.label_Click;
                    controls.Add(labelEdit);

                    var separator = new Panel()
                    {
                        Size = new Size(0, i == this._items.Count - 1 ? 0 : 10),
                        Dock = DockStyle.Top
                    };
                    controls.Add(separator);
                }
                // Docking lays out from the end of the Controls collection, so with Dock Top the
                // last control added ends up on top. For two items the list radio1, label1,
                // spacer1, radio2, label2, spacer2 is reversed to spacer2 … radio1. radio1 is then
                // docked first and sits at the top.
                controls.Reverse();
                this.Controls.AddRange(controls.ToArray());
                this.ResumeLayout(false);

                if (this._checkEdits.Any() == false)
                {
                    return;
                }
                // If the previous SelectedValue is still a key, its edit is checked again. The
                // field already holds that key, so the handler's assignment changes nothing.
                if (this._items.Any(x => Equals(x.Key, this._selectedValue)))
                {
                    this.UpdateChecks(this._selectedValue);
                }
                else
                {
                    // Otherwise the first item is checked. Through checkEdit_CheckStateChanged,
                    // SelectedValue becomes its key and SelectedValueChanged fires.
                    this._checkEdits.First().CheckState = CheckState.Checked;
                }
            }
        }

        private void GarvanexRadioList_HandleCreated(Object sender, EventArgs e)
        {
            // The handler unsubscribes before binding, so a later Bind that finds no handle can
            // subscribe again.
            this.HandleCreated -= this.GarvanexRadioList_HandleCreated;
            this.Bind();
        }

        private void label_Click(Object sender, EventArgs e)
        {
            GarvanexLabel label = (GarvanexLabel)sender;
            var radioItem = (RadioListItem)label.Tag;
            this.UpdateChecks(radioItem.Key);
        }

        /// <summary>
        /// Checks the first edit whose item key equals value. If no key matches, nothing changes.
        /// </summary>
        private void UpdateChecks(Object value)
        {
            GarvanexCheckEdit checkEdit = this._checkEdits.FirstOrDefault(x => Equals(value, ((RadioListItem)x.Tag).Key));
            if (checkEdit != null)
            {
                checkEdit.CheckState = CheckState.Checked;
            }
        }

        private void checkEdit_CheckStateChanged(Object sender, EventArgs e)
        {
            CheckEdit c = (CheckEdit)sender;
            // Only the newly checked edit matters; unchecked notifications from the group are
            // ignored.
            if (c.CheckState == CheckState.Checked)
            {
                RadioListItem radioItem = (RadioListItem)c.Tag;
                // Outside the monitor, the change came from a click or from Bind. It is pushed
                // into SelectedValue, which then raises the event.
                if (this._monitor.IsBusy == false)
                {
                    this.SelectedValue = radioItem.Key;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RadioListControl
            // 
            this.Name = "RadioListControl";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
