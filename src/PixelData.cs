using System;
using System.Runtime.InteropServices;

namespace VisualSorter
{
    /// <summary>
    /// One pixel of bitmap data in <see cref="System.Drawing.Imaging.PixelFormat.Format32bppArgb"/>,
    /// laid out as that format keeps it in memory.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public struct PixelData
    {
        public byte Blue;
        public byte Green;
        public byte Red;
        public byte Alpha;

    }//struct PixelData
}
