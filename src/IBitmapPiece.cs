using System;

namespace VisualSorter
{
    /// <summary>
    /// A piece of a <see cref="SortableBitmap"/>, such as a line or a pixel.
    /// </summary>
    interface IBitmapPiece
    {
        /// <summary>
        /// Gets the index of the piece in the original bitmap; sorting puts the pieces in this order.
        /// </summary>
        /// <value>The index of the piece.</value>
        int Index { get; }

    }//interface IBitmapPiece
}
