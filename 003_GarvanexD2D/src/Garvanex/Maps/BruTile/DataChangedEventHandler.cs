/*
 * Delegate type for handlers taking a sender and DataChangedEventArgs and returning nothing.
 */
namespace Garvanex.Maps.BruTile
{
    public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);
}
