// Stand-in for the central server's client API: the grid of cells a channel's motion detector watches.
using System;

namespace CentralServer
{
    [Serializable]
    public class MotionGrid
    {
        public const int DefaultWidth = 32;
        public const int DefaultHeight = 24;

        public MotionGrid()
            : this(DefaultWidth, DefaultHeight)
        {
        }

        public MotionGrid(int width, int height)
        {
            Width = width;
            Height = height;
            DataArray = new bool[width * height];
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public bool[] DataArray { get; set; }

        public bool this[int column, int row]
        {
            get { return DataArray[row * Width + column]; }
            set { DataArray[row * Width + column] = value; }
        }

        internal byte[] ToBytes()
        {
            var bytes = new byte[8 + DataArray.Length];
            BitConverter.GetBytes(Width).CopyTo(bytes, 0);
            BitConverter.GetBytes(Height).CopyTo(bytes, 4);
            for (var i = 0; i < DataArray.Length; i++)
                bytes[8 + i] = (byte)(DataArray[i] ? 1 : 0);
            return bytes;
        }

        internal static MotionGrid FromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 8)
                return new MotionGrid();
            var grid = new MotionGrid(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4));
            for (var i = 0; i < grid.DataArray.Length && 8 + i < bytes.Length; i++)
                grid.DataArray[i] = bytes[8 + i] != 0;
            return grid;
        }
    }
}
