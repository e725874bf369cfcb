/*
 * Contract for items taking optional coordinate and heading updates, with a tracking flag.
 */
using Garvanex.Infrastructure.Ui;

namespace Garvanex.D2D.Maps
{
    public interface ITrackable
    {
        bool IsLocationTrackacble { get; }
        void Update(GeoCoordinate? coordinate, double? heading);
    }
}
