/*
 * Turns one audit journal item into caption-and-text lines for the audit entry dialog. Setting
 * AuditJournalTableItem rebuilds ItemsSource at once, so the lines match the item last set. The
 * dialog model wraps this model, takes its caption from the item's event and uses the audit image
 * as its icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Audit
{
    /// <summary>One line of the audit entry dialog: a field's caption and its text.</summary>
    public class AuditEntryGridItem
    {
        public AuditEntryGridItem(string caption, string text)
        {
            Caption = caption;
            Text = text;
        }

        public string Caption { get; private set; }

        public string Text { get; private set; }
    }

    /// <summary>
    /// The lines shown for one audit entry: its id, time, server, event and result, then each of
    /// its attributes with its formatted name and value.
    /// </summary>
    public class AuditEntryDetailViewModel
    {
        private AuditJournalTableItem _item;

        public AuditJournalTableItem AuditJournalTableItem
        {
            get { return _item; }
            set
            {
                _item = value;
                // A null item gives an empty list, so ItemsSource is non-null after any set.
                // Before the first set it is null.
                ItemsSource = value == null ? new List<AuditEntryGridItem>() : Compose(value);
            }
        }

        public IList<AuditEntryGridItem> ItemsSource { get; private set; }

        private static IList<AuditEntryGridItem> Compose(AuditJournalTableItem item)
        {
            // The id, time, server and event lines are always present. "G" formats the time with
            // the current culture's short date and long time pattern.
            var result = new List<AuditEntryGridItem>
            {
                new AuditEntryGridItem(Resources.AuditJournalTableView_IdColumn_Caption, item.Id.ToString()),
                new AuditEntryGridItem(Resources.AuditJournalTableView_TimeColumn_Caption, item.DateTime.ToString("G")),
                new AuditEntryGridItem(Resources.AuditJournalTableView_ServerIdColumn_Caption, item.Server),
                new AuditEntryGridItem(Resources.AuditJournalTableView_EventColumn_Caption, item.Event)
            };
            // The result and connection type lines are skipped when empty, so an entry has four to
            // six fixed lines before its attributes.
            if (!string.IsNullOrEmpty(item.Result))
                result.Add(new AuditEntryGridItem(Resources.AuditJournalTableView_UnboundStringColumn_Caption, item.Result));
            if (!string.IsNullOrEmpty(item.ConnectionType))
                result.Add(new AuditEntryGridItem(Resources.AuditJournalUsersTableView_AuditJournalUsersTableView_Connection_type, item.ConnectionType));

            var values = item.FormattedValues;
            // Attribute lines follow in the order of FormattedNames. Each name's value is its
            // caption, and its key is looked up in FormattedValues with GetValueOrDefault to get
            // the text.
            result.AddRange(item.FormattedNames.Select(x => new AuditEntryGridItem(x.Value, values.GetValueOrDefault(x.Key))));
            return result;
        }
    }

    /// <summary>The dialog around <see cref="AuditEntryDetailViewModel"/>; it only closes.</summary>
    public class AuditEntryDetailDialogViewModel : DialogViewModel
    {
        public AuditEntryDetailDialogViewModel(AuditEntryDetailViewModel model)
        {
            AuditEntryDetailViewModel = model;
            // The caption is read once here, so setting a different item on the model later does
            // not change it.
            Caption = model.AuditJournalTableItem == null ? string.Empty : model.AuditJournalTableItem.Event;
        }

        public AuditEntryDetailViewModel AuditEntryDetailViewModel { get; private set; }

        public override Bitmap IconBitmap
        {
            get { return (Bitmap)ImageHelper.GetImage16(ImageType.Audit); }
        }
    }
}
