// Stand-in for the framework's chart control (a renderer), whose Mono build is an empty shell:
// only the members the program uses. Each chart area is drawn in its own band with its axes in
// their Minimum/Maximum range, its custom labels, its strip lines as coloured bands, and each
// series bound through DataSource as a line; HitTest finds the data point under a position and
// SaveImage writes the chart as PNG.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AreaAlignmentOrientations { None, Vertical, Horizontal, All }
    public enum LightStyle { None, Simplistic, Realistic }
    public enum AxisEnabled { Auto, True, False }
    public enum ChartValueType { Auto, Double, Single, Int32, Int64, UInt32, UInt64, String, DateTime, Date, Time, DateTimeOffset }
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine }
    public enum LabelMarkStyle { None, SideMark, LineSideMark, Box }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
    public enum ChartElementType { Nothing, Title, PlottingArea, Axis, TickMarks, Gridlines, StripLines, AxisLabelImage, AxisLabels, AxisTitle, ScrollBarThumbTracker, ScrollBarSmallDecrement, ScrollBarLargeDecrement, ScrollBarSmallIncrement, ScrollBarLargeIncrement, ScrollBarZoomReset, DataPoint, DataPointLabel, LegendArea, LegendTitle, LegendHeader, LegendItem, Annotation }
    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf, EmfDual, EmfPlus }

    [Flags]
    public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4, LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64 }

    public class Grid
    {
        public double Interval { get; set; } = double.NaN;
        public Color LineColor { get; set; } = Color.Gainsboro;
    }

    public class TickMark
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class AxisScrollBar
    {
        public bool Enabled { get; set; }
    }

    public class Area3DStyle
    {
        public LightStyle LightStyle { get; set; }
    }

    public class BorderSkin
    {
        public Color BackColor { get; set; }
    }

    public class StripLine
    {
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
    }

    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
    }

    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double fromPosition, double toPosition, string text) =>
            Add(fromPosition, toPosition, text, 0, LabelMarkStyle.None);

        /// <summary>
        /// The rowIndex and markStyle arguments are dropped, while the real collection keeps them
        /// on the label.
        /// </summary>
        public CustomLabel Add(double fromPosition, double toPosition, string text, int rowIndex, LabelMarkStyle markStyle)
        {
            var label = new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text };
            Add(label);
            return label;
        }
    }

    public class Axis
    {
        public string Name { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public bool IsMarginVisible { get; set; } = true;
        public bool IsStartedFromZero { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public int LabelAutoFitMinFontSize { get; set; } = 6;
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public AxisEnabled Enabled { get; set; }
    }

    public class ChartArea
    {
        private string _name = "";
        internal Chart Chart;
        internal Rectangle Plot;

        public string Name
        {
            get => _name;
            set
            {
                // Series follow their area when it is renamed.
                foreach (var series in Chart?.Series.Where(s => s.ChartArea == _name) ?? Enumerable.Empty<Series>())
                {
                    series.ChartArea = value;
                }
                _name = value;
            }
        }

        public Axis AxisX { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        /// <summary>
        /// Area3DStyle and the back, gradient, border and shadow settings below are stored but
        /// never drawn here, unlike in the real chart.
        /// </summary>
        public Area3DStyle Area3DStyle { get; } = new Area3DStyle();
        public AreaAlignmentOrientations AlignmentOrientation { get; set; }
        public Color BackColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public int BorderWidth { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowOffset { get; set; }
        public bool IsSameFontSizeForAllAxes { get; set; }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        internal PointF Position;
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; } = Color.SteelBlue;
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public List<DataPoint> Points { get; } = new List<DataPoint>();
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public object Object { get; internal set; }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart _chart;

        internal ChartAreaCollection(Chart chart)
        {
            _chart = chart;
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        private object _dataSource;
        private string _bound;
        private bool _dateX;

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public ChartAreaCollection ChartAreas { get; }
        public Collection<Series> Series { get; } = new Collection<Series>();
        public BorderSkin BorderSkin { get; } = new BorderSkin();

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Only data points within 5 pixels of the position are found, with the first match in
        /// series order winning. ignoreTransparent and requestedElement are ignored, and any other
        /// position yields Nothing. The real chart also reports axes, gridlines, the plot area and
        /// the other requested element types.
        /// </summary>
        public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, params ChartElementType[] requestedElement)
        {
            Layout(ClientSize);
            foreach (var series in Series)
            {
                foreach (var point in series.Points)
                {
                    if (Math.Abs(point.Position.X - x) <= 5 && Math.Abs(point.Position.Y - y) <= 5)
                    {
                        return new[] { new HitTestResult { ChartElementType = ChartElementType.DataPoint, Object = point } };
                    }
                }
            }
            return new[] { new HitTestResult { ChartElementType = ChartElementType.Nothing } };
        }

        /// <summary>
        /// Every format but Png is written as BMP, whereas the real chart writes the format asked
        /// for.
        /// </summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (var bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            using (var g = Graphics.FromImage(bitmap))
            {
                Draw(g, bitmap.Size);
                bitmap.Save(imageFileName, format == ChartImageFormat.Png ? ImageFormat.Png : ImageFormat.Bmp);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientSize);
        }

        /// <summary>
        /// Binds each series to the data source and places areas and points for the given size.
        /// </summary>
        private void Layout(Size size)
        {
            var rows = (_dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var binding = RuntimeHelpers.GetHashCode(_dataSource) + ":" + rows.Count + ":" + string.Join(",", Series.Select(s => s.XValueMember + "/" + s.YValueMembers));
            foreach (var series in _bound == binding ? Enumerable.Empty<Series>() : Series)
            {
                series.Points.Clear();
                if (string.IsNullOrEmpty(series.XValueMember) || string.IsNullOrEmpty(series.YValueMembers))
                {
                    continue;
                }
                foreach (var row in rows)
                {
                    var props = TypeDescriptor.GetProperties(row);
                    var x = props[series.XValueMember]?.GetValue(row);
                    var y = props[series.YValueMembers]?.GetValue(row);
                    if (x == null || y == null)
                    {
                        continue;
                    }
                    _dateX = x is DateTime;
                    series.Points.Add(new DataPoint
                    {
                        XValue = x is DateTime time ? time.ToOADate() : Convert.ToDouble(x),
                        YValues = new[] { Convert.ToDouble(y) }
                    });
                }
            }

            _bound = binding;
            int band = ChartAreas.Count == 0 ? 0 : size.Height / ChartAreas.Count;
            for (int i = 0; i < ChartAreas.Count; i++)
            {
                var area = ChartAreas[i];
                area.Plot = new Rectangle(70, i * band + 10, Math.Max(size.Width - 130, 10), Math.Max(band - 40, 10));
                var points = Series.Where(s => s.ChartArea == area.Name).SelectMany(s => s.Points).ToList();
                GetXRange(points, out var xMin, out var xMax);
                GetYRange(area, points, out var yMin, out var yMax);
                foreach (var point in points)
                {
                    point.Position = new PointF(
                        area.Plot.Left + (float)((point.XValue - xMin) / (xMax - xMin) * area.Plot.Width),
                        area.Plot.Bottom - (float)((point.YValues[0] - yMin) / (yMax - yMin) * area.Plot.Height));
                }
            }
        }

        /// <summary>
        /// Axis X limits are ignored, unlike in the real chart. The range is padded by half the
        /// mean point spacing: X values 0, 10 and 20 give a margin of 5 and a range of -5 to 25.
        /// </summary>
        private static void GetXRange(List<DataPoint> points, out double min, out double max)
        {
            min = points.Count > 0 ? points.Min(p => p.XValue) : 0;
            max = points.Count > 0 ? points.Max(p => p.XValue) : 1;
            // The margin keeps the first and last point off the area's edges.
            double margin = max > min ? (max - min) / Math.Max(points.Count - 1, 1) / 2 : 1;
            min -= margin;
            max += margin;
        }

        /// <summary>
        /// Without set limits, the range is the exact data minimum and maximum. It is not rounded
        /// and not widened to zero as IsStartedFromZero asks of the real chart. Values of 3 and 3
        /// give a range of 3 to 4.
        /// </summary>
        private static void GetYRange(ChartArea area, List<DataPoint> points, out double min, out double max)
        {
            min = !double.IsNaN(area.AxisY.Minimum) ? area.AxisY.Minimum : points.Count > 0 ? points.Min(p => p.YValues[0]) : 0;
            max = !double.IsNaN(area.AxisY.Maximum) ? area.AxisY.Maximum : points.Count > 0 ? points.Max(p => p.YValues[0]) : 1;
            if (max <= min)
            {
                max = min + 1;
            }
        }

        private void Draw(Graphics g, Size size)
        {
            Layout(size);
            g.Clear(BackColor);
            var font = Font;
            foreach (var area in ChartAreas)
            {
                var plot = area.Plot;
                var points = Series.Where(s => s.ChartArea == area.Name).SelectMany(s => s.Points).ToList();
                GetXRange(points, out var xMin, out var xMax);
                GetYRange(area, points, out var yMin, out var yMax);
                float Y(double value) => plot.Bottom - (float)((value - yMin) / (yMax - yMin) * plot.Height);

                var clip = g.Clip;
                g.SetClip(plot);
                // AxisY2 strip lines here, and AxisY2 custom labels below, are placed on the AxisY
                // scale, whereas the real chart gives AxisY2 its own scale.
                foreach (var strip in area.AxisY2.StripLines.Concat(area.AxisY.StripLines))
                {
                    // Kept inside the plot: Mono's System.Drawing misplaces a rectangle that runs millions of pixels past the bitmap.
                    float top = Math.Max(plot.Top, Math.Min(plot.Bottom, Y(strip.IntervalOffset + strip.StripWidth)));
                    float bottom = Math.Max(plot.Top, Math.Min(plot.Bottom, Y(strip.IntervalOffset)));
                    using (var brush = new SolidBrush(strip.BackColor))
                    {
                        g.FillRectangle(brush, plot.Left, top, plot.Width, bottom - top);
                    }
                }
                // Only the Y major grid is drawn, and only with an explicit Interval. The real
                // chart also draws X grids and tick marks, and it picks an interval itself when
                // the Interval is NaN.
                if (!double.IsNaN(area.AxisY.MajorGrid.Interval) && area.AxisY.MajorGrid.Interval > 0)
                {
                    using (var pen = new Pen(area.AxisY.MajorGrid.LineColor) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    {
                        for (double v = yMin; v <= yMax + 1e-9; v += area.AxisY.MajorGrid.Interval)
                        {
                            g.DrawLine(pen, plot.Left, Y(v), plot.Right, Y(v));
                        }
                    }
                }
                g.Clip = clip;

                using (var pen = new Pen(area.AxisY.LineColor))
                {
                    g.DrawRectangle(pen, plot);
                }
                foreach (var label in area.AxisY.CustomLabels)
                {
                    var y = Y((label.FromPosition + label.ToPosition) / 2);
                    TextRenderer.DrawText(g, label.Text, font, new Rectangle(0, (int)y - 8, plot.Left - 4, 16), ForeColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
                foreach (var label in area.AxisY2.CustomLabels)
                {
                    var y = Y((Math.Max(label.FromPosition, yMin) + Math.Min(label.ToPosition, yMax)) / 2);
                    TextRenderer.DrawText(g, label.Text, font, new Rectangle(plot.Right + 4, (int)y - 8, 60, 16), ForeColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
                foreach (var x in points.Select(p => p.XValue).Distinct())
                {
                    var px = plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
                    // Every distinct X value gets a label, formatted by whether the last bound X
                    // value was a DateTime rather than by XValueType.
                    var text = _dateX ? DateTime.FromOADate(x).ToString("yy-MM-dd") : x.ToString("0.##");
                    TextRenderer.DrawText(g, text, font, new Rectangle((int)px - 40, plot.Bottom + 2, 80, 16), ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.Top);
                }
                // ChartType is ignored: each series is drawn as a line through its points sorted
                // by X, with a dot at each point.
                foreach (var series in Series.Where(s => s.ChartArea == area.Name && s.Points.Count > 0))
                {
                    using (var pen = new Pen(series.Color, series.BorderWidth))
                    using (var brush = new SolidBrush(series.Color))
                    {
                        var line = series.Points.OrderBy(p => p.XValue).Select(p => p.Position).ToArray();
                        if (line.Length > 1)
                        {
                            g.DrawLines(pen, line);
                        }
                        foreach (var p in line)
                        {
                            g.FillEllipse(brush, p.X - 2.5f, p.Y - 2.5f, 5, 5);
                        }
                    }
                }
            }
        }
    }
}
