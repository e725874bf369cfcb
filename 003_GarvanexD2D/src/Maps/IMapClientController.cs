/*
 * Map client controller contract extending IController and IDisposable. It holds a relative view
 * port with a change event, the UI event source, a client size and PtzData, and exchanges whole
 * MapData through SetData and GetData. Per-item calls blink or highlight for a duration in
 * milliseconds, reset items, bring an item into view, and find one MapItem at an x and y point,
 * while click, double-click and drag are reported as events.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Garvanex.D2D.Maps
{
    public interface IMapClientController : IController, IDisposable
    {
        Rect RelativeViewPort { get; set; }
        IUiEventSource UiEventSource { get; set; }
        Size ClientSize { get; set; }
        PtzData PtzData { get; set; }
        event EventHandler<MapItemEvenArgs> ItemClicked;
        event EventHandler<MapItemEvenArgs> ItemDoubleClicked;
        event EventHandler<MapItemEvenArgs> ItemDragged;
        event EventHandler RelativeViewPortChanged;
        void BlinkItem(MapItem mapItem, double ms);
        void HighlightItem(MapItem mapItem, double ms);
        void SetData(MapData mapData);
        MapData GetData();
        void ResetWarn(MapItem mapItem);
        void ResetBlink(MapItem mapItem);
        void ResetItem(MapItem mapItem);
        MapItem GetItemsByHitPoint(double x, double y);
        void ResetItems();
        void Reset();
        void SetSelectedItems(IList<MapItem> mapItems);
        void BringIntoView(MapItem mapItem);
        event EventHandler Updating;
    }
}
