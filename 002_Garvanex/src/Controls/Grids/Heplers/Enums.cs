/*
 * Bit flags for when disabled grid items are hidden (HideNone equals Default 0, HideAlways is 3),
 * and the kinds a grid column can take.
 */
namespace Garvanex.Controls.Grids.Heplers
{
    using System;

    [Flags]
    public enum DisabledItemDrawMode
    {
        Default = 0,
        HideUnselected = 1,
        HideSelected = 2,
        HideNone = Default,
        HideAlways = HideUnselected | HideSelected
    }

    public enum GridColumnType
    {
        Auto,
        Image,
        Text,
        Lookup,
        GridLookup,
        BooleanCheckbox,
        Memo,
        SimpleHtmlText,
        ReadOnly,
        Number,
        TextWithoutAutoFilter
    }
}
