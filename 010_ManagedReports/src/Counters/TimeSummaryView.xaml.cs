using System.Windows;
using System.Windows.Controls;

namespace ManagedReports.Counters
{
    public partial class TimeSummaryView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML, where layout and bindings live.
        /// </summary>
        public TimeSummaryView()
        {
            InitializeComponent();
        }
    }
}
