using System;
using System.Drawing;

namespace VisualSorter
{
    /// <summary>
    /// A <see cref="SortableBitmap"/> cut into single pixels (<see cref="BitmapPixel"/> pieces).
    /// </summary>
    unsafe sealed class PixelSortableBitmap : SortableBitmap
    {
        /// <summary>
        /// Create a <see cref="PixelSortableBitmap"/>.
        /// </summary>
        /// <param name="bitmap">The picture to sort; it is copied and stays unchanged.</param>
        public PixelSortableBitmap( Bitmap bitmap ) : base( bitmap, 0 )
        {
            pieces = new IBitmapPiece[ Size.Width * Size.Height ];
            for ( int i = 0; i < pieces.Length; i++ )
            {
                pieces[ i ] = new BitmapPixel( i, originalPixels + i );
            }//for
        }//constructor

        /// <summary>
        /// Copies the pixel at a place into the working bitmap's pixel of that place.
        /// </summary>
        protected override void ShowPiece( int place )
        {
            workingPixels[ place ] = *((BitmapPixel)pieces[ place ]).Pixel;
        }//ShowPiece

    }//class PixelSortableBitmap
}
