/*
 * Records the text that failed to convert and the value put in its place.
 */
namespace Garvanex.Controls.Grids.Heplers {
    public class ConversionError {
        public string OriginalValue {
            get;
            set;
        }

        public object AppliedValue {
            get;
            set;
        }
    }
}
