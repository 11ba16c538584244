/*
 * A modal, fixed-size dialog for editing one address and its address type. The constructor puts
 * the address in the text box and either selects a matching entry in the type combo box or places
 * the raw type text in it; it also shows the type in upper case as a read-only heading. OK, or
 * Enter in the address box, shows an error and keeps the dialog open when either field is empty.
 * Otherwise it sets DialogResult.OK and closes; Cancel sets DialogResult.Cancel. The caller then
 * reads Address and AddressType, and may call SetEditMode beforehand so only the address can
 * change.
 */
namespace  Microsoft.ManagementConsole.OfficeMaster
{

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Microsoft.Win32;
    using System.Windows.Forms;

    // ####################################
    // AddressEdit Class
    //  Form to edit an Connector Address
    // ####################################
    public class AddressEdit : System.Windows.Forms.Form

    {

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox m_group;
        /// <summary>
        /// Its items are four strings loaded from the form's resources. Its Text, lower-cased, is
        /// what AddressType returns.
        /// </summary>
        private System.Windows.Forms.ComboBox m_addresstype;
        private System.Windows.Forms.PictureBox m_picture;
        private System.Windows.Forms.Label m_label_addresstype;
        private System.Windows.Forms.PictureBox m_line;
        private System.Windows.Forms.TextBox m_headline;
        /// <summary>
        /// Its KeyPress handler sends Enter to OnOK, so pressing Enter validates the dialog just
        /// like clicking OK.
        /// </summary>
        private System.Windows.Forms.TextBox m_address;
        private System.Windows.Forms.Label m_label_address;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_help;

        private System.Windows.Forms.TextBox textBox1;

        // --------------------------------------------------------------
        // Constructor
        public AddressEdit( string Address, string AddressType )
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();

            // get the the given parameters
            m_address.Text = Address;
            try
            {
                // FindString does a case-insensitive prefix match and returns -1 when no item
                // begins with AddressType. In that case the type is shown as free text instead of
                // a selection.
                int Selection = m_addresstype.FindString( AddressType, 0 );
                if( Selection < 0 )
                    m_addresstype.Text = AddressType;
                else
                    m_addresstype.SelectedIndex = Selection;
            }
            catch
            {
                // Any exception from the lookup also falls back to showing the given text
                // unchanged.
                m_addresstype.Text = AddressType;
            }
            // AddressType must not be null here, since ToUpper is called on it.
            m_headline.Text = AddressType.ToUpper();
        }

        // --------------------------------------------------------------
        // get string from resource dll; use as default the local dll
        public string GetResourceString( string str )
        {
            // The satellite resource set is tried first and the project's main resources second.
            System.Resources.ResourceManager satelliteResManager = 
                new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly );
            System.Resources.ResourceManager mainResManager = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return( satelliteResManager.GetString( str ) );
            }
            catch
            {
                try
                {
                    // Reached only when the satellite lookup throws.
                    return( mainResManager.GetString( str ) );
                }
                catch
                {
                }
            }
            // Returned only when both lookups throw.
            return( "<?>" );
        }

        // --------------------------------------------------------------
        private void OnOK( Object sender, EventArgs e )
        {

            // Whitespace counts as content, so only a truly empty type or address is rejected.
            if( m_addresstype.Text.Length == 0 || m_address.Text.Length == 0 )
            {
                string ErrorCaption = GetResourceString( "ids_addr" );
                MessageBox.Show( GetResourceString( "ids_addr3" ), ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                // Returning without setting DialogResult keeps the dialog open for correction.
                return;
            }

            // DialogResult is set before Close so that the code which showed the dialog sees OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        // --------------------------------------------------------------
        private void OnCancel( Object sender, EventArgs e )
        {

            DialogResult = DialogResult.Cancel;
            Close();
        }

        // --------------------------------------------------------------
        private void OnHelp( Object sender, EventArgs e )
        {
        }

        // --------------------------------------------------------------
        public void SetEditMode()
        {
            // The disabled combo box keeps its text, so AddressType still returns the type given
            // to the constructor.
            m_addresstype.Enabled = false;
        }

        // --------------------------------------------------------------
        public string Address
        {
            get { return( m_address.Text ); }
        }

        // --------------------------------------------------------------
        public string AddressType
        {
            // If the dialog was built with type "SMTP" and the text was left unchanged, this
            // returns "smtp" while the heading shows "SMTP".
            get { return( m_addresstype.Text.ToLower() ); }
        }

        // --------------------------------------------------------------
        // Check if a carriage return key was pressed. If so, do the same job as
        // pressing the OK button
        private void OnKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if( e.KeyChar == (char)13 )
            {
                this.OnOK( sender, new System.EventArgs() );
            }
        }

        // --------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(AddressEdit));
            this.m_group = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.m_headline = new System.Windows.Forms.TextBox();
            this.m_address = new System.Windows.Forms.TextBox();
            this.m_label_address = new System.Windows.Forms.Label();
            this.m_line = new System.Windows.Forms.PictureBox();
            this.m_label_addresstype = new System.Windows.Forms.Label();
            this.m_picture = new System.Windows.Forms.PictureBox();
            this.m_addresstype = new System.Windows.Forms.ComboBox();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_help = new System.Windows.Forms.Button();
            this.m_group.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_line)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_picture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_group
            // 
            this.m_group.Controls.Add(this.textBox1);
            this.m_group.Controls.Add(this.m_headline);
            this.m_group.Controls.Add(this.m_address);
            this.m_group.Controls.Add(this.m_label_address);
            this.m_group.Controls.Add(this.m_line);
            this.m_group.Controls.Add(this.m_label_addresstype);
            this.m_group.Controls.Add(this.m_picture);
            this.m_group.Controls.Add(this.m_addresstype);
            resources.ApplyResources(this.m_group, "m_group");
            this.m_group.Name = "m_group";
            this.m_group.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // m_headline
            // 
            this.m_headline.BackColor = global::System.Drawing.SystemColors.Control;
            this.m_headline.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_headline, "m_headline");
            this.m_headline.Name = "m_headline";
            this.m_headline.ReadOnly = true;
            this.m_headline.TabStop = false;
            // 
            // m_address
            // 
            this.m_address.AcceptsReturn = true;
            resources.ApplyResources(this.m_address, "m_address");
            this.m_address.Name = "m_address";
            this.m_address.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // m_label_address
            // 
            resources.ApplyResources(this.m_label_address, "m_label_address");
            this.m_label_address.Name = "m_label_address";
            // 
            // m_line
            // 
            resources.ApplyResources(this.m_line, "m_line");
            this.m_line.Name = "m_line";
            this.m_line.TabStop = false;
            // 
            // m_label_addresstype
            // 
            resources.ApplyResources(this.m_label_addresstype, "m_label_addresstype");
            this.m_label_addresstype.Name = "m_label_addresstype";
            // 
            // m_picture
            // 
            this.m_picture.BackColor = global::System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_picture, "m_picture");
            this.m_picture.Name = "m_picture";
            this.m_picture.TabStop = false;
            // 
            // m_addresstype
            // 
            this.m_addresstype.FormattingEnabled = true;
            this.m_addresstype.Items.AddRange(new object[] {
            resources.GetString("m_addresstype.Items"),
            resources.GetString("m_addresstype.Items1"),
            resources.GetString("m_addresstype.Items2"),
            resources.GetString("m_addresstype.Items3")});
            resources.ApplyResources(this.m_addresstype, "m_addresstype");
            this.m_addresstype.Name = "m_addresstype";
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_help.UseVisualStyleBackColor = true;
            this.m_help.Click += new System.EventHandler(this.OnHelp);
            // 
            // AddressEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_group);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddressEdit";
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.m_group.ResumeLayout(false);
            this.m_group.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_line)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_picture)).EndInit();
            this.ResumeLayout(false);

        }




        #endregion
    }
}
