using System;
using CentralServer;

namespace Garvanex.Maps
{
  /// <summary>
  /// Класс, описывает получения нового списка данных карты.
  /// </summary>
  public class MapDataEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MapDataEventArgs"/> class.
    /// </summary>
    /// <param name="csObject">The cs object.</param>
    /// <param name="linkedResource">The linked resource.</param>
    public MapDataEventArgs(ICSObject csObject, IResource linkedResource)
    {
      // Both values are stored as given, without checks, so either may be null and handlers must
      // allow for that.
      CSObject = csObject;
      LinkedResource = linkedResource;
    }

    /// <summary>
    /// Gets the CS object.
    /// </summary>
    /// <value>The CS object.</value>
    public ICSObject CSObject { get; private set; }

    /// <summary>
    /// Gets the linked resource.
    /// </summary>
    /// <value>The linked resource.</value>
    public IResource LinkedResource { get; private set; }
  }
}
