/*
 * Data record for the component tree: Id and ParentId link rows into the hierarchy, Text fills the
 * text column and Preview the preview field. New items start enabled, with ImageIndex -1.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    public class TreeListItem : ViewModel, ITreeListItem
    {
        public TreeListItem(object id)
        {
            Id = id;
            ImageIndex = -1;
            IsEnabled = true;
        }

        public object Id { get; private set; }
        public object ParentId { get; set; }

        public int ImageIndex { get; set; }


        public string Text { get; set; }

        public bool IsEnabled { get; set; }

        public string Preview { get; set; }

        public object DataObject { get; set; }
    }
}
