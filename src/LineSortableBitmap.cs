using System;
using System.Drawing;

namespace VisualSorter
{
    /// <summary>
    /// A <see cref="SortableBitmap"/> cut into horizontal lines (<see cref="BitmapLine"/> pieces).
    /// </summary>
    unsafe sealed class LineSortableBitmap : SortableBitmap
    {
        /// <summary>
        /// Create a <see cref="LineSortableBitmap"/>.
        /// </summary>
        /// <param name="bitmap">The picture to sort; it is copied and stays unchanged.</param>
        /// <remarks>A sort waits a millisecond at each step, so that the lines can be seen moving.</remarks>
        public LineSortableBitmap( Bitmap bitmap ) : base( bitmap, 1 )
        {
            pieces = new IBitmapPiece[ Size.Height ];
            for ( int y = 0; y < pieces.Length; y++ )
            {
                pieces[ y ] = new BitmapLine( y, originalPixels + y * Size.Width );
            }//for
        }//constructor

        /// <summary>
        /// Copies the line at a place into the working bitmap's row of that place.
        /// </summary>
        protected override void ShowPiece( int place )
        {
            long bytes = Size.Width * sizeof( PixelData );
            Buffer.MemoryCopy( ((BitmapLine)pieces[ place ]).FirstPixel, workingPixels + place * Size.Width, bytes, bytes );
        }//ShowPiece

    }//class LineSortableBitmap
}
