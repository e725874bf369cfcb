/*
 * Supplies the set of display formatters that BootStrapper assigns to UiGlobals.FormaterCollection
 * for the whole UI. The constructor creates one instance of each formatter, and the properties
 * have private setters, so the set cannot be replaced from outside after construction.
 */
using Garvanex.Data.Formatters;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard.Infrastructure
{
	public class Formatters : IFormatterCollection
	{
		public Formatters()
		{
			EnumDisplayNameFormatter = new Garvanex.Data.Formatters.EnumDisplayNameFormatter();
			ImageTypeToHtmlStringFormatter = new ImageTypeToHtmlStringFormatter();
			EnabledDisabledFormatter = new BoolFormatter("enabeld", "disabled", string.Empty);
			YesNoFormatter = new BoolFormatter("yes", "no", string.Empty);
			// "{0:G}" is the general date and time pattern: the culture's short date followed by
			// its long time.
			GeneralDateTimeFormatter = new UniversalDateTimeFormatter("{0:G}");
			HexFormatter = new HexFormatter();
			ResultFormatter = new ResultFormatter();

			HtmlToPlainTextFormatter = new HtmlToPlainTextFormatter();
			BytesFormatter = new BytesFormatter();
		}

		#region IFormatterCollection Members

		public IFormatter ResultFormatter { get; private set; }
		public IFormatter EnabledDisabledFormatter { get; private set; }
		public IFormatter YesNoFormatter { get; private set; }
		public IFormatter ImageTypeToHtmlStringFormatter { get; private set; }
		public IFormatter EnumDisplayNameFormatter { get; private set; }
		public IFormatter GeneralDateTimeFormatter { get; private set; }
		public IFormatter HexFormatter { get; private set; }
		public IFormatter HtmlToPlainTextFormatter { get; private set; }
		public IFormatter BytesFormatter { get; private set; }
		#endregion
	}
}
