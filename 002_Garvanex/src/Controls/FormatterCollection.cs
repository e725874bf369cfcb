/*
 * Builds one fixed set of formatters in the constructor and exposes each through a property of the
 * IFormatterCollection interface, so callers pick a formatter by purpose instead of creating their
 * own. Every property has a private setter and only the constructor assigns them, so the instances
 * stay the same for the collection's lifetime.
 */
namespace Garvanex.Controls
{
  using Garvanex.Infrastructure.Tools.Formatters;
  using Garvanex.Infrastructure.Utililities;

  public class FormatterCollection : IFormatterCollection
  {
    public FormatterCollection()
    {
      EnumDisplayNameFormatter = new EnumDisplayNameFormatter();
      EnabledDisabledFormatter = new BoolFormatter("enabled", "disabled", string.Empty);
      YesNoFormatter = new BoolFormatter("yes", "no", string.Empty);
      ImageTypeToHtmlStringFormatter = new ImageTypeToHtmlStringFormatter();
      // Wraps the standard .NET "G" general date/time pattern (short date plus long time) in a
      // composite format string.
      GeneralDateTimeFormatter = new UniversalDateTimeFormatter("{0:G}");
      HexFormatter = new HexFormatter();
      ResultFormatter = new DefaultFormatter();
      HtmlToPlainTextFormatter = new HtmlToPlainTextFormatter();
      BytesFormatter = new BytesFormatter();
    }

    public IFormatter EnabledDisabledFormatter { get; private set; }

    public IFormatter EnumDisplayNameFormatter { get; private set; }

    public IFormatter GeneralDateTimeFormatter { get; private set; }

    public IFormatter HexFormatter { get; private set; }

    public IFormatter HtmlToPlainTextFormatter { get; private set; }

    public IFormatter ImageTypeToHtmlStringFormatter { get; private set; }

    public IFormatter ResultFormatter { get; private set; }

    public IFormatter YesNoFormatter { get; private set; }

    public IFormatter BytesFormatter {
      get; private set;
    }
  }
}
