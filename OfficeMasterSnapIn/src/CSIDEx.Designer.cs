namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class CSIDEx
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSIDEx));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_chars = new System.Windows.Forms.DomainUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.m_default_extension = new System.Windows.Forms.TextBox();
            this.m_position = new System.Windows.Forms.NumericUpDown();
            this.m_from = new System.Windows.Forms.ComboBox();
            this.m_label = new System.Windows.Forms.Label();
            this.m_partly_extension = new System.Windows.Forms.RadioButton();
            this.m_complete_extension = new System.Windows.Forms.RadioButton();
            this.m_extension_index = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_prefix = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_ok = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_position)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_chars);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.m_default_extension);
            this.groupBox1.Controls.Add(this.m_position);
            this.groupBox1.Controls.Add(this.m_from);
            this.groupBox1.Controls.Add(this.m_label);
            this.groupBox1.Controls.Add(this.m_partly_extension);
            this.groupBox1.Controls.Add(this.m_complete_extension);
            this.groupBox1.Controls.Add(this.m_extension_index);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.m_prefix);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_chars
            // 
            resources.ApplyResources(this.m_chars, "m_chars");
            this.m_chars.Name = "m_chars";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_default_extension
            // 
            resources.ApplyResources(this.m_default_extension, "m_default_extension");
            this.m_default_extension.Name = "m_default_extension";
            // 
            // m_position
            // 
            resources.ApplyResources(this.m_position, "m_position");
            this.m_position.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.m_position.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_position.Name = "m_position";
            this.m_position.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_from
            // 
            this.m_from.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_from.FormattingEnabled = true;
            resources.ApplyResources(this.m_from, "m_from");
            this.m_from.Name = "m_from";
            this.m_from.SelectedIndexChanged += new System.EventHandler(this.OnChangeFrom);
            // 
            // m_label
            // 
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Name = "m_label";
            // 
            // m_partly_extension
            // 
            resources.ApplyResources(this.m_partly_extension, "m_partly_extension");
            this.m_partly_extension.Name = "m_partly_extension";
            this.m_partly_extension.TabStop = true;
            this.m_partly_extension.UseVisualStyleBackColor = true;
            this.m_partly_extension.Click += new System.EventHandler(this.OnClickCompleteExtension);
            // 
            // m_complete_extension
            // 
            resources.ApplyResources(this.m_complete_extension, "m_complete_extension");
            this.m_complete_extension.Name = "m_complete_extension";
            this.m_complete_extension.TabStop = true;
            this.m_complete_extension.UseVisualStyleBackColor = true;
            this.m_complete_extension.Click += new System.EventHandler(this.OnClickCompleteExtension);
            // 
            // m_extension_index
            // 
            this.m_extension_index.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_extension_index.FormattingEnabled = true;
            resources.ApplyResources(this.m_extension_index, "m_extension_index");
            this.m_extension_index.Name = "m_extension_index";
            this.m_extension_index.SelectedIndexChanged += new System.EventHandler(this.OnChangeExtension);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_prefix
            // 
            this.m_prefix.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.m_prefix, "m_prefix");
            this.m_prefix.Name = "m_prefix";
            this.m_prefix.TextChanged += new System.EventHandler(this.OnChangePrefix);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.OnCancel);
            // 
            // CSIDEx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSIDEx";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnInitDialog);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_position)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
