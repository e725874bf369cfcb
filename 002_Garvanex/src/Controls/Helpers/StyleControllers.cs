/*
 * Builds, in its constructor, a registry of DevExpress StyleController objects keyed by the Style
 * enum. Most styles are made from a parent controller through Utils.Clone and then adjust one or
 * two appearance settings. This forms chains such as DescriptionGray from Description from
 * Default. Each parent is fully set up before any child is made from it, so the order of steps
 * matters. Style.None maps to null, and a final loop gives every remaining enum member a
 * controller made from Default, so the indexer finds every member.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.Helpers
{
	public class StyleControllers
	{
		#region Fields

		private readonly Dictionary<Style, StyleController> _styleControllers = new Dictionary<Style, StyleController>();

		#endregion Fields

		#region C-tors

		public StyleControllers()
		{
			// None maps explicitly to null, so the indexer returns null for it and the final loop
			// skips it.
			_styleControllers.Add(Style.None, null);

			// Default gets its font before any derived style is made from it.
			DefaultStyleController = CreateStyleController(Style.Default);
			DefaultStyleController.Appearance.Font = ControlStyles.DefaultFont;
			DefaultStyleController.Appearance.Options.UseFont = true;

			StyleController italic = CreateStyleController(Style.Italic, DefaultStyleController);
			// Delta settings adjust the font relative to the base rather than replacing it;
			// EditorCaption is +1 and Description −2 in size.
			italic.Appearance.FontStyleDelta = FontStyle.Italic;

			StyleController editorCaption = CreateStyleController(Style.EditorCaption, DefaultStyleController);
			editorCaption.Appearance.FontSizeDelta = 1;

			StyleController description = CreateStyleController(Style.Description, DefaultStyleController);
			description.Appearance.FontSizeDelta = -2;
			// The NoWrap setting only applies together with UseTextOptions.
			description.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
			description.Appearance.Options.UseTextOptions = true;

			StyleController descriptionGray = CreateStyleController(Style.DescriptionGray, description);
			descriptionGray.Appearance.BackColor = Color.Transparent;
			descriptionGray.Appearance.Options.UseBackColor = true;
			descriptionGray.Appearance.ForeColor = Color.Gray;
			descriptionGray.Appearance.Options.UseForeColor = true;

			CreateStyleController(Style.Editor, DefaultStyleController);

			StyleController heading1 = CreateStyleController(Style.Heading1, DefaultStyleController);
			heading1.Appearance.FontSizeDelta = 2;

			StyleController heading2 = CreateStyleController(Style.Heading2, DefaultStyleController);
			heading2.Appearance.FontStyleDelta = FontStyle.Bold;

			// Heading2Warning is made from Heading2 after Heading2's bold delta is set, and then
			// adds the warning colour.
			StyleController heading2Warning = CreateStyleController(Style.Heading2Warning, heading2);
			heading2Warning.Appearance.ForeColor = UiGlobals.WarningBackColor;
			heading2Warning.Appearance.Options.UseForeColor = true;

			StyleController button = CreateStyleController(Style.Button, DefaultStyleController);
			button.BorderStyle = BorderStyles.Default;

			StyleController small = CreateStyleController(Style.Small, DefaultStyleController);
			small.Appearance.FontSizeDelta = -1;

			// Small is fetched through the indexer, so it must already be registered; moving this
			// above Small's creation would throw KeyNotFoundException.
			StyleController smallDescription = CreateStyleController(Style.SmallDescriptionLabel, this[Style.Small]);
			smallDescription.Appearance.BackColor = Color.Transparent;
			smallDescription.Appearance.Options.UseBackColor = true;
			smallDescription.Appearance.ForeColor = Color.Gray;
			smallDescription.Appearance.Options.UseForeColor = true;
			smallDescription.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
			smallDescription.Appearance.Options.UseTextOptions = true;

			// Built without a parent, so it does not get the default font the other explicit
			// styles start from.
			DefaultPropertyEditorStyleController = CreateStyleController(Style.DefaultPropertyEditor);

			// Styles without settings of their own take the default look.
			foreach (Style style in System.Enum.GetValues(typeof(Style)))
			{
				// The ContainsKey check is needed because Dictionary.Add throws on a repeated key.
				// Styles not built above, such as TransparentButton and everything after it, are
				// made from Default.
				if (!_styleControllers.ContainsKey(style))
				{
					CreateStyleController(style, DefaultStyleController);
				}
			}
		}

		#endregion C-tors

		#region Properties

		public StyleController DefaultStyleController { get; private set; }

		public StyleController DefaultPropertyEditorStyleController { get; private set; }

		public StyleController this[Style style]
		{
			// Never throws for a declared Style member; None yields null.
			get { return _styleControllers[style]; }
		}

		#endregion Properties

		#region Methods

		private StyleController CreateStyleController(Style style, StyleController source = null)
		{
			// With no parent, a new StyleController is created instead.
			StyleController styleController = source != null ? Utils.Clone(source) : new StyleController();

			// Add throws on a repeated style, so each style can be created only once.
			_styleControllers.Add(style, styleController);

			return styleController;
		}

		#endregion Methods

		#region Nested types

		public enum Style
		{
			/// <summary>
			/// Без стиля
			/// </summary>
			None,

			/// <summary>
			/// Основной стиль
			/// </summary>
			Default,

			/// <summary>
			/// Курсивный
			/// </summary>
			Italic,

			/// <summary>
			/// Шрифт для заголовков редактируемых контролов
			/// </summary>
			EditorCaption,

			/// <summary>
			/// Шрифт для поясняющего текста
			/// </summary>
			Description,

			/// <summary>
			/// Шрифт для поясняющего серого текста
			/// </summary>
			DescriptionGray,

			/// <summary>
			/// Заголовок 2 с цветом предупреждения
			/// </summary>
			Heading2Warning,

			/// <summary>
			/// Шрифт для редактируемых контролов
			/// Курсив не нужен, так как это есть по умолчанию
			/// </summary>
			Editor,

			/// <summary>
			/// Заголовок для страниц 1
			/// </summary>
			Heading1,

			/// <summary>
			/// Заголовок для страниц 2
			/// </summary>
			Heading2,

			/// <summary>
			/// Кнопки
			/// </summary>
			Button,

			DefaultPropertyEditor,

			/// <summary>
			/// Мелкий шрифт
			/// </summary>
			Small,

			/// <summary>
			/// Мелкий серый шрифт в подписях
			/// </summary>
			SmallDescriptionLabel,

			/// <summary>
			/// Кнопка без подсветки
			/// </summary>
			TransparentButton,
			ActionButton,
			Actions,
			ActivateApplyButtonInTransparentPanel,
			ActivateEditors,
			ActivateLabels,
			ApplicationDescriptionEditBuiltInBottomBarButton,
			Auto,
			ButtonPrimary,
			Caption,
			Confirm,
			ControlStyleController,
			CustomStyle,
			Dark,
			Default_Main_Accent_Split_Y,
			Default_Navigation_Secondary_SmallRounded,
			Default_None_Primary_SemiLarge,
			DescriptionLableControllerStyle,
			EditableComboBoxControllerStyle,
			FooterButton,
			FormButton,
			GarvanexEdit,
			GrayControl,
			GrayLabel,
			GridButton,
			GroupHeader,
			ImageButton,
			Info,
			Item,
			Label,
			LabelControllerStyle,
			LabelDefault_Title,
			LabelGroupControllerStyle,
			Lighten4,
			Lighten5,
			Linklabel,
			Nada,
			Normal,
			NormalText,
			Note,
			PanelBackgound,
			PopupButton,
			Primary,
			Report,
			Search,
			Secondary,
			SecondaryAccent,
			SecondaryButton,
			ServerCommand,
			Simple,
			SimpleBlueStyle,
			SimpleButtonDefault_Default,
			Text,
			TextEditBacklandNonCalculated,
			ThickBorder,
			ThinBorder,
			TimeEdit,
			Toolbar,
			UiStyleSimpleButtonPanelControl,
			UpDown,
			View2_Commands,
			View2_Commands_Command,
			View2_WarningContainer,
			WarningNote,
			main_caption,
			medieum_medieum_gradient,
			timelog_caption,
			TextEdit
		}

		#endregion Nested types
	}
}
