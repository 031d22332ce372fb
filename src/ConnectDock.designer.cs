using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using belratec.DB;
using belratec.Properties;
using WeifenLuo.WinFormsUI.Docking;


namespace belratec
{
	public class ConnectDock : DockContent
	{
		private IContainer     components;
		private ToolStrip      miniToolStrip;
		private ListBox        listBox2;
		private ListBox        listBox1;
		private ToolStrip      toolStrip3;
		private ToolStripButton toolStripButton4;
		private ToolStripButton toolStripButton5;
		private SplitContainer splitContainer1;
		private ToolStrip      toolStrip1;
		private ToolStripButton toolStripButton6;
		private ToolStripButton toolStripButton7;
		private ToolStripButton toolStripButton2;


		public ConnectDock()
		{
			InitializeComponent();
		}


		public void RefreshList()
		{
			Invoke(new MethodInvoker(()=>
									 {
										 listBox1.DataSource = null;
										 listBox1.DataSource = Program.main.cmd.BtManager.DeviceList;
										 listBox1.DisplayMember = "Name";
									 }));
			
		}


		private void ConnectDock_Load( object sender,EventArgs e )
		{
			if ( Program.main.cmd.BtManager == null || Program.main.cmd.BtManager.NoRadio )
			{
				listBox1.Enabled = false;
				toolStripButton4.Enabled = false;
				toolStripButton5.Enabled = false;
			}

			if ( Program.main.cmd.BtManager != null )
			{
				listBox1.DataSource = Program.main.cmd.BtManager.DeviceList;
				listBox1.DisplayMember = "Name";
				
				GetCacheDev();
			}

			if ( Program.main.cmd.BtManager == null || Program.main.cmd.BtManager.NoRadio )
			{
				listBox1.Hide();
				toolStripButton4.Visible = false;
				toolStripButton5.Visible = false;
			}
		}
		
		
		private void GetCacheDev()
		{
			Invoke(new MethodInvoker(()=>
									 {
										 using ( var ctx = new RecEntities() )
										 {
											 var list = ctx.BString.GroupBy(u => u.DevSerialNum).Select(g => g.Key).ToList();
											 listBox2.DataSource = list;
										 }

										 listBox2.Refresh();
									 }));
		}


		private void ConnDev()
		{
			if ( listBox1.SelectedItem == null )
			{
				return;
			}

			Program.main.cmd.IsOnline = true;

			if ( !( listBox1.SelectedItem is BluetoothDevice dev ) )
			{
				return;
			}

			if ( Program.main.cmd.ConnetDevice(dev) )
			{
				Thread.Sleep(1000);
				Program.main.cmd.SendCommand("*idn?\r\n");
				Program.main.cmd.SendCommand("*idn?\r\n");
				Program.main.cmd.SendCommand("SYSTem:DATE "      + DateTime.Now.ToString("yyyy,MM,dd") + "\r\n");
				Program.main.cmd.SendCommand("SYSTem:TIME "      + DateTime.Now.ToString("HH,mm,ss")   + "\r\n");
				Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
			}
			else
			{
				Program.main.cmd.IsOnline = false;
				MessageBox.Show(Resources.ConnectDock_ConnDev_Failed_to_connect_);
			}
		}


		private void listBox1_DoubleClick( object sender,EventArgs e )
		{
			ConnDev();
		}


		private void listBox2_DoubleClick( object sender,EventArgs e )
		{
			if ( listBox2.SelectedItem == null )
			{
				return;
			}

			Program.main.cmd.IsOnline = false;
			Program.main.cmd.CurrentDevSerialNum = listBox2.SelectedItem.ToString();
			Program.main.SetForConnected();
			Program.main.SetTitle();
		}



		private void toolStripButton4_Click( object sender,EventArgs e )
		{
			listBox1.DataSource = Program.main.cmd.BtManager.DeviceList;
			listBox1.DisplayMember = "Name";
		}



		private void toolStripButton5_Click( object sender,EventArgs e )
		{
			ConnDev();
		}



		private void toolStripButton6_Click( object sender,EventArgs e )
		{
			if ( listBox2.SelectedItem == null )
			{
				return;
			}

			Program.main.cmd.IsOnline = false;
			Program.main.cmd.CurrentDevSerialNum = listBox2.SelectedItem.ToString();
			Program.main.SetForConnected();
			Program.main.SetTitle();
		}



		private void toolStripButton7_Click( object sender,EventArgs e )
		{
			if ( listBox2.SelectedItem == null )
			{
				return;
			}

			if ( DialogResult.Yes != MessageBox.Show(Resources.ConnectDock_toolStripButton7_Click_, Resources.ConnectDock_toolStripButton7_Click_캐시_삭제, MessageBoxButtons.YesNo) )
			{
				return;
			}

			DBManager.DelDevice(listBox2.SelectedItem.ToString());
			GetCacheDev();
		}



		private void toolStripButton2_Click( object sender,EventArgs e )
		{
			Program.main.cmd.IsOnline = true;
			if ( Program.main.cmd.ConnSerial() )
			{
				Thread.Sleep(1000);
				Program.main.cmd.SendCommand("*idn?\r\n");
				Program.main.cmd.SendCommand("*idn?\r\n");
				Program.main.cmd.SendCommand("SYSTem:DATE "      + DateTime.Now.ToString("yyyy,MM,dd") + "\r\n");
				Program.main.cmd.SendCommand("SYSTem:TIME "      + DateTime.Now.ToString("HH,mm,ss")   + "\r\n");
				Program.main.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
			}
			else
			{
				Program.main.cmd.IsOnline = false;
				MessageBox.Show(Resources.ConnectDock_ConnDev_Failed_to_connect_);
			}
		}


		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ConnectDock));
			splitContainer1  = new SplitContainer();
			listBox1         = new ListBox();
			toolStrip3       = new ToolStrip();
			toolStripButton4 = new ToolStripButton();
			toolStripButton5 = new ToolStripButton();
			toolStripButton2 = new ToolStripButton();
			listBox2         = new ListBox();
			toolStrip1       = new ToolStrip();
			toolStripButton6 = new ToolStripButton();
			toolStripButton7 = new ToolStripButton();
			miniToolStrip    = new ToolStrip();
			( (ISupportInitialize)splitContainer1 ).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			toolStrip3.SuspendLayout();
			toolStrip1.SuspendLayout();
			SuspendLayout();

			// splitContainer1
			resources.ApplyResources(splitContainer1,"splitContainer1");
			splitContainer1.Name = "splitContainer1";
			resources.ApplyResources(splitContainer1.Panel1,"splitContainer1.Panel1");
			splitContainer1.Panel1.Controls.Add(listBox1);
			splitContainer1.Panel1.Controls.Add(toolStrip3);
			resources.ApplyResources(splitContainer1.Panel2,"splitContainer1.Panel2");
			splitContainer1.Panel2.Controls.Add(listBox2);
			splitContainer1.Panel2.Controls.Add(toolStrip1);

			// listBox1
			resources.ApplyResources(listBox1,"listBox1");
			listBox1.FormattingEnabled = true;
			listBox1.Name              = "listBox1";
			listBox1.DoubleClick      += listBox1_DoubleClick;

			// toolStrip3
			resources.ApplyResources(toolStrip3,"toolStrip3");
			toolStrip3.ImageScalingSize = new Size(24,24);
			toolStrip3.Items.AddRange(new ToolStripItem[]
									  {
										  toolStripButton4,
										  toolStripButton5,
										  toolStripButton2
									  });
			toolStrip3.Name = "toolStrip3";

			// toolStripButton4
			resources.ApplyResources(toolStripButton4,"toolStripButton4");
			toolStripButton4.Name   = "toolStripButton4";
			toolStripButton4.Click += toolStripButton4_Click;

			// toolStripButton5
			resources.ApplyResources(toolStripButton5,"toolStripButton5");
			toolStripButton5.Name   = "toolStripButton5";
			toolStripButton5.Click += toolStripButton5_Click;

			// toolStripButton2
			resources.ApplyResources(toolStripButton2,"toolStripButton2");
			toolStripButton2.Name   = "toolStripButton2";
			toolStripButton2.Click += toolStripButton2_Click;

			// listBox2
			resources.ApplyResources(listBox2,"listBox2");
			listBox2.FormattingEnabled = true;
			listBox2.Name              = "listBox2";
			listBox2.DoubleClick      += listBox2_DoubleClick;

			// toolStrip1
			resources.ApplyResources(toolStrip1,"toolStrip1");
			toolStrip1.ImageScalingSize = new Size(24,24);
			toolStrip1.Items.AddRange(new ToolStripItem[]
									  {
										  toolStripButton6,
										  toolStripButton7
									  });
			toolStrip1.Name = "toolStrip1";

			// toolStripButton6
			resources.ApplyResources(toolStripButton6,"toolStripButton6");
			toolStripButton6.Name   = "toolStripButton6";
			toolStripButton6.Click += toolStripButton6_Click;

			// toolStripButton7
			resources.ApplyResources(toolStripButton7,"toolStripButton7");
			toolStripButton7.Name   = "toolStripButton7";
			toolStripButton7.Click += toolStripButton7_Click;

			// miniToolStrip
			resources.ApplyResources(miniToolStrip,"miniToolStrip");
			miniToolStrip.CanOverflow      = false;
			miniToolStrip.GripStyle        = ToolStripGripStyle.Hidden;
			miniToolStrip.ImageScalingSize = new Size(20,20);
			miniToolStrip.Name             = "miniToolStrip";

			// ConnectDock
			resources.ApplyResources(this,"$this");
			AllowEndUserDocking = false;
			AutoScaleMode       = AutoScaleMode.None;
			CloseButtonVisible  = false;
			Controls.Add(splitContainer1);
			DockAreas = DockAreas.Document;
			Name      = "ConnectDock";
			Load     += ConnectDock_Load;

			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.Panel2.PerformLayout();
			( (ISupportInitialize)splitContainer1 ).EndInit();
			splitContainer1.ResumeLayout(false);
			toolStrip3.ResumeLayout(false);
			toolStrip3.PerformLayout();
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
