/*
 * Builds a fixed-size modal About dialog that shows the running assembly's name and version and
 * closes through one OK button.
 */
using System.Reflection;
using System.Windows.Forms;

namespace belratec
{
    /// <summary>
    /// The About box: the program's name and version, and a button to close it.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            // Read from the executing assembly, so the label always shows the name and version of
            // the build that is running.
            var name = Assembly.GetExecutingAssembly().GetName();
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 120);
            var label = new Label
            {
                Text = "Battery Analyzer PC S/W\r\n" + name.Name + " " + name.Version,
                Location = new System.Drawing.Point(16, 16),
                Size = new System.Drawing.Size(288, 48)
            };
            // With the default 75-pixel width, x 229 puts the button's right edge at 304, leaving
            // the same 16-pixel margin as the label.
            var ok = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new System.Drawing.Point(229, 80)
            };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
            // Both Enter and Esc press OK, so the dialog returns OK either way.
            CancelButton = ok;
        }
    }
}
