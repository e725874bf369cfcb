/*
 * Serializable value type holding two strings, Id and Color.
 */
using System;

namespace Garvanex.D2D
{
    [Serializable]
    public struct BitmapData
    {
        public string Id;
        public string Color;
    }
}
