using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;

namespace VisualSorter
{
    /// <summary>
    /// A bitmap cut into pieces that can be scrambled and sorted back into place, one step at a
    /// time, so that the sort can be watched in <see cref="WorkingBitmap"/>.
    /// </summary>
    unsafe abstract class SortableBitmap : IDisposable
    {
        /// <summary>
        /// Handles the progress of a sort.
        /// </summary>
        public delegate void SortProgressEventHandler( object source, EventArgs e );

        /// <summary>
        /// Handles the end of a scramble or a sort.
        /// </summary>
        public delegate void SortFinishedEventHandler( object source, EventArgs e );

        /// <summary>
        /// Raised now and then while a sort runs, from the sorting thread.
        /// </summary>
        public event SortProgressEventHandler OnSortProgress;

        /// <summary>
        /// Raised when a scramble or a sort ends.
        /// </summary>
        public event SortFinishedEventHandler OnSortFinished;

        /// <summary>
        /// Copies the pixels of a bitmap, in their original order, and shows them unscrambled.
        /// The derived class cuts them into <see cref="pieces"/>.
        /// </summary>
        /// <param name="bitmap">The picture to sort; it stays unchanged.</param>
        /// <param name="stepDelay">Milliseconds that each step of a sort waits, so that it can be watched.</param>
        protected SortableBitmap( Bitmap bitmap, int stepDelay )
        {
            this.stepDelay = stepDelay;
            size = bitmap.Size;
            long bytes = (long)size.Width * size.Height * sizeof( PixelData );
            // One block holds the original pixels, which the pieces point at, then the working ones.
            memory = Marshal.AllocHGlobal( new IntPtr( 2 * bytes ) );
            originalPixels = (PixelData*)memory;
            workingPixels = originalPixels + size.Width * size.Height;

            BitmapData data = bitmap.LockBits( new Rectangle( Point.Empty, size ), ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb );
            Buffer.MemoryCopy( (void*)data.Scan0, originalPixels, bytes, bytes );
            bitmap.UnlockBits( data );
            Buffer.MemoryCopy( originalPixels, workingPixels, bytes, bytes );

            workingBitmap = new Bitmap( size.Width, size.Height, PixelFormat.Format32bppArgb );
        }//constructor

        ~SortableBitmap()
        {
            Marshal.FreeHGlobal( memory );
        }//destructor

        /// <summary>
        /// Gets the picture with each piece at its current place.
        /// </summary>
        /// <value>The working bitmap, updated from the pixels that a sort changes.</value>
        public Bitmap WorkingBitmap
        {
            get
            {
                // The sort only changes the pixel memory; the bitmap is filled from it here, on the
                // caller's thread, so it is never locked while it is drawn.
                long bytes = (long)size.Width * size.Height * sizeof( PixelData );
                BitmapData data = workingBitmap.LockBits( new Rectangle( Point.Empty, size ),
                    ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb );
                Buffer.MemoryCopy( workingPixels, (void*)data.Scan0, bytes, bytes );
                workingBitmap.UnlockBits( data );
                return workingBitmap;
            }
        }//prop WorkingBitmap

        /// <summary>
        /// Gets the size of the bitmap.
        /// </summary>
        /// <value>The size in pixels.</value>
        public Size Size
        {
            get { return size; }
        }//prop Size

        /// <summary>
        /// Gets or sets the event that a sort waits on between its steps; reset it to pause the sort.
        /// </summary>
        /// <value>The pause event.</value>
        public ManualResetEvent PauseEvent
        {
            get { return pauseEvent; }
            set { pauseEvent = value; }
        }//prop PauseEvent

        /// <summary>
        /// Puts the pieces in a new random order and shows them.
        /// </summary>
        public void Scramble()
        {
            lock ( sortLock )
            {
                for ( int i = pieces.Length - 1; i > 0; i-- )
                {
                    int j = random.Next( i + 1 );
                    IBitmapPiece piece = pieces[ i ];
                    pieces[ i ] = pieces[ j ];
                    pieces[ j ] = piece;
                }//for

                for ( int place = 0; place < pieces.Length; place++ )
                {
                    ShowPiece( place );
                }//for
            }//lock

            OnSortFinished?.Invoke( this, EventArgs.Empty );
        }//Scramble

        /// <summary>
        /// Sorts the pieces by insertion sort.
        /// </summary>
        public void InsertionSort()
        {
            Sort( delegate
            {
                for ( int i = 1; i < pieces.Length; i++ )
                {
                    for ( int j = i; j > 0 && pieces[ j - 1 ].Index > pieces[ j ].Index; j-- )
                    {
                        if ( !Swap( j - 1, j ) ) return;
                    }//for
                }//for
            } );
        }//InsertionSort

        /// <summary>
        /// Sorts the pieces by selection sort.
        /// </summary>
        public void SelectionSort()
        {
            Sort( delegate
            {
                for ( int i = 0; i < pieces.Length - 1; i++ )
                {
                    int min = i;
                    for ( int j = i + 1; j < pieces.Length; j++ )
                    {
                        if ( pieces[ j ].Index < pieces[ min ].Index ) min = j;
                    }//for

                    if ( !Swap( i, min ) ) return;
                }//for
            } );
        }//SelectionSort

        /// <summary>
        /// Sorts the pieces by bubble sort.
        /// </summary>
        public void BubbleSort()
        {
            Sort( delegate
            {
                bool swapped = true;
                for ( int end = pieces.Length - 1; end > 0 && swapped; end-- )
                {
                    swapped = false;
                    for ( int i = 0; i < end; i++ )
                    {
                        if ( pieces[ i ].Index > pieces[ i + 1 ].Index )
                        {
                            if ( !Swap( i, i + 1 ) ) return;
                            swapped = true;
                        }//if
                    }//for
                }//for
            } );
        }//BubbleSort

        /// <summary>
        /// Sorts the pieces by Shell sort, halving the gap each pass.
        /// </summary>
        public void ShellSort()
        {
            Sort( delegate
            {
                for ( int gap = pieces.Length / 2; gap > 0; gap /= 2 )
                {
                    for ( int i = gap; i < pieces.Length; i++ )
                    {
                        for ( int j = i; j >= gap && pieces[ j - gap ].Index > pieces[ j ].Index; j -= gap )
                        {
                            if ( !Swap( j - gap, j ) ) return;
                        }//for
                    }//for
                }//for
            } );
        }//ShellSort

        /// <summary>
        /// Sorts the pieces by quick sort.
        /// </summary>
        public void QuickSort()
        {
            Sort( delegate { QuickSort( 0, pieces.Length - 1 ); } );
        }//QuickSort

        /// <summary>
        /// Lets a running sort halt at its next step, until <see cref="PauseEvent"/> is set again.
        /// </summary>
        public void PauseSort()
        {
            pauseRequested = true;
        }//PauseSort

        /// <summary>
        /// Ends a running sort at its next step, leaving the pieces where they are.
        /// </summary>
        public void StopSort()
        {
            stopRequested = true;
        }//StopSort

        /// <summary>
        /// Frees the pixel memory and the working bitmap.
        /// </summary>
        public void Dispose()
        {
            workingBitmap.Dispose();
            Marshal.FreeHGlobal( memory );
            memory = IntPtr.Zero;
            GC.SuppressFinalize( this );
        }//Dispose

        /// <summary>
        /// Shows the piece at a place in the working pixels, at that place.
        /// </summary>
        /// <param name="place">The place in <see cref="pieces"/>.</param>
        protected abstract void ShowPiece( int place );

        //Run one sort at a time, then tell that it ended, stopped or not
        private void Sort( Action sort )
        {
            lock ( sortLock )
            {
                stopRequested = false;
                progressWatch.Restart();
                sort();
            }//lock

            OnSortFinished?.Invoke( this, EventArgs.Empty );
        }//Sort

        //Quick sort of the pieces from left to right, both included
        private void QuickSort( int left, int right )
        {
            if ( left >= right || stopRequested ) return;

            int pivot = pieces[ ( left + right ) / 2 ].Index;
            int i = left;
            int j = right;
            while ( i <= j )
            {
                while ( pieces[ i ].Index < pivot ) i++;
                while ( pieces[ j ].Index > pivot ) j--;
                if ( i <= j )
                {
                    if ( !Swap( i, j ) ) return;
                    i++;
                    j--;
                }//if
            }//while

            QuickSort( left, j );
            QuickSort( i, right );
        }//QuickSort

        //Swap the pieces at two places and show them there. Returns false, swapping nothing, once
        //the sort is stopped.
        private bool Swap( int a, int b )
        {
            // Between steps: report progress now and then, and wait there while paused.
            if ( pauseRequested || progressWatch.ElapsedMilliseconds >= ProgressInterval )
            {
                pauseRequested = false;
                OnSortProgress?.Invoke( this, EventArgs.Empty );
                pauseEvent.WaitOne();
                progressWatch.Restart();
            }//if

            if ( stopRequested ) return false;
            if ( stepDelay > 0 ) Thread.Sleep( stepDelay );

            IBitmapPiece piece = pieces[ a ];
            pieces[ a ] = pieces[ b ];
            pieces[ b ] = piece;
            ShowPiece( a );
            ShowPiece( b );
            return true;
        }//Swap

        /// <summary>
        /// The pieces in their current order; the piece at each place is shown at that place.
        /// </summary>
        protected IBitmapPiece[] pieces;

        /// <summary>
        /// The pixels of the original picture, which the pieces point at.
        /// </summary>
        protected PixelData* originalPixels;

        /// <summary>
        /// The pixels of the working bitmap, one row after the other.
        /// </summary>
        protected PixelData* workingPixels;

        // Milliseconds between two progress reports
        private const int ProgressInterval = 40;

        private int stepDelay;
        private Size size;
        private IntPtr memory;
        private Bitmap workingBitmap;
        private ManualResetEvent pauseEvent;
        private Random random = new Random();
        private Stopwatch progressWatch = new Stopwatch();
        private object sortLock = new object();
        private volatile bool pauseRequested;
        private volatile bool stopRequested;

    }//class SortableBitmap
}
