using System;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// An editable value shown as text and an icon: Text comes from TextFormatter (or the value
    /// itself), Image from GetImage, both refreshed whenever the value changes.
    /// </summary>
    public class ObjectImageTextProperty : ImageTextProperty
    {
        private IFormatter _textFormatter;
        private Func<object, Image> _getImage;

        public ObjectImageTextProperty()
            : this(null)
        {
        }

        public ObjectImageTextProperty(object @default)
            : base(@default)
        {
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Value")
                    Refresh();
            };
            // Reset sets the value without a change notice; its state update refreshes the text.
            Updating += (sender, e) => Refresh();
            Refresh();
        }

        [NotifyPropertyChanged(false)]
        public IFormatter TextFormatter
        {
            get { return _textFormatter; }
            set
            {
                _textFormatter = value;
                Refresh();
            }
        }

        [NotifyPropertyChanged(false)]
        public Func<object, Image> GetImage
        {
            get { return _getImage; }
            set
            {
                _getImage = value;
                Refresh();
            }
        }

        private void Refresh()
        {
            Text = _textFormatter != null ? _textFormatter.Format(null, Value, null) : (Value != null ? Value.ToString() : null);
            Image = _getImage != null ? _getImage(Value) : null;
        }
    }
}
