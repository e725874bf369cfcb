// Stand-in for the DevExpress WinForms suite: DevExpress.Skins (skin registry, named colours and elements).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DevExpress.Utils;

namespace DevExpress.Skins
{
    public interface ISkinProvider
    {
        string SkinName { get; }
    }

    public static class CommonColors
    {
        public const string Control = "Control";
        public const string ControlText = "ControlText";
        public const string DisabledText = "DisabledText";
        public const string DisabledControl = "DisabledControl";
        public const string Window = "Window";
        public const string WindowText = "WindowText";
        public const string Highlight = "Highlight";
        public const string HighlightText = "HighlightText";
        public const string InfoText = "InfoText";
        public const string Info = "Info";
        public const string HotTrackedColor = "HotTrackedColor";
        public const string Critical = "Critical";
        public const string Warning = "Warning";
        public const string Question = "Question";
        public const string Information = "Information";
    }

    public class SkinColors
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase);

        public Color this[string name]
        {
            get
            {
                Color c;
                if (name != null && _colors.TryGetValue(name, out c)) return c;
                return SystemColorFor(name);
            }
            set { _colors[name] = value; }
        }

        public bool Contains(string name) { return name != null && _colors.ContainsKey(name); }

        public Color GetColor(string name) { return this[name]; }

        public Color GetColor(string name, Color defaultColor)
        {
            Color c;
            return name != null && _colors.TryGetValue(name, out c) ? c : defaultColor;
        }

        private static Color SystemColorFor(string name)
        {
            switch (name)
            {
                case CommonColors.Control: return SystemColors.Control;
                case CommonColors.ControlText: return SystemColors.ControlText;
                case CommonColors.DisabledText: return SystemColors.GrayText;
                case CommonColors.DisabledControl: return SystemColors.Control;
                case CommonColors.Window: return SystemColors.Window;
                case CommonColors.WindowText: return SystemColors.WindowText;
                case CommonColors.Highlight: return SystemColors.Highlight;
                case CommonColors.HighlightText: return SystemColors.HighlightText;
                case CommonColors.Info: return SystemColors.Info;
                case CommonColors.InfoText: return SystemColors.InfoText;
                case CommonColors.HotTrackedColor: return SystemColors.HotTrack;
                default: return Color.Empty;
            }
        }
    }

    public class SkinImage
    {
        public Image Image { get; set; }
        public int ImageCount { get; set; } = 1;

        public ImageCollection GetImages()
        {
            var images = new ImageCollection();
            if (Image == null) return images;
            int count = Math.Max(1, ImageCount);
            int w = Image.Width / count;
            images.ImageSize = new Size(w, Image.Height);
            for (int i = 0; i < count; i++)
            {
                var part = new Bitmap(w, Image.Height);
                using (var g = Graphics.FromImage(part))
                    g.DrawImage(Image, new Rectangle(0, 0, w, Image.Height), new Rectangle(i * w, 0, w, Image.Height), GraphicsUnit.Pixel);
                images.Add(part);
            }
            return images;
        }
    }

    public class SkinElement
    {
        public SkinElement(string name) { ElementName = name; }
        public string ElementName { get; }
        public SkinImage Image { get; } = new SkinImage();
        public SkinImage Glyph { get; } = new SkinImage();
        public SkinColors Properties { get; } = new SkinColors();
        public Color Color { get; set; }
    }

    public class Skin
    {
        private readonly Dictionary<string, SkinElement> _elements = new Dictionary<string, SkinElement>(StringComparer.OrdinalIgnoreCase);

        public Skin(string name) { Name = name; }

        public string Name { get; }
        public SkinColors Colors { get; } = new SkinColors();
        public SkinColors Properties { get; } = new SkinColors();

        /// <summary>
        /// Here an element name the skin lacks yields a new, empty element that is then cached and
        /// returned on later calls. A DevExpress skin returns null for an element it does not
        /// define.
        /// </summary>
        public SkinElement this[string elementName]
        {
            get
            {
                SkinElement e;
                if (!_elements.TryGetValue(elementName, out e))
                {
                    e = new SkinElement(elementName);
                    // The drop-down button element carries the arrow glyph that split buttons show.
                    if (string.Equals(elementName, CommonSkins.SkinDropDownButton2, StringComparison.OrdinalIgnoreCase))
                        e.Glyph.Image = CreateDropDownArrowGlyph();
                    _elements[elementName] = e;
                }
                return e;
            }
        }

        private static Image CreateDropDownArrowGlyph()
        {
            var glyph = new Bitmap(9, 9);
            using (var g = Graphics.FromImage(glyph))
            using (var brush = new SolidBrush(SystemColors.ControlText))
                g.FillPolygon(brush, new[] { new Point(0, 2), new Point(9, 2), new Point(4, 7) });
            return glyph;
        }

        /// <summary>
        /// This stub returns the colour unchanged, while DevExpress maps a system colour to the
        /// active skin's version of it.
        /// </summary>
        public Color GetSystemColor(Color color) { return color; }
    }

    public class SkinContainer
    {
        private readonly Dictionary<string, Skin> _products = new Dictionary<string, Skin>(StringComparer.OrdinalIgnoreCase);

        public SkinContainer(string name) { SkinName = name; }

        public string SkinName { get; }

        public Skin GetSkin(string product)
        {
            lock (_products)
            {
                Skin s;
                if (!_products.TryGetValue(product, out s))
                {
                    s = new Skin(SkinName);
                    _products[product] = s;
                }
                return s;
            }
        }
    }

    public class SkinManager
    {
        public const string DefaultSkinName = "DevExpress Style";
        private static readonly SkinManager _default = new SkinManager();
        private readonly Dictionary<string, SkinContainer> _skins = new Dictionary<string, SkinContainer>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Assembly> _assemblies = new List<Assembly>();

        public static SkinManager Default { get { return _default; } }
        public static bool AllowFormSkins { get; private set; }

        public IEnumerable<SkinContainer> Skins { get { return _skins.Values; } }

        /// <summary>
        /// Here these two calls only set AllowFormSkins and change no form, unlike DevExpress,
        /// where enabling form skins makes forms draw skinned title bars and borders.
        /// </summary>
        public static void EnableFormSkins() { AllowFormSkins = true; }
        public static void DisableFormSkins() { AllowFormSkins = false; }

        /// <summary>
        /// In this stub, registering only records the assembly and loads no skins from it. In
        /// DevExpress, registering an assembly adds the skins it contains.
        /// </summary>
        public void RegisterAssembly(Assembly assembly)
        {
            if (assembly == null || _assemblies.Contains(assembly)) return;
            _assemblies.Add(assembly);
        }

        public SkinContainer GetSkin(string skinName)
        {
            skinName = skinName ?? DefaultSkinName;
            lock (_skins)
            {
                SkinContainer c;
                if (!_skins.TryGetValue(skinName, out c))
                {
                    c = new SkinContainer(skinName);
                    _skins[skinName] = c;
                }
                return c;
            }
        }

        public Skin GetSkin(string product, ISkinProvider provider)
        {
            return GetSkin(provider?.SkinName).GetSkin(product);
        }
    }

    public static class CommonSkins
    {
        public const string SkinDropDownButton2 = "DropDownButton2";
        public const string SkinGroupPanel = "GroupPanel";
        public const string SkinButton = "Button";
        public const string SkinLabel = "Label";
        public static Skin GetSkin(ISkinProvider provider) { return SkinManager.Default.GetSkin("Common", provider); }
    }

    public static class GridSkins
    {
        public static Skin GetSkin(ISkinProvider provider) { return SkinManager.Default.GetSkin("Grid", provider); }
    }

}
