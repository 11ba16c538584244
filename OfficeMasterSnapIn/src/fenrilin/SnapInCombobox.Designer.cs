namespace fenrilin
{
    partial class SnapInCombobox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox m_combobox;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_combobox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_combobox
            // 
            this.m_combobox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_combobox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_combobox.FormattingEnabled = true;
            this.m_combobox.ItemHeight = 16;
            this.m_combobox.Location = new System.Drawing.Point(0, 0);
            this.m_combobox.MaxDropDownItems = 10;
            this.m_combobox.Name = "m_combobox";
            this.m_combobox.Size = new System.Drawing.Size(61, 22);
            this.m_combobox.TabIndex = 0;
            this.m_combobox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawItem);
            this.m_combobox.SelectedIndexChanged += new System.EventHandler(this.OnSelChange);
            // 
            // SnapInCombobox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_combobox);
            this.MaximumSize = new System.Drawing.Size(500, 22);
            this.MinimumSize = new System.Drawing.Size(40, 23);
            this.Name = "SnapInCombobox";
            this.Size = new System.Drawing.Size(61, 23);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
