/*
 * Exposes a Screen's editable Title and its read-only Index to a property grid, using localized
 * display names.
 */
using Garvanex.Infrastructure.Annotations;
using System;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.D2D.VideoWall
{
    public class ScreenUiProperties : UiProperties<Screen>
    {
        public ScreenUiProperties(Screen owner)
            : base(owner)
        {

        }

        [Category("Appearance")]
        [LocalizedDisplayName("ScreenUiProperties_Title", typeof(Garvanex.Properties.Resources))]
        public string Title
        {
            get { return Owner.Title; }
            set { Owner.Title = value; }
        }

        [LocalizedDisplayName("ScreenUiProperties_Index", typeof(Garvanex.Properties.Resources))]
        public Int32? Index
        {
            get
            {
                // A negative index shows as an empty value: -1 gives null and 2 gives 2.
                return Owner.Index < 0 ? new Nullable<Int32>() :
                   Owner.Index;
            }
        }
    }
}
