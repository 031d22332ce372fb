// Stand-in for the ReportViewer control (a renderer), which is not served: RefreshReport reads the
// report definition at ReportPath and shows its parameters with the values set by the code and the
// rows of each data set it declares; errors show in the control as the real viewer shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class LocalReport
    {
        internal readonly Dictionary<string, ReportParameter> Parameters = new Dictionary<string, ReportParameter>();

        public string ReportPath { get; set; }
        public string DisplayName { get; set; }
        public System.Collections.ObjectModel.Collection<ReportDataSource> DataSources { get; } = new System.Collections.ObjectModel.Collection<ReportDataSource>();

        public void SetParameters(ReportParameter parameter)
        {
            Parameters[parameter.Name] = parameter;
        }

        /// <summary>
        /// This body is empty here, while the real LocalReport unloads the sandbox application
        /// domain that it uses for report expressions.
        /// </summary>
        public void ReleaseSandboxAppDomain()
        {
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly TextBox _view = new TextBox
        {
            Dock = DockStyle.Fill,
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false,
            BackColor = Color.White,
            Font = new Font(FontFamily.GenericMonospace, 9)
        };

        public ReportViewer()
        {
            Controls.Add(_view);
        }

        /// <summary>
        /// The stub never reads this value: RefreshReport always renders LocalReport. The real
        /// viewer uses ServerReport in Remote mode.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }
        public LocalReport LocalReport { get; } = new LocalReport();

        /// <summary>
        /// The text the control shows.
        /// </summary>
        public string RenderedText => _view.Text;

        public void RefreshReport()
        {
            try
            {
                _view.Text = Render();
            }
            catch (Exception ex)
            {
                _view.Text = "An error occurred during local report processing.\r\n" + ex.Message;
            }
        }

        private string Render()
        {
            var report = LocalReport;
            if (!File.Exists(report.ReportPath))
            {
                throw new FileNotFoundException("The report definition for report '" + report.ReportPath + "' has not been specified.");
            }
            var root = XDocument.Load(report.ReportPath).Root;
            var ns = root.Name.Namespace;
            var declared = root.Descendants(ns + "ReportParameter").ToDictionary(p => (string)p.Attribute("Name"), p => (string)p.Element(ns + "Prompt") ?? (string)p.Attribute("Name"));
            foreach (var name in report.Parameters.Keys.Where(k => !declared.ContainsKey(k)))
            {
                throw new InvalidOperationException("An attempt was made to set a report parameter '" + name + "' that is not defined in this report.");
            }

            var text = new StringBuilder();
            text.AppendLine(report.DisplayName);
            text.AppendLine();
            foreach (var parameter in declared)
            {
                report.Parameters.TryGetValue(parameter.Key, out var value);
                text.AppendLine(parameter.Value + ": " + (value == null ? "" : string.Join(", ", value.Values.Cast<string>())));
            }
            foreach (var dataSet in root.Descendants(ns + "DataSet"))
            {
                var name = (string)dataSet.Attribute("Name");
                var fields = dataSet.Descendants(ns + "Field").Select(f => (string)f.Element(ns + "DataField")).ToList();
                var source = report.DataSources.FirstOrDefault(d => d.Name == name)
                             ?? throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + name + "'.");
                text.AppendLine();
                text.AppendLine(name);
                text.AppendLine(string.Join(" | ", fields));
                foreach (var row in (IEnumerable)source.Value)
                {
                    var props = TypeDescriptor.GetProperties(row);
                    text.AppendLine(string.Join(" | ", fields.Select(f => props[f]?.GetValue(row)?.ToString() ?? "")));
                }
            }
            return text.ToString();
        }
    }
}
