using System;
using System.Windows.Forms;
using System.Drawing;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class AdvancedMessagebox : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Microsoft.ManagementConsole.OfficeMaster.AdvancedMessagebox));
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_checkbox = new System.Windows.Forms.CheckBox();
            this.m_description = new System.Windows.Forms.Label();
            this.m_question = new System.Windows.Forms.Label();
            this.m_pic = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnNo);
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_checkbox
            // 
            resources.ApplyResources(this.m_checkbox, "m_checkbox");
            this.m_checkbox.Name = "m_checkbox";
            this.m_checkbox.UseVisualStyleBackColor = true;
            this.m_checkbox.CheckedChanged += new System.EventHandler(this.OnChangeChecked);
            // 
            // m_description
            // 
            resources.ApplyResources(this.m_description, "m_description");
            this.m_description.Name = "m_description";
            // 
            // m_question
            // 
            resources.ApplyResources(this.m_question, "m_question");
            this.m_question.Name = "m_question";
            // 
            // m_pic
            // 
            resources.ApplyResources(this.m_pic, "m_pic");
            this.m_pic.Name = "m_pic";
            this.m_pic.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.m_description);
            this.panel1.Controls.Add(this.m_question);
            this.panel1.Controls.Add(this.m_pic);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // AdvancedMessagebox
            // 
            this.AcceptButton = this.m_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_checkbox);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedMessagebox";
            ((System.ComponentModel.ISupportInitialize)(this.m_pic)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button m_cancel;
        private Button m_ok;
        private CheckBox m_checkbox;
        public bool Checkbox = false;
        private Label m_description;
        private Label m_question;
        private PictureBox m_pic;
        private Panel panel1;

        private void OnChangeChecked(object sender, EventArgs e)
        {
            Checkbox = m_checkbox.Checked;
        }

        private void OnOK(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void OnNo(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }
    }
}
