/*
 * Builds one set of ready-made formatters for the shell, as readonly fields and as get-only
 * properties that are set only in the constructor. Most are composite-format wrappers. The
 * delegate-based ones take an integer id, look it up in the current session's cached data and
 * return its display title, with fallback texts for the default and missing cases. The list
 * formatter reuses the single-resource delegate for each id and joins the results, so the two
 * share the same lookup and fallback rules.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Data;

namespace Garvanex.Shell
{
    public class FormatterCollection: IFormatterCollection
    {
        public readonly Garvanex.Data.AuditRecords.IFormatterHelper AuditRecordFormatterHelper = Garvanex.Shell.Views.TableViews.Audit.FormatterHelper.Default;
        /// <summary>
        /// P1 and P2 scale by 100 and add the culture's percent sign, so 0.1234 shows as 12.3 here
        /// and as 12.34 with Percent2Formatter.
        /// </summary>
        public readonly UniversalFormatter PercentFormatter = new UniversalFormatter("{0:P1}");
        public readonly UniversalFormatter Percent2Formatter = new UniversalFormatter("{0:P2}");
        /// <summary>
        /// The dot and colons are escaped because a TimeSpan custom format treats them as literals
        /// only when escaped; 1 day 2 h 3 min 4 s gives "1.2:03:04".
        /// </summary>
        public readonly UniversalFormatter TimespanFormatter = new UniversalFormatter(@"{0:d\.h\:mm\:ss}") { Name = "TimespanFormatter" };
        public readonly DefaultFormatter Default = new DefaultFormatter();
        public readonly UniversalDelegateFormatter DeviceModelDisplayNameFormatter = new UniversalDelegateFormatter(DeviceModelDisplayNameFormatterDelegate);
        public readonly DisplayIndexFormatter DisplayIndexFormatter = new DisplayIndexFormatter();
        public readonly UniversalFormatter FpsFormatter = new UniversalFormatter("{0:0.0}");
        /// <summary>
        /// Wraps the value in parentheses, so 42 becomes "(42)".
        /// </summary>
        public readonly UniversalFormatter IdFormatter = new UniversalFormatter("({0})");
        public readonly PortFormatter PortFormater = new PortFormatter();
        public readonly UniversalDelegateFormatter ResolutionFormatter = new UniversalDelegateFormatter(ResolutionFormatterDelegate);
        public readonly UniversalDelegateFormatter ResourceDisplayNameFormatter = new UniversalDelegateFormatter(ResourceDisplayNameFormatterDelegate);
        public readonly UniversalDelegateFormatter ResourceDisplayNameListFormatter = new UniversalDelegateFormatter(ResourceDisplayNameListFormatterDelegate);
        public readonly UniversalDelegateFormatter ResourceFormatter = new UniversalDelegateFormatter(ResourceFormatterDelegate);
        public readonly UniversalDelegateFormatter ServerStorageDisplayNameFormatter = new UniversalDelegateFormatter(ServerStorageDisplayNameFormatterDelegate);
        public readonly UniversalDateTimeFormatter ShortTimeFormatter = new UniversalDateTimeFormatter("{0:t}");
        public readonly WeekDayFormatter WeekDayFormatter = new WeekDayFormatter();

        public FormatterCollection()
        {
            EnumDisplayNameFormatter = new Garvanex.Data.Formatters.EnumDisplayNameFormatter();
            ImageTypeToHtmlStringFormatter = new ImageTypeToHtmlStringFormatter();
            EnabledDisabledFormatter = new BoolFormatter(Properties.Resources.EnabledDisabledFormatter_Format_enabled,
                Properties.Resources.EnabledDisabledFormatter_Format_disabled, string.Empty);
            YesNoFormatter = new BoolFormatter(Properties.Resources.YesNoFormatter_Format_yes,
                Properties.Resources.YesNoFormatter_Format_no, string.Empty);
            GeneralDateTimeFormatter = new UniversalDateTimeFormatter("{0:G}");
            HexFormatter = new HexFormatter();
            ResultFormatter = new Garvanex.Data.Formatters.ResultFormatter();
            HtmlToPlainTextFormatter = new HtmlToPlainTextFormatter();
            BytesFormatter = new BytesFormatter();
            // Same formatter type as BytesFormatter; the only difference is the format string
            // passed in, whose text ends in "/s".
            BytesPerSecondFormatter = new BytesFormatter("{0:0.00 {{unit}}/s}");
        }

        public Garvanex.Infrastructure.Utililities.IFormatter ResultFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter HtmlToPlainTextFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter EnabledDisabledFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter YesNoFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter ImageTypeToHtmlStringFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter EnumDisplayNameFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter GeneralDateTimeFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter HexFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter BytesFormatter { get; private set; }
        public Garvanex.Infrastructure.Utililities.IFormatter BytesPerSecondFormatter { get; private set; }

        /// <summary>
        /// Returns null when arg is null or is not a sequence of ints. Otherwise it formats each id
        /// through ResourceDisplayNameFormatterDelegate, drops null titles and joins the rest. The
        /// format parameter is used as the separator rather than a pattern, with ", " when it is
        /// null, so ids {3, 7} give "title3, title7".
        /// </summary>
        private static string ResourceDisplayNameListFormatterDelegate(string format, object arg)
        {
            if (arg == null)
            {
                return null;
            }
            var resourceIds = arg as IEnumerable<int>;
            if (resourceIds == null)
            {
                return null;
            }
            return string.Join(format ?? ", ",
                resourceIds.Select(x => ResourceDisplayNameFormatterDelegate(null, x)).Where(x => x != null));
        }

        /// <summary>
        /// The format argument is ignored. The id is looked up among the session's cached Resource
        /// items, and GetDisplayTitle receives the id together with the default and missing texts
        /// so it can fall back when the lookup yields nothing usable.
        /// </summary>
        private static string ResourceDisplayNameFormatterDelegate(string format, object arg)
        {
            if (arg == null)
            {
                return null;
            }
            // A boxed int is used as is, while any other type, such as a long or a string, becomes
            // id 0 instead of throwing.
            var resourceId = arg as int? ?? 0;
            var resource = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>(resourceId);
            return resource.GetDisplayTitle(resourceId, Garvanex.Shell.Properties.Resources.ResourceDisplayNameFormatter_Default, Garvanex.Shell.Properties.Resources.ResourceDisplayNameFormatter_Missing);
        }

        /// <summary>
        /// Same lookup pattern as the resource delegate, but it reads the DeviceModelWrapper cache
        /// and uses its own missing-device-model text.
        /// </summary>
        private static string DeviceModelDisplayNameFormatterDelegate(string format, object arg)
        {
            if (arg == null)
            {
                return null;
            }
            var resourceId = arg as int? ?? 0;
            var resource = Globals.CurrentSession.DataReader.GetCachedItem<DeviceModelWrapper>(resourceId);
            return resource.GetDisplayTitle(resourceId, Properties.Resources.ResourceDisplayNameFormatter_Default, Garvanex.Shell.Properties.Resources.DeviceModelisplayNameFormatter_Missing);
        }
        
        /// <summary>
        /// Needs no cache lookup, because the argument is already a resource and supplies its own
        /// Id; anything that is not an IResource gives null.
        /// </summary>
        private static string ResourceFormatterDelegate(string format, object arg)
        {
            var resource = arg as CentralServer.IResource;
            if (resource == null) return null;
            return resource.GetDisplayTitle(resource.Id, Properties.Resources.ResourceDisplayNameFormatter_Default, Properties.Resources.ResourceDisplayNameFormatter_Missing);
        }

        /// <summary>
        /// Reads the ServerStorage cache; its default text comes from the Garvanex.Data resources
        /// rather than the shell's.
        /// </summary>
        private static string ServerStorageDisplayNameFormatterDelegate(string format, object arg)
        {
            if (arg == null)
            {
                return null;
            }
            var resourceId = arg as int? ?? 0;
            var resource = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.ServerStorage>(resourceId);
            return resource.GetDisplayTitle(resourceId, Garvanex.Data.Properties.Resources.ServerStorage_Default, Properties.Resources.DisplayName_Unknown_ServerStorage);
        }
        
        /// <summary>
        /// Unlike the other delegates, it returns string.Empty rather than null for a missing
        /// value. For System.Windows.Size, IsEmpty is true only for Size.Empty, so a 0×0 size is
        /// still formatted as width and height.
        /// </summary>
        private static string ResolutionFormatterDelegate(string format, object arg)
        {
            var resolution = arg as System.Windows.Size?;
            return resolution != null && !resolution.Value.IsEmpty
                ? string.Format(Properties.Resources.FormatterCollection_ResolutionFormatterDelegate_Format,
                    resolution.Value.Width, resolution.Value.Height)
                : string.Empty;
        }
    }
}
