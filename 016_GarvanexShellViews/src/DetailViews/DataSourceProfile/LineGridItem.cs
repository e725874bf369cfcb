/*
 * Read-only grid row over one PosData entry and its position. Every column value is read straight
 * from the wrapped data, and the variables are flattened into a single text.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraRichEdit.Model;
using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;
using Garvanex.Views.Grids;
using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using DevExpress.XtraGrid.Views.Grid;
namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class LineGridItem : ValidatableGridItem
    {
     
        private readonly int _index;
        private readonly PosData _posData;

        public LineGridItem(PosData posData,int index)
			: base(null)
        {
            _posData = posData;
            _index = index;
        }

        public string DataId { get { return _posData.DataId; } }
        public PosConfigRuleFlags Flags { get { return _posData.Flags; } }
        public int Index { get { return _index; } }
        public string Text { get { return _posData.Text; } }
        /// <summary>
        /// Each pair becomes key="value", and the pairs are joined by a comma and a space, so keys
        /// a and b with values 1 and 2 give a="1", b="2".
        /// </summary>
        public string Variables { get { return string.Join(", ", _posData.Variables.Select(x => String.Format("{0}=\"{1}\"", x.Key, x.Value))); } }

        /// <summary>
        /// The hash depends only on Index, so two rows with the same position hash alike whatever
        /// their data.
        /// </summary>
        public override int GetHashCode()
        {
            return Index.GetHashCode();
        }
    }
}
