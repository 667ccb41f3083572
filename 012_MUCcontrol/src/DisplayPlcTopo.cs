/*
 * Shows a PLC node topology in a read-only grid with seven levels, where each level gets a band of
 * five rows of 64 node cells, plus a level column and a count column. PrepareGrid builds the
 * columns and rows once. ShowTopo then fills the cells from the PlcTopo level queries, stores each
 * node's grid position in its x and y, and puts the node itself into the cell Tag. A left click or
 * the context menu redraws with one node's parents and children in blue. The radio buttons give
 * the tree nodes of one level distinct pool colours that their descendants inherit, and choosing a
 * server ID in the combo box makes that node's cell blink through a System.Timers timer whose
 * ticks are marshalled onto the UI thread. The click, menu and combo-box handlers rely on ShowTopo
 * having run first, because they read the cell Tags and node coordinates it writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol {
    public class DisplayPlcTopo : Form {
        /// <summary>
        /// Blink period in milliseconds; the tick handler writes it back into the timer's Interval
        /// on every tick.
        /// </summary>
        const int CellBlinkingTimerInterval = 500;
        /// <summary>
        /// Language code read by PrepareGrid and getToolTipText; any value other than "DE" yields
        /// English text.
        /// </summary>
        String CurrentLanguageID = CommonResources.CurrentLanguageID;
        int maxWidth = Screen.PrimaryScreen.Bounds.Width - 2;
        int maxHeight = Screen.PrimaryScreen.Bounds.Height - 40;

        /// <summary>
        /// Fallback colour for nodes without children; the constructor also paints it onto the
        /// legend panel, replacing the colour the designer set there.
        /// </summary>
        Color SimpleNodeColor = Color.YellowGreen;
        /// <summary>
        /// Fallback colour for nodes with children, that is NodeList.Count &gt; 0.
        /// </summary>
        Color TreeNodeColor = Color.Green;

        /// <summary>
        /// Topology to display; it must be set before PrepareGrid runs, because PrepareGrid reads
        /// it.
        /// </summary>
        PlcTopo TopoList = null;

        //*******************************************
        Color resetC = Color.YellowGreen;
        //*******************************************

        //*******************************************
        ColorPool colorPoolTopquery = new ColorPool();
        /// <summary>
        /// There is one pool per level from 1 to 6, so each level hands out its group colours from
        /// the head of the list independently of the others; ShowTopo clears all of them first.
        /// Level 7 has no pool, so its nodes can only inherit colours.
        /// </summary>
        ColorPool colorPoolLevel02query = new ColorPool();
        ColorPool colorPoolLevel03query = new ColorPool();
        ColorPool colorPoolLevel04query = new ColorPool();
        ColorPool colorPoolLevel05query = new ColorPool();
        ColorPool colorPoolLevel06query = new ColorPool();
        //*******************************************
        private DataGridView.HitTestInfo info;
        /// <summary>
        /// Raises Elapsed on a worker thread, which is why the handler re-invokes itself on the
        /// form's thread; the timer stays stopped until enableCellBlinkingTimer runs.
        /// </summary>
        private System.Timers.Timer cellBlinkingTimer;
        /// <summary>
        /// Cell currently blinking for the combo-box choice; null while nothing is chosen.
        /// </summary>
        private Selection selection;
        /// <summary>
        /// Signature matching Elapsed, used to marshal a tick onto the UI thread through Invoke.
        /// </summary>
        private delegate void onCellBlinkingDelegate(object sender, System.Timers.ElapsedEventArgs e);
        /// <summary>
        /// Counts grid paints since the last blink toggle; the tick handler toggles only when the
        /// count is above 0, then resets it to 0.
        /// </summary>
        private int onPaintEnteredCounter = 0;

        /// <summary>
        /// Owns the context menu and the tooltip created in InitializeComponent; disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button button1;
        private DataGridView dataGridView1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem zeigeZugehörigeToolStripMenuItem;
        private ToolStripMenuItem resetToolStripMenuItem;
        private ComboBox comboBox1;
        private Label label1;
        private Button button2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private Label label2;
        private Label labelSymbolOfSingleDev;
        private Label labelSymbolOfParentDev;
        private Panel panelSymbolOfSingleDev;
        private Panel panelSymbolOfParentDev;
        private ToolStripMenuItem gerätDatenInDieZwischenablageToolStripMenuItem;
        private ToolTip toolTipInfo;
        private PictureBox pictureBoxInfo;

        // ==========================================
        public DisplayPlcTopo(PlcTopo TopoList_, string DC_ServerId) {
            // The designer sets radioButton1 to checked before it attaches the CheckedChanged
            // handler, so no ShowTopo runs here while TopoList is still null.
            InitializeComponent();

            // Follows global language switches; Dispose removes this subscription again.
            Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            // Applies the current language once at start-up, before PrepareGrid picks the column
            // names from CurrentLanguageID.
            switchToLanguage(CurrentLanguageID);

            // Appends the DC server ID to the title loaded from the resources.
            this.Text = this.Text +"         DC Server-ID:" + DC_ServerId;
            
            //Darstellungsfarben Einfach Knoten und Parent
            this.panelSymbolOfSingleDev.BackColor = this.SimpleNodeColor;
            // The legend panels take the same colours that ShowTopo uses for single nodes and
            // parent nodes.
            this.panelSymbolOfParentDev.BackColor = this.TreeNodeColor;

            TopoList = TopoList_;
            // This must come after TopoList is set, because PrepareGrid ends with ShowTopo and
            // fills the combo box from TopoList.
            PrepareGrid();

            // Created last; nothing before this uses it, and Interval and Enabled are set only
            // when a server ID is chosen.
            cellBlinkingTimer = new System.Timers.Timer();
            cellBlinkingTimer.Elapsed += this.CellBlinkingTimerHandler;
        }

        // ==========================================
        public void switchToLanguage(string lanId) {
            // Stores the code for later grid text. The column names built in PrepareGrid stay as
            // they were, while the tooltip texts follow the new language on the next ShowTopo.
            CurrentLanguageID = lanId;

            CommonResources.refreshComponentLanguages(this, null);
        }
        //*******************************************
        private void PrepareGrid() {
            // Builds the fixed layout: column 0 shows the level, column 1 the node count, and
            // columns 2 to 65 hold one node each; 35 rows give each of the seven levels a band of
            // five rows.
            this.dataGridView1.Columns.Clear();

            DataGridViewColumn c = new DataGridViewColumn();
            c.Width = 50;
            c.CellTemplate = new DataGridViewTextBoxCell();
            dataGridView1.Columns.Add(c);

            DataGridViewColumn cnt = new DataGridViewColumn();
            cnt.Width = 50;
            cnt.CellTemplate = new DataGridViewTextBoxCell();
            dataGridView1.Columns.Add(cnt);

            // Only the header names depend on the language; anything other than "DE" gets the
            // English names.
            switch (CurrentLanguageID) {
                case "EN":
                default:
                    {
                        c.Name = "Level";
                        cnt.Name = "Count";
                        break;
                    }
                case "DE":
                    {
                        c.Name = "Ebene";
                        cnt.Name = "Anzahl";
                        break;
                    }
            }

            // Creates 64 node columns named with a three-digit index, C000 to C063; ShowTopo wraps
            // to the next row of a band after these 64 cells.
            for (int i = 0; i < 64; i++) {
                DataGridViewColumn dgvC = new DataGridViewColumn();
                dgvC.Name = "    C" + i.ToString(("D3"));
                dgvC.Width = 18;
                dgvC.CellTemplate = new DataGridViewTextBoxCell();
                dataGridView1.Columns.Add(dgvC);
            }


            // Alternates 0 and 1 per level so neighbouring bands differ in background: levels 1,
            // 3, 5 and 7 get ControlLightLight, and levels 2, 4 and 6 get ControlLight.
            int bgColor = 0;                                                  //for bgcolor
            //alle 5 Zeilen einer Ebene Farbe ändern
            for (int row = 0; row < 7; row++) {
                // These four rows plus the one added after the loop make five per band. Counting
                // levels from 0, level n occupies rows 5n to 5n+4.
                for (int i = 0; i < 4; i++) {
                    DataGridViewRow r = new DataGridViewRow();
                    r.Height = 20;
                    //--------------- for bgColor
                    if (bgColor == 0) {
                        r.DefaultCellStyle.BackColor = SystemColors.ControlLightLight;
                    } else {
                        r.DefaultCellStyle.BackColor = SystemColors.ControlLight;
                    }
                    //---------------

                    this.dataGridView1.Rows.Add(r);
                }

                // Fifth row of the band, styled the same way as the other four.
                DataGridViewRow rLastRow = new DataGridViewRow();
                rLastRow.Height = 20;
                //--------------- for bgColor
                if (bgColor == 0) {
                    rLastRow.DefaultCellStyle.BackColor = SystemColors.ControlLightLight;
                } else {
                    rLastRow.DefaultCellStyle.BackColor = SystemColors.ControlLight;
                }
                //---------------
                this.dataGridView1.Rows.Add(rLastRow);

                //for BGColor
                if (bgColor++ > 0) {
                    // Post-increment test: 0 becomes 1 and is kept, while 1 becomes 2 and is reset
                    // to 0.
                    bgColor = 0;
                }
            }


            // First fill with no selection; radioButton1 is checked by the designer, so the tree
            // nodes of level 1 start out with pool colours.
            ShowTopo(null);
            // The combo-box entries are the server IDs in FlatListSidQuery order;
            // comboBox1_SelectedIndexChanged later looks each one up in TopoList.Values.
            foreach (PlcNodeChild p in TopoList.FlatListSidQuery) {
                comboBox1.Items.Add(p.ServerId);
            }
        }
        //*******************************************
        private void button1_Click(object sender, EventArgs e) {
            // Reports Abort to a ShowDialog caller before the form closes.
            DialogResult = DialogResult.Abort;
            Close();
        }
        //*******************************************
        private Color color(PlcNodeChild nc, bool fromColorPoolIfNecessary, ColorPool colorPool, Color defaultColor) {
            // Picks a node's colour and records it in groupColor so its children can inherit it.
            // It returns a new pool colour when the level's radio button is on. Otherwise it
            // returns the parent's recorded group colour, or else the default, with groupColor
            // cleared. Example: with level 3 chosen, a level-3 parent gets Maroon from its cleared
            // pool, and its level-4 child then finds ParentNode.groupColor = Maroon and takes it
            // as well.
            Color rgbColor;
            if (fromColorPoolIfNecessary && colorPool != null) {
                rgbColor = colorPool.nextColor();
                nc.groupColor = rgbColor;
            } else if (nc.ParentNode != null && nc.ParentNode.groupColor.HasValue) {
                rgbColor = nc.ParentNode.groupColor.Value;
                nc.groupColor = rgbColor;
            } else {
                rgbColor = defaultColor;
                // Clearing keeps a colour from an earlier pass from reaching this node's children.
                nc.groupColor = null;
            }

            return rgbColor;
        }
        //*******************************************
        private string getToolTipText(PlcNodeChild nc) {
            // Builds a multi-line text with the node's IDs, child count, status bits, first and
            // last contact times and ComQuality; a missing contact time prints as empty. The
            // clipboard menu item copies this same text.
            string toolTipText = "";

            // Any language code other than "DE" falls into the English branch.
            switch (this.CurrentLanguageID) {
                case "EN":
                default: {
                        toolTipText = "Server-ID=" + nc.ServerId
                                + Environment.NewLine
                                + "Parent-ID=" + nc.ParentNodeId
                                + Environment.NewLine
                                + "Node-ID=" + nc.NodeId
                                + Environment.NewLine
                                + "Count ChildNodes=" + nc.NodeList.Count
                                + Environment.NewLine
                                + "Status-Bits=" + nc.StatusBitsFormatted
                                + Environment.NewLine
                                + "Time of first contact=" + (nc.FirstContactDt == null ? "" : nc.FirstContactDt.Value.ToString())
                                + Environment.NewLine
                                + "Time of last contact=" + (nc.LastContactDt == null ? "" : nc.LastContactDt.Value.ToString())
                                + Environment.NewLine
                                + "Average bit rate=" + nc.ComQuality + " Byte/s";

                        break;
                    }
                case "DE": {
                        toolTipText = "Server-ID=" + nc.ServerId
                                + Environment.NewLine
                                + "Parent-ID=" + nc.ParentNodeId
                                + Environment.NewLine
                                + "Node-ID=" + nc.NodeId
                                + Environment.NewLine
                                + "Anzahl weiterer Kindknoten=" + nc.NodeList.Count
                                + Environment.NewLine
                                + "Status-Bits=" + nc.StatusBitsFormatted
                                + Environment.NewLine
                                + "Zeitpunkt des ersten Kontakts=" + (nc.FirstContactDt == null ? "" : nc.FirstContactDt.Value.ToString())
                                + Environment.NewLine
                                + "Zeitpunkt des letzten Kontakts=" + (nc.LastContactDt == null ? "" : nc.LastContactDt.Value.ToString())
                                + Environment.NewLine
                                + "Durchschnittliche Bitrate=" + nc.ComQuality + " Byte/s";

                        break;
                    }
            }


            return toolTipText;
        }
        //*******************************************
        private void ShowTopo(PlcNodeChild selected) {
            //Farben zurücksetzen
            colorPoolTopquery.clearUsedColors();
            // Together with the line above, this empties every pool before each fill, so each
            // redraw hands out colours from the head of the list again and the same node order
            // gets the same colours.
            colorPoolLevel02query.clearUsedColors();
            colorPoolLevel03query.clearUsedColors();
            colorPoolLevel04query.clearUsedColors();
            colorPoolLevel05query.clearUsedColors();
            colorPoolLevel06query.clearUsedColors();

            //Ebene 1
            int row = 0;            //Startwert 0
            // Layout state shared by all seven blocks: row is the first row of the level's band, 5
            // * (level - 1); bonusRow counts the wraps within that band; maxCol is the next node
            // column, starting at 2.
            int bonusRow = 0;
            int maxCol = 2;         //Startwert 2
            // The level label and node count go into the band's first row; the count comes from
            // PlcTree, while the cells are filled from topquery.
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "01";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.PlcTree.Count.ToString();
            // Each node is handled once per pass: its groupColor is reset, and then a colour is
            // chosen either by selection mode or by the level's radio button.
            foreach (var nc in TopoList.topquery) {
                nc.groupColor = null;

                // The first time a node is drawn, its cell's own style colour is kept as the
                // colour the blink handler alternates with. It is read from the cell's Style
                // before this pass paints the cell, not from the row's DefaultCellStyle.
                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                // Selection mode: the parents and children of the selected node turn blue, every
                // other node gets the plain tree or single colour, and no group colours are set.
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    Color rgbColor;
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        if (this.radioButton1.Checked) {
                            rgbColor = colorPoolTopquery.nextColor();
                            nc.groupColor = rgbColor;

                        } else {
                            rgbColor = this.TreeNodeColor;
                            nc.groupColor = null;
                        }
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    } else {
                        // Einfach Knoten
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                    }
                }
                // MouseDown, the combo box and the final blue marking use these stored coordinates
                // to find the node's cell again.
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                // The Tag links the cell back to its node for clicks and the context menu.
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                // Wraps after 64 nodes. After the 64th node maxCol is 66, and (66 - 2) % 64 is 0,
                // so the 65th node lands in column 2 of the band's next row.
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }


            //Ebene 2
            row = 5;            //Startwert 5
            // The level 2 band starts at row 5. From here on, colours come through color(), so a
            // tree node takes a pool colour when radioButton2 is checked and otherwise inherits
            // its parent's group colour.
            bonusRow = 0;
            maxCol = 2;         //Startwert 2
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "02";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.Level02.Count.ToString();
            foreach (var nc in TopoList.level02query) {
                nc.groupColor = null;

                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    // Single nodes never draw from the pool, but they still inherit a parent's
                    // group colour, so a coloured subtree shows the same colour all the way down
                    // to its leaves.
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        Color rgbColor = color(nc, this.radioButton2.Checked, colorPoolLevel02query, this.TreeNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;

                    } else {
                        // Einfach Knoten
                        Color rgbColor = color(nc, false, null, this.SimpleNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    }
                }
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }


            //Ebene 3
            row = 10;            //Startwert 10
            // Level 3 band, rows 10 to 14, coloured from its own pool when radioButton3 is
            // checked.
            bonusRow = 0;
            maxCol = 2;         //Startwert 2
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "03";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.Level03.Count.ToString();
            foreach (var nc in TopoList.level03query) {
                nc.groupColor = null;

                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        Color rgbColor = color(nc, this.radioButton3.Checked, colorPoolLevel03query, this.TreeNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;

                    } else {
                        // Einfach Knoten
                        Color rgbColor = color(nc, false, null, this.SimpleNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    }
                }
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }


            //Ebene 4
            row = 15;            //Startwert 15
            // Level 4 band, rows 15 to 19, with its own pool behind radioButton4.
            bonusRow = 0;
            maxCol = 2;         //Startwert 2
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "04";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.Level04.Count.ToString();
            foreach (var nc in TopoList.level04query) {
                nc.groupColor = null;

                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        Color rgbColor = color(nc, this.radioButton4.Checked, colorPoolLevel04query, this.TreeNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;

                    } else {
                        // Einfach Knoten
                        Color rgbColor = color(nc, false, null, this.SimpleNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    }
                }
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }


            //Ebene 5
            row = 20;            //Startwert 20
            // Level 5 band, rows 20 to 24, with its own pool behind radioButton5.
            bonusRow = 0;
            maxCol = 2;         //Startwert 2
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "05";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.Level05.Count.ToString();
            foreach (var nc in TopoList.level05query) {
                nc.groupColor = null;

                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        Color rgbColor = color(nc, this.radioButton5.Checked, colorPoolLevel05query, this.TreeNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;

                    } else {
                        // Einfach Knoten
                        Color rgbColor = color(nc, false, null, this.SimpleNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    }
                }
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }


            //Ebene 6
            row = 25;            //Startwert 25
            // Level 6 band, rows 25 to 29; radioButton6 controls the last level that has a pool.
            bonusRow = 0;
            maxCol = 2;         //Startwert 2
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "06";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.Level06.Count.ToString();
            foreach (var nc in TopoList.level06query) {
                nc.groupColor = null;

                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        Color rgbColor = color(nc, this.radioButton6.Checked, colorPoolLevel06query, this.TreeNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;

                    } else {
                        // Einfach Knoten
                        Color rgbColor = color(nc, false, null, this.SimpleNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    }
                }
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }


            //Ebene 7
            row = 30;            //Startwert 30
            // Level 7 band, rows 30 to 34; its tree nodes pass false to color(), so they can only
            // inherit a colour or take the default.
            bonusRow = 0;
            maxCol = 2;         //Startwert 2
            this.dataGridView1.Rows[row + bonusRow].Cells[0].Value = "07";
            this.dataGridView1.Rows[row + bonusRow].Cells[1].Value = TopoList.Level07.Count.ToString();
            foreach (var nc in TopoList.level07query) {
                nc.groupColor = null;

                if (!nc.defaultBackgroundColor.HasValue) {
                    nc.defaultBackgroundColor = this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor;
                }
                if (selected != null) {
                    if (selected.IsParentOf(nc) || selected.IsChildOf(nc)) {
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = Color.Blue;
                    } else {
                        if (nc.NodeList.Count > 0) {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.TreeNodeColor;
                        } else {
                            this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = this.SimpleNodeColor;
                        }
                    }
                } else {
                    if (nc.NodeList.Count > 0) {
                        // TreeNode
                        Color rgbColor = color(nc, false, null, this.TreeNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;

                    } else {
                        // Einfach Knoten
                        Color rgbColor = color(nc, false, null, this.SimpleNodeColor);
                        this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Style.BackColor = rgbColor;
                    }
                }
                nc.x = maxCol;
                nc.y = (row + bonusRow);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].Tag = nc;
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ToolTipText = getToolTipText(nc);
                this.dataGridView1.Rows[row + bonusRow].Cells[maxCol].ContextMenuStrip = this.contextMenuStrip1;

                maxCol++;
                if ((maxCol - 2) % 64 == 0) {
                    bonusRow++;
                    maxCol = 2;
                }
            }

            //Summe
            this.dataGridView1.Rows[34].Cells[0].Value = "Sum";
            // Row 34 is the grid's last row and the fifth row of the level-7 band; the total comes
            // from TopoList.Count.
            this.dataGridView1.Rows[34].Cells[1].Value = TopoList.Count.ToString();

            //Auswahl markieren
            if (selected != null) {
                // Marked last so the selected node's own cell ends up blue. This uses the x and y
                // set in this pass when the node appears in one of the level queries.
                this.dataGridView1.Rows[selected.y].Cells[selected.x].Style.BackColor = Color.Blue;
            }
        }
        //*******************************************
        private void resetMarkedLayers(bool show) {
            // Unchecking raises CheckedChanged, but those handlers redraw only when a button
            // becomes checked, so clearing all six causes no redraw; the show argument decides
            // whether one follows.
            this.radioButton1.Checked = false;
            this.radioButton2.Checked = false;
            this.radioButton3.Checked = false;
            this.radioButton4.Checked = false;
            this.radioButton5.Checked = false;
            this.radioButton6.Checked = false;
            if (show)
                ShowTopo(null);
        }

        /// <summary>
        /// Timer ticks arrive on a worker thread; the first branch re-enters this method
        /// synchronously on the UI thread through Invoke, with the same arguments.
        /// </summary>
        private void CellBlinkingTimerHandler(object sender, System.Timers.ElapsedEventArgs e) {
            try {
                if (this.InvokeRequired) {
                    onCellBlinkingDelegate methodDelegate = new onCellBlinkingDelegate(this.CellBlinkingTimerHandler);
                    object[] param = { sender, e };
                    this.Invoke(methodDelegate, param);
                } else {
                    // Does nothing after disableCellBlinkingTimer has run or once the combo-box
                    // choice has been cleared.
                    if (this.cellBlinkingTimer.Enabled && selection != null) {
                        // Skips the toggle unless the grid has painted since the last one.
                        if (onPaintEnteredCounter > 0) {
                            Color currentCellColor;
                            // The on colour is the node's group colour when it has one, otherwise
                            // the colour recorded when the node was chosen.
                            if (selection.selectedPlcNodeChild.groupColor != null) {
                                currentCellColor = (Color)selection.selectedPlcNodeChild.groupColor;
                            } else {
                                currentCellColor = selection.currentCellColor;
                            }
                            // Two-state toggle: the default colour becomes the on colour and back
                            // again. If the cell shows neither, for example because ShowTopo
                            // repainted it, that colour is adopted as the new recorded colour and
                            // this tick does not toggle.
                            if (selection.selectedDataGridViewCell.Style.BackColor == selection.selectedPlcNodeChild.defaultBackgroundColor) {
                                selection.selectedDataGridViewCell.Style.BackColor = currentCellColor;
                            } else if (selection.selectedDataGridViewCell.Style.BackColor == currentCellColor) {
                                selection.selectedDataGridViewCell.Style.BackColor = (Color)selection.selectedPlcNodeChild.defaultBackgroundColor;
                            } else {
                                selection.currentCellColor = selection.selectedDataGridViewCell.Style.BackColor;
                            }

                            // Reset so the next toggle waits for another paint.
                            this.onPaintEnteredCounter = 0;
                        }
                        // Puts the period back to 500 ms on every tick, whatever value
                        // enableCellBlinkingTimer was given.
                        this.cellBlinkingTimer.Interval = CellBlinkingTimerInterval;
                    }
                }

            } catch { }
        }

        /// <summary>
        /// Sets the period and starts the timer only if it is stopped; exceptions are swallowed.
        /// </summary>
        private void enableCellBlinkingTimer(int timerIntervalValue) {
            try {
                this.cellBlinkingTimer.Interval = timerIntervalValue;
                if (!this.cellBlinkingTimer.Enabled) {
                    this.cellBlinkingTimer.Enabled = true;
                }
            } catch { }
        }

        /// <summary>
        /// Stops the ticks without restoring the cell's colour; the combo-box handler restores it
        /// before calling this.
        /// </summary>
        private void disableCellBlinkingTimer() {
            try {
                if (this.cellBlinkingTimer.Enabled) {
                    this.cellBlinkingTimer.Enabled = false;
                }
            } catch { }
        }

        //*******************************************
        #region buttons
        private void dataGridView1_Paint(object sender, PaintEventArgs e) {
            if (onPaintEnteredCounter > int.MaxValue) {
                onPaintEnteredCounter = 0;
            }
            // Incremented on the UI thread, which is the same thread where the blink handler reads
            // and resets it after Invoke.
            onPaintEnteredCounter++;
        }

        /// <summary>
        /// Each radio handler redraws only when its own button becomes checked. The button
        /// unchecked by the same switch also raises CheckedChanged, and that is ignored, so a
        /// switch redraws once.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e) {
            if (this.radioButton1.Checked == true) {
                ShowTopo(null);
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e) {
            if (this.radioButton2.Checked == true) {
                ShowTopo(null);
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e) {
            if (this.radioButton3.Checked == true) {
                ShowTopo(null);
            }
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e) {
            if (this.radioButton4.Checked == true) {
                ShowTopo(null);
            }
        }

        private void radioButton5_CheckedChanged(object sender, EventArgs e) {
            if (this.radioButton5.Checked == true) {
                ShowTopo(null);
            }
        }

        private void radioButton6_CheckedChanged(object sender, EventArgs e) {
            if (this.radioButton6.Checked == true) {
                ShowTopo(null);
            }
        }

        /// <summary>
        /// The hit test is stored for every button, so the context-menu items opened by a right
        /// click act on the cell under the pointer.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e) {
            this.info = this.dataGridView1.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right) {
                return;
            }
            if (e.Button == MouseButtons.Left) {
                // A left click first clears the level colouring so it does not come back on the
                // next default redraw.
                resetMarkedLayers(false);
                if (this.info.RowIndex >= 0) {
                    DataGridViewCell cell = this.dataGridView1.Rows[this.info.RowIndex].Cells[this.info.ColumnIndex];
                    // Cells without a node have a null Tag, so clicking them falls back to
                    // ShowTopo(null), the default view.
                    PlcNodeChild nc = (PlcNodeChild)(cell.Tag);
                    ShowTopo(nc);
                }
            }
        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e) {
            // Removes the grid's own selection highlight so the cell colours stay visible.
            this.dataGridView1.ClearSelection();
        }

        /// <summary>
        /// Works like a left click, but on the cell under the last right click; any failure is
        /// swallowed.
        /// </summary>
        private void zeigeZugehoerigeToolStripMenuItem_Click(object sender, EventArgs e) {
            resetMarkedLayers(false);
            if (this.info.RowIndex >= 0) {
                try {
                    DataGridViewCell cell = this.dataGridView1.Rows[this.info.RowIndex].Cells[this.info.ColumnIndex];
                    PlcNodeChild nc = (PlcNodeChild)(cell.Tag);
                    ShowTopo(nc);
                } catch {
                }
            }
        }

        /// <summary>
        /// Redraws the default view; the radio buttons keep their state, so a checked level keeps
        /// its pool colours.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e) {
            ShowTopo(null);
        }

        /// <summary>
        /// Copies the cell's tooltip text, which getToolTipText produced; a failing lookup or
        /// clipboard call is swallowed.
        /// </summary>
        private void gerätDatenInDieZwischenablageToolStripMenuItem_Click(object sender, EventArgs e) {
            if (this.info.RowIndex >= 0) {
                try {
                    DataGridViewCell cell = this.dataGridView1.Rows[this.info.RowIndex].Cells[this.info.ColumnIndex];
                    Clipboard.SetText(cell.ToolTipText);
                } catch {
                }
            }
        }

        /// <summary>
        /// A choice first redraws the default view so the node coordinates and colours are current.
        /// It then blinks the first node in TopoList.Values whose ServerId matches.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            string selectedDeviceSid = "";
            int index = this.comboBox1.SelectedIndex;
            if (index > -1) {
                selectedDeviceSid = this.comboBox1.Items[index].ToString();
                ShowTopo(null);
                foreach (PlcNodeChild nc in this.TopoList.Values) {
                    if (nc.ServerId == selectedDeviceSid) {
                        this.selection = new Selection();
                        // Colour at the moment of choice; it serves as the on colour when the node
                        // has no group colour and restores the cell when the choice is cleared.
                        this.selection.currentCellColor = this.dataGridView1.Rows[nc.y].Cells[nc.x].Style.BackColor;
                        this.selection.selectedDataGridViewCell = this.dataGridView1.Rows[nc.y].Cells[nc.x];
                        this.selection.selectedPlcNodeChild = nc;
                        this.enableCellBlinkingTimer(CellBlinkingTimerInterval);
                        break;
                    }
                }
            } else {
                // Index -1 comes from button2 or from clearing the box; the cell gets its recorded
                // colour back before the timer stops.
                if (this.selection != null) {
                    this.selection.selectedDataGridViewCell.Style.BackColor = this.selection.currentCellColor;
                    this.selection = null;
                }
                this.disableCellBlinkingTimer();
            }
        }

        private void button2_Click_1(object sender, EventArgs e) {
            // Setting -1 raises SelectedIndexChanged, which stops the blinking; after that all
            // radio buttons are cleared and the default view is redrawn.
            if (this.comboBox1.SelectedIndex >= 0) {
                this.comboBox1.SelectedIndex = -1;
            }
            resetMarkedLayers(true);
        }


        /// <summary>
        /// The info icon's tooltip content is set through CommonResources each time the pointer
        /// enters it.
        /// </summary>
        private void pictureBoxInfo_MouseEnter(object sender, EventArgs e) {
            CommonResources.SetToolTip(this.toolTipInfo, this.pictureBoxInfo, this);
        }
        #endregion
        //*******************************************

        protected override void Dispose(bool disposing) {
            // A new delegate for the same method and instance compares equal, so this removes the
            // constructor's subscription.
            if (disposing) {
                Languages.onSwitchGlobalLanguageDelegate -= new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            }
            if (disposing && (cellBlinkingTimer != null)) {
                // Detaching first means ticks raised after this point no longer call into the form
                // before it is disposed.
                cellBlinkingTimer.Elapsed -= this.CellBlinkingTimerHandler;
                cellBlinkingTimer.Stop();
                cellBlinkingTimer.Dispose();
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts and positions come from the form's resources, the grid is
        /// read-only with single-cell selection, and the control event handlers are attached here;
        /// the timer handler is attached in the constructor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPlcTopo));
            this.button1 = new Button();
            this.dataGridView1 = new DataGridView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.zeigeZugehörigeToolStripMenuItem = new ToolStripMenuItem();
            this.resetToolStripMenuItem = new ToolStripMenuItem();
            this.gerätDatenInDieZwischenablageToolStripMenuItem = new ToolStripMenuItem();
            this.comboBox1 = new ComboBox();
            this.label1 = new Label();
            this.button2 = new Button();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.label2 = new Label();
            this.labelSymbolOfSingleDev = new Label();
            this.labelSymbolOfParentDev = new Label();
            this.panelSymbolOfSingleDev = new Panel();
            this.panelSymbolOfParentDev = new Panel();
            this.toolTipInfo = new ToolTip(this.components);
            this.pictureBoxInfo = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.MouseDown += new MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.MouseUp += new MouseEventHandler(this.dataGridView1_MouseUp);
            this.dataGridView1.Paint += new PaintEventHandler(this.dataGridView1_Paint);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.zeigeZugehörigeToolStripMenuItem,
                this.resetToolStripMenuItem,
                this.gerätDatenInDieZwischenablageToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // zeigeZugehörigeToolStripMenuItem
            // 
            this.zeigeZugehörigeToolStripMenuItem.Name = "zeigeZugehörigeToolStripMenuItem";
            resources.ApplyResources(this.zeigeZugehörigeToolStripMenuItem, "zeigeZugehörigeToolStripMenuItem");
            this.zeigeZugehörigeToolStripMenuItem.Click += new EventHandler(this.zeigeZugehoerigeToolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            resources.ApplyResources(this.resetToolStripMenuItem, "resetToolStripMenuItem");
            this.resetToolStripMenuItem.Click += new EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // gerätDatenInDieZwischenablageToolStripMenuItem
            // 
            this.gerätDatenInDieZwischenablageToolStripMenuItem.Name = "gerätDatenInDieZwischenablageToolStripMenuItem";
            resources.ApplyResources(this.gerätDatenInDieZwischenablageToolStripMenuItem, "gerätDatenInDieZwischenablageToolStripMenuItem");
            this.gerätDatenInDieZwischenablageToolStripMenuItem.Click += new EventHandler(this.gerätDatenInDieZwischenablageToolStripMenuItem_Click);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click_1);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton4
            // 
            resources.ApplyResources(this.radioButton4, "radioButton4");
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton5
            // 
            resources.ApplyResources(this.radioButton5, "radioButton5");
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton6
            // 
            resources.ApplyResources(this.radioButton6, "radioButton6");
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new EventHandler(this.radioButton6_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelSymbolOfSingleDev
            // 
            resources.ApplyResources(this.labelSymbolOfSingleDev, "labelSymbolOfSingleDev");
            this.labelSymbolOfSingleDev.Name = "labelSymbolOfSingleDev";
            // 
            // labelSymbolOfParentDev
            // 
            resources.ApplyResources(this.labelSymbolOfParentDev, "labelSymbolOfParentDev");
            this.labelSymbolOfParentDev.Name = "labelSymbolOfParentDev";
            // 
            // panelSymbolOfSingleDev
            // 
            this.panelSymbolOfSingleDev.BackColor = Color.GreenYellow;
            this.panelSymbolOfSingleDev.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.panelSymbolOfSingleDev, "panelSymbolOfSingleDev");
            this.panelSymbolOfSingleDev.Name = "panelSymbolOfSingleDev";
            // 
            // panelSymbolOfParentDev
            // 
            this.panelSymbolOfParentDev.BackColor = Color.Green;
            this.panelSymbolOfParentDev.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.panelSymbolOfParentDev, "panelSymbolOfParentDev");
            this.panelSymbolOfParentDev.Name = "panelSymbolOfParentDev";
            // 
            // toolTipInfo
            // 
            this.toolTipInfo.AutoPopDelay = 30000;
            this.toolTipInfo.InitialDelay = 500;
            this.toolTipInfo.IsBalloon = true;
            this.toolTipInfo.ReshowDelay = 100;
            this.toolTipInfo.ShowAlways = true;
            this.toolTipInfo.ToolTipIcon = ToolTipIcon.Info;
            this.toolTipInfo.ToolTipTitle = "Info";
            // 
            // pictureBoxInfo
            // 
            resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.TabStop = false;
            this.toolTipInfo.SetToolTip(this.pictureBoxInfo, resources.GetString("pictureBoxInfo.ToolTip"));
            this.pictureBoxInfo.MouseEnter += new EventHandler(this.pictureBoxInfo_MouseEnter);
            // 
            // DisplayPlcTopo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.panelSymbolOfParentDev);
            this.Controls.Add(this.panelSymbolOfSingleDev);
            this.Controls.Add(this.labelSymbolOfParentDev);
            this.Controls.Add(this.labelSymbolOfSingleDev);
            this.Controls.Add(this.radioButton6);
            this.Controls.Add(this.radioButton5);
            this.Controls.Add(this.radioButton4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DisplayPlcTopo";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //***********************************************
        internal class Selection {
            /// <summary>
            /// Holds the blinking choice: the colour the cell had when chosen, the cell itself, and
            /// the node that supplies groupColor and defaultBackgroundColor to the blink handler.
            /// </summary>
            public Color currentCellColor;
            public DataGridViewCell selectedDataGridViewCell;
            public PlcNodeChild selectedPlcNodeChild;
        }

        //***********************************************
        //Hands out the colors of a fixed list in order and
        //remembers the ones in use until they are freed or cleared.
        internal class ColorPool {
            /// <summary>
            /// Colours are handed out in this order; the first colour taken after a clear is
            /// Maroon.
            /// </summary>
            Color[] colorPool = new Color[] {
                Color.Maroon,
                Color.Red,
                Color.Yellow,
                Color.Aqua,
                Color.Violet,
                Color.BlueViolet,
                Color.Orange,
                Color.Olive,
                Color.DarkGray,
                Color.Lavender,
                Color.LightSkyBlue,
                Color.RosyBrown,
                Color.SpringGreen,
                Color.DarkOrange,
                Color.LightBlue,
                Color.Magenta,
                Color.SkyBlue,
                Color.Indigo,
                Color.Khaki,
                Color.Teal,
                Color.SaddleBrown,
                Color.Turquoise,
                Color.WhiteSmoke,
                Color.Tomato,
                Color.PaleGreen,
                Color.Sienna,
                Color.SlateGray,
                Color.Pink,
                Color.Thistle,
                Color.MediumVioletRed,
                Color.SteelBlue,
                Color.Salmon,
                Color.Orchid,
                Color.Navy,
                Color.AliceBlue,
                Color.AntiqueWhite,
                Color.Aquamarine,
                Color.Azure,
                Color.Beige,
                Color.Bisque,
                Color.Blue,
                Color.BlanchedAlmond,
                Color.Honeydew,
                Color.Brown,
                Color.DarkSalmon,
                Color.BurlyWood,
                Color.CadetBlue,
                Color.Chartreuse,
                Color.Chocolate,
                Color.Coral,
                Color.CornflowerBlue,
                Color.Cornsilk,
                Color.Crimson,
                Color.Cyan,
                Color.DarkBlue,
                Color.DarkCyan,
                Color.DarkGoldenrod,
                Color.DarkGreen,
                Color.DarkKhaki,
                Color.DarkMagenta,
                Color.DarkOliveGreen,
                Color.DarkOrchid,
                Color.DarkRed,
                Color.DarkSeaGreen,
                Color.DarkSlateBlue,
                Color.DarkSlateGray,
                Color.DarkTurquoise,
                Color.DarkViolet,
                Color.DeepPink,
                Color.DeepSkyBlue,
                Color.DimGray,
                Color.DodgerBlue,
                Color.Firebrick,
                Color.FloralWhite,
                Color.ForestGreen,
                Color.Fuchsia,
                Color.Gainsboro,
                Color.GhostWhite,
                Color.Gold,
                Color.Goldenrod,
                Color.Gray,
                Color.Green,
                Color.GreenYellow,
                Color.MediumBlue,
                Color.HotPink,
                Color.IndianRed,
                Color.Ivory,
                Color.LavenderBlush,
                Color.LemonChiffon,
                Color.LightCoral,
                Color.LightCyan,
                Color.LightGoldenrodYellow,
                Color.LightGray,
                Color.LightGreen,
                Color.LightPink,
                Color.LightSalmon,
                Color.LightSeaGreen,
                Color.LightSlateGray,
                Color.LightSteelBlue,
                Color.LightYellow,
                Color.Lime,
                Color.Silver,
                Color.MediumAquamarine,
                Color.LawnGreen,
                Color.MediumOrchid,
                Color.MediumPurple,
                Color.MediumSeaGreen,
                Color.MediumSlateBlue,
                Color.MediumSpringGreen,
                Color.MediumTurquoise,
                Color.MidnightBlue,
                Color.MintCream,
                Color.MistyRose,
                Color.Moccasin,
                Color.NavajoWhite,
                Color.OldLace,
                Color.YellowGreen,
                Color.OliveDrab,
                Color.OrangeRed,
                Color.PaleTurquoise,
                Color.PaleVioletRed,
                Color.PapayaWhip,
                Color.PeachPuff,
                Color.Peru,
                Color.Plum,
                Color.Purple,
                Color.RoyalBlue,
                Color.SandyBrown,
                Color.SeaGreen,
                Color.SeaShell,
                Color.SlateBlue,
                Color.Snow,
                Color.Tan,
                Color.Wheat,
            };

            /// <summary>
            /// Colours handed out since the last clear; nextColor skips them.
            /// </summary>
            List<Color> usedColor = new List<Color>();

            /// <summary>
            /// Replaces the list and forgets the used colours; null is ignored and the current list
            /// stays.
            /// </summary>
            public void setColorPool(Color[] colorPool) {
                if (colorPool != null) {
                    this.clearUsedColors();
                    this.colorPool = colorPool;
                }
            }

            /// <summary>
            /// Makes one used colour available again; List.Remove drops only the first match, and
            /// passing a colour that is not in use changes nothing.
            /// </summary>
            public void freeColor(Color color) {
                this.usedColor.Remove(color);
            }

            /// <summary>
            /// ShowTopo calls this before every fill, so each redraw restarts at the head of the
            /// list.
            /// </summary>
            public void clearUsedColors() {
                this.usedColor.Clear();
            }

            /// <summary>
            /// Scans for the first colour not yet used, so after a clear successive calls return
            /// Maroon, Red, Yellow and so on in list order. When every colour is in use it returns
            /// WhiteSmoke, which is itself in the list, so any further tree nodes share that
            /// colour.
            /// </summary>
            public Color nextColor() {
                for (int i = 0; i < this.colorPool.Length; i++) {
                    if (!this.usedColor.Contains(this.colorPool[i])) {
                        this.usedColor.Add(this.colorPool[i]);
                        return this.colorPool[i];
                    }
                }
                return Color.WhiteSmoke;
            }
        }
        //***********************************************
    }
}
