// Stand-in for the DevExpress WinForms suite: DevExpress.LookAndFeel (look-and-feel settings shared by controls).
using System;
using System.ComponentModel;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public class UserLookAndFeel : ISkinProvider
    {
        private static UserLookAndFeel _default;
        private string _skinName;
        private LookAndFeelStyle _style = LookAndFeelStyle.Skin;
        private bool _useDefaultLookAndFeel = true;
        private bool _useWindowsXPTheme;

        public UserLookAndFeel(object owner)
        {
            Owner = owner;
        }

        public static UserLookAndFeel Default
        {
            get { return _default ?? (_default = new UserLookAndFeel(null) { _useDefaultLookAndFeel = false }); }
        }

        public event EventHandler StyleChanged;

        public object Owner { get; }
        public UserLookAndFeel ParentLookAndFeel { get; set; }

        public string SkinName
        {
            get { return UseDefaultLookAndFeel && this != Default ? (ParentLookAndFeel ?? Default).SkinName : _skinName ?? SkinManager.DefaultSkinName; }
            set { _skinName = value; OnStyleChanged(); }
        }

        public LookAndFeelStyle Style
        {
            get { return UseDefaultLookAndFeel && this != Default ? (ParentLookAndFeel ?? Default).Style : _style; }
            set { _style = value; OnStyleChanged(); }
        }

        public bool UseDefaultLookAndFeel
        {
            get { return _useDefaultLookAndFeel; }
            set { _useDefaultLookAndFeel = value; OnStyleChanged(); }
        }

        public bool UseWindowsXPTheme
        {
            get { return _useWindowsXPTheme; }
            set { _useWindowsXPTheme = value; OnStyleChanged(); }
        }

        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return UseDefaultLookAndFeel && this != Default ? (ParentLookAndFeel ?? Default).ActiveLookAndFeel : this; }
        }

        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                var active = ActiveLookAndFeel;
                if (active.UseWindowsXPTheme) return ActiveLookAndFeelStyle.WindowsXP;
                switch (active.Style)
                {
                    case LookAndFeelStyle.Flat: return ActiveLookAndFeelStyle.Flat;
                    case LookAndFeelStyle.UltraFlat: return ActiveLookAndFeelStyle.UltraFlat;
                    case LookAndFeelStyle.Style3D: return ActiveLookAndFeelStyle.Style3D;
                    case LookAndFeelStyle.Office2003: return ActiveLookAndFeelStyle.Office2003;
                    default: return ActiveLookAndFeelStyle.Skin;
                }
            }
        }

        public string ActiveSkinName { get { return ActiveLookAndFeel.SkinName; } }

        string ISkinProvider.SkinName { get { return ActiveSkinName; } }

        public void SetSkinStyle(string skinName)
        {
            _skinName = skinName;
            _style = LookAndFeelStyle.Skin;
            _useDefaultLookAndFeel = false;
            OnStyleChanged();
        }

        public void SetDefaultStyle()
        {
            _useDefaultLookAndFeel = true;
            OnStyleChanged();
        }

        public void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            _skinName = source._skinName;
            _style = source._style;
            _useDefaultLookAndFeel = source._useDefaultLookAndFeel;
            _useWindowsXPTheme = source._useWindowsXPTheme;
            OnStyleChanged();
        }

        public void Reset()
        {
            _skinName = null;
            _style = LookAndFeelStyle.Skin;
            _useDefaultLookAndFeel = true;
            _useWindowsXPTheme = false;
            OnStyleChanged();
        }

        protected virtual void OnStyleChanged()
        {
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }

}
