/*
 * Event data that carries the target file path for a CSV export.
 */
using System;

namespace Garvanex.Shell.Views.TableViews
{
    public class ExportToCsvEventArgs : EventArgs
    {
        public string Path { get; set; }
    }
}
