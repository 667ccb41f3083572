/*
 * A WinForms page control that shows a transfer's progress as two percentage bars in a ZedGraph
 * chart, with percent and packet labels, a hand-painted animated arrow, device and file pictures,
 * and tooltips. Callers push new figures with setValue, which stores them in one or both
 * ChangeValuesContext objects under objLook and signals each context's event. init starts one
 * thread-pool worker per context. Each worker waits on its event, gets the current and target
 * percent from getValues, then Invokes a UI-thread delegate that moves its bar one percent through
 * increment or decrement and rewrites the labels, repeating until the bar reaches the target. init
 * must run before setValue, because it creates the contexts, the chart lists and the workers.
 */
using CommonData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace MUCcontrol
{
    public class UC_File_Transfer_Visualisation : UCtrlPage
    {
        #region codeInitialize

        /// <summary>
        /// Runs on the UI thread. Each tick resets its interval to the GIF frame rate and
        /// invalidates the control, so OnPaint draws the arrow again. It runs only between
        /// animateArrow and animateArrowStop.
        /// </summary>
        System.Windows.Forms.Timer timer_motion;
        /// <summary>
        /// Set through setMUC_ref. Its DeviceType decides whether pictureBoxDC or pictureBoxMUC is
        /// used, and its ServerID is the device tooltip text. Null means the pictureBoxMUC path is
        /// used.
        /// </summary>
        private MUC_Device MUC_ref;
        public eDeviceType DeviceType;
        bool removeouter = false;
        /// <summary>
        /// Context for the worker of the first bar pair, which also writes labelPacketsMaxValue.
        /// Created in init, so setValue must not run before init.
        /// </summary>
        ChangeValuesContext cvcTower1;
        /// <summary>
        /// Context for the worker of the last bar pair, which also writes
        /// labelPacketsTransmittedValue.
        /// </summary>
        ChangeValuesContext cvcTower2;

        /// <summary>
        /// Set to true while a worker is processing and false just before it blocks. Both workers
        /// write it without a lock, so it shows the state of whichever worker wrote last.
        /// </summary>
        public bool FillingTower = false;

        /// <summary>
        /// State shared between setValue, which writes it, and one ChangeValues worker, which reads
        /// it on every pass. The worker blocks on manualEventPause until setValue signals new
        /// figures.
        /// </summary>
        class ChangeValuesContext
        {
            public enum eInstanceOf
            {
                Idle,
                Tower1,
                Tower2
            }

            /// <summary>
            /// Created unsignaled, so the worker blocks until the first setValue. It is a
            /// manual-reset event and stays set until the worker resets it after waking.
            /// </summary>
            public ManualResetEvent manualEventPause;
            /// <summary>
            /// True while the worker is still stepping its bar toward the target. The UI delegate
            /// clears it when current equals target, and the next loop pass then waits for a new
            /// signal.
            /// </summary>
            public bool gotNewItems;
            /// <summary>
            /// Divisor for the target percent. In Size mode it is the caller's value_max; in
            /// Packets mode it is packets_max. A value of 0 makes getValues return a target of 0.
            /// </summary>
            public long value_max;
            /// <summary>
            /// In Size mode this is the caller's value, clamped to value_max and to at least 0. In
            /// Packets mode it is packets_max minus packets, with negatives set to 0.
            /// </summary>
            public long value;
            public int packets_max;
            public int packets;
            public eModus modus;
            public eFillTower fillTower;
            /// <summary>
            /// Tells the worker which packet label to refresh after each step. Idle only holds
            /// until init assigns Tower1 or Tower2.
            /// </summary>
            public eInstanceOf instanceIs = eInstanceOf.Idle;
            public ChangeValuesContext()
            {
                manualEventPause = new ManualResetEvent(false);
            }
        }

        /// <summary>
        /// Selects the bars to move. FillTowerAll moves the first pair and mirrors it into the last
        /// pair. FillTowerFirst touches only index 0, and FillTowerLast touches only the last
        /// index.
        /// </summary>
        public enum eFillTower
        {
            FillTowerAll,
            FillTowerFirst,
            FillTowerLast
        }

        /// <summary>
        /// Selects where setValue takes the percentage from: the value and value_max figures
        /// (Size), or the packet counts (Packets).
        /// </summary>
        public enum eModus
        {
            Size,
            Packets
        }

        /// <summary>
        /// Display time passed to every ToolTip.Show call in this control.
        /// </summary>
        private const int TOOLTIP_POPUP_TIMEOUT = 4000;       // ms
        private const int TOOLTIP_POPUP_Y_OFFSET = 5;   // px

        private static float masterTransparency = 1.0f;
        // fadein draw image
        private static float outerTransparency = 1.0f;

        /// <summary>
        /// Must be set before CreateTwinTower runs, because that method copies it into the pane,
        /// chart and legend fills; init keeps this order.
        /// </summary>
        public Color backgroundColor = SystemColors.Control;
        /// <summary>
        /// Draws list2. It is filled light gray and overlaid on curveTowerA at the same slots.
        /// </summary>
        private ZedGraph.BarItem curveTowerB;
        /// <summary>
        /// Draws list1 with a green gradient. Index 0 is the first bar and the last index is the
        /// second bar.
        /// </summary>
        private ZedGraph.BarItem curveTowerA;
        /// <summary>
        /// Four points: index 0 and index 3 are the two bars, and the two middle points stay at 0
        /// as spacers under empty labels. increment and decrement edit these points in place.
        /// </summary>
        private ZedGraph.PointPairList list1;
        /// <summary>
        /// Counterpart of list1 at the same indices. Its Y values are set to max minus the list1
        /// value at the same index, so each slot shows the two parts of one 100 scale.
        /// </summary>
        private ZedGraph.PointPairList list2;

        /// <summary>
        /// When true, OnPaint keeps redrawing the current GIF frame instead of advancing. init
        /// starts with the arrow stopped.
        /// </summary>
        bool animationArrowStoped = false;
        /// <summary>
        /// Paint-count threshold. With 2, the post-increment test delay++ &gt; 2 passes on the
        /// fourth paint (delay 0, 1 and 2 fail, 3 passes), so the arrow advances once every four
        /// repaints.
        /// </summary>
        int delayref = 2;
        GifImage gifImage;
        int delay = 0;
        /// <summary>
        /// Full name used for the tooltip, while labelFilename may show a truncated form.
        /// </summary>
        String filename;
        /// <summary>
        /// A single ToolTip shared by labelFilename and all three picture boxes. Each Show replaces
        /// the tip that is currently shown.
        /// </summary>
        ToolTip toolTip = new ToolTip();

        private Rectangle rect = new Rectangle(0, 0, 600, 300);
        System.Drawing.Imaging.ImageAttributes outerImageAttributes =
                                new System.Drawing.Imaging.ImageAttributes();
        /// <summary>
        /// matrix für ImageAttributes using for fade in Effect of drawn image
        /// </summary>
        System.Drawing.Imaging.ColorMatrix outerColorMatrix =
                               new System.Drawing.Imaging.ColorMatrix();
        private float Count = 1.0f;

        /// <summary>
        /// Repaints the control whenever it is called as a frame-change callback.
        /// </summary>
        private void onFrameChanged(System.Object o, System.EventArgs e)
        { Invalidate(); }

        /// <summary>
        /// The order matters. InitializeComponent creates the child controls that init configures,
        /// and init fills the chart and starts the workers before OnUCtrlLoaded is called.
        /// </summary>
        public UC_File_Transfer_Visualisation(Color backgroundColor)
        {
            // All painting is done in the paint event. There shouldn't be a 
            // background or any other drawing since this would delay the event.
            SetStyle(ControlStyles.UserPaint, true);
            InitializeComponent();
            init(backgroundColor);
            OnUCtrlLoaded();
        }

        /// <summary>
        /// Same sequence as the other constructor, with SystemColors.ControlLight as the chart
        /// background.
        /// </summary>
        public UC_File_Transfer_Visualisation()
        {
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            // All painting is done in the paint event. There shouldn't be a 
            // background or any other drawing since this would delay the event.
            InitializeComponent();
            init(SystemColors.ControlLight);
            OnUCtrlLoaded();
        }

        /// <summary>
        /// Each call builds new contexts and queues two new workers. Workers from an earlier call
        /// keep waiting on their old contexts, which setValue no longer signals.
        /// </summary>
        public void init(Color backgroundColor)
        {
            this.labelFilename.Text = "";
            this.backgroundColor = backgroundColor;
            CreateTwinTower(zg1);
            SetSize();
            cvcTower1 = new ChangeValuesContext();
            cvcTower1.instanceIs = ChangeValuesContext.eInstanceOf.Tower1;
            cvcTower2 = new ChangeValuesContext();
            cvcTower2.instanceIs = ChangeValuesContext.eInstanceOf.Tower2;
            // Both workers block at once on their unsignaled events, so nothing is drawn from them
            // until setValue.
            ThreadPool.QueueUserWorkItem(new WaitCallback(ChangeValues), cvcTower1);
            ThreadPool.QueueUserWorkItem(new WaitCallback(ChangeValues), cvcTower2);
            this.Enabled = true;
            // A failure while loading the GIF or creating the timer is swallowed. In that case
            // gifImage and timer_motion stay unassigned, and OnPaint and animateArrowStop depend
            // on both.
            try
            {
                this.gifImage = new GifImage(global::MUCcontrol.Properties.Resources.green_arrow);
                this.timer_motion = new System.Windows.Forms.Timer();
                this.timer_motion.Interval = this.gifImage.getFramerate();
                this.timer_motion.Tick += new
                EventHandler(this.timer_motion_Tick);
            }
            catch
            {
            }
            // The arrow box stays hidden and disabled. OnPaint only reads its bounds to place the
            // arrow it draws on the control surface.
            this.pictureBoxGreenArrow.Enabled = false;
            this.pictureBoxGreenArrow.Visible = false;
            this.pictureBoxMUC.Visible = false;
            this.pictureBoxDC.Visible = false;
            // Starts with every animation stopped. The animate* methods turn them on later.
            animateFileStop();
            animateArrowStop();
            animateMucStop();
        }

        /// <summary>
        /// For any device other than DataCollectorWLANCPMUC, it widens the arrow box by the
        /// horizontal distance from pictureBoxDC to pictureBoxMUC. For example, with MUC at X 400
        /// and DC at X 350, the width grows by 50. Each call with such a device adds that distance
        /// again.
        /// </summary>
        public void setMUC_ref(MUC_Device MUC_ref)
        {
            this.MUC_ref = MUC_ref;
            if (MUC_ref != null)
            {
                switch (MUC_ref.DeviceType)
                {
                    case eDeviceType.DataCollectorWLANCPMUC:
                        break;
                    default:
                        this.pictureBoxGreenArrow.Size = new Size(this.pictureBoxGreenArrow.Width + (this.pictureBoxMUC.Location.X - this.pictureBoxDC.Location.X),
                                                                  this.pictureBoxGreenArrow.Height);
                        break;
                }
            }
        }
        /// <summary>
        /// filename must not be null, because its Length is read first. A 60-character name is
        /// shown as its first 45 characters followed by "...", while the field keeps the full name
        /// for the tooltip.
        /// </summary>
        public void setFilename(String filename)
        {
            const int MAXCHAR = 45;
            if (filename.Length > MAXCHAR)
            {
                this.labelFilename.Text = filename.Substring(0, MAXCHAR) + "...";
            }
            else
            {
                this.labelFilename.Text = filename;
            }
            this.filename = filename;
        }
        /// <summary>
        /// Converts the screen cursor position into labelFilename client coordinates and moves it
        /// up 20 pixels, so the tip opens just above the pointer. Nothing is shown when no filename
        /// has been set or it is empty.
        /// </summary>
        public void showFilenameToolTip()
        {
            if (filename != null && filename.Length > 0)
            {
                // Hole die Systemmauskoordinaten.
                System.Drawing.Point pt = System.Windows.Forms.Cursor.Position;
                // Konvertiere sie in Clientkoordinaten.
                System.Drawing.Point client = this.labelFilename.PointToClient(pt);
                client.Y -= 20;
                toolTip.ToolTipTitle = "";
                toolTip.Show(filename, this.labelFilename, client, TOOLTIP_POPUP_TIMEOUT);
            }
        }
        public void hideFilenameToolTip()
        {
            this.toolTip.Hide(labelFilename);
        }
        /// <summary>
        /// Same placement as the label version, but relative to the given picture box. Skipped when
        /// pb is null or there is no filename.
        /// </summary>
        public void showFilenameToolTip(PictureBox pb)
        {
            if (pb != null && filename != null && filename.Length > 0)
            {
                // Hole die Systemmauskoordinaten.
                System.Drawing.Point pt = System.Windows.Forms.Cursor.Position;
                // Konvertiere sie in Clientkoordinaten.
                System.Drawing.Point client = pb.PointToClient(pt);
                client.Y -= 20;
                toolTip.ToolTipTitle = "";
                toolTip.Show(filename, pb, client, TOOLTIP_POPUP_TIMEOUT);
            }
        }
        public void hideFilenameToolTip(PictureBox pb)
        {
            this.toolTip.Hide(pb);
        }
        /// <summary>
        /// Shows the device ServerID above the cursor. Skipped when no device has been set or its
        /// ServerID is empty.
        /// </summary>
        public void showMUCNameToolTip(PictureBox pb)
        {
            if (MUC_ref != null && MUC_ref.ServerID.Length > 0)
            {
                // Hole die Systemmauskoordinaten.
                System.Drawing.Point pt = System.Windows.Forms.Cursor.Position;
                // Konvertiere sie in Clientkoordinaten.
                System.Drawing.Point client = pb.PointToClient(pt);
                client.Y -= 20;
                toolTip.ToolTipTitle = "";
                toolTip.Show(MUC_ref.ServerID, pb, client, TOOLTIP_POPUP_TIMEOUT);
            }
        }
        /// <summary>
        /// Hides the tip only when a device is set, which matches the case in which
        /// showMUCNameToolTip can have shown it.
        /// </summary>
        public void hideMUCNameToolTip(PictureBox pb)
        {
            if (pb != null && MUC_ref != null)
            {
                this.toolTip.Hide(pb);
            }
        }

        // override the paint event
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // varialbes
            Image img;

            // UpDate Gif frames
            if (!this.animationArrowStoped)
            {
                // Advances the frames of any images registered with ImageAnimator before the arrow
                // frame is chosen.
                System.Drawing.ImageAnimator.UpdateFrames();

                // Advances the GIF only on every fourth paint (see delayref). Other paints redraw
                // the frame that is already current, which slows the arrow below the timer rate.
                if (this.delay++ > this.delayref)
                {
                    delay = 0;
                    img = this.gifImage.getNextFrame();
                }
                else
                {
                    img = this.gifImage.getFrame(this.gifImage.currentFrame);
                }
            }
            else
            {
                // A stopped arrow is still drawn, frozen on its current frame.
                img = gifImage.getFrame(this.gifImage.currentFrame);
            }

            // set quality best for drawing
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // draw the picture
            e.Graphics.DrawImage(img, new Rectangle(pictureBoxGreenArrow.Location.X, pictureBoxGreenArrow.Location.Y, pictureBoxGreenArrow.Size.Width, pictureBoxGreenArrow.Size.Height),
                                 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);

            // Matrix33 scales alpha, so outerTransparency sets the opacity stored in
            // outerImageAttributes for bitmaps. The value is refreshed on every paint.
            outerColorMatrix.Matrix33 = UC_File_Transfer_Visualisation.outerTransparency;
            outerImageAttributes.SetColorMatrix(outerColorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
        }

        // timer for the arrow animation
        private void timer_motion_Tick(System.Object sender, EventArgs e)
        {
            // nachstellen der Animierungsgeschwindigkeit
            ((System.Windows.Forms.Timer)sender).Interval = this.gifImage.getFramerate();
            // Invalidate only queues a repaint. The frame change itself happens in OnPaint.
            Invalidate();
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            SetSize();
        }

        private void SetSize()
        {
            // Keeps the chart pinned to the top-left corner of the control.
            this.zg1.Location = new Point(0, 0);
        }

        /// <summary>
        /// Builds the two-bar chart once on the pane of zgc. increment, decrement and getValues
        /// later read and change list1 and list2 in place, so this must run before any of them.
        /// </summary>
        public void CreateTwinTower(ZedGraph.ZedGraphControl zgc)
        {
            ZedGraph.GraphPane myPane = zgc.GraphPane;

            // Set the Titles
            myPane.Title.Text = "";
            myPane.YAxis.Title.Text = "Percent";

            // X-axis labels
            String[] labels = { "Verbleibend", "", "", "Erhalten" };
            {
                // The X values of 0 do not place the points, because the X axis is of Text type,
                // which places points by their order. The Y values start at 0, so no green is
                // shown.
                this.list1 = new ZedGraph.PointPairList();
                this.list1.Add(0, 0);
                this.list1.Add(0, 0);
                this.list1.Add(0, 0);
                this.list1.Add(0, 0);
            }

            {
                this.list2 = new ZedGraph.PointPairList();
                // Both bars start fully gray, at 100 on the 0 to 100 scale that the workers pass
                // as max.
                this.list2.Add(0, 100);
                this.list2.Add(0, 0);
                this.list2.Add(0, 0);
                this.list2.Add(0, 100);
            }

            // Generate the "Data" bar, filled green
            this.curveTowerA = myPane.AddBar("Data", this.list1, Color.Red);
            // Green to white to dark green gradient at an angle of 0.
            this.curveTowerA.Bar.Fill = new ZedGraph.Fill(Color.Green, Color.White, Color.DarkGreen, 0F);

            // Generate the "Space" bar, filled light gray
            this.curveTowerB = myPane.AddBar("Space", this.list2, Color.Blue);
            this.curveTowerB.Bar.Fill = new ZedGraph.Fill(Color.LightGray, Color.White, Color.LightGray);

            // Text axis: bars are placed by index under the four labels, and the two middle labels
            // are empty, leaving a gap between the bars.
            myPane.XAxis.MajorTic.IsBetweenLabels = true;
            myPane.XAxis.Scale.TextLabels = labels;
            myPane.XAxis.Type = ZedGraph.AxisType.Text;

            // Hide the y-axis and x-axis
            myPane.YAxis.IsVisible = false;
            myPane.XAxis.IsVisible = false;

            // Bars at the same index are overlaid instead of placed side by side, so list1 and
            // list2 share one slot per bar.
            myPane.BarSettings.Type = ZedGraph.BarType.SortedOverlay;
            // Disabling the chart stops the user from zooming or panning it. Bar values change
            // only through code.
            zgc.Enabled = false;

            myPane.Legend.FontSpec.Size = 16;
            myPane.Fill.Color = this.backgroundColor;
            myPane.Border.Color = this.backgroundColor;
            myPane.Chart.Fill = new ZedGraph.Fill(this.backgroundColor);
            myPane.Chart.Border.Color = SystemColors.ControlDarkDark;
            myPane.Legend.Border.Color = this.backgroundColor;
            myPane.Legend.Fill = new ZedGraph.Fill(this.backgroundColor);
            // Recalculates the axis scales after the data and axis type have been set.
            zgc.AxisChange();
        }

        /// <summary>
        /// Only restyles zg1. The backgroundColor field keeps its old value, and the new colors
        /// appear on the next chart refresh, such as the one done by increment or decrement.
        /// </summary>
        public void changeBackgroundColor(Color backgroundColor)
        {
            this.zg1.GraphPane.Fill.Color = backgroundColor;
            this.zg1.GraphPane.Border.Color = backgroundColor;
            this.zg1.GraphPane.Chart.Fill = new ZedGraph.Fill(backgroundColor);
            this.zg1.GraphPane.Chart.Border.Color = SystemColors.ControlDarkDark;
            this.zg1.GraphPane.Legend.Border.Color = backgroundColor;
            this.zg1.GraphPane.Legend.Fill = new ZedGraph.Fill(backgroundColor);
        }

        /// <summary>
        /// Serializes changes to list1 and list2 in increment and decrement, and the context writes
        /// in setValue. getValues reads the lists under getValuesLook instead.
        /// </summary>
        object objLook = new object();

        /// <summary>
        /// Lowers one bar by diff, stopping at 0, and sets the gray counterpart to max minus the
        /// new value. PointPair is a class, so changing Y through a local reference changes the
        /// plotted point. Example (All, max 100): list1[0] 40 with diff 1 gives list1[0] 39,
        /// list2[0] 61, list1[last] 61 and list2[last] 39. When the result would be 0 or less, as
        /// with 1 minus 1, the first bar becomes 0/max and the last bar becomes max/0.
        /// </summary>
        public void decrement(int diff, int max, eFillTower fillTower)
        {
            lock (this.objLook)
            {
                ZedGraph.PointPair PointpairA = this.list1[0];
                if (fillTower == eFillTower.FillTowerAll)
                {
                    if (PointpairA.Y - diff > 0)
                    {
                        PointpairA.Y = PointpairA.Y - diff;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = max - PointpairA.Y;

                        ZedGraph.PointPair PointpairA_x = this.list1[this.list1.Count - 1];
                        PointpairA_x.Y = PointpairB.Y;

                        ZedGraph.PointPair PointpairB_x = this.list2[this.list2.Count - 1];
                        PointpairB_x.Y = PointpairA.Y;
                    }
                    else
                    {
                        PointpairA.Y = 0;

                        // The variable is reused here to set list2[0], list1[last] and list2[last]
                        // one after another to the fully drained state.
                        PointpairA = this.list2[0];
                        PointpairA.Y = max;

                        PointpairA = this.list1[this.list1.Count - 1];
                        PointpairA.Y = max;

                        PointpairA = this.list2[this.list2.Count - 1];
                        PointpairA.Y = 0;

                    }
                }
                else if (fillTower == eFillTower.FillTowerFirst)
                {
                    PointpairA = this.list1[0];
                    if (PointpairA.Y - diff > 0)
                    {
                        PointpairA.Y = PointpairA.Y - diff;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = max - PointpairA.Y;
                    }
                    else
                    {
                        PointpairA.Y = 0;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = max;
                    }
                }
                else if (fillTower == eFillTower.FillTowerLast)
                {
                    PointpairA = this.list1[this.list1.Count - 1];
                    if (PointpairA.Y - diff > 0)
                    {
                        PointpairA.Y = PointpairA.Y - diff;

                        ZedGraph.PointPair PointpairB = this.list2[this.list2.Count - 1];
                        PointpairB.Y = max - PointpairA.Y;
                    }
                    else
                    {
                        PointpairA.Y = 0;

                        ZedGraph.PointPair PointpairB = this.list2[this.list2.Count - 1];
                        PointpairB.Y = max;
                    }
                }

                // Called on the UI thread through the worker's Invoke, so the chart redraws at
                // once, while objLook is still held.
                this.zg1.Refresh();
            }
        }

        /// <summary>
        /// Mirror of decrement. It raises one bar by diff and clamps at max when value plus diff is
        /// no longer below max. Example (First, max 100): list1[0] at 98 with diff 1 becomes 99 and
        /// list2[0] becomes 1. At 99 the sum 100 is not below 100, so list1[0] becomes 100 and
        /// list2[0] becomes 0.
        /// </summary>
        public void increment(int diff, int max, eFillTower fillTower)
        {
            lock (this.objLook)
            {
                if (fillTower == eFillTower.FillTowerAll)
                {
                    ZedGraph.PointPair PointpairA = this.list1[0];
                    if (PointpairA.Y + diff < max)
                    {
                        PointpairA.Y = PointpairA.Y + diff;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = max - PointpairA.Y;

                        ZedGraph.PointPair PointpairA_x = this.list1[this.list1.Count - 1];
                        PointpairA_x.Y = PointpairB.Y;

                        ZedGraph.PointPair PointpairB_x = this.list2[this.list2.Count - 1];
                        PointpairB_x.Y = PointpairA.Y;
                    }
                    else
                    {
                        PointpairA.Y = max;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = 0;

                        ZedGraph.PointPair PointpairA_x = this.list1[this.list1.Count - 1];
                        PointpairA_x.Y = 0;

                        ZedGraph.PointPair PointpairB_x = this.list2[this.list2.Count - 1];
                        PointpairB_x.Y = max;
                    }
                }
                else if (fillTower == eFillTower.FillTowerFirst)
                {
                    ZedGraph.PointPair PointpairA = this.list1[0];
                    if (PointpairA.Y + diff < max)
                    {
                        PointpairA.Y = PointpairA.Y + diff;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = max - PointpairA.Y;
                    }
                    else
                    {
                        PointpairA.Y = max;

                        ZedGraph.PointPair PointpairB = this.list2[0];
                        PointpairB.Y = 0;
                    }
                }
                else if (fillTower == eFillTower.FillTowerLast)
                {
                    ZedGraph.PointPair PointpairA = this.list1[this.list1.Count - 1];
                    if (PointpairA.Y + diff < max)
                    {
                        PointpairA.Y = PointpairA.Y + diff;

                        ZedGraph.PointPair PointpairB = this.list2[this.list2.Count - 1];
                        PointpairB.Y = max - PointpairA.Y;
                    }
                    else
                    {
                        PointpairA.Y = max;

                        ZedGraph.PointPair PointpairB = this.list2[this.list2.Count - 1];
                        PointpairB.Y = 0;
                    }
                }

                this.zg1.Refresh();
            }
        }

        /// <summary>
        /// Werte holen
        /// </summary>
        /// <param name="fillTower">welcher Tower?</param>
        /// <param name="value">aktueller Stand</param>
        /// <param name="value_max">Maximalstand</param>
        /// <param name="currentVal">Ausgabe aktueller Wert</param>
        /// <param name="targetVal">Ausgabe Zielwert</param>
        public void getValues(eFillTower fillTower, long value, long value_max, out long currentVal, out long targetVal)
        {
            lock (this.getValuesLook)
            {
                currentVal = 0;
                targetVal = 0;

                if (value_max != 0)
                {

                    targetVal = (long)Math.Round(
               (Convert.ToSingle(value) / Convert.ToSingle(value_max)) * 100, MidpointRounding.ToEven);

                    if (targetVal < 0)
                    {
                        targetVal = 0;
                    }
                }

                // FillTowerAll and FillTowerFirst both measure the first bar. In All mode the last
                // bar is only the mirror of the first.
                if (fillTower == eFillTower.FillTowerAll)
                {
                    ZedGraph.PointPair PointpairA = this.list1[0];
                    currentVal = (int)PointpairA.Y;
                }
                else if (fillTower == eFillTower.FillTowerFirst)
                {
                    ZedGraph.PointPair PointpairA = this.list1[0];
                    currentVal = (int)PointpairA.Y;
                }
                else if (fillTower == eFillTower.FillTowerLast)
                {
                    ZedGraph.PointPair PointpairA = this.list1[this.list1.Count - 1];
                    currentVal = (int)PointpairA.Y;
                }
            }
        }

        #endregion

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            // UpDate Gif frames
            System.Drawing.ImageAnimator.UpdateFrames();
        }

        #region move image

        /// <summary>
        /// Has the WaitCallback signature so it can run on a pool thread. It slides pictureBoxFile
        /// from X 110 to 350 at half the client height, in steps of 3 pixels.
        /// </summary>
        private void movePicture(object dummy)
        {
            int xMax = 350;
            int xMin = 110;
            int x = xMin;
            int y = this.ClientRectangle.Height / 2;
            int step = 3;
            movePicture(xMin, xMax, y, y, step);
        }

        /// <summary>
        /// Moves pictureBoxFile every 15 ms through Invoke, so x and the control are changed only
        /// on the UI thread. From 110 in steps of 3, x reaches 350 after 80 ticks and then wraps
        /// back to 110. abbruch is never set, so only an exception, for example from Invoke, ends
        /// the loop.
        /// </summary>
        private void movePicture(int xMin, int xMax, int yMin, int yMax, int step)
        {
            bool abbruch = false;
            int x = xMin;
            int y = yMin;
            System.Windows.Forms.MethodInvoker mm = delegate
            {
                if (x >= xMax)
                {
                    x = xMin;
                }
                else
                {
                    x = x + step;
                }
                pictureBoxFile.BackColor = Color.Transparent;
                pictureBoxFile.Location = new Point(x, y);
            };
            try
            {
                while (!abbruch)
                {
                    System.Threading.Thread.Sleep(15);
                    this.Invoke(mm);
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Separate lock that serializes the getValues calls made by both workers and their UI
        /// delegates.
        /// </summary>
        object getValuesLook = new object();

        /// <summary>
        /// Clamps value to value_max, picks the contexts by fillTower, stores the figures and
        /// signals each chosen worker. Packets example: packets_max 10 and packets 3 store value 7
        /// and value_max 10, which gives a target of 70. A worker that is already stepping uses the
        /// new figures on its next pass, and the pending signal then only causes one extra pass.
        /// </summary>
        public void setValue(long value, long value_max, int packets, int packets_max, eFillTower fillTower, eModus modus)
        {

            bool fillFirst = false;
            bool fillLast = false;

            lock (this.objLook)
            {
                if (value > value_max)
                {
                    value = value_max;
                }

                #region values and towers - consult

                if (fillTower == eFillTower.FillTowerAll)
                {
                    fillFirst = true;
                    fillLast = true;
                }
                else if (fillTower == eFillTower.FillTowerFirst)
                {
                    fillFirst = true;
                }
                else if (fillTower == eFillTower.FillTowerLast)
                {
                    fillLast = true;
                }

                #endregion

                if (fillFirst)
                {
                    switch (modus)
                    {
                        case eModus.Size:
                            cvcTower1.value = value;
                            if (cvcTower1.value < 0) cvcTower1.value = 0;
                            cvcTower1.value_max = value_max;
                            break;
                        case eModus.Packets:
                            cvcTower1.value = packets_max - packets;
                            if (cvcTower1.value < 0) cvcTower1.value = 0;
                            cvcTower1.value_max = packets_max;
                            break;
                    }
                    cvcTower1.fillTower = fillTower;
                    cvcTower1.packets = packets;
                    cvcTower1.packets_max = packets_max;
                    cvcTower1.modus = modus;
                    // Wakes the first worker. The event stays set until that worker resets it.
                    cvcTower1.manualEventPause.Set();
                }
                if (fillLast)
                {
                    switch (modus)
                    {
                        case eModus.Size:
                            cvcTower2.value = value;
                            if (cvcTower2.value < 0) cvcTower2.value = 0;
                            cvcTower2.value_max = value_max;
                            break;
                        case eModus.Packets:
                            cvcTower2.value = packets_max - packets;
                            if (cvcTower2.value < 0) cvcTower2.value = 0;
                            cvcTower2.value_max = packets_max;
                            break;
                    }
                    cvcTower2.fillTower = fillTower;
                    cvcTower2.packets = packets;
                    cvcTower2.packets_max = packets_max;
                    cvcTower2.modus = modus;
                    cvcTower2.manualEventPause.Set();
                }
            }
        }

        /// <summary>
        /// Overrides a percentage from the raw figures. A value of 100 or more drops to 99 while
        /// value is still below value_max, and any value becomes 100 once value reaches value_max.
        /// Examples: calcValue 100 with 5 of 10 gives 99, and calcValue 40 with 10 of 10 gives 100.
        /// </summary>
        private void checkPercentValue(long value, long value_max, ref long calcValue)
        {
            if (calcValue >= 100 && value < value_max)
            {
                calcValue = 99;
            }
            else if (value >= value_max)
            {
                calcValue = 100;
            }
        }

        /// <summary>
        /// Worker loop for one context. Each pass computes current and target, then runs m on the
        /// UI thread, which moves the bar one percent toward the target. There is no sleep, so the
        /// stepping pace is set by how fast the UI thread can complete each synchronous Invoke and
        /// chart refresh.
        /// </summary>
        private void ChangeValues(object context)
        {
            int i = 1;
            long currentVal = 0;
            long targetVal = 0;
            ChangeValuesContext cvp = (ChangeValuesContext)context;

            // Runs on the UI thread. After each step it calls getValues again so the captured
            // currentVal and targetVal match the new bar height before the labels are written.
            System.Windows.Forms.MethodInvoker m = delegate
            {
                long remain_percent;
                switch (cvp.fillTower)
                {
                    case eFillTower.FillTowerAll:
                        if (targetVal > currentVal)
                        {
                            this.increment(1, 100, cvp.fillTower);
                            getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                            // remain_percent is 100 minus the first bar. checkPercentValue then
                            // keeps it at 99 until the figures reach their maximum, and forces 100
                            // once they do.
                            remain_percent = 100 - currentVal;
                            checkPercentValue(cvp.value, cvp.value_max, ref remain_percent);
                            this.labelRemainInPercentValue.Text = toValue(100 - remain_percent) + " %";
                            this.labelTransmittedInPercentValue.Text = toValue(remain_percent) + " %";
                        }
                        else if (targetVal < currentVal)
                        {
                            this.decrement(1, 100, cvp.fillTower);
                            getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                            remain_percent = 100 - currentVal;
                            checkPercentValue(cvp.value, cvp.value_max, ref remain_percent);
                            this.labelRemainInPercentValue.Text = toValue(100 - remain_percent) + " %";
                            this.labelTransmittedInPercentValue.Text = toValue(remain_percent) + " %";
                        }
                        else
                        {
                            // Target reached. Clearing gotNewItems makes the loop wait for the
                            // next setValue. Once the packet count has reached packets_max, the
                            // labels are forced to 0 % and 100 %.
                            cvp.gotNewItems = false;
                            if (cvp.packets >= cvp.packets_max)
                            {
                                this.labelRemainInPercentValue.Text = 0 + " %";
                                this.labelTransmittedInPercentValue.Text = 100 + " %";
                            }
                        }
                        break;
                    case eFillTower.FillTowerFirst:
                        if (targetVal > currentVal)
                        {
                            this.increment(1, 100, cvp.fillTower);
                            getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                            remain_percent = 100 - currentVal;
                            // 100 minus remain_percent is currentVal again, so this label shows
                            // the first bar's height, with negatives shown as 0.
                            this.labelRemainInPercentValue.Text = toValue(100 - remain_percent) + " %";
                        }
                        else if (targetVal < currentVal)
                        {
                            this.decrement(1, 100, cvp.fillTower);
                            getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                            remain_percent = 100 - currentVal;
                            this.labelRemainInPercentValue.Text = toValue(100 - remain_percent) + " %";
                        }
                        else
                        {
                            remain_percent = 100 - currentVal;
                            this.labelRemainInPercentValue.Text = toValue(100 - remain_percent) + " %";
                            cvp.gotNewItems = false;
                        }
                        break;
                    case eFillTower.FillTowerLast:
                        if (targetVal > currentVal)
                        {
                            this.increment(1, 100, cvp.fillTower);
                            getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                            remain_percent = 100 - currentVal;
                            // Shows the last bar's height in the transmitted label.
                            this.labelTransmittedInPercentValue.Text = toValue(100 - remain_percent) + " %";
                        }
                        else if (targetVal < currentVal)
                        {
                            this.decrement(1, 100, cvp.fillTower);
                            getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                            remain_percent = 100 - currentVal;
                            this.labelTransmittedInPercentValue.Text = toValue(100 - remain_percent) + " %";
                        }
                        else
                        {
                            remain_percent = 100 - currentVal;
                            this.labelTransmittedInPercentValue.Text = toValue(100 - remain_percent) + " %";
                            cvp.gotNewItems = false;
                        }
                        break;
                }
                // Each worker refreshes only its own packet label, reading from its own context:
                // Tower1 shows packets_max and Tower2 shows packets.
                switch (cvp.instanceIs)
                {
                    case ChangeValuesContext.eInstanceOf.Tower1:
                        {
                            long packets_max = cvcTower1.packets_max;
                            this.labelPacketsMaxValue.Text = toValue(packets_max).ToString();
                        }
                        break;
                    case ChangeValuesContext.eInstanceOf.Tower2:
                        {
                            long packets = cvcTower2.packets;
                            this.labelPacketsTransmittedValue.Text = toValue(packets).ToString();
                        }
                        break;
                }
            };
            try
            {
                // Runs for the lifetime of the process. Any exception, for example from Invoke
                // once the control is disposed, lands in the empty catch and ends this worker
                // silently.
                while (true)
                {
                    if (!cvp.gotNewItems)
                    {
                        FillingTower = false;
                        // A ManualResetEvent stays signaled until it is reset, so the worker
                        // resets it right after waking. This lets the next wait block until
                        // setValue signals again.
                        cvp.manualEventPause.WaitOne();
                        cvp.manualEventPause.Reset();
                        cvp.gotNewItems = true;
                    }
                    FillingTower = true;
                    getValues(cvp.fillTower, cvp.value, cvp.value_max, out currentVal, out targetVal);
                    // Invoke blocks this pool thread until m has finished on the UI thread, so at
                    // most one step per worker is ever pending.
                    this.Invoke(m);
                    i++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clamps negative numbers to 0 before they are shown in a label.
        /// </summary>
        private long toValue(long val)
        {
            if (val < 0)
            {
                return 0;
            }
            else
            {
                return val;
            }
        }

        public void visibleToImageFile(bool visible)
        {
            this.pictureBoxFile.Visible = visible;
        }

        public void visibleToImageArrow(bool visible)
        {
            this.pictureBoxGreenArrow.Visible = visible;
        }

        /// <summary>
        /// For DataCollectorWLANCPMUC devices the DC picture is used; otherwise, or with no device
        /// set, the MUC picture is used. The unused picture is always hidden.
        /// </summary>
        public void visibleToImageMUC(bool visible)
        {
            if (MUC_ref != null)
            {
                switch (MUC_ref.DeviceType)
                {
                    case eDeviceType.DataCollectorWLANCPMUC:
                        this.pictureBoxDC.Visible = visible;
                        this.pictureBoxMUC.Visible = false;
                        break;
                    default:
                        this.pictureBoxMUC.Visible = visible;
                        this.pictureBoxDC.Visible = false;
                        break;
                }
            }
            else
            {
                this.pictureBoxMUC.Visible = visible;
                this.pictureBoxDC.Visible = false;
            }
        }

        /// <summary>
        /// A PictureBox plays its animated image only while it is enabled, so enabling the device
        /// picture starts its animation. The other picture is disabled.
        /// </summary>
        public void animateMuc()
        {
            if (MUC_ref != null)
            {
                switch (MUC_ref.DeviceType)
                {
                    case eDeviceType.DataCollectorWLANCPMUC:
                        this.pictureBoxDC.Enabled = true;
                        this.pictureBoxMUC.Enabled = false;
                        break;
                    default:
                        this.pictureBoxMUC.Enabled = true;
                        this.pictureBoxDC.Enabled = false;
                        break;
                }
            }
            else
            {
                this.pictureBoxMUC.Enabled = true;
                this.pictureBoxDC.Enabled = false;
            }
        }

        /// <summary>
        /// Every branch disables both pictures, so their animations stop whatever the device type.
        /// </summary>
        public void animateMucStop()
        {
            if (MUC_ref != null)
            {
                switch (MUC_ref.DeviceType)
                {
                    case eDeviceType.DataCollectorWLANCPMUC:
                        this.pictureBoxDC.Enabled = false;
                        this.pictureBoxMUC.Enabled = false;
                        break;
                    default:
                        this.pictureBoxMUC.Enabled = false;
                        this.pictureBoxDC.Enabled = false;
                        break;
                }
            }
            else
            {
                this.pictureBoxMUC.Enabled = false;
                this.pictureBoxDC.Enabled = false;
            }
        }

        /// <summary>
        /// Enabling pictureBoxFile lets it animate its image. Its position is changed separately by
        /// movePicture.
        /// </summary>
        public void animateFile()
        {
            this.pictureBoxFile.Enabled = true;
        }

        public void animateFileStop()
        {
            this.pictureBoxFile.Enabled = false;
        }

        /// <summary>
        /// Starts the repaint timer and lets OnPaint advance frames. timer_motion must exist, which
        /// needs the GIF to have loaded in init.
        /// </summary>
        public void animateArrow()
        {
            this.timer_motion.Enabled = true;
            this.animationArrowStoped = false;
        }

        public void animateArrowStop()
        {
            this.timer_motion.Enabled = false;
            this.animationArrowStoped = true;
        }

        /// <summary>
        /// The DE and EN cases do nothing, so every language id goes on to
        /// refreshComponentLanguages with this control.
        /// </summary>
        public override void switchToLanguage(String lanId)
        {
            switch (lanId)
            {
                case "DE":
                    break;
                case "EN":
                    break;
            }
            CommonResources.refreshComponentLanguages(this, null);
        }

        /// <summary>
        /// Each hover and leave handler pair shows and hides the shared tooltip for its own
        /// control. InitializeComponent wires them up.
        /// </summary>
        private void labelFilename_MouseHover(object sender, EventArgs e)
        {
            showFilenameToolTip();
        }

        private void labelFilename_MouseLeave(object sender, EventArgs e)
        {
            hideFilenameToolTip();
        }

        private void pictureBoxDC_MouseHover(object sender, EventArgs e)
        {
            showMUCNameToolTip(this.pictureBoxDC);
        }

        private void pictureBoxDC_MouseLeave(object sender, EventArgs e)
        {
            hideMUCNameToolTip(this.pictureBoxDC);
        }

        private void pictureBoxMUC_MouseHover(object sender, EventArgs e)
        {
            showMUCNameToolTip(this.pictureBoxMUC);
        }

        private void pictureBoxMUC_MouseLeave(object sender, EventArgs e)
        {
            hideMUCNameToolTip(this.pictureBoxMUC);
        }

        private void pictureBoxFile_MouseHover(object sender, EventArgs e)
        {
            this.showFilenameToolTip(pictureBoxFile);
        }

        private void pictureBoxFile_MouseLeave(object sender, EventArgs e)
        {
            this.hideFilenameToolTip(this.pictureBoxFile);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer component container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Sizes, positions and texts come from the control's resources through
        /// ApplyResources, and hover and leave handlers are wired for the filename label and the
        /// three device and file pictures. Controls added first sit on top in z-order, so the
        /// pictures overlay the chart, which is added last.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_File_Transfer_Visualisation));
            this.zg1 = new ZedGraph.ZedGraphControl();
            this.labelRemainInPercentValue = new System.Windows.Forms.Label();
            this.labelRemainInPercent = new System.Windows.Forms.Label();
            this.labelTower2 = new System.Windows.Forms.Label();
            this.labelTransmittedInPercentValue = new System.Windows.Forms.Label();
            this.labelPacketsMax = new System.Windows.Forms.Label();
            this.labelPacketsMaxValue = new System.Windows.Forms.Label();
            this.labelPacketsTransmitted = new System.Windows.Forms.Label();
            this.labelPacketsTransmittedValue = new System.Windows.Forms.Label();
            this.pictureBoxMUC = new System.Windows.Forms.PictureBox();
            this.pictureBoxFile = new System.Windows.Forms.PictureBox();
            this.labelFilename = new System.Windows.Forms.Label();
            this.pictureBoxDC = new System.Windows.Forms.PictureBox();
            this.pictureBoxGreenArrow = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMUC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGreenArrow)).BeginInit();
            this.SuspendLayout();
            // 
            // zg1
            // 
            this.zg1.AccessibleDescription = null;
            this.zg1.AccessibleName = null;
            resources.ApplyResources(this.zg1, "zg1");
            this.zg1.BackColor = System.Drawing.SystemColors.Control;
            this.zg1.BackgroundImage = null;
            this.zg1.EditButtons = System.Windows.Forms.MouseButtons.Left;
            this.zg1.Font = null;
            this.zg1.Name = "zg1";
            this.zg1.PanModifierKeys = System.Windows.Forms.Keys.Shift;
            this.zg1.ScrollGrace = 0D;
            this.zg1.ScrollMaxX = 0D;
            this.zg1.ScrollMaxY = 0D;
            this.zg1.ScrollMaxY2 = 0D;
            this.zg1.ScrollMinX = 0D;
            this.zg1.ScrollMinY = 0D;
            this.zg1.ScrollMinY2 = 0D;
            // 
            // labelRemainInPercentValue
            // 
            this.labelRemainInPercentValue.AccessibleDescription = null;
            this.labelRemainInPercentValue.AccessibleName = null;
            resources.ApplyResources(this.labelRemainInPercentValue, "labelRemainInPercentValue");
            this.labelRemainInPercentValue.Font = null;
            this.labelRemainInPercentValue.Name = "labelRemainInPercentValue";
            // 
            // labelRemainInPercent
            // 
            this.labelRemainInPercent.AccessibleDescription = null;
            this.labelRemainInPercent.AccessibleName = null;
            resources.ApplyResources(this.labelRemainInPercent, "labelRemainInPercent");
            this.labelRemainInPercent.Font = null;
            this.labelRemainInPercent.Name = "labelRemainInPercent";
            // 
            // labelTower2
            // 
            this.labelTower2.AccessibleDescription = null;
            this.labelTower2.AccessibleName = null;
            resources.ApplyResources(this.labelTower2, "labelTower2");
            this.labelTower2.Font = null;
            this.labelTower2.Name = "labelTower2";
            // 
            // labelTransmittedInPercentValue
            // 
            this.labelTransmittedInPercentValue.AccessibleDescription = null;
            this.labelTransmittedInPercentValue.AccessibleName = null;
            resources.ApplyResources(this.labelTransmittedInPercentValue, "labelTransmittedInPercentValue");
            this.labelTransmittedInPercentValue.Font = null;
            this.labelTransmittedInPercentValue.Name = "labelTransmittedInPercentValue";
            // 
            // labelPacketsMax
            // 
            this.labelPacketsMax.AccessibleDescription = null;
            this.labelPacketsMax.AccessibleName = null;
            resources.ApplyResources(this.labelPacketsMax, "labelPacketsMax");
            this.labelPacketsMax.Font = null;
            this.labelPacketsMax.Name = "labelPacketsMax";
            // 
            // labelPacketsMaxValue
            // 
            this.labelPacketsMaxValue.AccessibleDescription = null;
            this.labelPacketsMaxValue.AccessibleName = null;
            resources.ApplyResources(this.labelPacketsMaxValue, "labelPacketsMaxValue");
            this.labelPacketsMaxValue.Font = null;
            this.labelPacketsMaxValue.Name = "labelPacketsMaxValue";
            // 
            // labelPacketsTransmitted
            // 
            this.labelPacketsTransmitted.AccessibleDescription = null;
            this.labelPacketsTransmitted.AccessibleName = null;
            resources.ApplyResources(this.labelPacketsTransmitted, "labelPacketsTransmitted");
            this.labelPacketsTransmitted.Font = null;
            this.labelPacketsTransmitted.Name = "labelPacketsTransmitted";
            // 
            // labelPacketsTransmittedValue
            // 
            this.labelPacketsTransmittedValue.AccessibleDescription = null;
            this.labelPacketsTransmittedValue.AccessibleName = null;
            resources.ApplyResources(this.labelPacketsTransmittedValue, "labelPacketsTransmittedValue");
            this.labelPacketsTransmittedValue.Font = null;
            this.labelPacketsTransmittedValue.Name = "labelPacketsTransmittedValue";
            // 
            // pictureBoxMUC
            // 
            this.pictureBoxMUC.AccessibleDescription = null;
            this.pictureBoxMUC.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxMUC, "pictureBoxMUC");
            this.pictureBoxMUC.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMUC.BackgroundImage = null;
            this.pictureBoxMUC.Font = null;
            this.pictureBoxMUC.ImageLocation = null;
            this.pictureBoxMUC.Name = "pictureBoxMUC";
            this.pictureBoxMUC.TabStop = false;
            this.pictureBoxMUC.MouseLeave += new System.EventHandler(this.pictureBoxMUC_MouseLeave);
            this.pictureBoxMUC.MouseHover += new System.EventHandler(this.pictureBoxMUC_MouseHover);
            // 
            // pictureBoxFile
            // 
            this.pictureBoxFile.AccessibleDescription = null;
            this.pictureBoxFile.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxFile, "pictureBoxFile");
            this.pictureBoxFile.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxFile.BackgroundImage = null;
            this.pictureBoxFile.Font = null;
            this.pictureBoxFile.ImageLocation = null;
            this.pictureBoxFile.Name = "pictureBoxFile";
            this.pictureBoxFile.TabStop = false;
            this.pictureBoxFile.MouseLeave += new System.EventHandler(this.pictureBoxFile_MouseLeave);
            this.pictureBoxFile.MouseHover += new System.EventHandler(this.pictureBoxFile_MouseHover);
            // 
            // labelFilename
            // 
            this.labelFilename.AccessibleDescription = null;
            this.labelFilename.AccessibleName = null;
            resources.ApplyResources(this.labelFilename, "labelFilename");
            this.labelFilename.Font = null;
            this.labelFilename.Name = "labelFilename";
            this.labelFilename.MouseLeave += new System.EventHandler(this.labelFilename_MouseLeave);
            this.labelFilename.MouseHover += new System.EventHandler(this.labelFilename_MouseHover);
            // 
            // pictureBoxDC
            // 
            this.pictureBoxDC.AccessibleDescription = null;
            this.pictureBoxDC.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxDC, "pictureBoxDC");
            this.pictureBoxDC.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxDC.BackgroundImage = null;
            this.pictureBoxDC.Font = null;
            this.pictureBoxDC.ImageLocation = null;
            this.pictureBoxDC.Name = "pictureBoxDC";
            this.pictureBoxDC.TabStop = false;
            this.pictureBoxDC.MouseLeave += new System.EventHandler(this.pictureBoxDC_MouseLeave);
            this.pictureBoxDC.MouseHover += new System.EventHandler(this.pictureBoxDC_MouseHover);
            // 
            // pictureBoxGreenArrow
            // 
            this.pictureBoxGreenArrow.AccessibleDescription = null;
            this.pictureBoxGreenArrow.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxGreenArrow, "pictureBoxGreenArrow");
            this.pictureBoxGreenArrow.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxGreenArrow.BackgroundImage = null;
            this.pictureBoxGreenArrow.Font = null;
            this.pictureBoxGreenArrow.ImageLocation = null;
            this.pictureBoxGreenArrow.Name = "pictureBoxGreenArrow";
            this.pictureBoxGreenArrow.TabStop = false;
            // 
            // UC_File_Transfer_Visualisation
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureBoxMUC);
            this.Controls.Add(this.pictureBoxGreenArrow);
            this.Controls.Add(this.pictureBoxDC);
            this.Controls.Add(this.labelFilename);
            this.Controls.Add(this.labelPacketsTransmittedValue);
            this.Controls.Add(this.labelPacketsTransmitted);
            this.Controls.Add(this.labelPacketsMaxValue);
            this.Controls.Add(this.labelPacketsMax);
            this.Controls.Add(this.labelTransmittedInPercentValue);
            this.Controls.Add(this.labelTower2);
            this.Controls.Add(this.labelRemainInPercent);
            this.Controls.Add(this.pictureBoxFile);
            this.Controls.Add(this.labelRemainInPercentValue);
            this.Controls.Add(this.zg1);
            this.Font = null;
            this.Name = "UC_File_Transfer_Visualisation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMUC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGreenArrow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Chart holding the two overlaid bar pairs built by CreateTwinTower.
        /// </summary>
        private ZedGraph.ZedGraphControl zg1;
        private System.Windows.Forms.Label labelRemainInPercentValue;
        private System.Windows.Forms.PictureBox pictureBoxFile;
        private System.Windows.Forms.Label labelRemainInPercent;
        private System.Windows.Forms.Label labelTower2;
        private System.Windows.Forms.Label labelTransmittedInPercentValue;
        private System.Windows.Forms.PictureBox pictureBoxMUC;
        private System.Windows.Forms.Label labelPacketsMax;
        private System.Windows.Forms.Label labelPacketsMaxValue;
        private System.Windows.Forms.Label labelPacketsTransmitted;
        private System.Windows.Forms.Label labelPacketsTransmittedValue;
        private System.Windows.Forms.Label labelFilename;
        private System.Windows.Forms.PictureBox pictureBoxDC;
        /// <summary>
        /// Never shown. OnPaint uses its bounds as the rectangle in which the GIF arrow is drawn,
        /// and setMUC_ref may widen it.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxGreenArrow;

        #endregion
    }
}
