namespace Garvanex.Controls.Helpers
{
    /// <summary>
    ///     Used to specify Skin used on control.
    /// </summary>
    public enum ControlStyleKind
    {
        /// <summary>
        /// No Skin assigned
        /// </summary>
        None,

        /// <summary>
        /// Zero Skin assigned
        /// </summary>
        Zero,

        /// <summary>
        /// Reset to Zero Skin
        /// </summary>
        Reset,

        /// <summary>
        /// Default Skin assigned
        /// </summary>
        Default,

        // <summary>
        // Default Editor Skin styles
        // </summary>
        DefaultEditor,

        // <summary>
        // Button Skin styles
        // </summary>
        ButtonDefaultStyle,
        /// <summary>
        /// Some style groups list related variants one after another without separate comments.
        /// </summary>
        ButtonBigStyle,

        // <summary>
        // ImageButton Skin styles
        // </summary>
        ImageButtonStyle,

        // <summary>
        // FlowPanel Skin styles
        // </summary>
        FlowPanelButtonStyle1,
        /// <summary>
        /// The numeric suffixes only tell variants apart; the names carry no further meaning.
        /// </summary>
        FlowPanelButtonStyle2,
        FlowPanelLabelStyle2,
        FlowPanelOkCancelButtonStyle,
        FlowPanelStyle1,
        FlowPanelStyle2,
        TablePanelStyle2,
        FlowPanelProgressStyle2,

        // <summary>
        // Property Skin styles
        // </summary>
        DefaultProperty,
        DefaultPropertyEditor,

        // <summary>
        // Panel Skin styles
        // </summary>
        ContentPanel,

        // <summary>
        // Label Skin styles
        // </summary>
        AutoHeightLabelStyle,

        // <summary>
        // Memo Skin styles
        // </summary>
        MemoStyle,

        // <summary>
        // LabelControl Skin styles
        // </summary>
        GrayDescriptionLabelStyle,
        /// <summary>
        /// Values rely on their declared order, so adding new members at the end keeps the existing
        /// numbers unchanged.
        /// </summary>
        FlowPanelItemStyle1,
        AppEnvironmentBottomBarPanel,
        AppEnvironmentSpecialButton,
        BackgroundContainer,
        Banner,
        BoldLabel,
        Button,
        ButtonBar,
        ButtonStyleController,
        Cancel,
        CancelButton,
        CaptionLabel,
        CheckEdit,
        Classic,
        Command,
        CommandBarPanel,
        CommandButton,
        CommandPanel,
        Control,
        ControlAndBackground,
        CreateButton,
        CustomControl,
        DeleteButton,
        DescriptionLabel,
        Edit,
        EditButton,
        Editable,
        Editor,
        EditorHost,
        Emphasized,
        ExceptionButton,
        FilterButton,
        Flat,
        Footer,
        FooterButton,
        FooterButtonsPanel,
        FooterPanel,
        GarvanexFlowLayoutPanel_DefaultLeftButtonsBlock,
        GarvanexFlowLayoutPanel_DefaultRightButtonsBlock,
        GarvanexFormButtonCollection,
        GarvanexFormButtonNormal,
        GarvanexLabel_DefaultPageTitle,
        GarvanexManagedDateEdit,
        GarvanexSimpleButton_DefaultMainSplitY,
        GarvanexSimpleButton_DefaultNavigationSecondary,
        Generic,
        GlobalTableLayoutPanel,
        Gray,
        GridButton,
        GroupControl,
        Header,
        ImageButton,
        ImageButton2,
        Input,
        Label,
        LabelPlain_Default,
        LabelSubtitle,
        Light,
        Light5,
        LightText,
        LinkButton,
        List,
        NoPaint,
        NormalText,
        Note,
        Panel,
        PanelBackColor,
        PopupButtonPanel,
        Primary,
        Progressbar,
        SecondaryAccent,
        SimpleButton,
        SimpleButtonPlain_Default,
        SimpleDialog,
        SoftText,
        StyleController,
        Subtitle,
        TableLayoutPlain_Default,
        TextBox,
        TextEditBackland,
        Title,
        Toolbar,
        Transparent,
        TransparentFormArea,
        UiControl,
        UserActionDropDown,
        ViewCaption,
        ViewFooterButton,
        ViewFooterRightAlignedArea,
        WarningNote,
        WarningUnderlineStyle,
        WindowsProcessChecked
    }
}
