/*
 * Named access to a fixed set of formatters for values such as enabled or disabled, yes or no,
 * enum display names, dates, hex, bytes, results, and HTML.
 */
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters
{
    public interface IFormatterCollection
    {
        IFormatter EnabledDisabledFormatter { get; }
        IFormatter EnumDisplayNameFormatter { get; }
        IFormatter YesNoFormatter { get; }
        IFormatter ImageTypeToHtmlStringFormatter { get; }
        IFormatter GeneralDateTimeFormatter { get; }
        IFormatter HexFormatter { get; }
        IFormatter ResultFormatter { get; }
        IFormatter HtmlToPlainTextFormatter { get; }
        IFormatter BytesFormatter { get; }
    }
}
