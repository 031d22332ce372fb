namespace belratec
{
    partial class RoundList
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoundList));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateAllRound = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.tabPageCell = new System.Windows.Forms.TabPage();
            this.dataGridViewCell = new System.Windows.Forms.DataGridView();
            this.tabPageRound = new System.Windows.Forms.TabPage();
            this.dataGridViewRound = new System.Windows.Forms.DataGridView();
            this.tabPage1 = new System.Windows.Forms.TabControl();
            this.tabPageVa = new System.Windows.Forms.TabPage();
            this.dataGridViewVa = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            this.tabPageCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCell)).BeginInit();
            this.tabPageRound.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRound)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.tabPageVa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVa)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator1,
            this.toolStripButtonRefresh,
            this.toolStripButtonUpdateAllRound,
            this.toolStripButtonDelete,
            this.toolStripButton5});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton3
            // 
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton4
            // 
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonRefresh
            // 
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonUpdateAllRound
            // 
            resources.ApplyResources(this.toolStripButtonUpdateAllRound, "toolStripButtonUpdateAllRound");
            this.toolStripButtonUpdateAllRound.Name = "toolStripButtonUpdateAllRound";
            this.toolStripButtonUpdateAllRound.Click += new System.EventHandler(this.toolStripButtonUpdateAllRound_Click);
            // 
            // toolStripButtonDelete
            // 
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButton5
            // 
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // tabPageCell
            // 
            this.tabPageCell.Controls.Add(this.dataGridViewCell);
            resources.ApplyResources(this.tabPageCell, "tabPageCell");
            this.tabPageCell.Name = "tabPageCell";
            this.tabPageCell.UseVisualStyleBackColor = true;
            // 
            // dataGridViewCell
            // 
            this.dataGridViewCell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewCell, "dataGridViewCell");
            this.dataGridViewCell.Name = "dataGridViewCell";
            this.dataGridViewCell.RowTemplate.Height = 23;
            this.dataGridViewCell.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCell_CellDoubleClick);
            // 
            // tabPageRound
            // 
            this.tabPageRound.Controls.Add(this.dataGridViewRound);
            resources.ApplyResources(this.tabPageRound, "tabPageRound");
            this.tabPageRound.Name = "tabPageRound";
            this.tabPageRound.UseVisualStyleBackColor = true;
            // 
            // dataGridViewRound
            // 
            this.dataGridViewRound.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewRound, "dataGridViewRound");
            this.dataGridViewRound.Name = "dataGridViewRound";
            this.dataGridViewRound.RowTemplate.Height = 23;
            this.dataGridViewRound.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRound_CellDoubleClick);
            this.dataGridViewRound.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewRound_CellFormatting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tabPageRound);
            this.tabPage1.Controls.Add(this.tabPageCell);
            this.tabPage1.Controls.Add(this.tabPageVa);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.SelectedIndex = 0;
            this.tabPage1.SelectedIndexChanged += new System.EventHandler(this.tabPage1_SelectedIndexChanged);
            // 
            // tabPageVa
            // 
            this.tabPageVa.Controls.Add(this.dataGridViewVa);
            resources.ApplyResources(this.tabPageVa, "tabPageVa");
            this.tabPageVa.Name = "tabPageVa";
            this.tabPageVa.UseVisualStyleBackColor = true;
            // 
            // dataGridViewVa
            // 
            this.dataGridViewVa.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewVa, "dataGridViewVa");
            this.dataGridViewVa.Name = "dataGridViewVa";
            this.dataGridViewVa.RowTemplate.Height = 23;
            // 
            // RoundList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabPage1);
            this.Controls.Add(this.toolStrip1);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "RoundList";
            this.DockStateChanged += new System.EventHandler(this.RoundList_DockStateChanged);
            this.Activated += new System.EventHandler(this.RoundList_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RoundList_FormClosed);
            this.Load += new System.EventHandler(this.RoundList_Load);
            this.Shown += new System.EventHandler(this.RoundList_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPageCell.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCell)).EndInit();
            this.tabPageRound.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRound)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPageVa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVa)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateAllRound;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.TabPage tabPageCell;
        private System.Windows.Forms.DataGridView dataGridViewCell;
        private System.Windows.Forms.TabPage tabPageRound;
        private System.Windows.Forms.DataGridView dataGridViewRound;
        private System.Windows.Forms.TabControl tabPage1;
        private System.Windows.Forms.TabPage tabPageVa;
        private System.Windows.Forms.DataGridView dataGridViewVa;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
    }
}
