using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace ProcessMonitor
{
    /// <summary>
    /// <para>
    /// This UserControl is a simplified process status monitoring control. 
    /// It displays a number of StationPoint representing a process in certain System, 
    /// together with a status bar to indicate current station. 
    /// </para>
    /// 
    /// <para>
    /// By default, this control contain no StationPoint when initiated, you must construct 
    /// and pass in a StationPoint Array which has at least a single element before add it to your
    /// application, otherwise it will not work. The first and the last element of the array are 
    /// marked as the first and the last StationPoint when the labels are built.
    /// </para>
    /// 
    /// <para>
    /// To move the focus to a StationPoint, invoke
    /// 
    /// focusStationPoint(StationPoint stationPoint, bool progressLineAffected, bool arrowAffected)
    /// 
    /// </para>
    /// 
    /// <para>
    /// The movement of arrow and progress line runs on a background working thread.
    /// </para>
    /// </summary>
    public class UserControlProcessMonitor : UserControl
    {
        /// <summary>
        /// This is static, so all instances share one language. A switch through any instance
        /// changes it for the labels that every instance builds afterwards.
        /// </summary>
        public static string CurrentLanguageID = "DE";
        #region
        /// <summary>
        /// For represent the original image
        /// </summary>
        private Image originalArrowImage;

        /// <summary>
        /// For represent the original image
        /// </summary>
        private Image originalProgresslineImage;


        /// <summary>
        /// For represent the original image
        /// </summary>
        private Image originalMainlineImage;

        /// <summary>
        /// event delegate
        /// </summary>
        public static event OnStationPointClickedDelegate onStationPointClickedDelegate;

        /// <summary>
        /// event delegate
        /// </summary>
        public delegate void OnStationPointClickedDelegate(StationPoint sp);

        /// <summary>
        /// Total the pixel length of main line.
        /// </summary>
        public int LINE_LENGTH = 700;

       

        /// <summary>
        /// To define the Y axis offset of the station point labels. 
        /// </summary>
        public int STATIONPOINT_Y = 23;

        /// <summary>
        /// Please note SPEED_ACCELERATION must not be set to 0. It will cause a division by zero.
        /// Small value will make the control move fast.
        /// Used to control arrow moving speed.
        /// </summary>
        public int SPEED_ACCELERATION = 50;

        /// <summary>
        /// Please note SPEED_DELAY must not be set to 0. 
        /// Big value will make the control move slowly.
        /// Used to control arrow moving speed.
        /// </summary>
        public int SPEED_DELAY_MAX = 6;

        /// <summary>
        /// Please note SPEED_DELAY must not be set to 0. 
        /// Big value will make the control move slowly.
        /// Used to control arrow moving speed.
        /// </summary>
        public int SPEED_DELAY_MIN = 1;

        /// <summary>
        /// Used to control progress bar speed;
        /// </summary>
        public int JUMP = 10;

        /// <summary>
        /// Used to set how many gap between arrow focus and station point.
        /// </summary>
        public int STATIONPOINT_FOCUS_GAP = 15;

        /// <summary>
        /// Used to set how many gap between progress line and main line.
        /// </summary>
        public int LINES_GAP = 20;
        #endregion

        #region control contructor
        /// <summary>
        /// Creates the control with no stations; currentStationPointList stays null until
        /// buildStationPoints is called.
        /// </summary>
        public UserControlProcessMonitor()
        {
            InitializeComponent();

            init();
        }

        /// <summary>
        /// Construct with StationPoint array.
        /// </summary>
        /// <param name="stationPoint"></param>
        public UserControlProcessMonitor(StationPoint[] stationPoint)
        {
            InitializeComponent();

            buildStationPoints(stationPoint);

            init();
        }

        /// <summary>
        /// Construct with StationPoint array and tool tips.
        /// </summary>
        /// <param name="stationPoint"></param>
        public UserControlProcessMonitor(StationPoint[] stationPoint, string toolTip)
        {
            InitializeComponent();

            buildStationPoints(stationPoint);

            init();
        }


        /// <summary>
        /// Removes the handlers added in init.
        /// </summary>
        ~UserControlProcessMonitor()
        {
            StationPoint.onStationPointClickedDelegate -= new StationPoint.OnStationPointClickedDelegate(onStationPointClicked);
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        /// <summary>
        /// Both events are static, so each instance adds its own handlers.
        /// </summary>
        private void init()
        {
            StationPoint.onStationPointClickedDelegate += new StationPoint.OnStationPointClickedDelegate(onStationPointClicked);
            CommonData.Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
        }
        #endregion 

        /// <summary>
        /// Every instance subscribes in init, so one language switch sets the shared ID and re-lays
        /// out every control. The stations take the new language (text and size) first, because the
        /// control subscribes before they do and the re-layout reuses their stored sizes.
        /// </summary>
        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
            if (currentStationPointList != null)
            {
                foreach (StationPoint sp in currentStationPointList)
                {
                    sp.switchToLanguage(lanId);
                }
            }
            rebuildStationPoints();
        }

        #region Helper Functions

        /// <summary>
        /// Used to control opacity of a image.
        /// </summary>
        /// <param name="imgPic"></param>
        /// <param name="imgOpac"></param>
        /// <returns></returns>
        public static Image setImgOpacity(Image imgPic, float imgOpac)
        {
            // A new ColorMatrix is the identity, so setting Matrix33 only scales alpha: 0.6 keeps
            // 60 % of each pixel's alpha. The result is a new bitmap of the same size; the input
            // image is not changed.
            Bitmap bmpPic = new Bitmap(imgPic.Width, imgPic.Height);
            Graphics gfxPic = Graphics.FromImage(bmpPic);
            System.Drawing.Imaging.ColorMatrix cmxPic = new System.Drawing.Imaging.ColorMatrix();
            cmxPic.Matrix33 = imgOpac;
            System.Drawing.Imaging.ImageAttributes iaPic = new System.Drawing.Imaging.ImageAttributes();
            iaPic.SetColorMatrix(cmxPic, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            gfxPic.DrawImage(imgPic, new Rectangle(0, 0, bmpPic.Width, bmpPic.Height), 0, 0, imgPic.Width, imgPic.Height, GraphicsUnit.Pixel, iaPic);
            gfxPic.Dispose();
            return bmpPic;
        }

        /// <summary>
        /// Runs the action on the thread that owns the control.
        /// </summary>
        private void invokeOnUi(MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }
        #endregion

        /// <summary>
        /// Does nothing until a list has been built.
        /// </summary>
        public void rebuildStationPoints()
        {
            var points = currentStationPointList;
            if (points != null)
            {
                buildStationPoints(points, true);
            }
        }

        #region build, event,adn focus
        public void buildStationPoints(StationPoint[] stationPoint)
        {
            buildStationPoints(stationPoint, false);
        }

        /// <summary>
        /// With rebuild false, the old labels are removed and the arrow image copy is retaken. The
        /// main line is reset to LINE_LENGTH, and new labels are created and measured. With rebuild
        /// true, the existing labels and their stored text sizes are reused and only the X
        /// positions are recalculated, so the array must have been built before.
        /// </summary>
        public void buildStationPoints(StationPoint[] stationPoint, bool rebuild)
        {
            if (!rebuild)
            {  // remove previous stationpoint labels from controls
                if (currentStationPointList != null)
                {
                    foreach (StationPoint sp in currentStationPointList)
                    {
                        var obj = sp.getGUIObject();
                        if (obj is Control)
                        {
                            Controls.Remove(obj as Control);
                        }
                    }
                }
                // make a copy of current images.
                originalArrowImage = (Image)pictureBoxArrow.Image.Clone();
                originalMainlineImage = (Image)pictureBoxMainLine.Image.Clone();
                originalProgresslineImage = (Image)pictureBoxProgressLine.Image.Clone();

                // reset mainline size.
                pictureBoxMainLine.Size = new Size(LINE_LENGTH, pictureBoxMainLine.Size.Height);

                // build st_label objects.
                for (int i = 0; i < stationPoint.Length; i++)
                {
                    // In a one-element array the single station is marked isFirst but not isLast,
                    // because the end check is an else branch.
                    Label st_label = new Label();
                    st_label.AutoSize = true;
                    // The label takes the colour the station had on entry. The station's stored
                    // colour is then reset to neutral, so the two differ until showCurrentColor
                    // runs.
                    st_label.ForeColor = stationPoint[i].color;

                    st_label.Text = stationPoint[i].getName(CurrentLanguageID);
                    st_label.AutoSize = true;

                    Size renderedSize = TextRenderer.MeasureText(st_label.Text, st_label.Font);

                    stationPoint[i].setGUIObject(st_label);
                    stationPoint[i].currentTextRendererSize = renderedSize;
                    stationPoint[i].color = StationPoint.COLOR_NEUTRAL;
                    //attach labels to controls
                    Controls.Add(st_label);

                    // if current station point object has 'isFirst' 'isLast' attribute, specially treat it.
                    if (i == 0)
                    {
                        // mark current as the beginning
                        stationPoint[i].isFirst = true;
                    }
                    else if (i == (stationPoint.Length - 1))
                    {
                        // mark current as the end.
                        stationPoint[i].isLast = true;
                    }
                }
            }

            int sumTextWidth = LINE_LENGTH;

            // remove first and last label's text width.
            if (stationPoint.Length > 0)
            {
                // Value throws if the station has never been built and so has no stored size. For
                // a one-station array, the same width is subtracted twice and there are no middle
                // labels.
                Size firstStartionPointSize = stationPoint[0].currentTextRendererSize.Value;
                Size lastStartionPointSize = stationPoint[stationPoint.Length - 1].currentTextRendererSize.Value;

                sumTextWidth -= (firstStartionPointSize.Width + lastStartionPointSize.Width);
            }


            // summary text width, ignore first and last, because they biger than text size,
            int sumMidWidth = 0;
            int gap = 0;
            int n = 0;
            for (int i = 0; i < stationPoint.Length; i++)
            {
                Size currentStationPointSize = stationPoint[i].currentTextRendererSize.Value;
                if (i != 0 && i != stationPoint.Length - 1)
                {
                    sumMidWidth += currentStationPointSize.Width;
                    n++; // how many available mid st_label
                }
            }


            // calculate total gap
            gap = sumTextWidth - sumMidWidth;

            // search algorithm start from here
            int gap_temp = 0;
            // n is at least 0, so the divisor is never zero. Example: LINE_LENGTH 700, first label
            // 60 px wide, last label 50 px, and three middle labels of 40 px each. Then gap = 700
            // - 110 - 120 = 470 and gap_temp = 470 / 4 = 117. This gives X positions 0, 177, 334
            // and 491, and puts the last label at 3 + 700 - 50 = 653. The truncated remainder and
            // the main line's X offset end up before the last label. If the labels are wider than
            // the line, gap goes negative and the labels overlap.
            gap_temp = gap / (n + 1);// distance between two labels
            int label_posX = 0; // set last label x position in here.
            // calculate X 
            for (int i = 0; i < stationPoint.Length; i++)
            {
                Size currentStationPointSize = stationPoint[i].currentTextRendererSize.Value;

                // calculate current label x
                if (i == 0)
                {
                    stationPoint[i].posX = 0;
                }
                else if (i == stationPoint.Length - 1)
                {
                    /*the last st_label is aligned to the right end of the main line*/
                    stationPoint[i].posX = pictureBoxMainLine.Location.X + (pictureBoxMainLine.Size.Width - currentStationPointSize.Width);
                }
                else
                {
                    stationPoint[i].posX = label_posX + gap_temp;
                }

                // show label and repossess  
                Label temp_st_label = (Label)stationPoint[i].getGUIObject();
                temp_st_label.Location = new Point(stationPoint[i].posX, STATIONPOINT_Y);
                label_posX = stationPoint[i].posX + currentStationPointSize.Width;

            }

            // The caller's array is kept by reference. Its elements were changed in place (label,
            // size, colour, first and last flags), and later calls recolour them.
            currentStationPointList = stationPoint;
            this.Refresh();
        }

        private void onStationPointClicked(StationPoint sp)
        {
            // Hands a click on one of this control's stations on to the static event the wizards
            // subscribe to.
            if (onStationPointClickedDelegate != null && currentStationPointList != null && System.Array.IndexOf(currentStationPointList, sp) >= 0)
                onStationPointClickedDelegate(sp);
        }



        /// <summary>
        /// Store current station point.
        /// </summary>
        public StationPoint currentStationPoint;

        /// <summary>
        /// Store Station points array.
        /// </summary>
        public StationPoint[] currentStationPointList;

        /// <summary>
        /// Focus StationPoint.
        /// </summary>
        /// <param name="stationPoint"></param>
        /// <param name="progressLineAffected"></param>
        /// <param name="arrowAffected"></param>
        public void focusStationPoint(StationPoint stationPoint, bool progressLineAffected, bool arrowAffected)
        {
            if (stationPoint != null)
            {
                // if a background worker already exist
                if (backgroundWorker1 != null)
                {
                    /* cancel asyc change */
                    par.stoped = true;
                    // DoWork never reads CancellationPending, so the old worker's loop ends
                    // through the stoped flag set on its own par object just above. A fresh par is
                    // created below, so the new worker starts with stoped false while the old
                    // worker keeps seeing true. Reusing one object and clearing the flag would let
                    // the old loop run on.
                    backgroundWorker1.CancelAsync();
                }
                /* start asyc change */
                currentStationPoint = stationPoint;

                // Start background working thread special treatment
                par = new delRefBackgroundWorkerToInvokerObj();
                par.stationPoint = stationPoint;
                par.progressLineAffected = progressLineAffected;
                par.arrowAffected = arrowAffected;

                // A new worker is created for every call, and no completion handler is attached.
                backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.WorkerSupportsCancellation = true;

                backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                backgroundWorker1.RunWorkerAsync(par);

            }
        }

        /// <summary>
        /// The argument is not read. A station counts as done when its label X is not beyond the
        /// progress line's width. At width 200, the stations at 0 and 177 from the layout example
        /// are done and the rest are neutral.
        /// </summary>
        private void updateColor(StationPoint stationPoint)
        {
            for (int i = 0; i < currentStationPointList.Length; i++)
            {
                if (currentStationPointList[i].posX <= pictureBoxProgressLine.Size.Width)
                {
                    currentStationPointList[i].color = StationPoint.COLOR_SUCCESS;
                }
                else
                {
                    currentStationPointList[i].color = StationPoint.COLOR_NEUTRAL;
                }

                currentStationPointList[i].showCurrentColor();
            }
        }

        /// <summary>
        /// Used to receive param from backGroundWorker1 and pass them to helper method.
        /// </summary>
        internal class delRefBackgroundWorkerToInvokerObj
        {
            public StationPoint stationPoint;
            public bool progressLineAffected;
            public bool arrowAffected;
            public bool stoped;

            /// <summary>
            /// X position the arrow moves to.
            /// </summary>
            public int posXCenterOfText;
        }

        /// <summary>
        /// Variable is used in backGroundWorker.
        /// Be careful with it, can't use it to share data between threads!
        /// </summary>
        delRefBackgroundWorkerToInvokerObj par;
        BackgroundWorker backgroundWorker1;

        private delegate void delRefProgressCtrlToInvoker_helperDel(object state);


        /// <summary>
        /// Runs on a worker thread. Control moves happen through Invoke, which calls
        /// arrowToStationPoint_helper or progressLineToStationPoint_helper.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the argument passed to the BackgroundWorker.
            delRefBackgroundWorkerToInvokerObj temp_par = (delRefBackgroundWorkerToInvokerObj)e.Argument;

            StationPoint stationPoint = temp_par.stationPoint;
            bool progressLineAffected = temp_par.progressLineAffected;
            bool arrowAffected = temp_par.arrowAffected;
            bool oneRoundDone = false;
            int distance;
            int delay = 1;
            int posXStationPoint;
            Size textSize = TextRenderer.MeasureText(((Control)stationPoint.getGUIObject()).Text, ((Control)stationPoint.getGUIObject()).Font);

            // Puts the arrow's right edge 5 px short of the label's right end. Example: a label at
            // X 177 that is 40 px wide, with an arrow 24 px wide, gives 177 - 24 + 35 = 188. The
            // arrow then spans 188 to 212 and the label ends at 217.
            posXStationPoint = ((Control)stationPoint.getGUIObject()).Location.X - pictureBoxArrow.Size.Width + (textSize.Width - 5);

            // if is first station point, special treatment
            if (stationPoint.isFirst)
            {
                // The first station's target is X 2, the arrow's starting X in the designer,
                // whatever the label's width.
                posXStationPoint = 2;
            }

            // With both flags false nothing moves. The colours are shown again and the arrow is
            // dimmed when it is away from the target.
            if (progressLineAffected || arrowAffected)
            {
                // Restores the full-opacity arrow from the copy taken at build time. This undoes
                // any dimmed image set by an earlier call with both flags false.
                invokeOnUi(delegate { pictureBoxArrow.Image = (Image)originalArrowImage.Clone(); });
                temp_par.posXCenterOfText = posXStationPoint;
                // if arrow pointing right to expected focusing station point.
                if (pictureBoxArrow.Location.X < posXStationPoint)
                {
                    while (pictureBoxArrow.Location.X < posXStationPoint && !temp_par.stoped)
                    {
                        distance = System.Math.Abs(pictureBoxArrow.Location.X - posXStationPoint);

                        try
                        {
                            if (this.InvokeRequired)
                            {
                                /*some codes here will sometimes crash when abourting worker thread, just enclose them in try-catch staff*/
                                delRefProgressCtrlToInvoker_helperDel currentMethod = arrowToStationPoint_helper;
                                // Invoke blocks until the UI thread has run the step, so the loop
                                // condition afterwards already sees the moved arrow.
                                this.Invoke(currentMethod, new object[] { temp_par });

                                // The delay in ms shrinks as the arrow closes in. With
                                // SPEED_ACCELERATION 50, a distance of 300 gives 6, which is also
                                // the max, and 100 gives 2. A distance under 50 gives 0, which is
                                // raised to SPEED_DELAY_MIN of 1.
                                delay = distance / SPEED_ACCELERATION;// speed_controller will lose access when pause.
                                if (delay < SPEED_DELAY_MIN)
                                {
                                    delay = SPEED_DELAY_MIN;
                                }
                                else if (delay > SPEED_DELAY_MAX)
                                {
                                    delay = SPEED_DELAY_MAX;
                                }
                                Thread.Sleep(delay);
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch
                        { // stop moving here
                            break;
                        }

                        // while call self update color will have a fade process, while call outside will cause 
                        // color change at once. It bother optical apperance.
                        if (!oneRoundDone)
                        {
                            // Runs after every step, so the labels switch to done as the bar
                            // passes them.
                            invokeOnUi(delegate { updateColor(stationPoint); });
                        }

                    }
                }
                else
                {
                    if (pictureBoxArrow.Location.X > posXStationPoint)
                    {
                        while (pictureBoxArrow.Location.X > posXStationPoint && !temp_par.stoped)
                        {
                            distance = System.Math.Abs(pictureBoxArrow.Location.X - posXStationPoint);
                            try
                            {
                                if (this.InvokeRequired)
                                {
                                    /*some codes here will sometimes crash when abourting worker thread, just enclose them in try-catch staff*/
                                    delRefProgressCtrlToInvoker_helperDel currentMethod = arrowToStationPoint_helper;
                                    this.Invoke(currentMethod, new object[] { temp_par });

                                    delay = distance / SPEED_ACCELERATION;// speed_controller will lose access when pause.
                                    if (delay < SPEED_DELAY_MIN)
                                    {
                                        delay = SPEED_DELAY_MIN;
                                    }
                                    else if (delay > SPEED_DELAY_MAX)
                                    {
                                        delay = SPEED_DELAY_MAX;
                                    }
                                    Thread.Sleep(delay);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            catch
                            { // stop moving here
                                break;
                            }

                            // while call self update color will have a fade process, while call outside will cause 
                            // color change at once. It bother optical apperance.
                            if (!oneRoundDone)
                            {
                                invokeOnUi(delegate { updateColor(stationPoint); });
                            }
                        }
                    }
                    else
                    { // Station Point, in current optical status provided by progress line and arrow.

                        if (this.InvokeRequired)
                        {
                            delRefProgressCtrlToInvoker_helperDel currentMethod = progressLineToStationPoint_helper;
                            this.Invoke(currentMethod, new object[] { temp_par });
                        }
                    }
                }
                // explicitly set current station point color although it is done
                invokeOnUi(delegate { ((Control)stationPoint.getGUIObject()).ForeColor = StationPoint.COLOR_FOCUSED; });
            }
            else
            {
                // hide arrow while progress line, because, keep it in last point. 
                // changed color of all station points.
                invokeOnUi(delegate
                {
                    for (int i = 0; i < currentStationPointList.Length; i++)
                    {
                        currentStationPointList[i].showCurrentColor();
                    }
                });

                Point arrowLocation = pictureBoxArrow.Location;
                distance = System.Math.Abs(arrowLocation.X - posXStationPoint);

                // Within 15 px the arrow is shown at full opacity. Further away it is drawn at 60
                // % alpha, to show that it is not on the focused station.
                invokeOnUi(delegate
                {
                    if (distance <= STATIONPOINT_FOCUS_GAP)
                    {
                        pictureBoxArrow.Image = (Image)originalArrowImage.Clone();
                    }
                    else
                    {
                        // !distance <= gap, add opacity change effect. 
                        pictureBoxArrow.Image = UserControlProcessMonitor.setImgOpacity((Image)originalArrowImage.Clone(), 0.6F);
                    }

                    stationPoint.showFocusedColor();
                });
            }
        }



        /// <summary>
        /// Moves the arrow one step towards the focused StationPoint and, if requested, 
        /// the progress line with it. 
        /// </summary>
        /// <param name="obj"></param>
        private void arrowToStationPoint_helper(object obj)
        {
            delRefBackgroundWorkerToInvokerObj temp_par = (delRefBackgroundWorkerToInvokerObj)obj;

            StationPoint stationPoint = temp_par.stationPoint;
            bool progressLineAffected = temp_par.progressLineAffected;

            int result;
            int progressLineWidth;
            int distance;

            if (pictureBoxArrow.Location.X < temp_par.posXCenterOfText)
            {
                result = pictureBoxArrow.Location.X + JUMP;

                // check right border
                if (result > pictureBoxMainLine.Size.Width - 16)
                {
                    result = pictureBoxMainLine.Size.Width - 16;
                }
                else if (result > temp_par.posXCenterOfText)
                {
                    // if station point is the last one, special treatment
                    if (stationPoint.isLast)
                    {
                        // Snaps the arrow to the right end of the main line: 3 + 700 - 24 = 679
                        // with the designer sizes.
                        result = pictureBoxMainLine.Location.X + pictureBoxMainLine.Size.Width - pictureBoxArrow.Size.Width;
                    }
                    else
                    {
                        result = temp_par.posXCenterOfText;
                    }
                }
                // move arrow points to right
                pictureBoxArrow.Location = new Point(result, pictureBoxArrow.Location.Y);

                if (progressLineAffected)
                {
                    /* set progress line */
                    distance = System.Math.Abs(pictureBoxArrow.Location.X - pictureBoxMainLine.Size.Width);

                    // Within LINES_GAP of the main line's right end, the bar fills the whole line;
                    // otherwise it ends at the arrow's centre. Example: an arrow at 188 that is 24
                    // px wide gives width 200. An arrow at 684 is 16 px from 700, so it gives 700.
                    if (distance <= LINES_GAP)
                    {
                        progressLineWidth = pictureBoxMainLine.Size.Width;
                    }
                    else
                    {
                        progressLineWidth = pictureBoxArrow.Location.X + (pictureBoxArrow.Size.Width / 2);
                    }

                    // move progress line point to right
                    pictureBoxProgressLine.Size = new Size(progressLineWidth, pictureBoxProgressLine.Size.Height);

                    // check whether progress line meet arrow currently
                    for (int i = 0; i < currentStationPointList.Length; i++)
                    {
                        // Only stations within STATIONPOINT_FOCUS_GAP of the new arrow X are
                        // touched here; moving right marks them done.
                        distance = System.Math.Abs(currentStationPointList[i].posX - result);

                        if (distance <= STATIONPOINT_FOCUS_GAP)
                        {
                            currentStationPointList[i].color = StationPoint.COLOR_SUCCESS;
                            currentStationPointList[i].showCurrentColor();
                        }
                    }
                }
            }
            else
            {
                // check left border
                result = pictureBoxArrow.Location.X - JUMP;
                // Moves to the left stop exactly on the target; there is no border or last-station
                // case on this side.
                if (result < temp_par.posXCenterOfText)
                {
                    result = temp_par.posXCenterOfText;
                }

                pictureBoxArrow.Location = new Point(result, pictureBoxArrow.Location.Y);

                if (progressLineAffected)
                {
                    /* set progress line */
                    distance = System.Math.Abs(pictureBoxArrow.Location.X - pictureBoxMainLine.Size.Width);

                    if (distance <= LINES_GAP)
                    {
                        progressLineWidth = pictureBoxMainLine.Size.Width;
                    }
                    else
                    {
                        progressLineWidth = pictureBoxArrow.Location.X + (pictureBoxArrow.Size.Width / 2);
                    }

                    // move progress line point to left
                    pictureBoxProgressLine.Size = new Size(progressLineWidth, pictureBoxProgressLine.Size.Height);

                    // check whether progress line meet arrow currently
                    for (int i = 0; i < currentStationPointList.Length; i++)
                    {
                        distance = System.Math.Abs(currentStationPointList[i].posX - result);

                        if (distance <= STATIONPOINT_FOCUS_GAP)
                        {
                            // Moving left turns stations near the arrow back to neutral.
                            currentStationPointList[i].color = StationPoint.COLOR_NEUTRAL;
                            currentStationPointList[i].showCurrentColor();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Used when the arrow already sits on the target. The arrow does not move; only the bar
        /// width and the station colours are set.
        /// </summary>
        private void progressLineToStationPoint_helper(object obj)
        {
            delRefBackgroundWorkerToInvokerObj temp_par = (delRefBackgroundWorkerToInvokerObj)obj;

            StationPoint stationPoint = temp_par.stationPoint;

            int result;
            int distance;

            /* set progress line */
            distance = System.Math.Abs(pictureBoxArrow.Location.X - pictureBoxMainLine.Size.Width);

            if (distance <= LINES_GAP)
            {
                result = pictureBoxMainLine.Size.Width;
            }
            else
            {
                result = pictureBoxArrow.Location.X + (pictureBoxArrow.Size.Width / 2);
            }

            // move progress line point to right
            pictureBoxProgressLine.Size = new Size(result, pictureBoxProgressLine.Size.Height);

            // check whether progress line meet arrow currently
            for (int i = 0; i < currentStationPointList.Length; i++)
            {
                // Unlike updateColor, only stations within STATIONPOINT_FOCUS_GAP of the arrow are
                // marked done here. Every other station is set to neutral, whether passed or not.
                distance = System.Math.Abs(currentStationPointList[i].posX - pictureBoxArrow.Location.X);

                if (distance <= STATIONPOINT_FOCUS_GAP)
                {
                    currentStationPointList[i].color = StationPoint.COLOR_SUCCESS;
                }
                else
                {
                    currentStationPointList[i].color = StationPoint.COLOR_NEUTRAL;
                }

                currentStationPointList[i].showCurrentColor();

            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StationPoint.onStationPointClickedDelegate -= new StationPoint.OnStationPointClickedDelegate(onStationPointClicked);
                CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProcessMonitor));
            this.pictureBoxArrow = new System.Windows.Forms.PictureBox();
            this.pictureBoxProgressLine = new System.Windows.Forms.PictureBox();
            this.pictureBoxMainLine = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgressLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainLine)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxArrow
            // 
            this.pictureBoxArrow.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxArrow.Image = ( (System.Drawing.Image)( resources.GetObject("pictureBoxArrow.Image") ) );
            this.pictureBoxArrow.Location = new System.Drawing.Point(2, 0);
            this.pictureBoxArrow.Name = "pictureBoxArrow";
            this.pictureBoxArrow.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArrow.TabIndex = 18;
            this.pictureBoxArrow.TabStop = false;
            // 
            // pictureBoxProgressLine
            // 
            this.pictureBoxProgressLine.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxProgressLine.Image = ( (System.Drawing.Image)( resources.GetObject("pictureBoxProgressLine.Image") ) );
            this.pictureBoxProgressLine.Location = new System.Drawing.Point(3, 10);
            this.pictureBoxProgressLine.Name = "pictureBoxProgressLine";
            this.pictureBoxProgressLine.Size = new System.Drawing.Size(0, 10);
            this.pictureBoxProgressLine.TabIndex = 14;
            this.pictureBoxProgressLine.TabStop = false;
            // 
            // pictureBoxMainLine
            // 
            this.pictureBoxMainLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBoxMainLine.Image = ( (System.Drawing.Image)( resources.GetObject("pictureBoxMainLine.Image") ) );
            this.pictureBoxMainLine.Location = new System.Drawing.Point(3, 10);
            this.pictureBoxMainLine.Name = "pictureBoxMainLine";
            this.pictureBoxMainLine.Size = new System.Drawing.Size(700, 10);
            this.pictureBoxMainLine.TabIndex = 12;
            this.pictureBoxMainLine.TabStop = false;
            // 
            // UserControlProcessMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureBoxArrow);
            this.Controls.Add(this.pictureBoxProgressLine);
            this.Controls.Add(this.pictureBoxMainLine);
            this.Name = "UserControlProcessMonitor";
            this.Size = new System.Drawing.Size(707, 39);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgressLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainLine)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private IContainer components;

        /// <summary>
        /// Display the arrow pointing to the focused station point.
        /// </summary>
        public PictureBox pictureBoxArrow;

        /// <summary>
        /// Display Progress.
        /// </summary>
        public PictureBox pictureBoxProgressLine;

        /// <summary>
        /// Display a gray line as a background. 
        /// </summary>
        public PictureBox pictureBoxMainLine;
    }
}
