/*
 * Main MDI window: it hosts a docking panel and switches between a connection view and a
 * string-list view as the device goes online or offline. It keeps lists of open round, record and
 * record-cell dock windows, each tagged with a numeric key, so asking for the same window again
 * activates it instead of opening another. Each new window docks next to whichever related window
 * already exists. Methods that change controls wrap the change in Invoke so it runs on the form's
 * thread, and Disconnect closes every dock window, recreates the main docks and then disconnects
 * the device if it was online.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace belratec
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ConnectDock, StringList and RecMeterIm are replaced with new instances in Disconnect, so
        /// callers should read these properties again rather than keep old references.
        /// </summary>
        public ConnectDock ConnectDock { get; set; } = new ConnectDock();
        public StringList StringList { get; set; } = new StringList();
        public Forms.RecMeter RecMeterIm { get; set; } = new Forms.RecMeter();
        /// <summary>
        /// Open dock windows, looked up by their Tag key: the string index for round lists, and
        /// stringIdx * 100 + round or cell index for the other two.
        /// </summary>
        public List<RoundList> RoundLists { get; set; } = new List<RoundList>() ;
        public List<RecStringIm> RecLists { get; set; } = new List<RecStringIm>();
        public List<RecStringImCell> RecCellLists { get; set; } = new List<RecStringImCell>();
        public DebugDock DebugDock { get; set; } = new DebugDock();
        /// <summary>
        /// Shown modally by WaitWindowShow.
        /// </summary>
        public Forms.Wait WaitWin = new Forms.Wait();

        public Comm.Command cmd;


        public Form1()
        {
            InitializeComponent();
            // The theme is set after InitializeComponent because dockPanel is created there.
            dockPanel.Theme = new VS2015LightTheme();
            cmd = new Comm.Command();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// The title shows "Connected : " when online and "Review : " otherwise, followed by the
        /// device serial; the connect button reads Disconnect or Close but is visible either way.
        /// </summary>
        public void SetTitle()
        {
            Invoke((MethodInvoker)delegate
            {
                this.Text = "Battery Analyzer PC S/W - " + (Program.main.cmd.IsOnline ? "Connected : " : "Review : ") + Program.main.cmd.CurrentDevSerialNum;
                if (Program.main.cmd.IsOnline)
                {
                    toolStripConnect.Text = Properties.Resources.Disconnect;
                    toolStripConnect.Visible = true;
                }
                else
                {
                    toolStripConnect.Text = Properties.Resources.Close;
                    toolStripConnect.Visible = true;
                }

            });
        }

        /// <summary>
        /// Hides the connection dock, opens the string list as a document and reveals the two
        /// buttons that Disconnect hides again.
        /// </summary>
        public void SetForConnected()
        {
            Invoke((MethodInvoker)delegate
            {
                ConnectDock.Hide();
                StringList.Show(dockPanel, DockState.Document);
                toolStripButton3.Visible = true;
                toolStripButton5.Visible = true;
            });
        }

        private void ToolStripConnect_Click(object sender, EventArgs e)
        {
            Disconnect();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            cmd.StopTx();
        }

        /// <summary>
        /// Keeps at most one round list per string index; a second request only activates the
        /// existing one.
        /// </summary>
        public void ShowRoundList(int stringIdx, string strName, bool reqDownload)
        {
            foreach (var list in RoundLists)
            {
                if ((int)list.Tag == stringIdx)
                {
                    list.Activate();
                    return;
                }
            }

            var roundList = new RoundList(stringIdx, strName, reqDownload);
            roundList.Tag = stringIdx;
            RoundLists.Add(roundList);

            // Count already includes the new window, so above 1 means an older round list exists
            // and the new one is tabbed into its pane. Otherwise it docks left of a record or cell
            // window at 0.38 of the space, or below the string list at 0.8.
            if (RoundLists.Count > 1)
            {
                roundList.Show(RoundLists[0].PanelPane, RoundLists[0]);
            }
            else if (RecLists.Count > 0)
            {
                roundList.Show(RecLists[0].PanelPane, DockAlignment.Left, 0.38);
            }
            else if (RecCellLists.Count > 0)
            {
                roundList.Show(RecCellLists[0].PanelPane, DockAlignment.Left, 0.38);
            }
            else
            {
                roundList.Show(StringList.PanelPane, DockAlignment.Bottom, 0.8);
            }
        }

        /// <summary>
        /// Returns null when no round list has that string index.
        /// </summary>
        public RoundList GetBRoundList(int stringIdx)
        {
            foreach (var list in RoundLists)
            {
                if ((int)list.Tag == stringIdx)
                {
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// Example: string 3, round 7 gives key 307; keys stay distinct only for round indices 0
        /// through 99.
        /// </summary>
        public RecStringIm GetRecStrImList(int stringIdx, int RoundIdx)
        {
            return RecLists.Where(list => (int)list.Tag == stringIdx * 100 + RoundIdx).FirstOrDefault();
        }

        public void ShowRecImList(int stringIdx, string strName, int RoundIdx, bool refresh)
        {
            // Activates the first window with the matching key and returns.
            foreach (var list in RecLists.Where(list => (int)list.Tag == stringIdx * 100 + RoundIdx))
            {
                list.Activate();
                return;
            }

            var recList = new RecStringIm(stringIdx, strName, RoundIdx, refresh);
            recList.Tag = stringIdx * 100 + RoundIdx;
            RecLists.Add(recList);

            if (RecLists.Count > 1)
            {
                recList.Show(RecLists[0].PanelPane, RecLists[0]);
            }
            else if (RecCellLists.Count > 0)
            {
                recList.Show(RecCellLists[0].PanelPane, RecCellLists[0]);
            }
            else
            {
                // With no record or cell windows open, this needs at least one round list,
                // otherwise RoundLists[0] throws ArgumentOutOfRangeException.
                recList.Show(RoundLists[0].PanelPane, DockAlignment.Right, 0.62);
            }
        }

        /// <summary>
        /// Same key scheme and placement as ShowRecImList, but using the cell index and the
        /// cell-window list.
        /// </summary>
        public void ShowRecImCellList(int stringIdx, string strName, int CellIdx, bool refresh)
        {
            foreach (var list in RecCellLists.Where(list => (int)list.Tag == stringIdx * 100 + CellIdx))
            {
                list.Activate();
                return;
            }

            var recList = new RecStringImCell(stringIdx, strName, CellIdx, refresh);
            recList.Tag = stringIdx * 100 + CellIdx;
            RecCellLists.Add(recList);

            if (RecCellLists.Count > 1)
            {
                recList.Show(RecCellLists[0].PanelPane, RecCellLists[0]);
            }
            else if (RecLists.Count > 0)
            {
                recList.Show(RecLists[0].PanelPane, RecLists[0]);
            }
            else
            {
                recList.Show(RoundLists[0].PanelPane, DockAlignment.Right, 0.62);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The connection dock is the first document shown at startup.
            ConnectDock.Show(dockPanel, DockState.Document);
            AutoUpdaterDotNET.AutoUpdater.OpenDownloadPage = true;
            AutoUpdaterDotNET.AutoUpdater.Start("https://vendor.example/link/sw-info-analyzer");
        }

        private void Dock_ActiveContentChanged(object sender, EventArgs e)
        {
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the About dialog once its modal loop ends.
            using (About ab = new About())
            {
                ab.ShowDialog();
            }
        }

        /// <summary>
        /// Brings the string list back as a document and gives it focus.
        /// </summary>
        private void ToolStripButton3_Click(object sender, EventArgs e)
        {
            StringList.Show(dockPanel, DockState.Document);
            StringList.Activate();
        }

        /// <summary>
        /// Closes every cell, record and round window belonging to the string; each loop runs from
        /// the end so indices stay valid if closing removes the window from its list.
        /// </summary>
        public void CloseDockString(long strIdx)
        {
            Invoke((MethodInvoker)delegate
            {
                for (int i = RecCellLists.Count - 1; i >= 0 ; i--)
                {
                    if (RecCellLists[i]._sIdx == strIdx)
                    {
                        RecCellLists[i].Close();
                    }
                }

                for (int i = RecLists.Count - 1; i >= 0; i--)
                {
                    if (RecLists[i]._sIdx == strIdx)
                    {
                        RecLists[i].Close();
                    }
                }

                for (int i = RoundLists.Count - 1; i >= 0; i--)
                {
                    if (RoundLists[i]._sIdx == strIdx)
                    {
                        RoundLists[i].Close();
                    }
                }
            });
        }

        /// <summary>
        /// All cell windows of the string close regardless of round, record windows close only when
        /// their round index is at or above roundIdx, and round lists stay open.
        /// </summary>
        public void CloseDockRound(long strIdx, long roundIdx)
        {
            Invoke((MethodInvoker)delegate
            {
                for (int i = RecCellLists.Count - 1; i >= 0; i--)
                {
                    if (RecCellLists[i]._sIdx == strIdx)
                    {
                        RecCellLists[i].Close();
                    }
                }

                for (int i = RecLists.Count - 1; i >= 0; i--)
                {
                    if (RecLists[i]._sIdx == strIdx && RecLists[i]._roundIdx >= roundIdx)
                    {
                        RecLists[i].Close();
                    }
                }
            });
        }

        public void Disconnect()
        {
            // IsOnline is read before the first Invoke sets it to false, so DisconnetDevice below
            // runs only if the device was online when Disconnect was called.
            cmd.Responce = true;
            bool isOnline = Program.main.cmd.IsOnline;
            Invoke((MethodInvoker)delegate
            {
                Text = "Battery Analyzer PC S/W";
                Program.main.cmd.IsOnline = false;
                Program.main.cmd.CurrentDevSerialNum = "";
                CloseSubWindows();
                StringList.Close();
                RecMeterIm.Close();
                ConnectDock.Close();
                toolStripConnect.Visible = false;
                toolStripButton3.Visible = false;
                toolStripButton5.Visible = false;
            });

            // Closed docks are replaced with fresh instances, and the new connection dock becomes
            // the visible document again.
            Invoke((MethodInvoker)delegate
            {
                StringList = new StringList();
                RecMeterIm = new Forms.RecMeter();
                ConnectDock = new ConnectDock();
                ConnectDock.Show(dockPanel, DockState.Document);
            });

            if(isOnline)
            {
                Program.main.cmd.DisconnetDevice();
            }
        }

        /// <summary>
        /// Closes cell windows first, then record windows, then round lists.
        /// </summary>
        public void CloseSubWindows()
        {
            CloseRecCellLists();
            CloseRecLists();
            CloseRoundLists();
        }
        private void CloseRecLists()
        {
            for (int i = RecLists.Count - 1; i >= 0; i--)
            {
                RecLists[i].Close();
            }
        }

        private void CloseRoundLists()
        {
            for (int i = RoundLists.Count - 1; i >= 0; i--)
            {
                RoundLists[i].Close();
            }
        }

        private void CloseRecCellLists()
        {
            for (int i = RecCellLists.Count - 1; i >= 0; i--)
            {
                RecCellLists[i].Close();
            }
        }

        private void ToolStripButton5_Click(object sender, EventArgs e)
        {
            // The meter window is tabbed into the string list's pane.
            RecMeterIm.Show(StringList.PanelPane, StringList);
            RecMeterIm.Activate();
        }

        public void WaitWindowShow()
        {
            // ShowDialog inside Invoke keeps the calling thread waiting until the wait window
            // closes.
            Invoke((MethodInvoker)delegate
            {
                WaitWin.ShowDialog();
            });
        }
    }
}
