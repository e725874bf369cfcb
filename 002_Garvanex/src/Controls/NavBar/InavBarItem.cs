/*
 * Read-only descriptions of navigation bar groups and items that report changes through
 * INotifyPropertyChanged. Each item points to its group and also carries a writable IsChanged
 * flag, plus notification text and a flag for whether to show it.
 */
namespace Garvanex.Controls.NavBar
{
    using System.ComponentModel;
    using System.Drawing;

    public interface INavBarGroup : INotifyPropertyChanged
    {
        Image Image { get; }
        string Text { get; }
        object Value { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        Color? ForeColor { get; }
    }

    public interface INavBarItem : INotifyPropertyChanged
    {
        #region Public Properties

        Image Image { get; }

        string Text { get; }

        bool IsEnabled { get; }

        bool IsVisible { get; }

        bool IsChanged { get; set; }

        object Value { get; }

        INavBarGroup Group { get; }

        Color? ForeColor { get; }

        string Notification { get; }

        bool IsNotificationVisible { get; }

        #endregion
    }
}
