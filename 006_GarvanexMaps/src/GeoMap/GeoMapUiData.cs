namespace Garvanex.Maps.GeoMap
{
    #region using Directives

    using System;

    using Garvanex.Infrastructure.Ui;

    #endregion

    /// <summary>
    /// Geo map UI data.
    /// </summary>
    [Serializable]
    public class GeoMapUiData
    {
        /// <summary>
        /// Gets or sets the home position.
        /// </summary>
        public GeoPosition HomePosition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the geo-map position is locked.
        /// </summary>
        public bool LockPosition { get; set; }
    }
}
