/*
 * Loads an image into a SortableBitmap, either the line or the pixel variant chosen in the combo
 * box, and runs its sort methods on a background thread. The form and every bitmap it creates
 * share one ManualResetEvent, which the Pause button clears and sets. Progress and finished events
 * from the bitmap are posted onto the UI thread with BeginInvoke, where the form repaints and
 * updates the elapsed-time label. SetMenuMode enables buttons by state, and sorting is only
 * reachable after OpenImage has built a bitmap, subscribed its events and assigned PauseEvent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;

namespace VisualSorter
{
	/// <summary>
	/// Main window that shows a bitmap and lets the user sort it visually.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Create a mainform.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			
			// Setting the index raises OnMethodChanged, but originalBitmap is still null then, so
			// nothing is rebuilt; index 0 is "Line", so OpenImage below builds a
			// LineSortableBitmap.
			comboMethod.SelectedIndex = currentMethodIdx;
			SetMenuMode( MenuMode.Startup );
			
			// The name is relative to the working directory; if it fails to load, the error box
			// appears and the form stays in Startup mode with only Open and About enabled.
			OpenImage( "Elements.bmp" );
		}//constructor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			}

			base.Dispose( disposing );
		}//Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolbarMain = new System.Windows.Forms.ToolStrip();			
			this.labelTime = new System.Windows.Forms.ToolStripLabel();
			this.comboMethod = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripAlgorithms = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonInsertionSort = new System.Windows.Forms.ToolStripButton();
			this.buttonSelectionSort = new System.Windows.Forms.ToolStripButton();
			this.buttonBubbleSort = new System.Windows.Forms.ToolStripButton();
			this.buttonShellSort = new System.Windows.Forms.ToolStripButton();
			this.buttonQuicksort = new System.Windows.Forms.ToolStripButton();
			this.buttonAbout = new System.Windows.Forms.ToolStripButton();
			this.buttonOpen = new System.Windows.Forms.ToolStripButton();
			this.buttonPause = new System.Windows.Forms.ToolStripButton();
			this.buttonStop = new System.Windows.Forms.ToolStripButton();
			this.buttonScramble = new System.Windows.Forms.ToolStripButton();
			this.toolbarMain.SuspendLayout();
			this.toolStripAlgorithms.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolbarMain
			// 
			this.toolbarMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonOpen,
            this.buttonPause,
            this.buttonStop,
            this.buttonScramble,
            this.labelTime,
            this.comboMethod});
			this.toolbarMain.Location = new System.Drawing.Point(0, 0);
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.Size = new System.Drawing.Size(320, 25);
			this.toolbarMain.TabIndex = 0;
			this.toolbarMain.Text = "Main";
			// 
			// labelTime
			// 
			this.labelTime.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.labelTime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.labelTime.Name = "labelTime";
			this.labelTime.Size = new System.Drawing.Size(28, 22);
			this.labelTime.Text = "0.0s";
			// 
			// comboMethod
			// 
			this.comboMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMethod.Items.AddRange(new object[] {
            "Line",
            "Pixel"});
			this.comboMethod.MaxDropDownItems = 2;
			this.comboMethod.Name = "comboMethod";
			this.comboMethod.Size = new System.Drawing.Size(121, 25);
			this.comboMethod.SelectedIndexChanged += new System.EventHandler(this.OnMethodChanged);
			// 
			// toolStripAlgorithms
			// 
			this.toolStripAlgorithms.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolStripAlgorithms.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripAlgorithms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonInsertionSort,
            this.buttonSelectionSort,
            this.buttonBubbleSort,
            this.buttonShellSort,
            this.buttonQuicksort,
            this.toolStripSeparator1,
            this.buttonAbout});
			this.toolStripAlgorithms.Location = new System.Drawing.Point(0, 25);
			this.toolStripAlgorithms.Name = "toolStripAlgorithms";
			this.toolStripAlgorithms.Size = new System.Drawing.Size(94, 241);
			this.toolStripAlgorithms.TabIndex = 1;
			this.toolStripAlgorithms.Text = "Algorithms";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(91, 6);
			// 
			// buttonInsertionSort
			// 
			this.buttonInsertionSort.Image = global::VisualSorter.Properties.Resources.play;
			this.buttonInsertionSort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonInsertionSort.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonInsertionSort.Name = "buttonInsertionSort";
			this.buttonInsertionSort.Size = new System.Drawing.Size(91, 20);
			this.buttonInsertionSort.Text = "Insertion Sort";
			this.buttonInsertionSort.Click += new System.EventHandler(this.buttonInsertionSort_Click);
			// 
			// buttonSelectionSort
			// 
			this.buttonSelectionSort.Image = global::VisualSorter.Properties.Resources.play;
			this.buttonSelectionSort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonSelectionSort.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonSelectionSort.Name = "buttonSelectionSort";
			this.buttonSelectionSort.Size = new System.Drawing.Size(91, 20);
			this.buttonSelectionSort.Text = "Selection Sort";
			this.buttonSelectionSort.Click += new System.EventHandler(this.buttonSelectionSort_Click);
			// 
			// buttonBubbleSort
			// 
			this.buttonBubbleSort.Image = global::VisualSorter.Properties.Resources.play;
			this.buttonBubbleSort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonBubbleSort.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonBubbleSort.Name = "buttonBubbleSort";
			this.buttonBubbleSort.Size = new System.Drawing.Size(91, 20);
			this.buttonBubbleSort.Text = "Bubble Sort";
			this.buttonBubbleSort.Click += new System.EventHandler(this.buttonBubbleSort_Click);
			// 
			// buttonShellSort
			// 
			this.buttonShellSort.Image = global::VisualSorter.Properties.Resources.play;
			this.buttonShellSort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonShellSort.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonShellSort.Name = "buttonShellSort";
			this.buttonShellSort.Size = new System.Drawing.Size(91, 20);
			this.buttonShellSort.Text = "Shell Sort";
			this.buttonShellSort.Click += new System.EventHandler(this.buttonShellSort_Click);
			// 
			// buttonQuicksort
			// 
			this.buttonQuicksort.Image = global::VisualSorter.Properties.Resources.play;
			this.buttonQuicksort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonQuicksort.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonQuicksort.Name = "buttonQuicksort";
			this.buttonQuicksort.Size = new System.Drawing.Size(91, 20);
			this.buttonQuicksort.Text = "Quick Sort";
			this.buttonQuicksort.Click += new System.EventHandler(this.buttonQuicksort_Click);
			// 
			// buttonAbout
			// 
			this.buttonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.buttonAbout.Image = ((System.Drawing.Image)(resources.GetObject("buttonAbout.Image")));
			this.buttonAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.Size = new System.Drawing.Size(91, 17);
			this.buttonAbout.Text = "About...";
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.buttonOpen.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpen.Image")));
			this.buttonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(37, 22);
			this.buttonOpen.Text = "Open";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonPause
			// 
			this.buttonPause.CheckOnClick = true;
			this.buttonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonPause.Image = global::VisualSorter.Properties.Resources.pause;
			this.buttonPause.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonPause.Name = "buttonPause";
			this.buttonPause.Size = new System.Drawing.Size(23, 22);
			this.buttonPause.Text = "Pause";
			this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
			// 
			// buttonStop
			// 
			this.buttonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonStop.Image = global::VisualSorter.Properties.Resources.stop;
			this.buttonStop.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(23, 22);
			this.buttonStop.Text = "Stop";
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// buttonScramble
			// 
			this.buttonScramble.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonScramble.Image = global::VisualSorter.Properties.Resources.scramble;
			this.buttonScramble.ImageTransparentColor = System.Drawing.Color.White;
			this.buttonScramble.Name = "buttonScramble";
			this.buttonScramble.Size = new System.Drawing.Size(23, 22);
			this.buttonScramble.Text = "Scramble";
			this.buttonScramble.Click += new System.EventHandler(this.buttonScramble_Click);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(320, 266);
			this.Controls.Add(this.toolStripAlgorithms);
			this.Controls.Add(this.toolbarMain);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VisualSorter";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.toolbarMain.ResumeLayout(false);
			this.toolbarMain.PerformLayout();
			this.toolStripAlgorithms.ResumeLayout(false);
			this.toolStripAlgorithms.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		//Event handler for the "Open" button
		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Graphic files (*.bmp,*.gif,*.jpg,*.jpeg,*.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
			if ( dlg.ShowDialog() == DialogResult.OK )
			{
				OpenImage( dlg.FileName );
			}//if
		}//buttonOpen_Click

		//Event handler for the "Pause" toggle button
		private void buttonPause_Click(object sender, System.EventArgs e)
		{
			// CheckOnClick has already flipped Checked, so Checked true means the user just
			// paused: the shared event is cleared and the bitmap told to pause.
			if ( buttonPause.Checked )
			{
				pauseEvent.Reset();
				bmp.PauseSort();
				this.Cursor = Cursors.Default;
			}
			else
			{
				pauseEvent.Set();
				this.Cursor = Cursors.AppStarting;
			}//if
		}//buttonPause_Click

		//Event handler for the "Stop" button
		private void buttonStop_Click(object sender, System.EventArgs e)
		{
			if ( bmp != null )
			{
				bmp.StopSort();

				// A paused sort leaves the event cleared, so it is set again and the toggle
				// unchecked, leaving no stale pause for the next sort.
				if ( buttonPause.Checked )
				{
					pauseEvent.Set();
					buttonPause.Checked = false;
				}

				this.Cursor = Cursors.Default;
			}//if

			//Whatever happens, we're not doing anything anymore
			running = false;
			SetMenuMode( MenuMode.Idle );
		}//buttonStop_Click

		//Event handler for the "Scramble" button
		private void buttonScramble_Click(object sender, System.EventArgs e)
		{
			if ( bmp != null )
			{
				// Scrambling mode disables every button but About; start is recorded so progress
				// updates show time since the scramble began.
				SetMenuMode( MenuMode.Scrambling );
				start = DateTime.Now;
				bmp.Scramble();
				this.Cursor = Cursors.WaitCursor;
			}//if
		}//buttonScramble_Click

		//Event handler for the sorting combo box
		private void OnMethodChanged(object sender, System.EventArgs e)
		{
			// Skips the rebuild when no image is loaded yet or the same entry was reselected, as
			// with the constructor's initial assignment.
			if ( originalBitmap != null && currentMethodIdx != comboMethod.SelectedIndex )
			{
				currentMethodIdx = comboMethod.SelectedIndex;

				// The new bitmap is built from originalBitmap rather than the old working bitmap,
				// so the old one can be disposed first.
				bmp.Dispose();
				// Same dispatch as in OpenImage: "Line" gives the line variant and any other text
				// the pixel variant; both switches must agree.
				switch ( comboMethod.Text )
				{
					case "Line":
						bmp = new LineSortableBitmap( originalBitmap );
						break;

					default:
						bmp = new PixelSortableBitmap( originalBitmap );
						break;
				}//switch

				// A new bitmap has no subscribers, so the handlers and the shared pause event must
				// be attached before any sort starts.
				bmp.OnSortProgress += new SortableBitmap.SortProgressEventHandler( bmp_OnSortProgress );
				bmp.OnSortFinished += new SortableBitmap.SortFinishedEventHandler( bmp_OnSortFinished );
				bmp.PauseEvent = pauseEvent;
				pauseEvent.Set();
				this.Refresh();
			}//if
		}//OnMethodChanged

		//Open an image from a file and create a sortable bitmap from it.
		private void OpenImage( string path )
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				// The exception is caught below, so a bad extension only shows "Error opening
				// file: Not an image file".
				if ( !IsImageFile( path ) ) throw new Exception( "Not an image file" );
				// The old objects are kept in locals and disposed only after their replacements
				// have been built.
				SortableBitmap previousBmp = bmp;
				Bitmap previousBitmap = originalBitmap;
				originalBitmap = new Bitmap( path );

				switch ( comboMethod.Text )
				{
					case "Line":
						bmp = new LineSortableBitmap( originalBitmap );
						break;

					default:
						bmp = new PixelSortableBitmap( originalBitmap );
						break;
				}//switch
				
				bmp.OnSortProgress += new SortableBitmap.SortProgressEventHandler( bmp_OnSortProgress );
				bmp.OnSortFinished += new SortableBitmap.SortFinishedEventHandler( bmp_OnSortFinished );
				bmp.PauseEvent = pauseEvent;
				// The previous images are released once the new ones are built.
				if ( previousBmp != null ) previousBmp.Dispose();
				if ( previousBitmap != null ) previousBitmap.Dispose();
				
				// The client area is the image plus the toolbars, matching the offset used in
				// OnPaint; a 200x150 image with a 94-wide side bar and 25-high top bar gives
				// 294x175.
				ClientSize = new Size( bmp.Size.Width + toolStripAlgorithms.Width, 
					bmp.Size.Height + toolbarMain.Height );
				SetMenuMode( MenuMode.Idle );
				this.Invalidate();
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error opening file: " + e.Message, "VisualSorter", 
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}//try
		}//OpenImage

		//Check to see if a file has a valid image extension
		private bool IsImageFile( string path )
		{
			// The extension includes the dot, so "photo.JPG" gives ".JPG", which the
			// case-insensitive compare matches to ".jpg"; a name with no extension matches
			// nothing.
			string ext = Path.GetExtension( path );

			//GDI+ can load these formats
			string[] valid = { ".gif", ".jpg", ".jpeg", ".bmp", ".png" };

			foreach ( string v in valid )
			{
				if ( string.Compare( ext, v, true ) == 0 )
				{
					return true;
				}//if
			}//foreach

			return false;
		}//IsImageFile

		//Event handler for sort finished
		private void bmp_OnSortFinished(object source, EventArgs e)
		{
			//This post the event to the main UI thread to allow Invalidate to work
			BeginInvoke( new MethodInvoker( OnFinished ) );
		}//bmp_OnSortFinished

		//Event handler for sort progress updates
		private void bmp_OnSortProgress(object source, EventArgs e)
		{
			//This post the event to the main UI thread to allow Invalidate to work
			BeginInvoke( new MethodInvoker( OnUpdateProgress ) );
		}//bmp_OnSortProgress

		//This method is called when the current sorting operation is finished
		private void OnFinished()
		{
			// Repaints and shows the final time before returning the UI to Idle.
			OnUpdateProgress();
			running = false;
			SetMenuMode( MenuMode.Idle );
			this.Cursor = Cursors.Default;
		}//OnFinished

		//This method is called every so often to update the bitmap display
		private void OnUpdateProgress()
		{
			this.Refresh();
			UpdateTimeDisplay( start, DateTime.Now );
		}//OnUpdateProgress

		#region Sort Algorithm Event Handlers
		//Event handlers for all the sorting buttons
		private void buttonInsertionSort_Click(object sender, System.EventArgs e)
		{
			// The sort buttons are enabled only in Idle mode, which OpenImage sets after bmp is
			// created, so bmp is not null here.
			DoSort( new ThreadStart( bmp.InsertionSort ) );
		}//buttonInsertionSort_Click
		
		private void buttonSelectionSort_Click(object sender, System.EventArgs e)
		{
			DoSort( new ThreadStart( bmp.SelectionSort ) );
		}//buttonSelectionSort_Click
		
		private void buttonBubbleSort_Click(object sender, System.EventArgs e)
		{
			DoSort( new ThreadStart( bmp.BubbleSort ) );
		}//buttonBubbleSort_Click
		
		private void buttonShellSort_Click(object sender, System.EventArgs e)
		{
			DoSort( new ThreadStart( bmp.ShellSort ) );
		}//buttonShellSort_Click

		private void buttonQuicksort_Click(object sender, System.EventArgs e)
		{
			DoSort( new ThreadStart( bmp.QuickSort ) );
		}//buttonQuicksort_Click
		#endregion

		//Carry out a thread-based sort of any type
		private void DoSort( ThreadStart ts )
		{
			// Setting running stops OnDragEnter from accepting files while the sort runs.
			running = true;
			
			//It will take a while to update the cursor
			this.Cursor = Cursors.AppStarting;
			SetMenuMode( MenuMode.Sorting );

			//Record the time and start sorting
			start = DateTime.Now;
			Thread sortingThread = new Thread( ts );
			sortingThread.Priority = ThreadPriority.BelowNormal;
			// The event starts cleared and may be left cleared by a pause, so it is set before the
			// thread starts to let the sort begin unpaused.
			pauseEvent.Set();
			// A background thread does not keep the process alive once the form closes.
			sortingThread.IsBackground = true;
			sortingThread.Start();
		}//DoSort

		//Event handlers for drag and drop opening of files
		private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only the first dropped file is checked; any other case sets None, which refuses the
			// drop.
			if ( !running && e.Data.GetDataPresent( DataFormats.FileDrop ) )
			{
				string[] files = (string[])e.Data.GetData( DataFormats.FileDrop, false );
				if ( IsImageFile( files[ 0 ] ) )
				{
					e.Effect = DragDropEffects.All;
					return;
				}//if
			}//if
			
			e.Effect = DragDropEffects.None;
		}//OnDragEnter

		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData( DataFormats.FileDrop, false );

			// No running check here; OnDragEnter has already refused drops while a sort is
			// running.
			if ( files.Length >= 1 )
			{
				OpenImage( files[ 0 ] );
			}//if
		}//OnDragDrop

		//Redraw the bitmap
		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if ( bmp != null )
			{
				Bitmap b = bmp.WorkingBitmap;
				int left = toolStripAlgorithms.Width;
				int top = toolbarMain.Height;
				// Drawn at natural size, right of the algorithm bar and below the top toolbar.
				e.Graphics.DrawImage( b, new Rectangle( left, top, b.Width, b.Height ) );
			}//if
		}//OnPaint

		//Display the time between the start and end times in the toolbar
		private void UpdateTimeDisplay( DateTime start, DateTime end )
		{
			TimeSpan time = end - start;
			// Two decimals, so 1.234 seconds shows as "1.23s".
			labelTime.Text = time.TotalSeconds.ToString( "0.00" ) + "s";
		}//UpdateTimeDisplay

		//Enable and disables UI elements
		private void SetMenuMode( MenuMode mode )
		{
			// Startup allows only Open and About; Idle allows everything but Pause and Stop;
			// Sorting allows only Pause, Stop and About; Scrambling allows only About.
			buttonOpen.Enabled = (mode == MenuMode.Idle || mode == MenuMode.Startup);
			buttonBubbleSort.Enabled = (mode == MenuMode.Idle);
			buttonInsertionSort.Enabled = (mode == MenuMode.Idle);
			buttonQuicksort.Enabled = (mode == MenuMode.Idle);
			buttonSelectionSort.Enabled = (mode == MenuMode.Idle);
			buttonShellSort.Enabled = (mode == MenuMode.Idle);
			buttonPause.Enabled = (mode == MenuMode.Sorting);
			buttonStop.Enabled = (mode == MenuMode.Sorting);
			buttonScramble.Enabled = (mode == MenuMode.Idle);
			comboMethod.Enabled = (mode == MenuMode.Idle);
			buttonAbout.Enabled = true;
		}//SetMenuMode

		//Event handler for the About button
		private void buttonAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm fAbout = new AboutForm();
			fAbout.ShowDialog( this );
		}//buttonAbout_Click

		private SortableBitmap bmp;
		/// <summary>
		/// Start time of the current sort or scramble, read by every progress update.
		/// </summary>
		private DateTime start;
		private Bitmap originalBitmap;
		/// <summary>
		/// Starts cleared and is handed to each SortableBitmap through PauseEvent; Set means run
		/// and Reset means paused.
		/// </summary>
		private ManualResetEvent pauseEvent = new ManualResetEvent( false );
		/// <summary>
		/// Index in comboMethod of the variant bmp was built with; 0 is "Line".
		/// </summary>
		private int currentMethodIdx;
		/// <summary>
		/// True from DoSort until OnFinished or Stop.
		/// </summary>
		private bool running;

		//The different UI states
		private enum MenuMode
		{
			Startup,
			Idle,
			Sorting,
			Scrambling
		}//enum MenuMode

		#region Designer Variables
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolbarMain;
		private System.Windows.Forms.ToolStripButton buttonPause;
		private System.Windows.Forms.ToolStripButton buttonStop;
		private System.Windows.Forms.ToolStripButton buttonScramble;
		private System.Windows.Forms.ToolStripButton buttonOpen;
		private System.Windows.Forms.ToolStripLabel labelTime;
		private System.Windows.Forms.ToolStripComboBox comboMethod;
		private System.Windows.Forms.ToolStrip toolStripAlgorithms;
		private System.Windows.Forms.ToolStripButton buttonInsertionSort;
		private System.Windows.Forms.ToolStripButton buttonSelectionSort;
		private System.Windows.Forms.ToolStripButton buttonBubbleSort;
		private System.Windows.Forms.ToolStripButton buttonShellSort;
		private System.Windows.Forms.ToolStripButton buttonQuicksort;
		private System.Windows.Forms.ToolStripButton buttonAbout;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		#endregion
	}//class MainForm
}
