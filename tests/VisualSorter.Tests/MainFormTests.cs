/*
 * Drives the main window as a user would, with one fresh window per test. The constructor saves a
 * 40 by 60 picture as Elements.bmp in a new temporary folder made current, then opens MainForm;
 * Dispose closes it and deletes the folder. Private fields and methods are reached by reflection
 * through Get and Call. Tests wait for a scramble or sort by pumping the message loop in WaitIdle
 * until the scramble button is enabled again, and CloseDialogDuring closes modal dialogs with a
 * timer. Parallel runs are turned off because the working directory is shared by the whole
 * process.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace VisualSorter.Tests
{
    /// <summary>
    /// The jobs of the main window, started as a user starts them: the window is built and shown
    /// by its constructor from Elements.bmp in the working folder, and its buttons are clicked.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from its own folder,
        /// picture and window.
        /// </summary>
        public MainFormTests()
        {
            // MainForm's constructor loads Elements.bmp from the working folder, so the folder
            // must be current before the picture is saved and the window is opened.
            Directory.SetCurrentDirectory( folder );
            picture.Save( "Elements.bmp", ImageFormat.Bmp );
            form = Open();
        }

        public void Dispose()
        {
            form.Dispose();
            // Moves off the test folder before deleting it with all its files, so the process is
            // not standing in the folder it removes.
            Directory.SetCurrentDirectory( Path.GetTempPath() );
            Directory.Delete( folder, true );
        }

        [Fact]
        public void StartLoadsElementsAndSizesTheWindowToFit()
        {
            Assert.True( Same( picture, Bmp.WorkingBitmap ) );
            Assert.True( Button( "buttonInsertionSort" ).Enabled );
            // For the 40 by 60 picture, the client area is 40 plus the algorithm strip's width
            // wide and 60 plus the main toolbar's height high.
            Assert.Equal( new Size( picture.Width + Get<ToolStrip>( "toolStripAlgorithms" ).Width,
                picture.Height + Get<ToolStrip>( "toolbarMain" ).Height ), form.ClientSize );
        }

        [Fact]
        public void StartWithoutElementsSaysWhyAndLeavesOpenAndAbout()
        {
            File.Delete( "Elements.bmp" );
            // Disposed before reopening, since the new window replaces it in form.
            form.Dispose();
            // The constructor shows a message box titled with the program name while it runs, so
            // the window is opened inside CloseDialogDuring.
            Assert.Equal( "VisualSorter", CloseDialogDuring( () => form = Open() ) );
            Assert.Null( Get<SortableBitmap>( "bmp" ) );
            Assert.True( Button( "buttonOpen" ).Enabled && Button( "buttonAbout" ).Enabled );
            Assert.False( Button( "buttonScramble" ).Enabled );
        }

        [Fact]
        public void OpenLoadsAnImageAndRefusesAnotherKind()
        {
            SortableBitmap old = Bmp;
            File.WriteAllText( "notes.txt", "not a picture" );
            // A text file is no image: an error box appears and the same bitmap object is kept.
            Assert.Equal( "VisualSorter", CloseDialogDuring( () => Call( "OpenImage", "notes.txt" ) ) );
            Assert.Same( old, Bmp );

            Bitmap other = Picture( 12, 9 );
            other.Save( "other.png", ImageFormat.Png );
            Call( "OpenImage", "other.png" );
            Assert.True( Same( other, Bmp.WorkingBitmap ) );
            Assert.Equal( other.Height + Get<ToolStrip>( "toolbarMain" ).Height, form.ClientSize.Height );
        }

        [Fact]
        public void DropOpensAnImageUnlessASortRuns()
        {
            Bitmap other = Picture( 7, 5 );
            other.Save( "dropped.gif", ImageFormat.Gif );
            // Holds a file-drop list with a full path and allows every effect, so the effect that
            // OnDragEnter chooses can be checked.
            DragEventArgs drag = new DragEventArgs( new DataObject( DataFormats.FileDrop, new[] { Path.GetFullPath( "dropped.gif" ) } ),
                0, 0, 0, DragDropEffects.All, DragDropEffects.None );

            Call( "OnDragEnter", form, drag );
            Assert.Equal( DragDropEffects.All, drag.Effect );
            Call( "OnDragDrop", form, drag );
            // Compares with the GIF read back rather than with other, since saving as GIF can
            // change colors.
            Assert.True( Same( new Bitmap( "dropped.gif" ), Bmp.WorkingBitmap ) );

            Click( "buttonBubbleSort" );
            Call( "OnDragEnter", form, drag );
            // With a sort running, the drag is refused.
            Assert.Equal( DragDropEffects.None, drag.Effect );
            // Lets the bubble sort end before the window is disposed.
            WaitIdle();
        }

        [Fact]
        public void MethodRebuildsThePictureFromTheOriginal()
        {
            Click( "buttonScramble" );
            WaitIdle();
            // Index 1 switches to pixel pieces. The new bitmap is built from the original picture,
            // so the scramble is gone.
            Get<ToolStripComboBox>( "comboMethod" ).SelectedIndex = 1;
            Assert.IsType<PixelSortableBitmap>( Bmp );
            Assert.True( Same( picture, Bmp.WorkingBitmap ) );
        }

        [Fact]
        public void ScrambleShufflesThePictureAndComesBack()
        {
            Click( "buttonScramble" );
            Assert.False( Button( "buttonScramble" ).Enabled );
            WaitIdle();
            // A shuffle of 60 lines gives back the original order only with a chance of 1 in 60
            // factorial, so the picture differs.
            Assert.False( Same( picture, Bmp.WorkingBitmap ) );
        }

        /// <summary>
        /// Method 0 cuts the 40 by 60 picture into 60 lines that wait 1 ms per swap; method 1 cuts
        /// it into 2400 pixels with no wait.
        /// </summary>
        [Theory]
        [InlineData( "buttonInsertionSort", 0 )]
        [InlineData( "buttonSelectionSort", 0 )]
        [InlineData( "buttonBubbleSort", 0 )]
        [InlineData( "buttonShellSort", 0 )]
        [InlineData( "buttonQuicksort", 0 )]
        [InlineData( "buttonInsertionSort", 1 )]
        [InlineData( "buttonSelectionSort", 1 )]
        [InlineData( "buttonBubbleSort", 1 )]
        [InlineData( "buttonShellSort", 1 )]
        [InlineData( "buttonQuicksort", 1 )]
        public void EachSortBringsBackTheOriginal( string sortButton, int method )
        {
            Get<ToolStripComboBox>( "comboMethod" ).SelectedIndex = method;
            Click( "buttonScramble" );
            WaitIdle();
            Click( sortButton );
            Assert.True( Button( "buttonStop" ).Enabled );
            WaitIdle();
            Assert.True( Same( picture, Bmp.WorkingBitmap ) );
        }

        [Fact]
        public void PauseHaltsTheSortAndASecondClickGoesOn()
        {
            StartBubbleSort();
            // The sort halts at its next swap, where it waits on the pause event.
            Click( "buttonPause" );
            AssertHalted();
            Assert.True( Button( "buttonStop" ).Enabled );

            // The second click lets the paused sort run to its end.
            Click( "buttonPause" );
            WaitIdle();
            Assert.True( Same( picture, Bmp.WorkingBitmap ) );
        }

        [Fact]
        public void StopEndsTheSortAndALaterSortGoesOnFromThere()
        {
            StartBubbleSort();
            Click( "buttonStop" );
            Assert.True( Button( "buttonBubbleSort" ).Enabled );
            // Stopped partway, the halted picture is still out of order.
            Assert.False( Same( picture, AssertHalted() ) );

            // Quick sort starts from the order the stopped sort left.
            Click( "buttonQuicksort" );
            WaitIdle();
            Assert.True( Same( picture, Bmp.WorkingBitmap ) );
        }

        [Fact]
        public void StopEndsAPausedSort()
        {
            StartBubbleSort();
            Click( "buttonPause" );
            Click( "buttonStop" );
            // Stop also clears the pause button, and the sort stays halted.
            Assert.False( Button( "buttonPause" ).Checked );
            AssertHalted();

            Click( "buttonSelectionSort" );
            WaitIdle();
            Assert.True( Same( picture, Bmp.WorkingBitmap ) );
        }

        [Fact]
        public void TimerCountsWhileASortRuns()
        {
            ToolStripLabel time = Get<ToolStripLabel>( "labelTime" );
            StartBubbleSort();
            Pump( 200 );
            // The label reads like 0.2s; after about 200 ms of pumping it must show between 0.1
            // and 10 seconds.
            Assert.InRange( double.Parse( time.Text.TrimEnd( 's' ) ), 0.1, 10 );
            Assert.True( Button( "buttonStop" ).Enabled );
            WaitIdle();
        }

        [Fact]
        public void AboutOpensOverTheWindowAndCloses()
        {
            Form owner = null;
            // Records the dialog's owner before the dialog is closed.
            string title = CloseDialogDuring( () => Click( "buttonAbout" ), dialog => owner = dialog.Owner );
            Assert.Equal( "About VisualSorter", title );
            Assert.Same( form, owner );
        }

        // A picture whose pixels all differ
        private static Bitmap Picture( int width, int height )
        {
            // Red is x*255/width and green is y*255/height, so for width 40, x values of 1 and 2
            // give red 6 and 12; the values stay distinct while width and height are at most 255.
            Bitmap bitmap = new Bitmap( width, height );
            for ( int y = 0; y < height; y++ )
                for ( int x = 0; x < width; x++ )
                    bitmap.SetPixel( x, y, Color.FromArgb( x * 255 / width, y * 255 / height, 90 ) );
            return bitmap;
        }

        private static bool Same( Bitmap a, Bitmap b )
        {
            // Sizes are compared first, so GetPixel never reads outside b.
            if ( a.Size != b.Size ) return false;
            // ToArgb compares the pixel values alone, while Color equality would also weigh how
            // each color was made.
            for ( int y = 0; y < a.Height; y++ )
                for ( int x = 0; x < a.Width; x++ )
                    if ( a.GetPixel( x, y ).ToArgb() != b.GetPixel( x, y ).ToArgb() ) return false;
            return true;
        }

        private MainForm Open()
        {
            MainForm main = new MainForm();
            main.Show();
            // Processes the messages queued by showing, so the window is laid out before a test
            // reads it.
            Application.DoEvents();
            return main;
        }

        // Runs an action that opens a modal dialog, closes the dialog when it shows, and returns its title
        private string CloseDialogDuring( Action action, Action<Form> look = null )
        {
            string title = null;
            // A Windows Forms timer ticks on the UI thread, also inside a dialog's modal loop,
            // which is how it can close a dialog that keeps action from returning.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach ( Form open in Application.OpenForms )
                {
                    // The first visible open form other than the main window is taken as the
                    // dialog.
                    if ( open != form && open.Visible )
                    {
                        // Stopped first, so it cannot tick again for a dialog already closed.
                        timer.Stop();
                        title = open.Text;
                        look?.Invoke( open );
                        // Closing ends the modal loop, so action returns.
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            // Null when no dialog appeared.
            return title;
        }

        private void StartBubbleSort()
        {
            Click( "buttonScramble" );
            WaitIdle();
            Click( "buttonBubbleSort" );
            // Gives the sort time to start, so it is mid-run when the test acts.
            Pump( 100 );
        }

        // Checks that the picture no longer changes, and returns it
        private Bitmap AssertHalted()
        {
            // Lets the sort reach the step where it halts.
            Pump( 50 );
            // Copied, because WorkingBitmap refills and returns the same bitmap object on each
            // get.
            Bitmap halted = new Bitmap( Bmp.WorkingBitmap );
            Pump( 200 );
            Assert.True( Same( halted, Bmp.WorkingBitmap ) );
            return halted;
        }

        private void WaitIdle()
        {
            // The scramble button is enabled again once a scramble or sort ends; after 20 seconds
            // the assert below fails instead.
            DateTime end = DateTime.Now.AddSeconds( 20 );
            while ( !Button( "buttonScramble" ).Enabled && DateTime.Now < end ) Pump( 10 );
            Assert.True( Button( "buttonScramble" ).Enabled, "the sort did not end" );
        }

        private static void Pump( int milliseconds )
        {
            DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
            // Runs DoEvents at least once, even for zero milliseconds.
            do Application.DoEvents(); while ( DateTime.Now < end );
        }

        private void Click( string button )
        {
            Button( button ).PerformClick();
        }

        private ToolStripButton Button( string name ) { return Get<ToolStripButton>( name ); }

        private SortableBitmap Bmp { get { return Get<SortableBitmap>( "bmp" ); } }

        private T Get<T>( string field )
        {
            // Reads a private MainForm field by name; for an unknown name GetField returns null
            // and the call on it throws.
            return (T)typeof( MainForm ).GetField( field, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( form );
        }

        private void Call( string method, params object[] args )
        {
            // DeclaredOnly keeps the lookup to MainForm's own methods, so Control's inherited
            // OnDragEnter and OnDragDrop do not make it ambiguous; any exception comes wrapped in
            // TargetInvocationException.
            typeof( MainForm ).GetMethod( method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly ).Invoke( form, args );
        }

        /// <summary>
        /// A new folder per test instance, created when the fields are set, before the constructor
        /// body runs.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
        private readonly Bitmap picture = Picture( 40, 60 );
        private MainForm form;
    }
}
