/*
 * Makes a flat image button from GarvanexImageButton: the constructor sets Inflate to 0 and
 * IsRounded to false. The class also shadows Appearance, IsRounded, Inflate, AutoSizeMode and
 * ImageAlignToText with members that only forward to the base but are hidden from the property
 * grid and never serialized.
 */
using System.ComponentModel;
using Garvanex.Controls.Controls;
using DevExpress.XtraEditors;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.UserControls
{
    public class GarvanexSimpleImageButton : GarvanexImageButton
	{
		public GarvanexSimpleImageButton()
		{
			// Layout is suspended while both values change. ResumeLayout(false) then resumes
			// without forcing an immediate layout pass.
			SuspendLayout();
			Inflate = 0;
			IsRounded = false;
			ResumeLayout(false);
		}

	    /// <summary>
	    /// Read-only shadow. Code such as a subclass setting Appearance.Image still reaches the
	    /// base appearance object.
	    /// </summary>
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), UsedImplicitly]
        [Browsable(false)]
		public new LabelControlAppearanceObject Appearance
		{
			get
			{
				return base.Appearance;
			}
		}

        /// <summary>
        /// Hidden serialization means the designer never writes a value here, so each instance
        /// starts with the false set in the constructor.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), UsedImplicitly]
        public new bool IsRounded
        {
            get
            {
                return base.IsRounded;
            }
            set
            {
                base.IsRounded = value;
            }
        }

        [UsedImplicitly, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Inflate
        {
            get
            {
                return base.Inflate;
            }
            set
            {
                base.Inflate = value;
            }
        }

        [UsedImplicitly, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Browsable(false)]
        public new LabelAutoSizeMode AutoSizeMode
        {
            get
            {
                return base.AutoSizeMode;
            }
            set
            {
                base.AutoSizeMode = value;
            }
        }

        [Browsable(false), UsedImplicitly, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImageAlignToText ImageAlignToText
        {
            get
            {
                return base.ImageAlignToText;
            }
            set
            {
                base.ImageAlignToText = value;
            }
        }
	}
}
