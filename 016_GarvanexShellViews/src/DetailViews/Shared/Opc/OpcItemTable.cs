/*
 * Row model for the OPC tree: OpcItemTable is a grid view model of OpcTableItem. Each item wraps
 * an OpcItemNode, an optional OpcItemProperties and its parent item. The tree's key and parent
 * fields are Id and ParentId, so the hierarchy is built from these object references. Every column
 * except Title returns null until OpcItemProperties is assigned.
 */
using CentralServer;
using static CentralServer.ConditionData;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.DetailViews.Shared.Opc
{
    public class OpcItemTable : GridViewModel<OpcTableItem>
    {
        public OpcItemTable() : base(null)
        { }
        
    }


    public class OpcTableItem : ValidatableGridItem
    {
        /// <summary>
        /// This is null for a root item, which makes ParentId null.
        /// </summary>
        private readonly OpcTableItem _parent;
        

        public OpcTableItem(OpcItemNode opcItemNode, OpcTableItem parent)
            : base(null)
        {
            OpcItemNode = opcItemNode;

            _parent = parent;
        }

       
        public OpcItemAccessRightsFlags? AccessRights
        {
            get { return OpcItemProperties == null ? (OpcItemAccessRightsFlags?)null : OpcItemProperties.AccessRights; }
        }

        /// <summary>
        /// Converts the OPC data type through OpcTypeToVmsType, and returns null when no properties
        /// are set.
        /// </summary>
        public ConditionValueTypes? DataType
        {
            get
            {
                return OpcItemProperties == null
                    ? (ConditionValueTypes?) null
                    : OpcItemProperties.OpcTypeToVmsType(OpcItemProperties.DataType);
            }
        }

		public string Description
		{
			get { return OpcItemProperties == null ? null : OpcItemProperties.Description; }
		}
        
		/// <summary>
		/// The row key is the item object itself, so two items wrapping the same node are still
		/// distinct rows.
		/// </summary>
		public object Id
		{
			get { return this; }
		}

        public virtual ImageType ImageType { get { return ImageType.None; } }

        public OpcItemNode OpcItemNode { get; set; }

        /// <summary>
        /// Every property-derived column reads through this value and returns null while it is
        /// unset.
        /// </summary>
        public OpcItemProperties OpcItemProperties { get; set; }

        public string OpcDataType
        {
            get
            {
                return OpcItemProperties == null
                    ? null
                    : OpcItemProperties.OpcTypeToString(OpcItemProperties.DataType);
            }
        }

        public object ParentId
        {
            get { return _parent == null ? null : _parent.Id; }
        }

        public OpcItemValueQuality? Quality
        {
            get { return OpcItemProperties == null ? (OpcItemValueQuality?) null : OpcItemProperties.Quality; }
        }

		/// <summary>
		/// There is no null check here, so OpcItemNode must be set before the tree reads Title.
		/// </summary>
		public string Title
		{
			get { return OpcItemNode.Name; }
		}
        
        public string Units
        {
            get { return OpcItemProperties == null ? null : OpcItemProperties.Units; }
        }

        public object Value
        {
            get { return OpcItemProperties == null ? null : OpcItemProperties.Value; }
        }
    }
}
