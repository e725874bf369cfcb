/*
 * Formats arguments by ignoring the format string and returning each argument's ToString, or an
 * empty string for null.
 */
using System;
using System.ComponentModel;

namespace Garvanex.Controls.Grids.Heplers {
    public class DefaultFormatter : IFormatProvider, ICustomFormatter {
        public string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider) {
            return arg != null ? arg.ToString() : string.Empty;
        }

        public object GetFormat(Type formatType) {
            // Hands itself out only as ICustomFormatter, so composite formatting sends every
            // argument through Format.
            if (formatType != typeof(ICustomFormatter)) {
                return null;
            }

            return this;
        }
    }
}
