using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace belratec
{
    /// <summary>
    /// Text helpers for the analyzer protocol and the chart capture.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Writes every character above 0x7F as \uXXXX, so "3.5mΩ" becomes "3.5m\u03a9".
        /// </summary>
        public static string EncodeNonAsciiCharacters(string value)
        {
            var sb = new StringBuilder();
            foreach (var c in value)
            {
                if (c > 127)
                {
                    sb.Append("\\u" + ((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns every \uXXXX back into its character.
        /// </summary>
        public static string DecodeEncodedNonAsciiCharacters(string value)
        {
            return Regex.Replace(value, @"\\u(?<Value>[a-fA-F0-9]{4})",
                m => ((char)int.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber)).ToString());
        }

        /// <summary>
        /// Asks where to save, suggesting the prefix and the time, and saves the chart as PNG.
        /// </summary>
        public static void CaptureChart(string prefix, Chart chart)
        {
            var sfd = new SaveFileDialog();
            sfd.FileName = prefix + DateTime.Now.ToString("yyMMdd_HHmmss") + ".png";
            sfd.Filter = "PNG files (*.png)|*.png";
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                chart.SaveImage(sfd.FileName, ChartImageFormat.Png);
            }
        }
    }
}
