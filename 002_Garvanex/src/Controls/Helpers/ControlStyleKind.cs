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
        FlowPanelItemStyle1
    }
}
