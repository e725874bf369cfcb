using System.Drawing;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.NavBar
{
    public class NavBarObjectViewModel : PropertyChangedNotifier
    {
            #region поля

        /// <summary>
        /// New objects are enabled and visible unless set otherwise.
        /// </summary>
        bool _isEnabled = true;
        bool _isVisible = true;
        Image _image;
        bool _isChanged;
        /// <summary>
        /// When IsChanged is true, this text is wrapped in the resource format before display.
        /// </summary>
        string _text;
        /// <summary>
        /// Null means the skin colour is used. Any value overrides it, except on disabled items.
        /// </summary>
        Color? _foreColor;
        /// <summary>
        /// Shown only when IsNotificationVisible is true. The manager copies both values to the
        /// control on every change.
        /// </summary>
        private string _notification;
        private bool _isNotificationVisible;

        #endregion
            #region свойства

        /// <summary>
        /// заголовок пункта
        /// </summary>
        public string  Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        /// <summary>
        /// изображение пункта
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }

        /// <summary>
        /// если false, то выводимый текст бледнее
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty( ref _isEnabled, value ); }
        }

        /// <summary>
        /// если false, то элемент отображаться не будет
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }

        /// <summary>
        /// если true, то заголовок выводится в формате измененного элемента
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set { SetProperty( ref _isChanged, value ); }
        }

        /// <summary>
        /// цвет текста пункта
        /// </summary>
        public Color? ForeColor
        {
            get { return _foreColor; }
            set { SetProperty(ref _foreColor, value); }
        }

        /// <summary>
        /// отображаемый номер сообщения 
        /// </summary>
        public string Notification
        {
            get { return _notification; }
            set
            {
             SetProperty(ref _notification, value); 
            }
        }

        /// <summary>
        /// если true - отображать номер сообщения
        /// </summary>
        public bool IsNotificationVisible
        {
            get { return _isNotificationVisible; }
            set
            {
               SetProperty(ref _isNotificationVisible, value); 
            }
        }

        /// <summary>
        /// связанное значение
        /// </summary>
        public object Value { get; set; }

        #endregion
    }
}
