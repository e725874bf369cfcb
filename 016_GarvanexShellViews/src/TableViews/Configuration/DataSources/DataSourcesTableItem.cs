using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.DataSources
{
    /// <summary>
    /// Table row for one data source or data source profile.
    /// </summary>
    public class DataSourcesTableItem : ResourceTableItem
    {
        public DataSourcesTableItem(DataSource dataSource)
            : base(dataSource)
        {
        }

        public DataSourcesTableItem(DataSourceProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Whether a data source is enabled; profiles have no such state and give null.
        /// </summary>
        public bool? IsEnabled
        {
            get
            {
                var dataSource = Resource as DataSource;
                return dataSource != null ? dataSource.Enabled : (bool?)null;
            }
        }
    }
}
