using WeifenLuo.WinFormsUI.Docking;

namespace belratec
{
    /// <summary>
    /// The debug pane Form1 keeps; it holds no controls of its own.
    /// </summary>
    public class DebugDock : DockContent
    {
        public DebugDock()
        {
            Text = "Debug";
        }
    }
}
