/*
 * Runs a dialog that lets the user browse OPC nodes from a server one level at a time and confirm
 * one row. GetChildNodes asks the connection's data manager for the children of an item, or of the
 * top level when the item is null. It also fetches properties for each leaf node and adds every
 * child to OpcItemTable. OK is enabled only when a current row exists and the caller's validity
 * function accepts it. OK closes the dialog with true and Cancel with false.
 */
namespace Garvanex.Shell.Views.DetailViews.Shared.Opc
{
    #region Using Directives

    using Garvanex.Data;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Shell.Properties;

    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading;
    #endregion

    public class OpcClientVariableSelectorViewModel : DialogViewModel
    {
        #region Fields
        /// <summary>
        /// Server-side identifier sent with every node and property query; it is fixed for the
        /// dialog's lifetime.
        /// </summary>
        readonly int _id;
        GarvanexConnection _connection;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The getIsValidFunc callback decides which selected row may be confirmed; it is only
        /// called with a non-null row.
        /// </summary>
        public OpcClientVariableSelectorViewModel(GarvanexConnection connection, int id, Func<OpcTableItem, bool> getIsValidFunc)
        {
            _connection = connection;
            _id = id;
            GetIsValidFunc = getIsValidFunc;

            OpcItemTable = new OpcItemTable();
            this.SetCommand(x => x.OkCommand, new HardCommand(this.ExecuteOkCommand, this.CanExecuteOkCommand));
            this.SetCommand(x => x.CancelCommand, new HardCommand(this.ExecuteCancelCommand, this.CanExecuteCancelCommand));

            Caption = Resources.OpcClientVariableSelectorViewModel_OpcClientVariableSelectorViewModel_OPC_nodes;
        }

        #endregion

        #region Public Properties

        public ICommand CancelCommand { get; private set; }

        public Func<OpcTableItem, bool> GetIsValidFunc { get; private set; }

        public ICommand OkCommand { get; private set; }

        public OpcItemTable OpcItemTable { get; private set; }

        #endregion

        #region Public Methods and Operators

        public virtual void ExecuteOkCommand()
        {
            Close(true);
        }

        public async void GetChildNodes(OpcTableItem item)
        {
            // A null item means the top level, so an empty node id is sent and the children get a
            // null parent.
            var nodeId = item == null ? string.Empty : item.OpcItemNode.ItemId;
             List<CentralServer.OpcItemNode> nodes = await this._connection.DataManager.DoAsync(x => x.GetOpcItems(_id, nodeId),
              CancellationToken.None);

            foreach (var node in nodes)
            {
                // Each child keeps a reference to its parent item, so the flat Items list can
                // still describe the tree.
                var its = new OpcTableItem(node, item);
                //get properties for all the leaves
                if (node.Flags.HasFlag(CentralServer.OpcItemNodeFlags.IsItem))
                {
                    // Leaves get their properties one at a time, so each leaf costs one extra
                    // server round trip before it is added. This fetch uses the connection
                    // passed to the constructor, the same one as the nodes.
                    its.OpcItemProperties = 
                        await this._connection.DataManager.DoAsync(x => x.GetOpcItemProperties(_id, node.ItemId),
              CancellationToken.None);
                }
                // Children are added one by one as each finishes, in the order the server returned
                // them.
                this.OpcItemTable.Items.Add(its);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Current is checked first, so the validity function is never invoked with null.
        /// </summary>
        protected virtual bool CanExecuteOkCommand()
        {
            return this.OpcItemTable.Current != null &&  GetIsValidFunc(this.OpcItemTable.Current);
        }

        bool CanExecuteCancelCommand()
        {
            return true;
        }
        
        void ExecuteCancelCommand()
        {
            // False tells the caller the dialog was dismissed without a selection.
            Close(false);
        }

        #endregion
    }
}
