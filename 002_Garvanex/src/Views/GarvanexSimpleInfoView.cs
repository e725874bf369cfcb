namespace Garvanex.Views
{
    using System;
    using System.Windows.Forms;
    using Garvanex.Controls;
    using Garvanex.Controls.Controls;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Tools;

    /// <summary>
    /// View, that displays a simple info.
    /// </summary>
    public partial class GarvanexSimpleInfoView : GarvanexXtraView, IDialogView
    {
        /// <summary>
        /// Creates a new instance of type <c>GarvanexSimpleInfoView</c>
        /// </summary>
        public GarvanexSimpleInfoView()
        {
            InitializeComponent();
            ViewModelType = typeof(GarvanexSimpleInfoViewModel);
            // Image tags in the content label are resolved against this collection, so it must
            // match the store checked in BindViewModel.
            _content.HtmlImages = UiGlobals.ImageStore32.ImageCollection;
        }

        /// <summary>
        /// The <see cref="GarvanexSimpleInfoViewModel"/> instance.
        /// </summary>
        public GarvanexSimpleInfoViewModel GarvanexSimpleInfoViewModel { get { return (GarvanexSimpleInfoViewModel)ViewModel; } }

        #region Implementation of IDialogView<DialogViewModel>

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return (IDialogViewModel)ViewModel; }
        }

        /// <summary>
        /// Button to fire if a "OK" button is clicked.
        /// </summary>
        public System.Windows.Forms.IButtonControl AcceptButton { get { return _ok; } }

        /// <summary>
        /// Button to fire if a "Cancel" button is clicked.
        /// </summary>
        public System.Windows.Forms.IButtonControl CancelButton { get { return _ok; } }

        #endregion

        #region Implementation of ViewBase

        protected override void UnbindViewModel()
        {
            ((ComponentBindings)ControlBindings).Clear();
        }

        protected override void BindViewModel()
        {
            ((ComponentBindings)ControlBindings).AddActionBinding(this, GarvanexSimpleInfoViewModel,
                (view, model) =>
                {
                    // The text is escaped because _content renders HTML, so markup in model.Text
                    // shows literally. The icon tag is added only when the store holds ImageType,
                    // so an unknown type shows the text alone.
                    view._content.Text = (UiGlobals.ImageStore32.Contains(model.ImageType)
                                              ? string.Format("{0} {1}", DxHtmlTools.AppendImageTag("", model.ImageType, DxHtmlTools.ImageVerticalAlignment.Bottom), DxHtmlTools.EscapeHtmlTags(model.Text) )
                                              : DxHtmlTools.EscapeHtmlTags(model.Text));
                    view._heading.Text = model.Heading;
                });
        }
        #endregion

    }
}
