using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// A date editor and a time editor side by side that edit one DateTime: the date part comes
    /// from the date editor, the time of day from the time editor.
    /// </summary>
    public class GarvanexDateTimeEdit : UserControl
    {
        private readonly GarvanexDateEdit _dateEdit;
        private readonly GarvanexTimeEdit _timeEdit;
        private readonly FlowLayoutPanel _panel;
        private bool _updating;

        public GarvanexDateTimeEdit()
        {
            _dateEdit = new GarvanexDateEdit { Name = "_dateEdit", Width = 150, Margin = new Padding(0, 0, 6, 0) };
            _timeEdit = new GarvanexTimeEdit { Name = "_timeEdit", Width = 100, Margin = new Padding(0) };
            _panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false,
                Margin = new Padding(0)
            };
            _panel.Controls.Add(_dateEdit);
            _panel.Controls.Add(_timeEdit);
            Controls.Add(_panel);

            _dateEdit.EditValueChanged += (s, e) => OnPartChanged();
            _timeEdit.EditValueChanged += (s, e) => OnPartChanged();
        }

        public GarvanexDateEdit DateEdit
        {
            get { return _dateEdit; }
        }

        public GarvanexTimeEdit TimeEdit
        {
            get { return _timeEdit; }
        }

        [Bindable(true)]
        public DateTime DateTime
        {
            get
            {
                // With the date hidden only the time of day counts.
                var date = _dateEdit.Visible ? _dateEdit.DateTime.Date : DateTime.MinValue.Date;
                return date + _timeEdit.Time.TimeOfDay;
            }
            set
            {
                _updating = true;
                try
                {
                    _dateEdit.DateTime = value.Date;
                    _timeEdit.Time = value;
                }
                finally
                {
                    _updating = false;
                }

                OnDateTimeChanged(EventArgs.Empty);
            }
        }

        public event EventHandler DateTimeChanged;

        protected virtual void OnDateTimeChanged(EventArgs e)
        {
            var handler = DateTimeChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnPartChanged()
        {
            if (!_updating)
                OnDateTimeChanged(EventArgs.Empty);
        }
    }
}
