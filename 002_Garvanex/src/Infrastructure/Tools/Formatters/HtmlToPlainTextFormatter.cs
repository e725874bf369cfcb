/*
 * Strips markup from a string by parsing it with the DevExpress StringParser and joining the
 * non-empty text blocks with single spaces.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters
{
	public class HtmlToPlainTextFormatter : IFormatter
	{
		#region IFormatter

		public string Format(string format, object arg, System.IFormatProvider formatProvider)
		{
			// Arguments that are not strings give null.
			var value = arg as string;

			if (value == null)
				return null;

			var spans = StringParser.Parse(Color.Empty, Color.Empty, new HyperlinkSettings(), 10f, value, true);

			// Only text blocks are kept, so tags and other block types are dropped from the
			// result.
			var result = string.Join(" ", spans.Where(x => x.Type == StringBlockType.Text && x.IsEmpty == false).Select(x => x.Text));
			return result;
		}

		public object GetFormat(System.Type formatType)
		{
			// Returns itself for any requested type, not only for ICustomFormatter.
			return this;
		}

		#endregion IFormatter
	}
}
