// Stand-in for AutoUpdater.NET, which is not served: reads the update feed, compares its version
// with the program's own and, when the feed's is newer, asks the user and opens the download page.
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static bool OpenDownloadPage;

        /// <summary>
        /// Checks the feed in the background. The feed is AutoUpdater's XML: an item with its
        /// version and url. A feed that cannot be read changes nothing and shows nothing.
        /// </summary>
        public static void Start(string appCast)
        {
            var installed = (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).GetName().Version;
            Task.Run(() =>
            {
                try
                {
                    string xml;
                    using (var client = new WebClient())
                    {
                        xml = client.DownloadString(appCast);
                    }
                    var item = XDocument.Parse(xml).Root;
                    var version = new Version(item.Element("version").Value.Trim());
                    var url = item.Element("url").Value.Trim();
                    if (version <= installed)
                    {
                        return;
                    }
                    if (MessageBox.Show($"A new version {version} is available (installed: {installed}). Open the download page?",
                            "Update available", MessageBoxButtons.YesNo) == DialogResult.Yes && OpenDownloadPage)
                    {
                        Process.Start(url);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Update check: " + ex.Message);
                }
            });
        }
    }
}
