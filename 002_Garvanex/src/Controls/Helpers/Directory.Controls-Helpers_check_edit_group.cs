/*
 * Makes a set of editors behave like radio buttons, with each editor mapped to a TValue. When an
 * editor's value becomes the trigger object, the other editors are set to the default object and
 * Value takes the mapped value of that editor. A change that would set the only triggered editor
 * back to the default is cancelled. Setting Value triggers the editor mapped to it, or clears
 * every editor when none matches. CheckEditGroup uses true as the trigger and false as the
 * default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Helpers
{
    public class EditGroup<TControl, TValue> : CommandViewModel, IEnumerable<TControl>
        where TControl : BaseEdit
    {
        private readonly object _default;
        private readonly IList<TControl> _controls = new List<TControl>();
        private readonly object _trigger;
        private readonly IDictionary<TControl, TValue> _values = new Dictionary<TControl, TValue>();
        private TValue _value;

        public EditGroup(object trigger, object @default)
        {
            _trigger = trigger;
            _default = @default;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [NotifyPropertyChanged(false)]
        public TValue Value
        {
            get
			{ 
				return _value; 
			}
            set
            {
                // An equal value returns early, so no notification is raised.
                if (Equals(_value, value)) return;
                _value = value;

                // SingleOrDefault expects at most one editor to map to the value. When none
                // matches, the result is a default pair with a null key.
                var item = _values.SingleOrDefault(x => Equals(x.Value, value));
                // ReSharper disable CompareNonConstrainedGenericWithNull
                var check = item.Key;
                if (check != null)
                {
                    OnTrigger(check);
                }
                else
                {
                    // The new value is kept even though no editor represents it.
                    foreach (var control in _controls)
                    {
                        control.EditValue = null;
                    }
                }
                // ReSharper restore CompareNonConstrainedGenericWithNull
                this.NotifyProperties(false);
            }
        }

        /// <summary>
        /// Setting the trigger fires EditValueChanged, which resets the other editors and sets
        /// _value again.
        /// </summary>
        protected virtual void OnTrigger(TControl control)
        {
            control.EditValue = _trigger;
        }


        #region Implementation of IEnumerable

        public IEnumerator<TControl> GetEnumerator()
        {
            return _controls.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        private void edit_EditValueChanged(object sender, EventArgs e)
        {
            var control = (TControl) sender;
            if (Equals(control.EditValue, _trigger))
            {
                foreach (var item in _controls.Where(c => c != control))
                {
                    item.EditValue = _default;
                }
                _value = _values[control];
                this.NotifyProperties(false);
            }
        }

        private void edit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var edit = (TControl)sender;
            // Cancels a change to the default unless some other editor already holds the trigger,
            // so the selected editor can only be cleared by selecting another one.
            if (Equals(e.NewValue, _default) && !_controls.Any(c => c != edit && Equals(c.EditValue, _trigger)))
            {
                e.Cancel = true;
            }
        }

        public void Add(TControl control, TValue value = default(TValue))
        {
            _controls.Add(control);
            control.EditValueChanging += edit_EditValueChanging;
            control.EditValueChanged += edit_EditValueChanged;
            // A control may be added only once, because _values is keyed by the control.
            _values.Add(control, value);
        }

        public void Remove(TControl control)
        {
            // Controls that are not in the group are ignored.
            if (_controls.Contains(control))
            {
                _controls.Remove(control);
                control.EditValueChanging -= edit_EditValueChanging;
                control.EditValueChanged -= edit_EditValueChanged;
                _values.Remove(control);
            }
        }
    }

    public class CheckEditGroup<TValue> : EditGroup<CheckEdit, TValue>
    {
        public CheckEditGroup()
            : base(true, false)
        {
        }

        protected override void OnTrigger(CheckEdit control)
        {
            control.Checked = true;
        }
    }
}
