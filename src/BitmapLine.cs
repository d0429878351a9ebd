using System;

namespace VisualSorter
{
    /// <summary>
    /// Represents a horizontal line in bitmap data accessible via a pointer. Implements
    /// <see cref="IBitmapPiece"/>.
    /// </summary>
    unsafe sealed class BitmapLine : IBitmapPiece
    {
        /// <summary>
        /// Create a <see cref="BitmapLine"/>.
        /// </summary>
        /// <param name="index">Index of the piece in its parent bitmap.</param>
        /// <param name="firstPixel">Pointer to the first pixel in the line.</param>
        public BitmapLine(int index, PixelData* firstPixel)
        {
            // Index is fixed at construction and has no setter, so it stays the line's identity
            // while its pointer moves.
            this.index = index;
            // Only the address is kept; the pixels are not copied, so the line always shows
            // whatever memory it points at.
            this.firstPixel = firstPixel;
        }

        /// <summary>
        /// Gets or sets the pointer to the first pixel in the line.
        /// </summary>
        /// <value>Pointer to the first pixel in the line.</value>
        public PixelData* FirstPixel
        {
            get { return firstPixel; }
            // Unlike Index, the pointer can be reassigned.
            set { firstPixel = value; }
        }//prop FirstPixel

        /// <summary>
        /// Gets the index of the line in its parent bitmap.
        /// </summary>
        /// <value>The index of the line.</value>
        public int Index
        {
            get { return index; }
        }//prop Index

        // The index of the line in the bitmap
        private int index;

        // Local pointer to the first pixel of the line
        private PixelData* firstPixel;

    }//class BitmapLine
}
