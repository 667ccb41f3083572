/*
 * A borderless, taskbar-less pop-up form that lists suggestion rows and reports the row the user
 * double-clicks through OnItemSelected. Callers fill it with Add, Remove and Clear, and place it
 * with Reshow, which also records where the main form is. It listens to static CommonInterface
 * events from the main window. When that window moves, the pop-up moves by the same offset. On
 * most of those events, and through a short timer, it also pushes the main window and then itself
 * to the top of the Z-order. Dispose detaches the static handlers and the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using CommonData;
using Timer = System.Timers.Timer;

namespace SearchableControls
{
	internal class SuggestForm : Form
	{
		public delegate void ItemSelectedDelegate(object items);

		/// <summary>
		/// One suggestion entry, kept both in the key dictionary and as a list box item; ToString
		/// supplies the text that OnDrawItem paints.
		/// </summary>
		public class Row
		{
			public string key;

			public string line;

			public object Tag;

			public override string ToString()
			{
				return this.line;
			}
		}

		/// <summary>
		/// Owner-drawn list box that paints each item behind a 12-pixel gradient marker strip.
		/// </summary>
		public class ListBoxExtended : ListBox
		{
			public ListBoxExtended()
			{
				base.DrawMode = DrawMode.OwnerDrawFixed;
				base.FormattingEnabled = true;
				base.SelectionMode = SelectionMode.MultiExtended;
				base.DrawItem -= this.OnDrawItem;
				base.DrawItem += this.OnDrawItem;
			}

			~ListBoxExtended()
			{
				base.DrawItem -= this.OnDrawItem;
			}

			private void OnDrawItem(object sender, DrawItemEventArgs e)
			{
				int markerWidth = 12;
				e.DrawBackground();
				if (e.Index >= 0)
				{
					// The strip fills the left markerWidth pixels of the item bounds, and the text
					// below starts right after it.
					using (LinearGradientBrush gradientBrush = new LinearGradientBrush(new Rectangle(e.Bounds.X, e.Bounds.Y, markerWidth, e.Bounds.Height), Color.Aqua, Color.WhiteSmoke, LinearGradientMode.ForwardDiagonal))
					{
						e.Graphics.FillRectangle(gradientBrush, e.Bounds.X, e.Bounds.Y, markerWidth, e.Bounds.Height);
					}
					Brush brush = Brushes.Black;
					ListBox listBox = (ListBox)sender;
					if (listBox.Items != null && listBox.Items.Count > 0)
					{
						object item = listBox.Items[e.Index];
						brush = Brushes.DimGray;
						// Selected items get white text; all others are dim gray.
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = Brushes.White;
							e.Graphics.DrawString(item.ToString(), e.Font, brush, e.Bounds.X + markerWidth, e.Bounds.Y, StringFormat.GenericTypographic);
						}
						else
						{
							e.Graphics.DrawString(item.ToString(), e.Font, brush, e.Bounds.X + markerWidth, e.Bounds.Y, StringFormat.GenericTypographic);
						}
						e.DrawFocusRectangle();
					}
				}
			}
		}

		public event ItemSelectedDelegate OnItemSelected;

		private int SWP_NOMOVE = 2;

		private int SWP_NOSIZE = 1;

		private int SWP_NOACTIVATE = 16;

		private Point ReferencePoint;

		private bool ShowingByUser;

		private bool IsActivated;

		private Control MainCtrl;

		private int HWND_TOP;

		/// <summary>
		/// Rows by key, mirrored in listBox1.Items, so Add can reject duplicate keys and Remove can
		/// find the exact Row instance to take out of the list box.
		/// </summary>
		private Dictionary<string, Row> list = new Dictionary<string, Row>();

		private Timer retriggerTimer;

		private bool MainFormActivated;

		private Row selectedRow;

		private bool MouseEntered;

		private IContainer components;

		private ListBoxExtended listBox1;

		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

		public SuggestForm()
		{
			this.InitializeComponent();
			// Each handler is removed before it is added, which keeps it attached at most once.
			CommonInterface.OnMainLocationChanged -= OnMainLocationChanged;
			CommonInterface.OnMainLocationChanged += OnMainLocationChanged;
			CommonInterface.OnMainVisibleChanged -= OnMainVisibleChanged;
			CommonInterface.OnMainVisibleChanged += OnMainVisibleChanged;
			CommonInterface.OnMainActivated -= OnMainActivated;
			CommonInterface.OnMainActivated += OnMainActivated;
			CommonInterface.OnMainDeactivated -= OnMainDeactivated;
			CommonInterface.OnMainDeactivated += OnMainDeactivated;
			CommonInterface.OnMainMouseUp -= OnMainMouseUp;
			CommonInterface.OnMainMouseUp += OnMainMouseUp;
			// The timer's Elapsed runs on a thread-pool thread, so TimerHandler marshals its work
			// back to the UI thread.
			retriggerTimer = new Timer();
			retriggerTimer.Interval = 500.0;
			retriggerTimer.Elapsed += TimerHandler;
		}

		~SuggestForm()
		{
			CommonInterface.OnMainLocationChanged -= OnMainLocationChanged;
			CommonInterface.OnMainVisibleChanged -= OnMainVisibleChanged;
			CommonInterface.OnMainActivated -= OnMainActivated;
			CommonInterface.OnMainDeactivated -= OnMainDeactivated;
			CommonInterface.OnMainMouseUp -= OnMainMouseUp;
		}

		private void TimerHandler(object sender, ElapsedEventArgs e)
		{
			try
			{
				((Timer)sender).Enabled = false;
				Invoke((MethodInvoker)delegate
				{
					SetZOrderMost();
				});
			}
			catch (Exception)
			{
			}
		}

		private void EnableTimer(int timerIntervalValue)
		{
			try
			{
				// Setting Interval on a running System.Timers.Timer restarts its countdown. A
				// stream of move events therefore keeps postponing the Z-order fix until the main
				// window has been still for one interval.
				retriggerTimer.Interval = timerIntervalValue;
				if (!retriggerTimer.Enabled)
				{
					retriggerTimer.Enabled = true;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The flags leave position and size alone and do not activate either window, so only the
		/// stacking changes. The main control is raised first, which leaves this form above it.
		/// </summary>
		private void SetZOrderMost()
		{
			if (MainCtrl != null)
			{
				SetWindowPos(MainCtrl.Handle, (IntPtr)HWND_TOP, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
			}
			SetWindowPos(base.Handle, (IntPtr)HWND_TOP, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
		}

		private void OnMainMouseUp(object sender, DragEventArgs e)
		{
			SetZOrderMost();
		}

		private void OnMainLocationChanged(object sender, EventArgs e)
		{
			// The sender is kept in MainCtrl so that SetZOrderMost can raise it too.
			Control mainControl = (MainCtrl = sender as Control);
			if (mainControl != null && !IsDisposed)
			{
				// The pop-up follows the main window by the same offset. For example, with
				// ReferencePoint (100,100), a main window now at (130,90) and this form at
				// (400,300), the delta is (30,-10) and the form moves to (430,290); (130,90) then
				// becomes the new reference.
				int deltaX = mainControl.Location.X - ReferencePoint.X;
				int deltaY = mainControl.Location.Y - ReferencePoint.Y;
				Location = new Point(Location.X + deltaX, Location.Y + deltaY);
				ReferencePoint = mainControl.Location;
				EnableTimer(250);
			}
		}

		private void OnMainVisibleChanged(object sender, EventArgs e)
		{
			Control mainControl = (MainCtrl = sender as Control);
			if (mainControl != null && !IsDisposed)
			{
				SetZOrderMost();
			}
		}

		private void OnMainActivated(object sender, EventArgs e)
		{
			Control mainControl = (MainCtrl = sender as Control);
			if (mainControl != null && !IsDisposed)
			{
				SetZOrderMost();
			}
			MainFormActivated = true;
		}

		private void OnMainDeactivated(object sender, EventArgs e)
		{
			MainCtrl = sender as Control;
			MainFormActivated = false;
		}

		public void Add(string key, string line, object tag)
		{
			// Null keys, null tags and keys already present are ignored, so the first Add for a
			// key wins.
			if (key != null && tag != null && !list.ContainsKey(key))
			{
				Row row = new Row();
				row.key = key;
				row.line = line;
				row.Tag = tag;
				list.Add(row.key, row);
				listBox1.Items.Add(row);
			}
		}

		public void Remove(string key)
		{
			Row value;
			if (key != null && list.TryGetValue(key, out value))
			{
				list.Remove(value.key);
				listBox1.Items.Remove(value);
			}
		}

		/// <summary>
		/// Hides the 'new' Hide method rather than overriding it; it only runs when called through
		/// a SuggestForm reference.
		/// </summary>
		public new void Hide()
		{
			ShowingByUser = false;
			base.Hide();
		}

		public void Clear()
		{
			list.Clear();
			listBox1.Items.Clear();
		}

		/// <summary>
		/// Does nothing while already visible. Storing the main form's current location gives
		/// OnMainLocationChanged the baseline it measures deltas from.
		/// </summary>
		public void Reshow(Point location)
		{
			if (!Visible)
			{
				Location = location;
				ReferencePoint = CommonResources.MainForm.Location;
				ShowingByUser = true;
				base.Show();
				SetZOrderMost();
			}
		}

		private void listBox1_DoubleClick(object sender, EventArgs e)
		{
			// selectedRow comes from SelectedValueChanged. With MultiExtended selection,
			// SelectedItem is the first selected item.
			if (selectedRow != null)
			{
				try
				{
					// Subscriber exceptions are swallowed so that the pop-up still hides.
					OnItemSelected?.Invoke(selectedRow);
				}
				catch (Exception)
				{
				}
				Hide();
			}
		}

		private void listBox1_SelectedValueChanged(object sender, EventArgs e)
		{
			selectedRow = ((ListBox)sender).SelectedItem as Row;
		}

		private void SuggestForm_MouseEnter(object sender, EventArgs e)
		{
			MouseEntered = true;
			Console.WriteLine("Entered");
		}

		private void SuggestForm_MouseLeave(object sender, EventArgs e)
		{
			MouseEntered = false;
			Console.WriteLine("Left");
		}

		private void SuggestForm_Activated(object sender, EventArgs e)
		{
			IsActivated = true;
		}

		private void SuggestForm_Deactivate(object sender, EventArgs e)
		{
			IsActivated = false;
		}

		private void SuggestForm_LocationChanged(object sender, EventArgs e)
		{
			SetZOrderMost();
		}

		protected override void Dispose(bool disposing)
		{
			// The CommonInterface events are static and would keep this form reachable, so the
			// handlers are detached here and the timer is disposed.
			if (disposing)
			{
				CommonInterface.OnMainLocationChanged -= OnMainLocationChanged;
				CommonInterface.OnMainVisibleChanged -= OnMainVisibleChanged;
				CommonInterface.OnMainActivated -= OnMainActivated;
				CommonInterface.OnMainDeactivated -= OnMainDeactivated;
				CommonInterface.OnMainMouseUp -= OnMainMouseUp;
				if (retriggerTimer != null)
				{
					retriggerTimer.Dispose();
				}
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.listBox1 = new SuggestForm.ListBoxExtended();
			base.SuspendLayout();
			this.listBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom);
			this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new Point(1, 1);
			this.listBox1.Name = "listBox1";
			this.listBox1.SelectionMode = SelectionMode.MultiExtended;
			this.listBox1.Size = new Size(250, 212);
			this.listBox1.TabIndex = 3;
			this.listBox1.SelectedValueChanged += listBox1_SelectedValueChanged;
			this.listBox1.DoubleClick += listBox1_DoubleClick;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.ClientSize = new Size(252, 214);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SuggestForm";
			this.Padding = new Padding(2);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			base.Activated += SuggestForm_Activated;
			base.Deactivate += SuggestForm_Deactivate;
			base.LocationChanged += SuggestForm_LocationChanged;
			base.MouseEnter += SuggestForm_MouseEnter;
			base.MouseLeave += SuggestForm_MouseLeave;
			base.ResumeLayout(false);
		}
	}
}
