namespace Garvanex.Shell.Views.DetailViews {
    using System;
    using CentralServer;
    using Garvanex.Data.Local;

    /// <summary>
    /// This class is responsible for storing all state of resource to be viewable by different modules
    /// </summary>
    public class ResourceContext {
        /// <summary>
        /// Gets or sets the parent group.
        /// </summary>
        /// <value>The parent group.</value>
        public IResource ParentGroup { get; set; }

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        public IResource Server { get; set; }

        /// <summary>
        /// Gets or sets the apply to.
        /// </summary>
        /// <value>The apply to resource.</value>
        public IResource ApplyTo { get; set; }

        /// <summary>
        /// Gets or sets the Copy From resource.
        /// </summary>
        /// <value>The Copy resource.</value>
        public IResource CopyFrom { get; set; }

        /// <summary>
        /// Gets or sets the resource.
        /// </summary>
        /// <value>The resource.</value>
        public ICSObject Resource { get; set; }

        /// <summary>
        /// Gets or sets the data set.
        /// </summary>
        /// <value>The data set.</value>
        public CsObjectDataSet DataSet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the action type is fixed.
        /// </summary>
        /// <value><c>true</c> if the action type is fixed; otherwise, <c>false</c>.</value>
        public bool IsActionTypeFixed { get; set; }

        /// <summary>
        /// Gets or sets the action to perform after creating a resource.
        /// </summary>
        /// <value>The after create.</value>
        public Action<ICSObject> AfterCreate { get; set; }
    }
}
