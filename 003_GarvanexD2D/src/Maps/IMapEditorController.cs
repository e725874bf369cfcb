/*
 * Map editor contract extending IController and IDisposable: selected items and their removal,
 * fitting, resetting, point hit testing, and adding an item at a System.Drawing point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Garvanex.D2D.Maps
{
    public interface IMapEditorController : IController, IDisposable
    {
        IList<MapItem> SelectedItems { get; }
        void RemoveSelectedItems();
        void Touch();
        void Fit();
        void Reset();
        bool HitTest(Point point);
        void AddItem(MapItem item, Point point);
        MapData MapData { get; }
    }
}
