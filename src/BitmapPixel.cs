using System;

namespace VisualSorter
{
    /// <summary>
    /// Represents a pixel in bitmap data accessible via a pointer. Implements
    /// <see cref="IBitmapPiece"/>.
    /// </summary>
    unsafe sealed class BitmapPixel : IBitmapPiece
    {
        /// <summary>
        /// Create a <see cref="BitmapPixel"/>.
        /// </summary>
        /// <param name="index">Index of the piece in its parent bitmap.</param>
        /// <param name="pixel">Pointer to the pixel.</param>
        public BitmapPixel(int index, PixelData* pixel)
        {
            // The index is set once here and never changes afterwards.
            this.index = index;
            // Only the address is stored, so reads see the current contents of that memory. There
            // is no setter, unlike BitmapLine.FirstPixel.
            this.pixel = pixel;
        }

        /// <summary>
        /// Gets the pointer to the pixel.
        /// </summary>
        /// <value>The pointer to the pixel.</value>
        public PixelData* Pixel
        {
            get { return pixel; }
        }//prop Pixel

        /// <summary>
        /// Gets the index of the pixel in the bitmap.
        /// </summary>
        /// <value>The index of the pixel.</value>
        public int Index
        {
            get { return index; }
        }//prop Index

        // The index of the pixel in its parent bitmap
        private int index;

        // Local pointer to the pixel
        private PixelData* pixel;

    }//class BitmapPixel
}
