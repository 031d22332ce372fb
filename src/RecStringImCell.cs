/*
 * A docking window that shows every recorded measurement for one cell of one string on the current
 * device, ordered by RoundIdx, as a read-only grid and a two-area line chart, and can export them
 * to an .xlsx workbook. The constructor reads the string's limits into readonly fields that the
 * grid uses to colour rows. On Load, the chart is configured first, then DataGridRefresh binds one
 * list to both the grid and the chart, and InitializeDataGrid restyles the regenerated columns.
 * LoadRecStrImList repeats the last two steps from any thread. The static MakeCellSheet queries
 * the records itself, so an export reflects the database rather than the rows on screen.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WeifenLuo.WinFormsUI.Docking;
using BindingList = System.ComponentModel.BindingList<belratec.DB.BRecIm>;

namespace belratec
{
    /// <summary>
    /// Each instance is keyed by a string index and a cell index, combined with
    /// Program.main.cmd.CurrentDevSerialNum in every query. InitializeComponent restricts docking
    /// to floating or document areas.
    /// </summary>
    public class RecStringImCell : DockContent
    {
        /// <summary>
        /// _cellIdx and _sIdx are public and readonly, so other code can identify which cell window
        /// this is.
        /// </summary>
        public readonly int _cellIdx;
        private readonly long _lo;
        public readonly int _sIdx;
        private readonly string _sName;
        /// <summary>
        /// _up1, _up2 and _lo are snapshotted once in the constructor and used only for grid row
        /// colouring. Neither LoadRecStrImList nor the Load handler re-reads them.
        /// </summary>
        private readonly long _up1;
        private readonly long _up2;
        /// <summary>
        /// Replaced on every DataGridRefresh and shared by the grid, the chart and the mouse-move
        /// lookup. It stays null until the first refresh.
        /// </summary>
        private BindingList data;
        /// <summary>
        /// Last mouse location seen by chartCell_MouseMove. It stops the tooltip from being rebuilt
        /// when MouseMove fires again at the same point.
        /// </summary>
        private Point prevPosition;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage3;
        private DataGridView dataGridViewCell;
        private ToolStrip toolStrip2;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem 셀번호ToolStripMenuItem;
        private ToolStripMenuItem 임피던스ToolStripMenuItem;
        private ToolStripMenuItem 전압ToolStripMenuItem;
        private ToolStripButton toolStripButton4;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonRefresh;
        private TabPage tabPage4;
        private Chart chartCell;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        /// <summary>
        /// One tooltip instance is reused for every hovered point. It is disposed in Dispose.
        /// </summary>
        private readonly CustomizedToolTip _myToolTip = new CustomizedToolTip();

        /// <summary>
        /// InitializeComponent must run before any control is touched. The InitializeDataGrid call
        /// here runs before any DataSource is set, so no named columns exist yet and only the
        /// grid-wide settings take effect.
        /// </summary>
        public RecStringImCell(int stringIdx, string strName, int cellIdx, bool refresh)
        {
            _sIdx = stringIdx;
            _sName = strName;
            _cellIdx = cellIdx;
            InitializeComponent();
            dataGridViewCell.MultiSelect = false;
            // For example, stringIdx 5 and cellIdx 7 give "S005:Cell07". D3 and D2 only pad with
            // zeros, so longer numbers are shown in full.
            Text = $"S{stringIdx:D3}:Cell{cellIdx:D2}";
            InitializeDataGrid();

            if (!Program.main.cmd.IsOnline)//Online상태가 아니면 Refresh 버튼 막기
                toolStripButtonRefresh.Enabled = false;


            // At least one matching BString row is expected. If there is none, b[0] throws, and if
            // there are several, only the first in Local is used.
            using (var db = new DB.RecEntities())
            {
                db.BString
                    .Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx)
                    .Load();
                var b = db.BString.Local.ToBindingList();
                _up2 = b[0].ImUp2;
                _up1 = b[0].ImUp1;
                _lo = b[0].VoltLo;
            }
        }

        public void LoadRecStrImList()
        {
            // Invoke lets a non-UI thread trigger the reload. It blocks the caller until the grid
            // has been rebound and its regenerated columns set up again, and needs the window
            // handle to exist.
            Invoke(new MethodInvoker(DataGridRefresh));
            Invoke(new MethodInvoker(InitializeDataGrid));
        }

        /// <summary>
        /// Rows are loaded in RoundIdx order, which sets the initial grid order and the order that
        /// First scans in chartCell_MouseMove. The list comes from the context's Local collection
        /// and keeps the loaded entities after the context is disposed.
        /// </summary>
        private void DataGridRefresh()
        {
            using (var db = new DB.RecEntities())
            {
                db.BRecIm
                    .Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx && x.CellIdx == _cellIdx)
                    .OrderBy(x => x.RoundIdx)
                    .Load();
                data = db.BRecIm.Local.ToBindingList();

                // The same list feeds both controls. Because AutoGenerateColumns is true,
                // assigning a new DataSource regenerates the grid columns, so InitializeDataGrid
                // has to run again afterwards.
                dataGridViewCell.DataSource = data;
                chartCell.DataSource = data;
            }
            dataGridViewCell.Refresh();
        }

        /// <summary>
        /// Safe to call repeatedly: it runs from the constructor, from Load and from
        /// LoadRecStrImList. Every column lookup is null-checked because the string indexer returns
        /// null when no column has that name, which is the case before the first binding.
        /// </summary>
        private void InitializeDataGrid()
        {
            var dataGridViewCellStyle = new DataGridViewCellStyle { Font = new Font("Consolas", 9, FontStyle.Regular, GraphicsUnit.Point, 0) };
            dataGridViewCell.RowsDefaultCellStyle = dataGridViewCellStyle;
            dataGridViewCell.AllowUserToAddRows = false;
            dataGridViewCell.AllowUserToDeleteRows = false;
            dataGridViewCell.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewCell.ReadOnly = true;
            dataGridViewCell.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCell.AutoGenerateColumns = true;

            var info = CultureInfo.CurrentCulture;

            var timeColumn = dataGridViewCell.Columns["Time"];
            if (timeColumn != null)
            {
                timeColumn.Name = "Time";
                timeColumn.HeaderText = "Time";
                timeColumn.DataPropertyName = "Time";
                // Uses the current culture's short date followed by a 24-hour time. For example, a
                // short pattern of "M/d/yyyy" gives "M/d/yyyy HH:mm:ss".
                timeColumn.DefaultCellStyle.Format = info.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
            }

            if (dataGridViewCell.Columns["Impe"] != null)
                dataGridViewCell.Columns["Impe"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            if (dataGridViewCell.Columns["Volt"] != null)
                dataGridViewCell.Columns["Volt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            if (dataGridViewCell.Columns["Temp"] != null)
                dataGridViewCell.Columns["Temp"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // The raw integer columns and the key columns are hidden but stay in the bound data.
            // The chart plots ImMicro and VoltMilli, and the sort menu items sort by them.
            if (dataGridViewCell.Columns["VoltMilli"] != null)
                dataGridViewCell.Columns["VoltMilli"].Visible = false;

            if (dataGridViewCell.Columns["TempCenti"] != null)
                dataGridViewCell.Columns["TempCenti"].Visible = false;

            if (dataGridViewCell.Columns["ImMicro"] != null)
                dataGridViewCell.Columns["ImMicro"].Visible = false;

            if (dataGridViewCell.Columns["DevSerialNum"] != null)
                dataGridViewCell.Columns["DevSerialNum"].Visible = false;

            if (dataGridViewCell.Columns["CellIdx"] != null)
                dataGridViewCell.Columns["CellIdx"].Visible = false;

            if (dataGridViewCell.Columns["StringIdx"] != null)
                dataGridViewCell.Columns["StringIdx"].Visible = false;

            // Header texts come from resources, so they follow the UI culture of the resource
            // lookup.
            if (dataGridViewCell.Columns["RoundIdx"] != null)
                dataGridViewCell.Columns["RoundIdx"].HeaderText = Properties.Resources.RecStringImCell_InitializeDataGrid_회차;

            if (dataGridViewCell.Columns["Impedance"] != null)
                dataGridViewCell.Columns["Impedance"].HeaderText = Properties.Resources.RecStringImCell_InitializeDataGrid_임피던스;

            if (dataGridViewCell.Columns["Volt"] != null)
                dataGridViewCell.Columns["Volt"].HeaderText = Properties.Resources.RecStringImCell_InitializeDataGrid_전압;

            if (dataGridViewCell.Columns["Temp"] != null)
                dataGridViewCell.Columns["Temp"].HeaderText = Properties.Resources.RecStringImCell_InitializeDataGrid_온도;

            if (dataGridViewCell.Columns["Time"] != null)
                dataGridViewCell.Columns["Time"].HeaderText = Properties.Resources.RecStringImCell_InitializeDataGrid_시간;
        }

        /// <summary>
        /// BString 데이터를 이용해 차트 설정
        /// </summary>
        private void InitializeCellChart()
        {
            // Reads the same BString row as the constructor, plus ImRef and VoltRef. These values
            // are used only for the chart and are not kept in fields.
            long up2, up1, lo, ImRef, VoRef;
            using (var db = new DB.RecEntities())
            {
                db.BString
                    .Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx)
                    .Load();
                var b = db.BString.Local.ToBindingList();
                up2 = b[0].ImUp2;
                up1 = b[0].ImUp1;
                lo = b[0].VoltLo;
                ImRef = b[0].ImRef;
                VoRef = b[0].VoltRef;
            }
            // A fixed 240×70 size with AutoSize off means long tooltip text is not enlarged to
            // fit.
            _myToolTip.ToolTipIcon = ToolTipIcon.Info;
            _myToolTip.Font = new Font("Tahoma", 10, FontStyle.Bold);
            _myToolTip.AutoSize = false;
            _myToolTip.Size = new Size(240, 70);

            InitCellImpeChart(ImRef, up2, up1);
            InitCellVoltChart(lo, VoRef);
        }

        

        /// <summary>
        /// The chart series members are set before DataGridRefresh assigns the data source.
        /// InitializeDataGrid must come after the binding because the columns it styles only exist
        /// once the grid is bound.
        /// </summary>
        private void RecStringImCell_Load(object sender, EventArgs e)
        {
            InitializeCellChart();
            DataGridRefresh();
            InitializeDataGrid();
        }

        /// <summary>
        /// Configures chart area 0 and series 0 by index, so the order of the Add calls in
        /// InitializeComponent matters.
        /// </summary>
        private void InitCellImpeChart(long ImRef, long up2, long up1)
        {
            var chart = chartCell;

            // Plots the raw ImMicro value, which is compared against the same up1 and up2 values
            // in the grid, so the strip lines below line up with the limits.
            chart.Series[0].XValueMember = "Time";
            chart.Series[0].YValueMembers = "ImMicro";

            var lineColor = Color.FromArgb(0x86, 0x86, 0x86);
            chart.ChartAreas[0].Name = "Data";
            chart.Series[0].Color = Color.FromArgb(0, 0x7C, 0xB6);
            chart.Series[0].BorderWidth = 2;
            Axis imY = chart.ChartAreas[0].AxisY;
            Axis impeY2 = chart.ChartAreas[0].AxisY2;
            Axis axisX = chart.ChartAreas[0].AxisX;
            Axis axisX2 = chart.ChartAreas[0].AxisX2;
            imY.Name = "Impe";
            impeY2.Name = "Impe";

            // The bounds are 90% of ImRef rounded down and 110% of up2 rounded up, both to a
            // multiple of 1000. For example, ImRef 2,345,000 and up2 5,000,000 give 2,110,000 and
            // 5,500,000. nicenum.loose_label returns the label values and, through the out
            // parameter, the grid interval.
            var labelValues = nicenum.loose_label(Math.Floor(ImRef * 0.9 / 1000) * 1000, Math.Ceiling(up2 * 1.1 / 1000) * 1000, out var intervalY);

            // Both Y axes get the same interval and range so that the zone labels and strips on Y2
            // line up with the values read on Y.
            imY.MajorGrid.Interval = intervalY;
            impeY2.MajorGrid.Interval = intervalY;
            imY.Minimum = labelValues.Min();
            imY.Maximum = labelValues.Max();
            impeY2.Minimum = labelValues.Min();
            impeY2.Maximum = labelValues.Max();

            foreach (var v in labelValues)
            {
                var data = new RawValue(v / 1000000, RawValue.OHM_RANGE.NONE, false);
                // The range v−1 to v+1 centres the label on v. The text is ValueToStr(true, 4) of
                // the value divided by 1,000,000.
                imY.CustomLabels.Add(v - 1, v + 1, data.ValueToStr(true, 4));
            }
            // These zone labels span whole bands instead of single values: Pass from the axis
            // minimum to up1, Warn from up1 to up2, and Fail from up2 to the maximum.
            impeY2.CustomLabels.Add(imY.Minimum, up1, "Pass", 0, LabelMarkStyle.None);
            impeY2.CustomLabels.Add(up1, up2, "Warn", 0, LabelMarkStyle.None);
            impeY2.CustomLabels.Add(up2, imY.Maximum, "Fail", 0, LabelMarkStyle.None);

            // With no Interval set, each StripLine draws a single band starting at IntervalOffset
            // and StripWidth wide. This gives green from 0 to up1, orange from up1 to up2, and red
            // from up2 upward.
            var stripLineBkPass = new StripLine();
            stripLineBkPass.IntervalOffset = 0;
            stripLineBkPass.StripWidth = up1;
            stripLineBkPass.BackColor = Color.FromArgb(64, Color.Green);
            var stripLineBkWarn = new StripLine();
            stripLineBkWarn.IntervalOffset = up1;
            stripLineBkWarn.StripWidth = up2 - up1;
            stripLineBkWarn.BackColor = Color.FromArgb(64, Color.Orange);
            var stripLineBkFail = new StripLine();
            stripLineBkFail.IntervalOffset = up2;
            // The Fail band extends to 300,000,000. Only the part inside the axis range is
            // visible.
            stripLineBkFail.StripWidth = 300000000 - up2;
            stripLineBkFail.BackColor = Color.FromArgb(64, Color.Red);
            impeY2.StripLines.Add(stripLineBkPass);
            impeY2.StripLines.Add(stripLineBkWarn);
            impeY2.StripLines.Add(stripLineBkFail);

            // Scrollbars are turned off and X margins are kept, so the whole series is shown at
            // once.
            axisX.ScrollBar.Enabled = false;
            imY.ScrollBar.Enabled = false;
            axisX.IsMarginVisible = true;

            //x, y축 scale 색깔 설정
            axisX.LineColor = lineColor;
            imY.LineColor = lineColor;
            axisX2.LineColor = lineColor;
            impeY2.LineColor = lineColor;
            axisX.MajorGrid.LineColor = lineColor;
            imY.MajorGrid.LineColor = lineColor;
            axisX2.MajorGrid.LineColor = lineColor;
            impeY2.MajorGrid.LineColor = lineColor;
            axisX.MinorGrid.LineColor = lineColor;
            imY.MinorGrid.LineColor = lineColor;
            axisX2.MinorGrid.LineColor = lineColor;
            impeY2.MinorGrid.LineColor = lineColor;
            axisX.MajorTickMark.LineColor = lineColor;
            imY.MajorTickMark.LineColor = lineColor;
            axisX2.MajorTickMark.LineColor = lineColor;
            impeY2.MajorTickMark.LineColor = lineColor;
            axisX.MinorTickMark.LineColor = lineColor;
            imY.MinorTickMark.LineColor = lineColor;
            axisX2.MinorTickMark.LineColor = lineColor;
            impeY2.MinorTickMark.LineColor = lineColor;

            chart.ChartAreas[0].AlignmentOrientation = AreaAlignmentOrientations.All;

            axisX.LabelAutoFitMinFontSize = 8;
            axisX.LabelAutoFitMaxFontSize = 12;
            axisX2.LabelAutoFitMinFontSize = 8;
            axisX2.LabelAutoFitMaxFontSize = 12;
            imY.LabelAutoFitMinFontSize = 8;
            imY.LabelAutoFitMaxFontSize = 12;
            impeY2.LabelAutoFitMinFontSize = 8;
            impeY2.LabelAutoFitMaxFontSize = 12;

            //차트가 작아지면 차트 내용도 줄어들게 하는거
            chart.ChartAreas[0].IsSameFontSizeForAllAxes = true;

            // Y and Y2 may stagger and wrap their labels, while X may only scale its font between
            // 8 and 12 points.
            axisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
            axisX2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            imY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            impeY2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            impeY2.Enabled = AxisEnabled.True;


            imY.IsStartedFromZero = false;

            // The area is transparent so the chart's own background shows through behind the
            // strips.
            chart.ChartAreas[0].BackColor = Color.Transparent;
            chart.ChartAreas[0].BorderColor = lineColor;
            chart.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
            chart.ChartAreas[0].BorderWidth = 1;
            chart.ChartAreas[0].ShadowOffset = 2;
        }

        /// <summary>
        /// Mirrors InitCellImpeChart for chart area 1 and series 1, but with a single threshold.
        /// Values below lo are Warn and values above it are Pass.
        /// </summary>
        private void InitCellVoltChart(long lo, long VoRef)
        {
            var lineColor = Color.FromArgb(0x86, 0x86, 0x86);
            Axis voY = chartCell.ChartAreas[1].AxisY;
            Axis voltY2 = chartCell.ChartAreas[1].AxisY2;
            Axis axisX = chartCell.ChartAreas[1].AxisX;
            Axis axisX2 = chartCell.ChartAreas[1].AxisX2;
            voY.Name = "Volt";
            voltY2.Name = "Volt";

            chartCell.Series[1].XValueMember = "Time";
            chartCell.Series[1].YValueMembers = "VoltMilli";

            lineColor = Color.FromArgb(0x86, 0x86, 0x86);
            chartCell.ChartAreas[1].Name = "Volt";
            chartCell.Series[1].Color = Color.FromArgb(0, 0x7C, 0xB6);
            chartCell.Series[1].BorderWidth = 2;

            // The bounds are 90% of lo rounded down and 110% of VoRef rounded up, to a multiple of
            // 1000. For example, lo 11,000 and VoRef 13,000 give floor(9.9)·1000 = 9,000 and
            // ceil(14.3)·1000 = 15,000.
            var labelValues = nicenum.loose_label(Math.Floor(lo * 0.9 / 1000) * 1000, Math.Ceiling(VoRef * 1.1 / 1000) * 1000, out var intervalY);

            voY.MajorGrid.Interval = intervalY;
            voltY2.MajorGrid.Interval = intervalY;
            voY.Minimum = labelValues.Min();
            voY.Maximum = labelValues.Max();
            voltY2.Minimum = labelValues.Min();
            voltY2.Maximum = labelValues.Max();

            foreach (var v in labelValues)
            {
                var d = new RawValue(v / 1000, RawValue.VOLT_RANGE.NONE, false);
                // Labels use a ±0.001 range around v, and the text is formatted from v divided by
                // 1000.
                voY.CustomLabels.Add(v - 0.001, v + 0.001, d.ValueToStr(true, 4));
            }

            // The zone order is the reverse of the impedance chart: Warn is the lower band and
            // Pass the upper.
            voltY2.CustomLabels.Add(voY.Minimum, lo, "Warn", 0, LabelMarkStyle.None);
            voltY2.CustomLabels.Add(lo, voY.Maximum, "Pass", 0, LabelMarkStyle.None);

            var stripLineBkWarn = new StripLine();
            stripLineBkWarn.IntervalOffset = 0;
            stripLineBkWarn.StripWidth = lo;
            stripLineBkWarn.BackColor = Color.FromArgb(64, Color.Orange);
            var stripLineBkPass = new StripLine();
            stripLineBkPass.IntervalOffset = lo;
            // The Pass band extends to 1,000,000 above lo. Only the part within the axis range is
            // visible.
            stripLineBkPass.StripWidth = 1000000 - lo;
            stripLineBkPass.BackColor = Color.FromArgb(64, Color.Green);
            voltY2.StripLines.Add(stripLineBkWarn);
            voltY2.StripLines.Add(stripLineBkPass);

            axisX.ScrollBar.Enabled = false;
            voY.ScrollBar.Enabled = false;
            axisX.IsMarginVisible = true;

            //x, y축 scale 색깔 설정
            axisX.LineColor = lineColor;
            voY.LineColor = lineColor;
            axisX2.LineColor = lineColor;
            voltY2.LineColor = lineColor;
            axisX.MajorGrid.LineColor = lineColor;
            voY.MajorGrid.LineColor = lineColor;
            axisX2.MajorGrid.LineColor = lineColor;
            voltY2.MajorGrid.LineColor = lineColor;
            axisX.MinorGrid.LineColor = lineColor;
            voY.MinorGrid.LineColor = lineColor;
            axisX2.MinorGrid.LineColor = lineColor;
            voltY2.MinorGrid.LineColor = lineColor;
            axisX.MajorTickMark.LineColor = lineColor;
            voY.MajorTickMark.LineColor = lineColor;
            axisX2.MajorTickMark.LineColor = lineColor;
            voltY2.MajorTickMark.LineColor = lineColor;
            axisX.MinorTickMark.LineColor = lineColor;
            voY.MinorTickMark.LineColor = lineColor;
            axisX2.MinorTickMark.LineColor = lineColor;
            voltY2.MinorTickMark.LineColor = lineColor;

            chartCell.ChartAreas[1].AlignmentOrientation = AreaAlignmentOrientations.All;

            axisX.LabelAutoFitMinFontSize = 8;
            axisX.LabelAutoFitMaxFontSize = 12;
            axisX2.LabelAutoFitMinFontSize = 8;
            axisX2.LabelAutoFitMaxFontSize = 12;
            voY.LabelAutoFitMinFontSize = 8;
            voY.LabelAutoFitMaxFontSize = 12;
            voltY2.LabelAutoFitMinFontSize = 8;
            voltY2.LabelAutoFitMaxFontSize = 12;

            chartCell.ChartAreas[1].IsSameFontSizeForAllAxes = true; //차트가 작아지면 차트 내용도 줄어들게 하는거

            axisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
            axisX2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            voY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            voltY2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            voltY2.Enabled = AxisEnabled.True;


            voY.IsStartedFromZero = false;

            chartCell.ChartAreas[1].BackColor = Color.Transparent;
            chartCell.ChartAreas[1].BackSecondaryColor = Color.Transparent;
            chartCell.ChartAreas[1].BackGradientStyle = GradientStyle.TopBottom;
            chartCell.ChartAreas[1].BorderColor = lineColor;
            chartCell.ChartAreas[1].BorderDashStyle = ChartDashStyle.Solid;
            chartCell.ChartAreas[1].BorderWidth = 1;
            chartCell.ChartAreas[1].ShadowOffset = 2;
        }

        /// <summary>
        /// Shows the record behind the data point under the cursor.
        /// </summary>
        private void chartCell_MouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is Chart chart))
                return;

            var point = e.Location;
            // An empty prevPosition means no position has been stored yet, so the first event is
            // always processed.
            if (!prevPosition.IsEmpty && point == prevPosition)
                return;
            // The old tooltip is cleared before hit testing, so moving off a point hides it even
            // when nothing new is found.
            _myToolTip.RemoveAll();
            prevPosition = point;

            // Only data points are hit-tested. The loop returns after the first one that resolves,
            // so at most one tooltip is shown.
            foreach (HitTestResult test in chart.HitTest(point.X, point.Y, false, ChartElementType.DataPoint))
            {
                if (test.ChartElementType == ChartElementType.DataPoint)
                {
                    if (test.Object is DataPoint dp)
                    {
                        var dpXDouble = dp.XValue;
                        // Each hovered point is mapped back to its record by its Time in the
                        // chart's OADate form. When two records share a time, First returns the
                        // earlier one in RoundIdx order.
                        var targetRecIm = data.First(x => x.Time.ToOADate() == dpXDouble);

                        // Three lines: the round number, then impedance / voltage / temperature,
                        // then the time.
                        var tipText = "Round " + targetRecIm.RoundIdx
                                      + "\r\n" + targetRecIm.Impedance + " / " + targetRecIm.Volt + " / " + targetRecIm.Temp
                                      + "\r\n" + targetRecIm.Time;

                        // Placed 15 pixels below the cursor.
                        _myToolTip.Show(tipText, chart, point.X, point.Y + 15);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes this window from Program.main.RecCellLists so that list no longer holds it after
        /// closing.
        /// </summary>
        private void RecStringImCell_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.main.RecCellLists.Remove(this);
        }

        private void dataGridViewCell_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Matching on DataPropertyName "Time" means the row's colour is set once per row,
            // whenever its Time cell is formatted.
            if (((DataGridView)sender).Columns[e.ColumnIndex].DataPropertyName == "Time") //컬럼 이름을 비교해서 색깔 바꾸기
            {
                var row = dataGridViewCell.Rows[e.RowIndex];
                var data = (DB.BRecIm)row.DataBoundItem;

                // The first match wins. ImMicro above _up2 gives red, above _up1 orange, otherwise
                // VoltMilli above _lo gives green, and anything else orange. With _up1 3000, _up2
                // 5000 and _lo 12000: ImMicro 4000 is orange, ImMicro 2000 with VoltMilli 13000 is
                // green, and with VoltMilli 12000 it is orange. Values equal to a limit fall
                // through to the next test.
                if (_up2 < data.ImMicro)
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Red, Color.White, 85);
                else if (_up1 < data.ImMicro)
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Orange, Color.White, 85);
                else if (_lo < data.VoltMilli)
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Green, Color.White, 85);
                else
                    row.DefaultCellStyle.BackColor = DrawUtil.Blend(Color.Orange, Color.White, 85);
            }
        }

        /// <summary>
        /// 캡쳐 함수
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The capture is named from the prefix "[CellChart]_", the string name and the cell
            // index.
            Util.CaptureChart("[CellChart]_" + _sName + "_" + _cellIdx + "_", chartCell);
        }

        /// <summary>
        /// Any exception while loading or saving is written to the console, shown to the user and
        /// not rethrown.
        /// </summary>
        private void Export(string savePath)
        {
            // Re-reads the string row for its name, model, cell count and limits. If no row
            // matches, b[0] throws, and the catch below reports it.
            DB.BString targetString;
            try
            {
                using (var db = new DB.RecEntities())
                {
                    db.BString
                        .Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == _sIdx)
                        .Load();
                    var b = db.BString.Local.ToBindingList();
                    targetString = b[0];
                }

                using (XLWorkbook workbook = new XLWorkbook())
                {
                    MakeCellSheet(workbook, targetString, _cellIdx);
                    workbook.SaveAs(savePath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                MessageBox.Show(e.Message);
            }
        }

        #region helper methods

        /// <summary>
        /// Static, so it can be called without an open window. It uses
        /// Program.main.cmd.CurrentDevSerialNum together with bs.StringIdx and cellIdx, and reads
        /// the records fresh from the database.
        /// </summary>
        public static void MakeCellSheet(XLWorkbook wb, DB.BString bs, int cellIdx)
        {
            BindingList data;

            using (var db = new DB.RecEntities())
            {
                db.BRecIm
                    .Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == bs.StringIdx && x.CellIdx == cellIdx)
                    .OrderBy(x => x.RoundIdx)
                    .Load();
                data = db.BRecIm.Local.ToBindingList();
            }

            // The sheet name is the cell index plus a resource suffix. Adding the same cellIdx
            // twice to one workbook would repeat a sheet name, which ClosedXML rejects.
            var ws = wb.Worksheets.Add(cellIdx + Properties.Resources.RecStringImCell_MakeCellSheet_번_셀);
            ws.Cell("B2").Value = Properties.Resources.RecStringImCell_MakeCellSheet_스트링_정보;
            ws.Cell("B3").Value = Properties.Resources.RecStringImCell_MakeCellSheet_이름;
            ws.Cell("B4").Value = Properties.Resources.RecStringImCell_MakeCellSheet_모델;
            ws.Cell("B5").Value = Properties.Resources.RecStringImCell_MakeCellSheet_셀_갯수;
            ws.Cell("C3").Value = ": " + bs.Name;
            ws.Cell("C4").Value = ": " + bs.Model;
            ws.Cell("C5").Value = ": " + bs.NumOfCell + Properties.Resources.RecStringImCell_MakeCellSheet__개;

            ws.Cell("B6").Value = Properties.Resources.RecStringImCell_MakeCellSheet_리미트;
            ws.Cell("B7").Value = Properties.Resources.RecStringImCell_InitializeDataGrid_임피던스;
            ws.Cell("B8").Value = Properties.Resources.RecStringImCell_InitializeDataGrid_전압;
            // Limits are divided by 1,000,000.0 and 1000.0 as doubles, so fractions are kept. Each
            // RawValue is turned into text by string concatenation.
            ws.Cell("C7").Value =
                ": "
                + new RawValue(bs.ImRef / 1000000.0, RawValue.OHM_RANGE.NONE, false)
                + " / "
                + new RawValue(bs.ImUp1 / 1000000.0, RawValue.OHM_RANGE.NONE, false)
                + " / "
                + new RawValue(bs.ImUp2 / 1000000.0, RawValue.OHM_RANGE.NONE, false);
            ws.Cell("C8").Value =
                ": "
                + new RawValue(bs.VoltRef / 1000.0, RawValue.VOLT_RANGE.NONE, false)
                + " / "
                + new RawValue(bs.VoltLo / 1000.0, RawValue.VOLT_RANGE.NONE, false);

            ws.Range("B2").Style.Font.Bold = true;
            ws.Range("B6").Style.Font.Bold = true;

            // The title cell is only localized when the UI culture's display name is exactly this
            // Korean string. Every other culture gets "Cell N".
            if (Thread.CurrentThread.CurrentUICulture.DisplayName == "한국어 (대한민국)")
                ws.Cell("B10").Value = cellIdx + "번 셀";
            else
                ws.Cell("B10").Value = "Cell " + cellIdx;
            ws.Cell("B11").Value = Properties.Resources.RecStringImCell_MakeCellSheet_슬롯;
            ws.Cell("C11").Value = Properties.Resources.RecStringImCell_InitializeDataGrid_임피던스;
            ws.Cell("D11").Value = Properties.Resources.RecStringImCell_InitializeDataGrid_전압;
            ws.Cell("E11").Value = Properties.Resources.RecStringImCell_InitializeDataGrid_온도;
            ws.Cell("F11").Value = Properties.Resources.RecStringImCell_InitializeDataGrid_시간;
            ws.Cell("G11").Value = Properties.Resources.RecStringImCell_MakeCellSheet_결과;

            // The data starts at row 12, below the title in row 10 and the headers in row 11.
            var line = 12;
            var passCount = 0;
            var WarnCount = 0;
            var FailCount = 0;
            long VoltSum = 0;
            foreach (var item in data)
            {
                ws.Cell("B" + line).Value = item.RoundIdx;
                ws.Cell("C" + line).Value = item.Impedance;
                ws.Cell("D" + line).Value = item.Volt;
                ws.Cell("E" + line).Value = item.Temp;
                ws.Cell("F" + line).Value = item.Time;
                // Uses the same precedence as the grid colouring, but with limits from bs. Only
                // the Pass branch leaves the row unfilled.
                if (bs.ImUp2 < item.ImMicro)
                {
                    ws.Cell("G" + line).Value = Properties.Resources.RecStringImCell_MakeCellSheet_불합격;
                    ws.Range("B" + line + ":G" + line).Style.Fill.BackgroundColor = XLColor.FromColor(DrawUtil.Blend(Color.Red, Color.White, 85));
                    FailCount++;
                }
                else if (bs.ImUp1 < item.ImMicro)
                {
                    ws.Cell("G" + line).Value = Properties.Resources.RecStringImCell_MakeCellSheet_경고;
                    ws.Range("B" + line + ":G" + line).Style.Fill.BackgroundColor = XLColor.FromColor(DrawUtil.Blend(Color.Orange, Color.White, 85));
                    WarnCount++;
                }
                else if (bs.VoltLo < item.VoltMilli)
                {
                    ws.Cell("G" + line).Value = Properties.Resources.RecStringImCell_MakeCellSheet_합격;
                    passCount++;
                }
                else
                {
                    ws.Cell("G" + line).Value = Properties.Resources.RecStringImCell_MakeCellSheet_경고;
                    ws.Range("B" + line + ":G" + line).Style.Fill.BackgroundColor = XLColor.FromColor(DrawUtil.Blend(Color.Orange, Color.White, 85));
                    WarnCount++;
                }
                VoltSum += item.VoltMilli;

                line++;
            }

            // With three records, line ends at 15, so the table is B10:G14. With no records, line
            // stays 12 and the range is B10:G11.
            var range = ws.Range("B10:G" + (line - 1));
            // The first cell is styled as a title bar and then merged across B10:G10.
            range.FirstCell().Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.FromArgb(0, 0x7C, 0xB6)).Font.SetFontColor(XLColor.White).Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            range.FirstRow(null).Merge();

            var range2 = ws.Range("B11:G11");
            range2.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            range2.Style.Font.Bold = true;
            range2.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
            range2.Style.Border.BottomBorder = XLBorderStyleValues.Double;
            // A medium border surrounds the whole table, including the title and header rows.
            ws.Range("B10:G" + (line - 1)).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            // Columns A and H are narrow 3-wide gutters around the B–G table.
            ws.Columns(1, 1).Width = 3;
            ws.Columns(2, 2).Width = 12;
            ws.Columns(3, 5).Width = 14;
            ws.Columns(6, 6).Width = 18;
            ws.Columns(7, 7).Width = 12;
            ws.Columns(8, 8).Width = 3;
            ws.Range("B10:G" + (line - 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            ws.Range("A1:G" + (line - 1)).Style.Font.FontName = Properties.Resources.RecMeter_MakeMeterImpeSheet_맑은_고딕;

            ws.PageSetup.PaperSize = XLPaperSize.A4Paper;
            ws.PageSetup.PageOrientation = XLPageOrientation.Portrait;
            ws.PageSetup.Margins.Header = 0.31496062992125984;
            ws.PageSetup.Margins.Footer = 0.31496062992125984;
            ws.PageSetup.Margins.Top = 0.7480314960629921;
            ws.PageSetup.Margins.Bottom = 0.7480314960629921;
            ws.PageSetup.Margins.Left = 0.23622047244094488;
            ws.PageSetup.Margins.Right = 0.23622047244094488;

            ws.PageSetup.PrintAreas.Add("A1:H" + line);
        }

        #endregion

        #region Button Event Handler

        /// <summary>
        /// The default name is built from the pattern "[Cell]_{_sIdx}.{_sName}_{_cellIdx}_" plus a
        /// yyMMdd_HHmmss timestamp and ".xlsx".
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            var time = DateTime.Now;
            saveFileDialog.FileName =
                "[Cell]_" + _sIdx + "." + _sName + "_" + _cellIdx + "_" + time.ToString("yyMMdd_HHmmss") + ".xlsx";
            saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                var full_path = saveFileDialog.FileName;
                try
                {
                    // Any existing file is deleted before exporting. File.Delete does not throw
                    // when the file is missing. Each failure gets its own message and aborts,
                    // except a null path, which returns silently.
                    File.Delete(full_path);
                }
                catch (ArgumentNullException)
                {
                    return;
                }
                catch (DirectoryNotFoundException)
                {
                    MessageBox.Show(Properties.Resources.RecStringImCell_toolStripButton4_Click_경로가_잘못되었습니다_);
                    return;
                }
                catch (IOException)
                {
                    MessageBox.Show(Properties.Resources.RecStringImCell_toolStripButton4_Click_파일이_사용중입니다_);
                    return;
                }
                catch (NotSupportedException)
                {
                    MessageBox.Show(Properties.Resources.RecStringImCell_toolStripButton4_Click_경로가_잘못되었습니다_);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(Properties.Resources.RecStringImCell_toolStripButton4_Click_권한이_없습니다_);
                    return;
                }
                Export(full_path); //Export : SpreadSheet 객체를 Exel file로 변경
            }
        }

        #endregion

        #region Combo Box Event Handler

        /// <summary>
        /// Shows the newest rounds first, the opposite of the ascending load order.
        /// </summary>
        private void 셀번호ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridViewCell.Columns["RoundIdx"] != null)
                dataGridViewCell.Sort(dataGridViewCell.Columns["RoundIdx"], ListSortDirection.Descending);
        }

        private void 임피던스ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sorts by the hidden raw ImMicro column, highest impedance first.
            if (dataGridViewCell.Columns["ImMicro"] != null)
                dataGridViewCell.Sort(dataGridViewCell.Columns["ImMicro"], ListSortDirection.Descending);
        }

        private void 전압ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sorts by the hidden raw VoltMilli column, lowest voltage first.
            if (dataGridViewCell.Columns["VoltMilli"] != null)
                dataGridViewCell.Sort(dataGridViewCell.Columns["VoltMilli"], ListSortDirection.Ascending);
        }

        #endregion

        /// <summary>
        /// Disposes the designer container if one exists, then the shared tooltip, before the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            if (disposing)
                _myToolTip.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds ChartAreaIm before ChartAreaVo and SeriesIm before SeriesVo. InitCellImpeChart and
        /// InitCellVoltChart rely on these positions as index 0 and index 1.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RecStringImCell));
            var chartAreaIm = new ChartArea();
            var chartAreaVo = new ChartArea();
            var seriesIm = new Series();
            var seriesVo = new Series();
            tabControl1 = new TabControl();
            tabPage3 = new TabPage();
            dataGridViewCell = new DataGridView();
            toolStrip2 = new ToolStrip();
            toolStripDropDownButton1 = new ToolStripDropDownButton();
            셀번호ToolStripMenuItem = new ToolStripMenuItem();
            임피던스ToolStripMenuItem = new ToolStripMenuItem();
            전압ToolStripMenuItem = new ToolStripMenuItem();
            toolStripButton4 = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripButtonRefresh = new ToolStripButton();
            tabPage4 = new TabPage();
            chartCell = new Chart();
            toolStrip1 = new ToolStrip();
            toolStripButton1 = new ToolStripButton();
            tabControl1.SuspendLayout();
            tabPage3.SuspendLayout();
            ((ISupportInitialize)dataGridViewCell).BeginInit();
            toolStrip2.SuspendLayout();
            tabPage4.SuspendLayout();
            ((ISupportInitialize)chartCell).BeginInit();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            // 
            // tabPage3
            // 
            resources.ApplyResources(tabPage3, "tabPage3");
            tabPage3.Controls.Add(dataGridViewCell);
            tabPage3.Controls.Add(toolStrip2);
            tabPage3.Name = "tabPage3";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataGridViewCell
            // 
            resources.ApplyResources(dataGridViewCell, "dataGridViewCell");
            dataGridViewCell.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCell.Name = "dataGridViewCell";
            dataGridViewCell.RowTemplate.Height = 23;
            dataGridViewCell.CellFormatting += dataGridViewCell_CellFormatting;
            // 
            // toolStrip2
            // 
            resources.ApplyResources(toolStrip2, "toolStrip2");
            toolStrip2.ImageScalingSize = new Size(24, 24);
            toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripDropDownButton1, toolStripButton4, toolStripSeparator1, toolStripButtonRefresh });
            toolStrip2.Name = "toolStrip2";
            // 
            // toolStripDropDownButton1
            // 
            resources.ApplyResources(toolStripDropDownButton1, "toolStripDropDownButton1");
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { 셀번호ToolStripMenuItem, 임피던스ToolStripMenuItem, 전압ToolStripMenuItem });
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // 셀번호ToolStripMenuItem
            // 
            resources.ApplyResources(셀번호ToolStripMenuItem, "셀번호ToolStripMenuItem");
            셀번호ToolStripMenuItem.Name = "셀번호ToolStripMenuItem";
            셀번호ToolStripMenuItem.Click += 셀번호ToolStripMenuItem_Click;
            // 
            // 임피던스ToolStripMenuItem
            // 
            resources.ApplyResources(임피던스ToolStripMenuItem, "임피던스ToolStripMenuItem");
            임피던스ToolStripMenuItem.Name = "임피던스ToolStripMenuItem";
            임피던스ToolStripMenuItem.Click += 임피던스ToolStripMenuItem_Click;
            // 
            // 전압ToolStripMenuItem
            // 
            resources.ApplyResources(전압ToolStripMenuItem, "전압ToolStripMenuItem");
            전압ToolStripMenuItem.Name = "전압ToolStripMenuItem";
            전압ToolStripMenuItem.Click += 전압ToolStripMenuItem_Click;
            // 
            // toolStripButton4
            // 
            resources.ApplyResources(toolStripButton4, "toolStripButton4");
            toolStripButton4.Name = "toolStripButton4";
            toolStripButton4.Click += toolStripButton4_Click;
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButtonRefresh
            // 
            resources.ApplyResources(toolStripButtonRefresh, "toolStripButtonRefresh");
            toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            // 
            // tabPage4
            // 
            resources.ApplyResources(tabPage4, "tabPage4");
            tabPage4.Controls.Add(chartCell);
            tabPage4.Controls.Add(toolStrip1);
            tabPage4.Name = "tabPage4";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // chartCell
            // 
            resources.ApplyResources(chartCell, "chartCell");
            chartCell.BorderSkin.BackColor = Color.DimGray;
            chartAreaIm.AlignmentOrientation = AreaAlignmentOrientations.None;
            chartAreaIm.Area3DStyle.LightStyle = LightStyle.None;
            chartAreaIm.AxisY.IsStartedFromZero = false;
            chartAreaIm.AxisY2.Enabled = AxisEnabled.True;
            chartAreaIm.BackColor = Color.White;
            chartAreaIm.BorderColor = Color.Gainsboro;
            chartAreaIm.Name = "ChartAreaIm";
            chartAreaIm.ShadowColor = Color.DimGray;
            chartAreaVo.AxisY2.Enabled = AxisEnabled.True;
            chartAreaVo.BorderColor = Color.Gainsboro;
            chartAreaVo.Name = "ChartAreaVo";
            chartCell.ChartAreas.Add(chartAreaIm);
            chartCell.ChartAreas.Add(chartAreaVo);
            chartCell.Name = "chartCell";
            seriesIm.BorderWidth = 2;
            seriesIm.ChartArea = "ChartAreaIm";
            seriesIm.ChartType = SeriesChartType.Line;
            seriesIm.Name = "SeriesIm";
            seriesIm.XValueType = ChartValueType.DateTime;
            seriesIm.YValueType = ChartValueType.Int32;
            seriesVo.ChartArea = "ChartAreaVo";
            seriesVo.ChartType = SeriesChartType.Line;
            seriesVo.Name = "SeriesVo";
            seriesVo.XValueType = ChartValueType.DateTime;
            seriesVo.YValueType = ChartValueType.Int32;
            chartCell.Series.Add(seriesIm);
            chartCell.Series.Add(seriesVo);
            chartCell.MouseMove += chartCell_MouseMove;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.ImageScalingSize = new Size(24, 24);
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1 });
            toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(toolStripButton1, "toolStripButton1");
            toolStripButton1.Name = "toolStripButton1";
            toolStripButton1.Click += toolStripButton1_Click;
            // 
            // RecStringImCell
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            DockAreas = DockAreas.Float | DockAreas.Document;
            Name = "RecStringImCell";
            FormClosed += RecStringImCell_FormClosed;
            Load += RecStringImCell_Load;
            tabControl1.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            ((ISupportInitialize)dataGridViewCell).EndInit();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            ((ISupportInitialize)chartCell).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
