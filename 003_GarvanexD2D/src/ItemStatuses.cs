/*
 * Flag bits that combine by OR, so Active | Selected is 0x03, and None is zero.
 */
using System;

namespace Garvanex.D2D
{
    [Flags]
    public enum ItemStatuses
    {
        None = 0x00,
        Active = 0x01,
        Selected = 0x02,
        MouseOver = 0x04,
        Hidden = 0x08,
    }
}
