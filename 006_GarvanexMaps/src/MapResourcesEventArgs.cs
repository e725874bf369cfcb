/*
 * Event arguments that carry one MapResources instance, set in the constructor and read-only
 * outside the class.
 */
using System;
using Garvanex.D2D.Maps;

namespace Garvanex.Maps
{
  public class MapResourcesEventArgs : EventArgs
  {
    #region Constructors

    public MapResourcesEventArgs(MapResources resources)
    {
      Resources = resources;
    }

    #endregion Constructors

    #region Public Properties

    public MapResources Resources { get; private set; }

    #endregion Public Properties
  }
}
