/*
 * Maps each configuration table row to the view it opens and orders rows for display.
 * GetViewTypeForItem switches on the row's ItemType and returns ViewType.None for any resource
 * type it does not list, and SortData groups rows by resource type and then by title using the
 * shared default string comparer.
 */
using System.Collections.Generic;
using System.Linq;
using static Garvanex.Controls.UiGlobals;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration
{
    /// <summary>
    /// Класс, представляющий базовую модель представления для таблиц конфигурации.
    /// </summary>
    public abstract class ConfigurationResourceTableViewModel<T> : ResourceTableViewModel<T>
        where T : ResourceTableItem
    {
        protected override ViewType GetViewTypeForItem(T item)
        {
            switch (item.ItemType)
            {
                case ResourceType.Server:
                    return ViewType.Servers;
                case ResourceType.User:
                    return ViewType.Users;
                case ResourceType.Device:
                    return ViewType.Devices;
                case ResourceType.DeviceChannel:
                    return ViewType.Channels;
                case ResourceType.VideoWall:
                    return ViewType.VideoWalls;
                case ResourceType.UserButton:
                    return ViewType.UserButtons;
                default:
                    return ViewType.None;
            }
        }

        protected override void SortData(ref IList<T> data)
        {
            // A null list is left as it is. Otherwise the ref parameter is reassigned to a new
            // list built by ToList, so the caller's original list object is not reordered in
            // place.
            if (data == null)
            {
                return;
            }

            data = data.OrderBy(x => x.Resource.Type).ThenBy(x => x.Resource.Title, Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer).ToList();
        }
    }
}
