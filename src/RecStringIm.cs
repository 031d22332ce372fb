/*
 * Shows the impedance records of one string and round in a dockable window: a read-only grid, a
 * chart with an impedance area and a voltage area, and a local report, plus Excel export, chart
 * capture and device commands to re-query or delete records. Records come from the BRecIm table
 * filtered by the current device serial number, string index and round index, and one binding list
 * in the data field feeds the grid, the chart, the report and the hover tooltip. Limits read from
 * the first matching BString row decide pass, warning and fail in three places: row colours,
 * report counts and the chart's background bands. Binding must come before grid column setup,
 * since columns only exist once the grid is bound, and chart setup clears its own labels and bands
 * so it can be repeated.
 */
using ClosedXML.Excel;
using Microsoft.Reporting.WinForms;
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using belratec.DB;
using belratec.Properties;

namespace belratec
{
    public partial class RecStringIm : DockContent
    {
        /// <summary>
        /// Round index this window shows; together with _sIdx and the device serial number it
        /// selects the records, and it goes into the device queries and the file and report names.
        /// </summary>
        public readonly int _roundIdx;
        /// <summary>
        /// String index used in every query, device command and file name here.
        /// </summary>
        public readonly int _sIdx;
        /// <summary>
        /// Single tooltip reused for every hover over the chart; it is cleared on each mouse move
        /// before a new text is shown.
        /// </summary>
        readonly CustomizedToolTip _myToolTip = new CustomizedToolTip();

        //임피던스 기준치
        private readonly long _lo;
        /// <summary>
        /// String name given by the caller, used only in export, capture and report names.
        /// </summary>
        private readonly string _sName;
        /// <summary>
        /// Limits read once in the constructor and kept for the window's lifetime; only row
        /// colouring uses these fields, while the chart and the report read the limits again from
        /// the database each time.
        /// </summary>
        private readonly long _up1;
        private readonly long _up2;

        /// <summary>
        /// Records of this string and round sorted by cell index; null until DataGridRefresh first
        /// runs, and replaced by a new list on each refresh, so grid, chart and report share
        /// whichever list was loaded last.
        /// </summary>
        private BindingList<BRecIm> data;

        /// <summary>
        /// Reads the limits before the window is shown and, when refresh is true, asks the device
        /// for this round's records straight away.
        /// </summary>
        public RecStringIm(int stringIdx, string strName, int round, bool refresh)
        {
            _sIdx = stringIdx;
            _sName = strName;
            _roundIdx = round;
            InitializeComponent();
            // Single selection keeps the delete button acting on exactly one row.
            dataGridViewRound.MultiSelect = false;

            // Title pads the string index to three digits and the round to two: string 5, round 3
            // gives S005:Slot03.
            Text = string.Format("S{0:D3}:Slot{1:D2}", stringIdx, round);

            // Short-lived context; only the three limit values outlive it.
            using (var db = new RecEntities())
            {
                    db.BString.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) &&
                                    (x.StringIdx == _sIdx)).Load();
                // Index 0 needs at least one BString row for this device and string; with none,
                // the constructor throws and the window is not created. When several rows match,
                // only the first one's limits are used.
                var bStrList = db.BString.Local.ToBindingList();

                _up2 = bStrList[0].ImUp2; //임피던스 UP2, 무시
                _up1 = bStrList[0].ImUp1; //임피던스 UP1, 미달
                _lo = bStrList[0].VoltLo; //전압, 미달
            }

            InitializeDataGrid();
            if (refresh)
            {
                // Query for the records of this string and round; the command is only sent here
                // and the reply is not waited for.
                Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:IM? " + _sIdx + "," + _roundIdx + "\r\n");
            }

            // Both buttons only send device commands, so they are disabled when the device is not
            // online; export and report work from the stored data either way.
            if (!Program.main.cmd.IsOnline)
            {
                toolStripButtonRefresh.Enabled = false;
                toolStripButtonDelete.Enabled = false;
            }
        }


        /// <summary>
        /// Called off the UI thread once the device reply has been stored. Invoke runs each step on
        /// the UI thread and waits, so the grid is rebound before its regenerated columns and the
        /// chart settings are set up again.
        /// </summary>
        public void LoadRecStrImList() //로딩했음 호출하는 곳
        {
            this.Invoke(new MethodInvoker(DataGridRefresh));
            this.Invoke(new MethodInvoker(InitializeDataGrid));
            this.Invoke(new MethodInvoker(InitializeRoundChart));
        }

        /// <summary>
        /// Reloads this string's and round's records, sorted by cell index, and binds the grid and
        /// the chart to the same new list.
        /// </summary>
        private void DataGridRefresh()
        {
            using (var db = new RecEntities())
            {
                db.BRecIm.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) &&
                                        (x.StringIdx == _sIdx && x.RoundIdx == _roundIdx)).OrderBy(x => x.CellIdx)
                    .Load();
                // The same list object goes to the field, the grid and the chart, so all three
                // always show one set of records.
                data = db.BRecIm.Local.ToBindingList();
                dataGridViewRound.DataSource = data;
                chartRound.DataSource = data;
            }

            dataGridViewRound.Refresh();
        }

        /// <summary>
        /// Chart first, then binding, then column setup; column setup must follow DataGridRefresh
        /// because the columns it adjusts are created by binding.
        /// </summary>
        private void RecStringIm_Load(object sender, EventArgs e)
        {
            InitializeRoundChart();
            DataGridRefresh();
            InitializeDataGrid();
        }

        /// <summary>
        /// Builds the local report from the bound records and the form's input boxes: the report
        /// file is chosen by the UI language, then parameters and three datasets are set and the
        /// report is redrawn.
        /// </summary>
        private void ReportRefresh()
        {
            reportViewer1.ProcessingMode = ProcessingMode.Local;
            LocalReport lr = reportViewer1.LocalReport;
            // Only an exact match of the UI culture's display name with this Korean name picks the
            // Korean layout; every other culture gets the English one. Both files are looked up
            // under the DataDirectory value of the current AppDomain.
            if (Thread.CurrentThread.CurrentUICulture.DisplayName == "한국어 (대한민국)")
            {
                lr.ReportPath = AppDomain.CurrentDomain.GetData("DataDirectory")+"\\CheckReport_kr.rdlc";
            }
            else
            {
                lr.ReportPath = AppDomain.CurrentDomain.GetData("DataDirectory")+"\\CheckReport_en.rdlc";
            }
            // Clearing first keeps datasets from an earlier click from piling up, since three are
            // added below.
            lr.DataSources.Clear();

            ReportParameter rParaVinit0 = new ReportParameter();
            rParaVinit0.Name = "ReportParameterNumOfUnknown";
            rParaVinit0.Values.Add("0");
            lr.SetParameters(rParaVinit0);

            ReportParameter rParaOp = new ReportParameter();
            ReportParameter rParaP = new ReportParameter();
            ReportParameter rParaTi = new ReportParameter();
            ReportParameter rParaI = new ReportParameter();
            ReportParameter rParaIc = new ReportParameter();
            ReportParameter rParaIn = new ReportParameter();
            rParaOp.Name = "ReportParameterUser";
            rParaP.Name = "ReportParameterPlace";
            rParaTi.Name = "ReportParameterDate";
            rParaI.Name = "ReportParameterAvgSG";
            rParaIc.Name = "ReportParameterComment";
            rParaIn.Name = "ReportParameterNumOfUnknown";

            // User comes from textBox2 and place from textBox1; the date and average parameters
            // are filled with "0" here.
            rParaOp.Values.Add(textBox2.Text);
            rParaP.Values.Add(textBox1.Text);
            rParaTi.Values.Add("0");
            rParaI.Values.Add("0");
            // textBox3 starts with a placeholder text from resources; if the user left it
            // unchanged, an empty comment goes to the report instead of the placeholder.
            if (textBox3.Text == Resources.RecStringIm_ReportRefresh_Comment)
            {
                rParaIc.Values.Add("");
            }
            else
            {
                rParaIc.Values.Add(textBox3.Text);
            }
            rParaIn.Values.Add("0");

            lr.SetParameters(rParaOp);
            lr.SetParameters(rParaP);
            lr.SetParameters(rParaTi);
            lr.SetParameters(rParaI);
            lr.SetParameters(rParaIc);
            lr.SetParameters(rParaIn);
            // Starts at the smallest date so the first record's time always replaces it; with no
            // records it stays at DateTime.MinValue and that date ends up in the display name.
            DateTime rReportDateTime = DateTime.MinValue;

            using (var db = new RecEntities())
            {
                // Dataset names must match the dataset names inside the report files; the records
                // dataset reuses the list the grid shows, so the report covers the same rows.
                ReportDataSource rDataSet = new ReportDataSource("DataSetRec", data);
                lr.DataSources.Add(rDataSet);
                db.BRound.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) &&
                                       (x.StringIdx == _sIdx && x.RoundIdx == _roundIdx))
                    .OrderByDescending(x => x.RoundIdx).Load();
                var roundData = db.BRound.Local.ToBindingList();
                ReportDataSource rDataSet2 = new ReportDataSource("DataSetRound", roundData);
                lr.DataSources.Add(rDataSet2);

                // Same first-row rule as the constructor: an empty result makes the index below
                // throw.
                db.BString.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) &&
                                        (x.StringIdx == _sIdx))
                    .Load();
                var data_bString = db.BString.Local.ToBindingList();
                 
                ReportDataSource rDataSet3 = new ReportDataSource("DataSetString",data_bString);
                lr.DataSources.Add(rDataSet3);
              
                int cntPass = 0;
                int cntWarnning = 0;
                int cntFail = 0;
                long up2 = data_bString[0].ImUp2;
                long up1 = data_bString[0].ImUp1;
                long lo = data_bString[0].VoltLo;
                long sumImpe = 0;
                long sumVolt = 0;
                int cnt = 0;
                // Each record is counted once in exactly one class, checked in this order:
                // impedance above up2 is a fail, else above up1 a warning, else voltage above lo a
                // pass, else a warning. With up1 500, up2 800 and lo 12000, ImMicro 900 fails, 600
                // warns, and 300 passes only if VoltMilli is above 12000. The comparisons are
                // strict, so ImMicro equal to up2 counts as a warning and VoltMilli equal to lo
                // also counts as a warning.
                foreach (var rec in data)
                {
                    if (rReportDateTime<rec.Time)
                    {
                        rReportDateTime = rec.Time;
                    }
                    if (up2 < rec.ImMicro)
                    {
                        cntFail++;
                    }
                    else if (up1 < rec.ImMicro)
                    {
                        cntWarnning++;
                    }
                    else if (lo < rec.VoltMilli)
                    {
                        cntPass++;
                    }
                    else
                    {
                        cntWarnning++;
                    }

                    sumImpe += rec.ImMicro;
                    sumVolt += rec.VoltMilli;
                    cnt++;

                }

                ReportParameter rParaInumPass = new ReportParameter();
                ReportParameter rParaInumWarnning = new ReportParameter();
                ReportParameter rParaInumFail = new ReportParameter();
                rParaInumPass.Name = "ReportParameterNumOfPass";
                rParaInumWarnning.Name = "ReportParameterNumOfWarnning";
                rParaInumFail.Name = "ReportParameterNumOfFail";

                rParaInumPass.Values.Add(cntPass.ToString());
                rParaInumWarnning.Values.Add(cntWarnning.ToString());
                rParaInumFail.Values.Add(cntFail.ToString());

                lr.SetParameters(rParaInumPass);
                lr.SetParameters(rParaInumWarnning);
                lr.SetParameters(rParaInumFail);


                ReportParameter rParaIAvgImpe = new ReportParameter();
                ReportParameter rParaIAvgVolt = new ReportParameter();
                rParaIAvgImpe.Name = "ReportParameterAvgImpe";
                rParaIAvgVolt.Name = "ReportParameterAvgVolt";
                // With no records both averages are "0" rather than a division by zero.
                if (cnt==0)
                {
                    rParaIAvgImpe.Values.Add("0");
                    rParaIAvgVolt.Values.Add("0");
                }
                else
                {
                    // Long division truncates toward zero: an impedance sum of 1001 over 2 records
                    // reports 500.
                    rParaIAvgImpe.Values.Add((sumImpe / cnt).ToString());
                    rParaIAvgVolt.Values.Add((sumVolt / cnt).ToString());
                }
                lr.SetParameters(rParaIAvgImpe);
                lr.SetParameters(rParaIAvgVolt);
            }

            // Display name: string index, a dot, string name, round and the latest record date,
            // with any slashes in the culture's short date replaced by dashes.
            lr.DisplayName = "Battery_Report" + _sIdx + "." + _sName + "_" + _roundIdx + "_" + rReportDateTime.ToShortDateString().Replace("/", "-");
        
            reportViewer1.RefreshReport();
        }

        /// <summary>
        /// Unregisters this window from the main form's list and releases the report viewer's
        /// sandbox AppDomain.
        /// </summary>
        private void RecStringIm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.main.RecLists.Remove(this);
            reportViewer1.LocalReport.ReleaseSandboxAppDomain();
        }

        /// <summary>
        /// Sets up the first chart area for impedance: series 0 plots ImMicro against CellIdx, the
        /// Y range comes from ImRef and up2, and the secondary Y axis carries Pass, Warn and Fail
        /// labels over coloured bands split at up1 and up2.
        /// </summary>
        private void InitRoundImpeChart(long ImRef, long up2, long up1)
        {
            // X축
            this.chartRound.Series[0].XValueMember = "CellIdx";
            // Replaces the Time and ValueF members set in the designer, so points take their X
            // from the cell index and their Y from the raw impedance.
            this.chartRound.Series[0].YValueMembers = "ImMicro";

            Color AxisColor = Color.FromArgb(134, 134, 134);

            // chart
            this.chartRound.ChartAreas[0].Name = "Data";
            this.chartRound.Series[0].Color = Color.FromArgb(0, 124, 182);
            this.chartRound.Series[0].BorderWidth = 2;

            Axis axisY = this.chartRound.ChartAreas[0].AxisY;
            Axis axisY2 = this.chartRound.ChartAreas[0].AxisY2;
            Axis axisX = this.chartRound.ChartAreas[0].AxisX;
            Axis axisX2 = this.chartRound.ChartAreas[0].AxisX2;

            axisY.Name = "Impe";
            axisY2.Name = "Impe";

            double gridInterval;
            // The Y range runs from 90 % of the reference value rounded down to a thousand up to
            // 110 % of up2 rounded up to a thousand: ImRef 4500 and up2 8000 give 4000 and 9000.
            // The returned levels set the axis bounds and labels, and the out value sets the grid
            // spacing.
            var level = nicenum.loose_label(Math.Floor(ImRef * 0.9 / 1000) * 1000, Math.Ceiling(up2 * 1.1 / 1000) * 1000, out gridInterval);

            axisY.MajorGrid.Interval = gridInterval;
            axisY2.MajorGrid.Interval = gridInterval;

            // Both Y axes get identical bounds so the labels on the left and the bands on the
            // right line up.
            axisY.Minimum = level.Min();
            axisY.Maximum = level.Max();

            axisY2.Minimum = level.Min();
            axisY2.Maximum = level.Max();

            foreach (var linelevel in level)
            {
                // Each level is divided by one million before formatting, and the label spans
                // level minus 1 to level plus 1 so it sits on its grid line.
                var temp = new RawValue(linelevel / 1000000.0, RawValue.OHM_RANGE.NONE, false);
                axisY.CustomLabels.Add(linelevel - 1.0,
                    linelevel + 1.0, temp.ValueToStr(true, 4));
            }

             // Right-axis labels span each band: axis minimum to up1 is Pass, up1 to up2 Warn, up2
             // to the axis maximum Fail.
             axisY2.CustomLabels.Add(axisY.Minimum, up1,
                                     "Pass", 0, LabelMarkStyle.None);
             axisY2.CustomLabels.Add(up1, up2,
                                     "Warn", 0, LabelMarkStyle.None);
             axisY2.CustomLabels.Add(up2, axisY.Maximum,
                                     "Fail", 0, LabelMarkStyle.None);


            //이건 선 그려주는 위치
            // 백그라운드 칠해주기 (LineColor)
            StripLine passSegment = new StripLine();
            // These strip lines set no interval, so each draws a single band starting at
            // IntervalOffset with the given width; this one covers 0 to up1.
            passSegment.IntervalOffset = 0;
            passSegment.StripWidth = up1;
            passSegment.BackColor = Color.FromArgb(64, Color.Green);

            StripLine warnSegment = new StripLine();
            warnSegment.IntervalOffset = up1;
            warnSegment.StripWidth = (up2 - up1);
            warnSegment.BackColor = Color.FromArgb(64, Color.Orange);

            StripLine failSegment = new StripLine();
            failSegment.IntervalOffset = up2;
            // The fail band runs from up2 to 300,000,000; only the part inside the axis range is
            // visible.
            failSegment.StripWidth = (300000000-up2);
            failSegment.BackColor = Color.FromArgb(64, Color.Red);

            // add it to  axisY2 object.
            axisY2.StripLines.Add(passSegment);
            axisY2.StripLines.Add(warnSegment);
            axisY2.StripLines.Add(failSegment);

            // X축 스크롤 바 삭제?
            axisX.ScrollBar.Enabled = false;

            axisY.ScrollBar.Enabled = false;


            // 전체 X, Y축 영역의 테두리 구분선
            axisX.IsMarginVisible = true;
            axisX.LineColor = AxisColor;
            axisY.LineColor = AxisColor;
            axisX2.LineColor = AxisColor;
            axisY2.LineColor = AxisColor;

            // 주격자
            axisX.MajorGrid.LineColor = AxisColor;
            axisY.MajorGrid.LineColor = AxisColor;
            axisX2.MajorGrid.LineColor = AxisColor;
            axisY2.MajorGrid.LineColor = AxisColor;

            // 부격자
            axisX.MinorGrid.LineColor = AxisColor;
            axisY.MinorGrid.LineColor = AxisColor;
            axisX2.MinorGrid.LineColor = AxisColor;
            axisY2.MinorGrid.LineColor = AxisColor;

            // 비틈 굵게 표시
            axisX.MajorTickMark.LineColor = AxisColor;
            axisY.MajorTickMark.LineColor = AxisColor;
            axisX2.MajorTickMark.LineColor = AxisColor;
            axisY2.MajorTickMark.LineColor = AxisColor;

            // 비틈 가늘게 표시
            axisX.MinorTickMark.LineColor = AxisColor;
            axisY.MinorTickMark.LineColor = AxisColor;
            axisX2.MinorTickMark.LineColor = AxisColor;
            axisY2.MinorTickMark.LineColor = AxisColor;

            // 축 정렬
            this.chartRound.ChartAreas[0].AlignmentOrientation = AreaAlignmentOrientations.All;

            // 축 자동 폰트크기 설정
            axisX.LabelAutoFitMinFontSize = 8;
            axisX.LabelAutoFitMaxFontSize = 12;
            axisX2.LabelAutoFitMinFontSize = 8;
            axisX2.LabelAutoFitMaxFontSize = 12;
            axisY.LabelAutoFitMinFontSize = 8;
            axisY.LabelAutoFitMaxFontSize = 12;
            axisY2.LabelAutoFitMinFontSize = 8;
            axisY2.LabelAutoFitMaxFontSize = 12;

            // 축 폰트 크기를 모두 한가지로 통일
            this.chartRound.ChartAreas[0].IsSameFontSizeForAllAxes = true;

            // 축 크기 자동 조절 옵션, 잘 안먹음!!
            axisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                      LabelAutoFitStyles.DecreaseFont;
            axisX2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                       LabelAutoFitStyles.DecreaseFont |
                                       LabelAutoFitStyles.StaggeredLabels |
                                       LabelAutoFitStyles.WordWrap;
            axisY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                      LabelAutoFitStyles.DecreaseFont |
                                      LabelAutoFitStyles.StaggeredLabels |
                                      LabelAutoFitStyles.WordWrap;
            axisY2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                       LabelAutoFitStyles.DecreaseFont |
                                       LabelAutoFitStyles.StaggeredLabels |
                                       LabelAutoFitStyles.WordWrap;

            // 축 시작점 지정, 수시로 달라질 수 있으므로 로직 설계시 컨트롤해야함.
            axisY2.Enabled = AxisEnabled.True;
            axisY.IsStartedFromZero = false;

            // 배경색 투명설정
            this.chartRound.ChartAreas[0].BackColor = Color.Transparent;

            // 차트 테두리 설정
            this.chartRound.ChartAreas[0].BorderColor = AxisColor;
            this.chartRound.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
            this.chartRound.ChartAreas[0].BorderWidth = 1;
            this.chartRound.ChartAreas[0].ShadowOffset = 2;
        }
        /// <summary>
        /// Sets up the second chart area for voltage in the same way: series 1 plots VoltMilli
        /// against CellIdx, and the bands split at lo only.
        /// </summary>
        private void InitRoundVoltChart(long lo, long VoRef)
        {
            Color AxisColor = Color.FromArgb(134, 134, 134);
            Axis axisY = this.chartRound.ChartAreas[1].AxisY;
            Axis axisY2 = this.chartRound.ChartAreas[1].AxisY2;
            Axis axisX = this.chartRound.ChartAreas[1].AxisX;
            Axis axisX2 = this.chartRound.ChartAreas[1].AxisX2;
            axisY.Name = "Volt";
            axisY2.Name = "Volt";

            // X축
            this.chartRound.Series[1].XValueMember = "CellIdx";
            // Replaces the designer's settings for series 1, which had no data members.
            this.chartRound.Series[1].YValueMembers = "VoltMilli";

            // chart
            this.chartRound.ChartAreas[1].Name = "Volt";
            this.chartRound.Series[1].Color = Color.FromArgb(0, 124, 182);
            this.chartRound.Series[1].BorderWidth = 2;

            double gridInterval;
            // Range goes from 90 % of lo rounded down to a thousand up to 110 % of VoRef rounded
            // up to a thousand: lo 11000 and VoRef 13000 give 9000 and 15000.
            var level=nicenum.loose_label(Math.Floor(lo * 0.9 / 1000) * 1000, Math.Ceiling(VoRef * 1.1 / 1000) * 1000, out gridInterval);

            axisY.MajorGrid.Interval = gridInterval;
            axisY2.MajorGrid.Interval = gridInterval;

            axisY.Minimum = level.Min(); 
            axisY.Maximum = level.Max(); 

            axisY2.Minimum = level.Min(); 
            axisY2.Maximum = level.Max(); 

            foreach (var linelevel in level)
            {
                // Levels are divided by 1000 here, and each label spans only 0.001 either side of
                // its level.
                var temp = new RawValue(linelevel / 1000.0, RawValue.VOLT_RANGE.NONE, false);
                axisY.CustomLabels.Add(linelevel - 1.0 / 1000,
                    linelevel + 1.0 / 1000, temp.ValueToStr(true, 4));
            }

            // Here the low side is Warn and the high side Pass, the reverse order of the impedance
            // area.
            axisY2.CustomLabels.Add(axisY.Minimum, lo,
                                    "Warn", 0, LabelMarkStyle.None);
            axisY2.CustomLabels.Add(lo, axisY.Maximum,
                                    "Pass", 0, LabelMarkStyle.None);


            //이건 선 그려주는 위치
            // 백그라운드 칠해주기 (LineColor)
            StripLine passSegment = new StripLine();
            // The band from 0 to lo is orange, matching the Warn label, and the band from lo to
            // 1,000,000 is green, matching Pass.
            passSegment.IntervalOffset = 0;
            passSegment.StripWidth = lo;
            passSegment.BackColor = Color.FromArgb(64, Color.Orange);

            StripLine warnSegment = new StripLine();
            warnSegment.IntervalOffset = lo;
            warnSegment.StripWidth = (1000000-lo);
            warnSegment.BackColor = Color.FromArgb(64, Color.Green);

            // add it to  axisY2 object.
            axisY2.StripLines.Add(passSegment);
            axisY2.StripLines.Add(warnSegment);

            // X축 스크롤 바 삭제?
            axisX.ScrollBar.Enabled = false;

            axisY.ScrollBar.Enabled = false;


            // 전체 X, Y축 영역의 테두리 구분선
            axisX.IsMarginVisible = true;
            axisX.LineColor = AxisColor;
            axisY.LineColor = AxisColor;
            axisX2.LineColor = AxisColor;
            axisY2.LineColor = AxisColor;

            // 주격자
            axisX.MajorGrid.LineColor = AxisColor;
            axisY.MajorGrid.LineColor = AxisColor;
            axisX2.MajorGrid.LineColor = AxisColor;
            axisY2.MajorGrid.LineColor = AxisColor;

            // 부격자
            axisX.MinorGrid.LineColor = AxisColor;
            axisY.MinorGrid.LineColor = AxisColor;
            axisX2.MinorGrid.LineColor = AxisColor;
            axisY2.MinorGrid.LineColor = AxisColor;

            // 비틈 굵게 표시
            axisX.MajorTickMark.LineColor = AxisColor;
            axisY.MajorTickMark.LineColor = AxisColor;
            axisX2.MajorTickMark.LineColor = AxisColor;
            axisY2.MajorTickMark.LineColor = AxisColor;

            // 비틈 가늘게 표시
            axisX.MinorTickMark.LineColor = AxisColor;
            axisY.MinorTickMark.LineColor = AxisColor;
            axisX2.MinorTickMark.LineColor = AxisColor;
            axisY2.MinorTickMark.LineColor = AxisColor;

            // 축 정렬
            this.chartRound.ChartAreas[1].AlignmentOrientation = AreaAlignmentOrientations.All;

            // 축 자동 폰트크기 설정
            axisX.LabelAutoFitMinFontSize = 8;
            axisX.LabelAutoFitMaxFontSize = 12;
            axisX2.LabelAutoFitMinFontSize = 8;
            axisX2.LabelAutoFitMaxFontSize = 12;
            axisY.LabelAutoFitMinFontSize = 8;
            axisY.LabelAutoFitMaxFontSize = 12;
            axisY2.LabelAutoFitMinFontSize = 8;
            axisY2.LabelAutoFitMaxFontSize = 12;

            // 축 폰트 크기를 모두 한가지로 통일
            this.chartRound.ChartAreas[1].IsSameFontSizeForAllAxes = true;

            // 축 크기 자동 조절 옵션, 잘 안먹음!!
            axisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                      LabelAutoFitStyles.DecreaseFont;
            axisX2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                       LabelAutoFitStyles.DecreaseFont |
                                       LabelAutoFitStyles.StaggeredLabels |
                                       LabelAutoFitStyles.WordWrap;
            axisY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                      LabelAutoFitStyles.DecreaseFont |
                                      LabelAutoFitStyles.StaggeredLabels |
                                      LabelAutoFitStyles.WordWrap;
            axisY2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont |
                                       LabelAutoFitStyles.DecreaseFont |
                                       LabelAutoFitStyles.StaggeredLabels |
                                       LabelAutoFitStyles.WordWrap;
            // 축 시작점 지정, 수시로 달라질 수 있으므로 로직 설계시 컨트롤해야함.
            axisY2.Enabled = AxisEnabled.True;
            axisY.IsStartedFromZero = false;

            // 배경색 투명설정
            this.chartRound.ChartAreas[1].BackColor = Color.Transparent;
            this.chartRound.ChartAreas[1].BackSecondaryColor = Color.Transparent;
            this.chartRound.ChartAreas[1].BackGradientStyle = GradientStyle.TopBottom;

            // 차트 테두리 설정
            this.chartRound.ChartAreas[1].BorderColor = AxisColor;
            this.chartRound.ChartAreas[1].BorderDashStyle = ChartDashStyle.Solid;
            this.chartRound.ChartAreas[1].BorderWidth = 1;
            this.chartRound.ChartAreas[1].ShadowOffset = 2;
        }

        /// <summary>
        /// Reads all five limit values again from the database on each call, so the chart follows
        /// limit changes made since the window opened, unlike the row colours.
        /// </summary>
        private void InitializeRoundChart()
        {
            long up2;
            long up1;
            long lo;
            long im;
            long vo;

            using (var db = new RecEntities())
            {
                db.BString.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) &&
                                        (x.StringIdx == _sIdx))
                    .Load();
                // Same first-row precondition as elsewhere; an empty result throws here.
                var bStrList = db.BString.Local.ToBindingList();

                up2 = bStrList[0].ImUp2; //임피던스 UP2, 무시
                up1 = bStrList[0].ImUp1; //임피던스 UP1, 미달
                lo = bStrList[0].VoltLo; //전압, 미달
                im = bStrList[0].ImRef;
                vo = bStrList[0].VoltRef;
            }

            // Tooltip appearance is set again on every call, with auto sizing off and a fixed 240
            // by 70 size.
            _myToolTip.ToolTipIcon = ToolTipIcon.Info;
            _myToolTip.Font = new Font("Tahoma", 10, FontStyle.Bold);
            _myToolTip.AutoSize = false;
            _myToolTip.Size = new Size(240, 70);

            // Each call replaces the custom labels and strip lines of both areas.
            foreach (var area in chartRound.ChartAreas)
            {
                area.AxisY.CustomLabels.Clear();
                area.AxisY2.CustomLabels.Clear();
                area.AxisY2.StripLines.Clear();
            }
            // Impedance area first, then voltage; each writes to its own area by index, 0 and 1.
            InitRoundImpeChart(im, up2, up1);
            InitRoundVoltChart(lo, vo);
        }

        private void InitializeDataGrid()
        {

            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Font = new Font("Consolas", 9);
            dataGridViewRound.RowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewRound.AllowUserToAddRows = false;
            dataGridViewRound.AllowUserToDeleteRows = false;
            dataGridViewRound.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewRound.ReadOnly = true;
            dataGridViewRound.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Columns are generated from the bound type's properties, which is why they are found
            // by property name below.
            dataGridViewRound.AutoGenerateColumns = true;

            System.Globalization.CultureInfo currentCultureInfo = System.Globalization.CultureInfo.CurrentCulture;   //Windows operating system
            DataGridViewColumn colTime = dataGridViewRound.Columns["Time"];
            if (colTime != null)
            {
                colTime.Name = "Time";
                colTime.HeaderText = "Time";
                colTime.DataPropertyName = "Time";
                // Time shows the culture's short date pattern followed by a 24-hour time such as
                // 14:05:09.
                colTime.DefaultCellStyle.Format = currentCultureInfo.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
            }

            if(dataGridViewRound.Columns["Impe"] != null)
                dataGridViewRound.Columns["Impe"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            if (dataGridViewRound.Columns["Volt"] != null)
                dataGridViewRound.Columns["Volt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            if (dataGridViewRound.Columns["Temp"] != null)
                dataGridViewRound.Columns["Temp"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


            // Raw integer and key columns are hidden while the Impe, Volt and Temp columns stay
            // visible; the hidden ones still exist for the sort menu items below.
            if (dataGridViewRound.Columns["VoltMilli"] != null)
                dataGridViewRound.Columns["VoltMilli"].Visible = false;

            if (dataGridViewRound.Columns["TempCenti"] != null)
                dataGridViewRound.Columns["TempCenti"].Visible = false;

            if (dataGridViewRound.Columns["ImMicro"] != null)
                dataGridViewRound.Columns["ImMicro"].Visible = false;

            if (dataGridViewRound.Columns["DevSerialNum"] != null)
                dataGridViewRound.Columns["DevSerialNum"].Visible = false;

            if (dataGridViewRound.Columns["RoundIdx"] != null)
                dataGridViewRound.Columns["RoundIdx"].Visible = false;

            if (dataGridViewRound.Columns["StringIdx"] != null)
                dataGridViewRound.Columns["StringIdx"].Visible = false;

            // Header texts come from resources so they follow the UI language.
            if (dataGridViewRound.Columns["CellIdx"] != null)
                dataGridViewRound.Columns["CellIdx"].HeaderText = Resources.RecStringIm_InitializeDataGrid_셀_번호;

            if (dataGridViewRound.Columns["Impedance"] != null)
                dataGridViewRound.Columns["Impedance"].HeaderText = Resources.RecStringIm_InitializeDataGrid_임피던스;

            if (dataGridViewRound.Columns["Volt"] != null)
                dataGridViewRound.Columns["Volt"].HeaderText = Resources.RecStringIm_InitializeDataGrid_전압;

            if (dataGridViewRound.Columns["Temp"] != null)
                dataGridViewRound.Columns["Temp"].HeaderText = Resources.RecStringIm_InitializeDataGrid_온도;

            if (dataGridViewRound.Columns["Time"] != null)
                dataGridViewRound.Columns["Time"].HeaderText = Resources.RecStringIm_InitializeDataGrid_시간;

        }

        /// <summary>
        /// Only sends the query; the grid is rebuilt later through LoadRecStrImList.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:IM? " + _sIdx + "," + _roundIdx + "\r\n");
        }

        /// <summary>
        /// Asks for a target path, proposing a name from string index, name, round and the current
        /// time, such as [Slot]_3.A_2_ followed by yyMMdd_HHmmss and .xlsx; the chosen file is then
        /// removed and rebuilt by Export.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            DateTime dt = DateTime.Now;
            sfd.FileName = "[Slot]_" + _sIdx + "." + _sName + "_" + _roundIdx + "_" + dt.ToString("yyMMdd_HHmmss") + ".xlsx";
            sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
            sfd.FilterIndex = 2;
            sfd.RestoreDirectory = true;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string file = sfd.FileName;
                try
                {
                    // Deleting first turns a bad path, a locked file or missing rights into a
                    // message before any work is done; deleting a file that does not exist raises
                    // no error, so a new name passes straight through.
                    File.Delete(file);
                }
                catch (ArgumentNullException) { return; }
                catch (DirectoryNotFoundException)
                {
                    MessageBox.Show(Resources.RecStringIm_toolStripButton4_Click_경로가_잘못되었습니다_);
                    return;
                }
                catch (IOException)
                {
                    MessageBox.Show(Resources.RecStringIm_toolStripButton4_Click_파일이_사용중입니다_);
                    return;
                }
                catch (NotSupportedException)
                {
                    MessageBox.Show(Resources.RecStringIm_toolStripButton4_Click_경로가_잘못되었습니다_);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(Resources.RecStringIm_toolStripButton4_Click_권한이_없습니다_);
                    return;
                }
                Export(file);
            }
        }

        /// <summary>
        /// Loads the string row and the round row in separate contexts and writes one sheet built
        /// by RoundList.MakeRoundSheet; any exception, including missing rows, is written to the
        /// console and shown in a message box.
        /// </summary>
        private void Export(string savePath)
        {
            BString stringInfo;
            BRound roundInfo;

            try
            {
                using (var db = new RecEntities())
                {
                    db.BString.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) &&
                                                (x.StringIdx == _sIdx))
                                            .Load();
                    // Needs a BString row and a BRound row for this device, string and round. If
                    // either is missing, the index throws and the failure is shown.
                    stringInfo = db.BString.Local.ToBindingList()[0];
                }
                using (var db = new RecEntities())
                {
                    db.BRound.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum &&
                                                (x.StringIdx == _sIdx && x.RoundIdx == _roundIdx)))
                                            .Load();
                    roundInfo = db.BRound.Local.ToBindingList()[0];
                }
                // The workbook is built only after both rows have loaded.
                XLWorkbook wb = new XLWorkbook();
                RoundList.MakeRoundSheet(wb, roundInfo, stringInfo);

                wb.SaveAs(savePath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                MessageBox.Show(e.Message);
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears the placeholder comment when the box gets focus, but keeps any text the user
        /// typed.
        /// </summary>
        private void textBox3_Enter(object sender, EventArgs e)
        {
            if (textBox3.Text == Resources.RecStringIm_ReportRefresh_Comment)
            {
                textBox3.Text = "";
            }
        }

        /// <summary>
        /// The report is rebuilt only on this click, reading the current grid data and the three
        /// input boxes at that moment.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ReportRefresh();
        }

        private void chartRound_Click(object sender, EventArgs e)
        {

        }


 

        /// <summary>
        /// Sorts by the raw cell index, ascending.
        /// </summary>
        private void 셀번호ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridViewRound.Columns["CellIdx"] != null)
                dataGridViewRound.Sort(dataGridViewRound.Columns["CellIdx"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Sorts by the hidden raw impedance column, highest first.
        /// </summary>
        private void 임피던스ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridViewRound.Columns["ImMicro"] != null)
                dataGridViewRound.Sort(dataGridViewRound.Columns["ImMicro"], ListSortDirection.Descending);
        }

        /// <summary>
        /// Sorts by the hidden raw voltage column, lowest first.
        /// </summary>
        private void 전압ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridViewRound.Columns["VoltMilli"] != null)
                dataGridViewRound.Sort(dataGridViewRound.Columns["VoltMilli"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Last mouse position handled; Point.Empty until the first move.
        /// </summary>
        private Point prevPosition;
        private void chartRound_MouseMove(object sender, MouseEventArgs e)
        {
            var chart = sender as Chart;
            if (chart == null) return;

            Point mouseLocation = e.Location;
            // Repeated move events at the same spot are skipped so the tooltip is not removed and
            // shown again. Because 0,0 equals Point.Empty, a position at 0,0 is never treated as a
            // repeat.
            if (!prevPosition.IsEmpty && mouseLocation == prevPosition) return;
            _myToolTip.RemoveAll();
            prevPosition = mouseLocation;
            // Hit test looks only for data points; the first point found ends the method, while
            // moving off every point leaves the tooltip cleared.
            var results = chart.HitTest(mouseLocation.X, mouseLocation.Y, false, ChartElementType.DataPoint);
            foreach (var result in results)
            {
                if (result.ChartElementType == ChartElementType.DataPoint)
                {
                    var point = result.Object as DataPoint;
                    if (point != null)
                    {
                        // X values are cell indexes bound from CellIdx, so the point maps back to
                        // its record in data; the lookup uses First and expects a record with that
                        // cell index.
                        int cell = (int)point.XValue;

                        var mydata = data.Where(x => x.CellIdx == cell).First();
                        // Tooltip text: cell number, then impedance, voltage and temperature
                        // separated by slashes, then the record time.
                        var str = "Cell " + cell + "\r\n" + mydata.Impedance + " / "
                                  + mydata.Volt + " / " + mydata.Temp + "\r\n" + mydata.Time;

                        // Shown 15 pixels below the cursor.
                        _myToolTip.Show(str, chart,
                            mouseLocation.X, mouseLocation.Y + 15);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Colours a whole row with the same order of checks as the report counts, but using the
        /// limits stored in the constructor.
        /// </summary>
        private void dataGridViewRound_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the Time column's formatting sets the colour, so a row is coloured once per
            // formatting pass rather than once per cell.
            if (((DataGridView)sender).Columns[e.ColumnIndex].DataPropertyName == "Time")
            {
                var row = dataGridViewRound.Rows[e.RowIndex];
                BRecIm item = (BRecIm)row.DataBoundItem;

                if (_up2 < item.ImMicro)
                {
                    // Fail rows blend red with white, warning rows orange, pass rows green.
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Red, Color.White, 85);
                }
                else if (_up1 < item.ImMicro)
                {
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Orange, Color.White, 85);
                }
                else if (_lo < item.VoltMilli)
                {
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
                }
                else
                {
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Orange, Color.White, 85);
                }
            }
        }

        /// <summary>
        /// Hands the chart and a name prefix to Util.CaptureChart, for example [SlotChart]_A_2_ for
        /// string name A and round 2.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            Util.CaptureChart("[SlotChart]_" + _sName + "_" + _roundIdx + "_", chartRound);
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected row.
            if (dataGridViewRound.SelectedRows.Count <= 0 || dataGridViewRound.SelectedRows[0] == null) return;
            BRecIm item = (BRecIm)dataGridViewRound.SelectedRows[0].DataBoundItem;

            if (DialogResult.Yes == MessageBox.Show(Resources.RecStringIm_toolStripButtonDelete_Click_레코드_삭제, 
                Resources.RecStringIm_toolStripButtonDelete_Click_레코드_삭제, MessageBoxButtons.YesNo))
            {
                // After confirmation three commands go out in order: delete this cell's record on
                // the device, re-query the string's round list, then re-query this round's records
                // so the grid is rebuilt from the reply. The cell is identified by the selected
                // record's own string, round and cell indexes.
                Program.main.cmd.SendCommand("MEMory:DELete:REC:STRing:IMpedance " + item.StringIdx + "," + item.RoundIdx + "," + item.CellIdx + "\r\n");
                Program.main.cmd.SendCommand("MEMory:DATA:ROUNd? " + _sIdx + "\r\n");
                Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:IM? " + _sIdx + "," + _roundIdx + "\r\n");
            }
        }
    }
}
