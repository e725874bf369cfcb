/*
 * Builds the detail rows for one archive-statistics entry. Setting TableItem stores the entry and
 * calls Refresh. GetData walks servers, their storages, the channels whose Id equals the entry's
 * Guid, and their streams, making one grid row per stream. Caption shows the stored entry's
 * channel title.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class ArchiveStatsEntryDetailViewModel : BaseTableViewModel<ArchiveStatsEntryGridItem>
    {
        private ArchiveStatsTableItem _tableItem;

        public string Caption
        {
            get
            {
                // Reads _tableItem directly, so TableItem must be set before Caption is read, or
                // this throws NullReferenceException.
                return _tableItem.ChannelTitle;
            }
        }

        public ArchiveStatsTableItem TableItem
        {
            get
            {
                return _tableItem;
            }
            set
            {
                _tableItem = value;
                Refresh();
            }
        }

        protected override IList<ArchiveStatsEntryGridItem> GetData()
        {
            var result = new List<ArchiveStatsEntryGridItem>();

            foreach (var server in _tableItem.Servers)
            {
                foreach (var storage in server.Storages)
                {
                    // Only matching channels pass. For example, two servers that each hold the
                    // channel with two streams give four rows.
                    foreach (var channel in storage.Channels.Where(x => x.Id == _tableItem.Guid))
                    {
                        foreach (var stream in channel.Streams)
                        {
                            var item = new ArchiveStatsEntryGridItem(server, storage, channel, stream);
                            result.Add(item);
                        }
                    }
                }
            }

            return result;
        }
    }
}
