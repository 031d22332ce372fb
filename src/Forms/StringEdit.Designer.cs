namespace belratec.Forms
{
    partial class StringEdit
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringEdit));
            this.textBoxUp1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxUp2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxLo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxUp2 = new System.Windows.Forms.ComboBox();
            this.comboBoxUp1 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxImRef = new System.Windows.Forms.ComboBox();
            this.textBoxVoRef = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxImRef = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownCell = new System.Windows.Forms.NumericUpDown();
            this.textBoxModel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCell)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxUp1
            // 
            resources.ApplyResources(this.textBoxUp1, "textBoxUp1");
            this.textBoxUp1.Name = "textBoxUp1";
            this.textBoxUp1.TextChanged += new System.EventHandler(this.textBoxIm_TextChanged);
            this.textBoxUp1.Leave += new System.EventHandler(this.textBoxIm_Leave);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxUp2
            // 
            resources.ApplyResources(this.textBoxUp2, "textBoxUp2");
            this.textBoxUp2.Name = "textBoxUp2";
            this.textBoxUp2.TextChanged += new System.EventHandler(this.textBoxIm_TextChanged);
            this.textBoxUp2.Leave += new System.EventHandler(this.textBoxIm_Leave);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxLo
            // 
            resources.ApplyResources(this.textBoxLo, "textBoxLo");
            this.textBoxLo.Name = "textBoxLo";
            this.textBoxLo.TextChanged += new System.EventHandler(this.textBoxVo_TextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.comboBoxUp2);
            this.groupBox1.Controls.Add(this.comboBoxUp1);
            this.groupBox1.Controls.Add(this.textBoxUp1);
            this.groupBox1.Controls.Add(this.textBoxLo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.textBoxUp2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // comboBoxUp2
            // 
            resources.ApplyResources(this.comboBoxUp2, "comboBoxUp2");
            this.comboBoxUp2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUp2.FormattingEnabled = true;
            this.comboBoxUp2.Items.AddRange(new object[] {
            resources.GetString("comboBoxUp2.Items"),
            resources.GetString("comboBoxUp2.Items1")});
            this.comboBoxUp2.Name = "comboBoxUp2";
            this.comboBoxUp2.SelectedIndexChanged += new System.EventHandler(this.comboBoxIm_SelectedIndexChanged);
            this.comboBoxUp2.Leave += new System.EventHandler(this.comboBoxIm_Leave);
            // 
            // comboBoxUp1
            // 
            resources.ApplyResources(this.comboBoxUp1, "comboBoxUp1");
            this.comboBoxUp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUp1.FormattingEnabled = true;
            this.comboBoxUp1.Items.AddRange(new object[] {
            resources.GetString("comboBoxUp1.Items"),
            resources.GetString("comboBoxUp1.Items1")});
            this.comboBoxUp1.Name = "comboBoxUp1";
            this.comboBoxUp1.SelectedIndexChanged += new System.EventHandler(this.comboBoxIm_SelectedIndexChanged);
            this.comboBoxUp1.Leave += new System.EventHandler(this.comboBoxIm_Leave);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.comboBoxImRef);
            this.groupBox2.Controls.Add(this.textBoxVoRef);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.textBoxImRef);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.numericUpDownCell);
            this.groupBox2.Controls.Add(this.textBoxModel);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textBoxName);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // comboBoxImRef
            // 
            resources.ApplyResources(this.comboBoxImRef, "comboBoxImRef");
            this.comboBoxImRef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImRef.FormattingEnabled = true;
            this.comboBoxImRef.Items.AddRange(new object[] {
            resources.GetString("comboBoxImRef.Items"),
            resources.GetString("comboBoxImRef.Items1")});
            this.comboBoxImRef.Name = "comboBoxImRef";
            this.comboBoxImRef.SelectedIndexChanged += new System.EventHandler(this.comboBoxIm_SelectedIndexChanged);
            this.comboBoxImRef.Leave += new System.EventHandler(this.comboBoxIm_Leave);
            // 
            // textBoxVoRef
            // 
            resources.ApplyResources(this.textBoxVoRef, "textBoxVoRef");
            this.textBoxVoRef.Name = "textBoxVoRef";
            this.textBoxVoRef.TextChanged += new System.EventHandler(this.textBoxVo_TextChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // textBoxImRef
            // 
            resources.ApplyResources(this.textBoxImRef, "textBoxImRef");
            this.textBoxImRef.Name = "textBoxImRef";
            this.textBoxImRef.TextChanged += new System.EventHandler(this.textBoxIm_TextChanged);
            this.textBoxImRef.Leave += new System.EventHandler(this.textBoxIm_Leave);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numericUpDownCell
            // 
            resources.ApplyResources(this.numericUpDownCell, "numericUpDownCell");
            this.numericUpDownCell.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
            this.numericUpDownCell.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCell.Name = "numericUpDownCell";
            this.numericUpDownCell.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // textBoxModel
            // 
            resources.ApplyResources(this.textBoxModel, "textBoxModel");
            this.textBoxModel.Name = "textBoxModel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // StringEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.MinimizeBox = false;
            this.Name = "StringEdit";
            this.Load += new System.EventHandler(this.StringEdit_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCell)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox textBoxUp1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxUp2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxLo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxImRef;
        private System.Windows.Forms.TextBox textBoxVoRef;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxImRef;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownCell;
        private System.Windows.Forms.TextBox textBoxModel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxUp2;
        private System.Windows.Forms.ComboBox comboBoxUp1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label11;
    }
}
