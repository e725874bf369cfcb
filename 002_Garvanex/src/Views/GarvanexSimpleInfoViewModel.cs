using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views
{
    /// <summary>
    /// View model of <see cref="GarvanexSimpleInfoView"/>: a heading and a text beside an image.
    /// </summary>
    public class GarvanexSimpleInfoViewModel : DialogViewModel
    {
        private ImageType _imageType;
        private string _heading;
        private string _text;

        public GarvanexSimpleInfoViewModel()
        {
        }

        public GarvanexSimpleInfoViewModel(string caption, ImageType imageType, string heading, string text, string id)
        {
            Caption = caption;
            // Fields are set directly, so these three raise no change notice during construction;
            // Caption goes through its property.
            _imageType = imageType;
            _heading = heading;
            _text = text;
            Id = id;
        }

        /// <summary>
        /// Plain property: changing Id raises no change notice, unlike the properties below.
        /// </summary>
        public string Id { get; set; }

        public ImageType ImageType
        {
            get { return _imageType; }
            set { SetProperty2(ref _imageType, value, "ImageType"); }
        }

        public string Heading
        {
            get { return _heading; }
            set { SetProperty2(ref _heading, value, "Heading"); }
        }

        public string Text
        {
            get { return _text; }
            set { SetProperty2(ref _text, value, "Text"); }
        }
    }
}
