/*
 * Process-wide UI state for Garvanex controls, set up once by a static constructor. It registers
 * the Garvanex skin assembly, enables form skins and selects the GARVANEX Default skin, then fills
 * the 16- and 32-pixel image stores, the bitmap cache, the formatter collection and the default
 * dialog icon. Skin-backed colors are read from the current look-and-feel on every access, several
 * by looking up a skin color named after the calling property. Localization uses bracket tags: Tag
 * builds them, and ToUi and ExpandStrings replace them through a shared regex built from the same
 * delimiters.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Garvanex.Controls.Imaging;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;

namespace Garvanex.Controls
{
    public static class UiGlobals
    {
        /// <summary>
        /// Static field initializers run in textual order before this body, so the image stores,
        /// the bitmap cache and the tag regex already exist when it loads images.
        /// </summary>
        static UiGlobals()
        {
            DefaultLookAndFeel = new DefaultLookAndFeel();

            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.Garvanex.Skins).Assembly);
            SkinManager.EnableFormSkins();

            // The assembly registration above comes first, so this skin name can be found among
            // the registered skins.
            DefaultLookAndFeel.LookAndFeel.SkinName = "GARVANEX Default";

            DefaultLookAndFeel.LookAndFeel.UseDefaultLookAndFeel = true;

            // Icon button colors are fixed values rather than skin colors, and can only be set
            // inside this class.
            HeaderIconButtonColor = Color.White;
            HeaderIconButtonHoverColor = Color.LightBlue;
            HeaderIconButtonPressedColor = Color.CornflowerBlue;
            HeaderIconButtonDisabledColor = Color.LightGray;
            IconButtonColor = Color.Black;
            IconButtonHoverColor = Color.LightBlue;
            IconButtonPressedColor = Color.CornflowerBlue;
            IconButtonDisabledColor = Color.LightGray;

            var imageLoader16 = new ImageLoader16();
            imageLoader16.LoadImages(ImageStore16);
            var imageLoader32 = new ImageLoader32();
            imageLoader32.LoadImages(ImageStore32);
            // The Info image from the 16-pixel store, loaded just above, becomes the default
            // dialog icon; the cast expects the store to hold a Bitmap.
            var b = (Bitmap)ImageStore16[ImageType.Info];
            DefaultDialogIcon = Icon.FromHandle(b.GetHicon());
            FormaterCollection = new FormatterCollection();
            ImageHelpers.LoadBitmaps(BitmapCache);
            BaseEdit.DefaultErrorIconAlignment = ErrorIconAlignment.MiddleRight;
        }

        #region Public Fields

        [NotNull]
        [UsedImplicitly]
        public static readonly Dictionary<string, Bitmap> BitmapCache = new Dictionary<string, Bitmap>();

        [NotNull]
        [UsedImplicitly]
        public static readonly ImageStore<ImageType> ImageStore16 = new ImageStore<ImageType>(new Size(16, 16));

        [NotNull]
        [UsedImplicitly]
        public static readonly ImageStore<ImageType> ImageStore32 = new ImageStore<ImageType>(new Size(32, 32));
        
        #endregion Public Fields

        #region Static Fields

        [NotNull]
        private static readonly DefaultLookAndFeel DefaultLookAndFeel;

        [NotNull]
        private static readonly string EndTag = "]";

        [NotNull]
        private static readonly string StartTag = "[";

        /// <summary>
        /// Declared after StartTag and EndTag so both are set when this initializer runs;
        /// ExpandStrings and ToUi share this single regex.
        /// </summary>
        [NotNull]
        private static readonly Regex Regex = LocalizationHelpers.GetTagMatchRegex(StartTag, EndTag);

        #endregion Static Fields

        #region Public Properties

        [UsedImplicitly]
        public static Color ControlColor
        {
            // Read from the skin on each access, so it follows the current skin rather than a
            // cached value.
            get { return CommonSkins.GetSkin(DefaultLookAndFeel.LookAndFeel).Colors[CommonColors.Control]; }
        }

        [NotNull]
        public static Icon DefaultDialogIcon { get; set; }

        [NotNull]
        public static Color DisabledTextColor
        {
            get { return CommonSkins.GetSkin(DefaultLookAndFeel.LookAndFeel).Colors[CommonColors.DisabledText]; }
        }

        [NotNull]
        [UsedImplicitly]
        public static Color FooterBackColor
        {
            // CallerMemberName fills colorName, so this looks up the skin color named
            // FooterBackColor.
            get { return GetGarvanexDefaultSkinColor(); }
        }

        [NotNull]
        public static IFormatterCollection FormaterCollection { get; set; }

        [NotNull]
        [UsedImplicitly]
        public static Color HeaderBackColor
        {
            get { return GetGarvanexDefaultSkinColor(); }
        }

        [NotNull]
        [UsedImplicitly]
        public static Color HeaderForeColor
        {
            get { return GetGarvanexDefaultSkinColor(); }
        }

        [NotNull]
        public static Color HeaderIconButtonColor { get; private set; }

        [NotNull]
        public static Color HeaderIconButtonDisabledColor { get; private set; }

        [NotNull]
        public static Color HeaderIconButtonHoverColor { get; private set; }

        [NotNull]
        public static Color HeaderIconButtonPressedColor { get; private set; }

        [NotNull]
        public static Color IconButtonColor { get; private set; }

        [NotNull]
        public static Color IconButtonDisabledColor { get; private set; }

        [NotNull]
        public static Color IconButtonHoverColor { get; private set; }

        [NotNull]
        public static Color IconButtonPressedColor { get; private set; }

        [NotNull]
        public static Color LineColor
        {
            // Looks up a color named LineColor in the grid skin instead of the common skin.
            get { return GetGarvanexDefaultSkinColor(GridSkins.GetSkin(DefaultLookAndFeel.LookAndFeel)); }
        }

        [NotNull]
        public static Image LoadingImage16
        {
            get
            {
                var skin = CommonSkins.GetSkin(DefaultLookAndFeel.LookAndFeel);
                // Uses the skin element named LoadingSmall; LoadingImage32 reads LoadingBig the
                // same way.
                var elem = skin["LoadingSmall"];
                return elem.Image.Image;
            }
        }

        [NotNull]
        public static Image LoadingImage32
        {
            get
            {
                var skin = CommonSkins.GetSkin(DefaultLookAndFeel.LookAndFeel);
                var elem = skin["LoadingBig"];
                return elem.Image.Image;
            }
        }

        [UsedImplicitly]
        public static Color NotificationColor
        {
            get { return Color.FromArgb(210, 78, 40); }
        }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it; ToUi passes it on as it
        /// is.
        /// </summary>
        [NotNull]
        public static Dictionary<string, string> Strings { get; set; }

        [NotNull]
        public static Color UpdatedFieldColor
        {
            get { return Color.FromArgb(213, 234, 235); }
        }

        [UsedImplicitly]
        public static Color WarningBackColor
        {
            get { return GetGarvanexDefaultSkinColor(); }
        }
        #endregion Public Properties

        #region Public Methods and Operators

        public static void ExpandStrings([NotNull] IDictionary<string, string> strings)
        {
            LocalizationHelpers.ExpandStrings(strings, Regex);
        }

        [NotNull]
        public static string Tag([NotNull] string key)
        {
            // E.g. key Name gives [Name], wrapped in the same delimiters the shared regex was
            // built from.
            return StartTag + key + EndTag;
        }
        #endregion Public Methods and Operators

        #region Methods

        [NotNull]
        private static Color GetGarvanexDefaultSkinColor(Skin skin = null, [CallerMemberName] string colorName = null)
        {
            // A null skin means the common skin of the default look-and-feel.
            var skin1 = skin ?? CommonSkins.GetSkin(DefaultLookAndFeel.LookAndFeel);
            return skin1.Colors[colorName];
        }
        #endregion Methods
        [NotNull]
        [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
        public static string ToUi([NotNull] this string text)
        {
            // Passes the text, the Strings table and the shared tag regex to
            // LocalizationHelpers.ExpandString.
            return LocalizationHelpers.ExpandString(text, Strings, Regex);
        }
        public static class Comparers
        {
            /// <summary>
            /// A tab-order comparer set up for left-to-right flow.
            /// </summary>
            public static readonly Helpers.ControlTabOrderComparer DefaultControlTabOrderComparer = new Helpers.ControlTabOrderComparer(FlowDirection.LeftToRight);
            /// <summary>
            /// DefaultStringComparer and NaturalStringComparer are two separate instances of the
            /// same comparer type.
            /// </summary>
            public static readonly IStringComparer DefaultStringComparer = new NaturalStringComparer();
            public static readonly IStringComparer NaturalStringComparer = new NaturalStringComparer();
        }
    }
}
