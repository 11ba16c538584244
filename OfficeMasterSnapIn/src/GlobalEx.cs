/*
 * Shows a two-tab settings dialog for a global configuration node. The node's settings live either
 * in a directory object or, when there is none, in a local configuration file, and both are
 * reached through the snap-in helper. The first tab holds four on/off options and a user
 * attribute: the constructor loads them, and OnApply writes them back when OK or Apply is pressed.
 * The second tab edits single named attributes, and the Set button writes each one at once instead
 * of going through Apply. The Apply button's enabled state acts as the modified flag: change
 * handlers turn it on, a fully successful OnApply turns it off, and OK closes the form only when
 * it is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;


namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// CGlobal Property Page Ex, (User Defined Service Configuration Tab)
    /// </summary>
    public class GlobalEx : System.Windows.Forms.Form
    {
	    /// <summary>
	    /// Set by the user attribute handler and cleared only at the end of the constructor. Once
	    /// the user attribute is edited, every later OnApply writes it again.
	    /// </summary>
	    private bool attr_changed;
	    /// <summary>
	    /// Used for every read and for the option writes. When its directory object is not null,
	    /// that object takes precedence over the local file object throughout.
	    /// </summary>
	    private CSGlobalSnapinHelper m_snapinhelper;
        /// <summary>
        /// Bit values tested against CAttrDataCs.GetAttrFlag in OnSetAttrValue. Only a flag with
        /// the GLOBAL bit set, or the value 0, permits a write.
        /// </summary>
        public int ATTR_FLAG_NONE = 0;
        public int ATTR_FLAG_USER = 1;
		public int ATTR_FLAG_CONNECTOR = 2;
		public int ATTR_FLAG_GLOBAL = 4;
		
        // Required designer variable.
		private System.ComponentModel.IContainer components = null;

		#region Constructors and Destructors
		/// <summary>
		/// Constructor
		/// </summary>
		public GlobalEx(CSGlobalSnapinHelper SnapInHelper) 
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Assigned before SetInfo and FillAttrList run, because selecting a combo entry in
			// FillAttrList already calls back into the helper through OnUpdateAttr.
			m_snapinhelper = SnapInHelper;
			
			string SRBM;
			string SCFM;
			string SPRM;
			string STSM;
			
			int index;
			
			string UserAttrib;
			

			// These four names are the same ones OnApply writes, so a value saved there is read
			// back here the next time the dialog opens.
			SRBM = m_snapinhelper.GetObjectPrirozaAttribute("RBM");
			SCFM = m_snapinhelper.GetObjectPrirozaAttribute("CFM");
			SPRM = m_snapinhelper.GetObjectPrirozaAttribute("PRM");
			STSM = m_snapinhelper.GetObjectPrirozaAttribute("TSM");

			// Each option is stored as the string "1" when on; any other value, including empty,
			// leaves the box unchecked.
			if(SRBM == "1")
				m_rbm.Checked = true;
			
			if(SCFM == "1")
				m_cfm.Checked = true;
			
			if(SPRM == "1")
			    m_prm.Checked = true;
			
			if(STSM == "1")
				m_tsm.Checked = true;
			
			UserAttrib = m_snapinhelper.GetUserAttribute();
			
			// FindString matches by prefix, so a stored value that only begins like a list entry
			// still selects that entry.
			index = m_user_attr.FindString(UserAttrib);
			if(index == -1)
			{
				//not found
				m_user_attr.Text = UserAttrib;
			}
			else
				m_user_attr.SelectedIndex = index;
			
			//globalBase node or directoryBase node
			SetInfo();

			//fillup service attribute list
			FillAttrList();

            // Setting Checked and the user attribute above fires the change handlers, which set
            // these. Resetting them here opens the dialog with nothing marked as modified.
            attr_changed = false;
            m_apply.Enabled = false;
		}
		
		/// <summary>
		/// Labels the node type in the read-only m_info box. It chooses first by whether a
		/// directory object exists, then by where that object's distinguished name lies.
		/// </summary>
		private void SetInfo()
		{
			if (m_snapinhelper.GetAdsiObject() != null)
			{
				// ToLower makes the match case-insensitive. Only a distinguished name under the
				// services container counts as the global node.
				if (m_snapinhelper.GetAdsiObject().GetAttribute("distinguishedName").ToLower().Contains("cn=microsoft exchange,cn=services"))
					m_info.Text = "Global Base Node";
				else
					m_info.Text = "Domain Base Node";
			}
			//local file
			else
				m_info.Text = "Local Configuration File Base Node";

		}

		/// <summary>
		/// Private Methods
		/// </summary>
		private void FillAttrList()
		{
			// Index 0 is a placeholder, so the list is never empty and SelectedIndex 0 is always
			// valid.
			string AttrStr = "";
			m_attr_combo.Items.Clear();
			m_attr_combo.Items.Add("< n.a. >");
			
			// add service attribute list
			if (m_snapinhelper.GetAdsiObject() != null)
			{
				// In the directory case the list comes from serviceBindingInformation. In the file
				// case it comes from the helper's raw values, and both are split the same way
				// below.
				AttrStr = m_snapinhelper.GetAdsiObject().GetAttribute("serviceBindingInformation");
			}
			// file
			else
				AttrStr = m_snapinhelper.GetRawConfigurationValues();
			
			// The raw value is a "##"-separated list of name=value pairs. Only the name is kept,
			// so "RBM=1##CFM=0" adds "RBM" and "CFM". Empty segments are dropped.
			foreach (string curr_pair in AttrStr.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries))
			{
                string[] tempstr = curr_pair.Split(new string[] {
				"="
			    }, StringSplitOptions.RemoveEmptyEntries);
				// Only the text before the first "=" is added. A pair with no "=" is added whole.
				m_attr_combo.Items.Add(tempstr[0]);
			}
			// The combo is sorted, so index 0 is whichever item sorts first. Selecting it fires
			// OnAttrComboSelChange, which loads that item's description and value.
			m_attr_combo.SelectedIndex = 0;
		}

        /// <summary>
        /// Only enables Apply and does not record which control changed, so OnApply writes all four
        /// options no matter which one was touched.
        /// </summary>
        private void SetModified()
        {
            m_apply.Enabled = true;
        }
		#endregion

		#region Event Handlers
        private void OnOK(Object sender, System.EventArgs e)
        {
            // OnApply disables Apply only when every option write succeeded. After a failure the
            // dialog stays open and Apply stays enabled for another try.
            OnApply();
            if (!m_apply.Enabled)
                Close();
        }
        private void OnCancel(Object sender, System.EventArgs e)
        {
            // Closes without writing anything. Values already stored by the Set button on the
            // second tab remain stored.
            Close();
        }
        private void OnApply(Object sender, System.EventArgs e)
        {
            OnApply();
        }
        /// <summary>
        /// Options are written only to the directory object, or to the local file when there is
        /// none. The directory takes precedence.
        /// </summary>
        private void OnApply()
        {
            string SRBM;
            string SCFM;
            string SPRM;
            string STSM;
            string NewAttr;
            bool ok = true;

            // Options are always written as "1" or "0", matching what the constructor reads back.
            if(m_rbm.Checked)
				SRBM="1";
			else
				SRBM="0";

			if(m_cfm.Checked)
				SCFM="1";
			else
				SCFM="0";

			if(m_prm.Checked)
				SPRM="1";
			else
				SPRM="0";
			
			if(m_tsm.Checked)
				STSM="1";
			else
				STSM="0";
			
			// add attrs into service node
			//directory
			if (m_snapinhelper.GetAdsiObject() != null)
			{
				// The &= operator evaluates every call, so all four options are written even when
				// an earlier write fails. A single message then shows the directory object's last
				// error.
				ok &= m_snapinhelper.GetAdsiObject().SetPrirozaAttribute("RBM", SRBM);
				ok &= m_snapinhelper.GetAdsiObject().SetPrirozaAttribute("CFM", SCFM);
				ok &= m_snapinhelper.GetAdsiObject().SetPrirozaAttribute("PRM", SPRM);
				ok &= m_snapinhelper.GetAdsiObject().SetPrirozaAttribute("TSM", STSM);
				if (!ok)
				{
					string caption = m_snapinhelper.GetResourceString("ids_error");
					System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetAdsiObject().GetLastErrorMessage(), caption, 
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Hand);
				}
			}
			// file
			else if (m_snapinhelper.GetLocalFileObject() != null)
			{
				// If there is neither a directory object nor a file object, no option is written
				// and ok stays true. Apply is then disabled just as after a success.
				ok &= m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute("RBM", SRBM);
				ok &= m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute("CFM", SCFM);
				ok &= m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute("PRM", SPRM);
				ok &= m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute("TSM", STSM);
				if (!ok)
				{
					string caption = m_snapinhelper.GetResourceString("ids_error");
					System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_filewrite_error"), caption, 
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Hand);
				}
			}
			
			
			// The user attribute is written only when its control changed, so apply does not
			// rewrite serviceBindingInformation for option-only edits.
			if(attr_changed)
			{
				// The "0##" prefix forms the stored value, so "mail" is written as
				// "UserAttributeType=0##mail".
				NewAttr = "0##" + m_user_attr.Text;
				
				//new attribute value format
				if (m_snapinhelper.GetAdsiObject() != null)
				{
					// A separate Fadsi2 instance opens the system object for this write. Its
					// outcome is shown in a message but does not change ok.
					global::Fadsi2 fadsi  = new global::Fadsi2();
				
					if(fadsi.OpenPrirozaSystemObject()==true)
					{
						// The other two entries are read back and rewritten because
						// SetMultiValueAttributes replaces the whole serviceBindingInformation
						// set.
						string MSXSystemAttributeTypeStr=fadsi.GetPrirozaSystemAttribute("MSXSystemAttributeType");
						string Versionstr=fadsi.GetPrirozaSystemAttribute("Version");
						string [] attList=new string [3];
						attList[0]="UserAttributeType=" + NewAttr;
						attList[1]="MSXSystemAttributeType=" + MSXSystemAttributeTypeStr;
						attList[2]="Version=" + Versionstr;
						bool res=fadsi.SetMultiValueAttributes("serviceBindingInformation", attList);
						if(res==false)
						{
							string caption = m_snapinhelper.GetResourceString("ids_error");
							System.Windows.Forms.MessageBox.Show(fadsi.GetLastErrorMessage(), caption, 
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Hand);
						}
					}
					else
					{
						string caption = m_snapinhelper.GetResourceString("ids_error");
						System.Windows.Forms.MessageBox.Show(fadsi.GetLastErrorMessage(), caption, 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Hand);
					}					
				}
				// file
				else
					m_snapinhelper.GetLocalFileObject().SetAttribute("UserAttributeType", NewAttr);
			}
			
			// Apply is disabled even after a failed user attribute write, so the user must change a
			// control again before retrying.
			m_apply.Enabled = !ok;
        }
		
		private void OnSelChangeUserAttr(object sender, System.EventArgs e)
		{
            SetModified();
			// This handles both SelectedIndexChanged and TextChanged, so typing a custom value
			// also counts as a change.
			attr_changed = true;
		}
		
		/// <summary>
		/// This is wired to CheckedChanged, while the other option boxes use Click. It therefore
		/// also runs when the constructor sets Checked.
		/// </summary>
		private void OnClickRBM(object sender, System.EventArgs e)
		{
            SetModified();
		}
		
		
		/// <summary>
		/// CFM, PRM and TSM use Click, which fires when the user clicks but not when the
		/// constructor sets Checked.
		/// </summary>
		private void OnClickCFM(object sender, System.EventArgs e)
		{
			SetModified();
		}
		
		private void OnClickPRM(object sender, System.EventArgs e)
		{
			SetModified();	
		}
		
		private void OnChangeTSM(object sender, System.EventArgs e)
		{
			SetModified();	
		}
		
		private void OnAttrComboSelChange(object sender, System.EventArgs e)
		{
			// Joins the general and local descriptions, with a blank line between them only when
			// the general one is non-empty. For example, "X" and "Y" give "X\r\n\r\nY", while ""
			// and "Y" give just "Y".
			CAttrDataCs AttrDataCs = new CAttrDataCs();
			string combi_desc = "";
			if (AttrDataCs.GetDescription(m_attr_combo.Text).Length > 0)
				combi_desc = "\r\n\r\n";
			m_description.Text = AttrDataCs.GetDescription(m_attr_combo.Text) + combi_desc + AttrDataCs.GetLocalDescription(m_attr_combo.Text);
			// Reloads the stored value for the newly selected name, replacing whatever was in the
			// value box.
			OnUpdateAttr(null, new System.EventArgs());
		}
		
		private void OnComboTextChanged(object sender, System.EventArgs e)
		{
			// Attribute names are three characters long. The lookup runs only once a full name has
			// been typed, and a name like "rbm" becomes "RBM".
			if (m_attr_combo.Text.Length == 3)
			{
				// Builds the same description as OnAttrComboSelChange, but from the text as typed,
				// before it is uppercased below.
				CAttrDataCs AttrDataCs = new CAttrDataCs();
				string combi_desc = "";
				if (AttrDataCs.GetDescription(m_attr_combo.Text).Length > 0)
					combi_desc = "\r\n\r\n";
				m_description.Text = AttrDataCs.GetDescription(m_attr_combo.Text) + combi_desc + AttrDataCs.GetLocalDescription(m_attr_combo.Text);

				// Names are stored and looked up in upper case. Uppercasing the typed text keeps
				// the combo consistent with the stored key.
				m_attr_combo.Text = m_attr_combo.Text.ToUpper(); 
				OnUpdateAttr(null, new System.EventArgs());
			}
		}
		
		private void OnEmptyAttr(object sender, System.EventArgs e)
		{
			// Clearing the box does not store an empty value: when Set is pressed, OnSetAttrValue
			// turns blank text into "~E".
			m_value.Text = "";
		}

		private void OnDefaultAttr(object sender, System.EventArgs e)
		{
			CAttrDataCs AttrDataCs = new CAttrDataCs();
			// The default comes from CAttrDataCs and is only displayed; nothing is stored until
			// Set is pressed.
			m_value.Text = AttrDataCs.GetGlobalDefaultValue(m_attr_combo.Text);
			// An attribute with no global default gets "~E", the same marker OnSetAttrValue writes
			// for an empty value.
			if(m_value.Text == "")
				m_value.Text = "~E";
		}
		
		/// <summary>
		/// Edits in the value box do nothing here and do not enable Apply. Values reach the store
		/// only through OnSetAttrValue.
		/// </summary>
		private void OnChangeAttr(object sender, System.EventArgs e)
		{
			
		}


		/// <summary>
		/// Wired to the Update button and also called after each combo selection or three-character
		/// entry, so any unsaved text in the value box is replaced.
		/// </summary>
		private void OnUpdateAttr(object sender, System.EventArgs e)
		{
			// Values are read back by the upper-cased name, so the case typed into the combo does
			// not matter.
			m_value.Text = m_snapinhelper.GetObjectPrirozaAttribute(m_attr_combo.Text.ToUpper());

		}
		
		
		/// <summary>
		/// Writes one attribute immediately to the directory object, or to the file when there is
		/// no directory object. It does not go through Apply and does not mark the dialog as
		/// modified.
		/// </summary>
		private void OnSetAttrValue(object sender, System.EventArgs e)
		{
			// add value to dlg
			
			string value = m_value.Text;
			int flag;
			CAttrDataCs AttrDataCs = new CAttrDataCs();
			
			// An empty value is never written; "~E" is stored in its place.
			if (value == "")
				value = "~E";
			
			// The flag is looked up by the name exactly as shown in the combo, while the writes
			// below use the upper-cased name.
			flag = AttrDataCs.GetAttrFlag(m_attr_combo.Text);
			
			// add attr and value to list
			// case directory
			if (m_snapinhelper.GetAdsiObject() != null)
			{
			    // The GLOBAL bit is tested first, so a flag such as 5 (USER|GLOBAL) is accepted. A
			    // flag of 1 or 2 alone falls through to the rejection branch.
			    if ((flag & ATTR_FLAG_GLOBAL) == ATTR_FLAG_GLOBAL)
                {
					if(m_snapinhelper.GetAdsiObject().SetPrirozaAttribute( m_attr_combo.Text.ToUpper(), value) == false)
					{
						string caption = m_snapinhelper.GetResourceString("ids_error");
						// For the directory, the error text comes from the directory object. For
						// the file, a fixed resource string is shown.
						System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetAdsiObject().GetLastErrorMessage(), caption, 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Hand);
						return;
					}
				}
				else if(flag == ATTR_FLAG_NONE)
				{
				    // A flag of 0 is accepted as well. After the write, the name is added to the
				    // combo list when no existing entry starts with it.
				    if(m_snapinhelper.GetAdsiObject().SetPrirozaAttribute( m_attr_combo.Text.ToUpper(), value) == false)
					{
						string caption = m_snapinhelper.GetResourceString("ids_error");
						System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetAdsiObject().GetLastErrorMessage(), caption, 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Hand);
					}
					
					//add new attr to combo list			
					if (m_attr_combo.FindString(m_attr_combo.Text.ToUpper()) == -1) 
					{
						// FindString matches by prefix, so setting "RB" while "RBM" is already
						// listed adds nothing to the list.
						string combo_str = m_attr_combo.Text.ToUpper();
						int comboIndex = m_attr_combo.Items.Add(combo_str);
						// The combo is sorted, so Add returns the item's sorted position.
						// Selecting that position fires OnAttrComboSelChange, which reloads the
						// description and the value just stored.
						m_attr_combo.SelectedIndex = comboIndex;
					}
				}				
				else
				{
				    // Any other flag, such as 1 or 2 alone, is rejected with a message and nothing
				    // is written.
				    string caption = m_snapinhelper.GetResourceString("ids_error");
					System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_not_global_valid"), caption, 
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Hand);
					return;
				}
			}
			// case file
			else if (m_snapinhelper.GetLocalFileObject() != null)
			{
			    // Applies the same flag rules as the directory branch above.
			    if ((flag & ATTR_FLAG_GLOBAL) == ATTR_FLAG_GLOBAL)
                {
					if(m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute( m_attr_combo.Text.ToUpper(), value) == false)
					{
						string caption = m_snapinhelper.GetResourceString("ids_error");
						System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_filewrite_error"), caption, 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Hand);
						return;
					}
				}
				else if(flag == ATTR_FLAG_NONE)
				{
				    if(m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute( m_attr_combo.Text.ToUpper(), value) == false)
					{
						string caption = m_snapinhelper.GetResourceString("ids_error");
						System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_filewrite_error"), caption, 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Hand);
					}
					
					//add new attr to combo list			
					if (m_attr_combo.FindString(m_attr_combo.Text.ToUpper()) == -1) 
					{
						string combo_str = m_attr_combo.Text.ToUpper();
						int comboIndex = m_attr_combo.Items.Add(combo_str);
						m_attr_combo.SelectedIndex = comboIndex;
					}
				}
				else
				{
				    string caption = m_snapinhelper.GetResourceString("ids_error");
					System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_not_global_valid"), caption, 
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Hand);
				}
			} //end if-file
		}
		


        #endregion

        #region System Member
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit Dispose call, not when
            // called from a finalizer.
            if (disposing)
            {
				if (components != null) 
				{
					components.Dispose();
				}
            }
            base.Dispose(disposing);
        }






		#region INTERFACE WIDGETS 
		
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		/// <summary>
		/// Its Enabled state is the dialog's modified flag. SetModified sets it, the constructor
		/// and a successful OnApply clear it, and OnOK reads it.
		/// </summary>
		private System.Windows.Forms.Button m_apply;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Label m_name1;
		
		private System.Windows.Forms.PictureBox pictureBox2;

		private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_label_info;

        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Offers 17 entries loaded from the form resources and also accepts free text. Both
        /// SelectedIndexChanged and TextChanged go to OnSelChangeUserAttr.
        /// </summary>
        private System.Windows.Forms.ComboBox m_user_attr;
        private System.Windows.Forms.TextBox m_info;
        private System.Windows.Forms.TextBox m_information;
        private System.Windows.Forms.Label m_label_information;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.CheckBox m_rbm;
        private System.Windows.Forms.Label m_label_opt;
        private System.Windows.Forms.Button m_set;
        private System.Windows.Forms.Button m_update;
        /// <summary>
        /// Holds the value that Set writes. Its TextChanged event goes to OnChangeAttr.
        /// </summary>
        private System.Windows.Forms.TextBox m_value;
        private System.Windows.Forms.Button m_default;
        private System.Windows.Forms.Button m_empty;
        /// <summary>
        /// Sorted, with SelectedIndexChanged going to OnAttrComboSelChange and TextChanged going to
        /// OnComboTextChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox m_attr_combo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_description;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.CheckBox m_prm;
        private System.Windows.Forms.CheckBox m_cfm;
        private System.Windows.Forms.CheckBox m_tsm;

	    
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalEx));
			this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_tsm = new System.Windows.Forms.CheckBox();
            this.m_prm = new System.Windows.Forms.CheckBox();
            this.m_cfm = new System.Windows.Forms.CheckBox();
            this.m_information = new System.Windows.Forms.TextBox();
            this.m_label_information = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.m_rbm = new System.Windows.Forms.CheckBox();
            this.m_label_opt = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_user_attr = new System.Windows.Forms.ComboBox();
            this.m_info = new System.Windows.Forms.TextBox();
            this.m_label_info = new System.Windows.Forms.Label();
            this.m_name1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_set = new System.Windows.Forms.Button();
            this.m_update = new System.Windows.Forms.Button();
            this.m_value = new System.Windows.Forms.TextBox();
            this.m_default = new System.Windows.Forms.Button();
            this.m_empty = new System.Windows.Forms.Button();
            this.m_attr_combo = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_description = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_tsm);
            this.tabPage1.Controls.Add(this.m_prm);
            this.tabPage1.Controls.Add(this.m_cfm);
            this.tabPage1.Controls.Add(this.m_information);
            this.tabPage1.Controls.Add(this.m_label_information);
            this.tabPage1.Controls.Add(this.pictureBox4);
            this.tabPage1.Controls.Add(this.m_rbm);
            this.tabPage1.Controls.Add(this.m_label_opt);
            this.tabPage1.Controls.Add(this.pictureBox3);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.m_user_attr);
            this.tabPage1.Controls.Add(this.m_info);
            this.tabPage1.Controls.Add(this.m_label_info);
            this.tabPage1.Controls.Add(this.m_name1);
            this.tabPage1.Controls.Add(this.pictureBox2);
            this.tabPage1.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_tsm
            // 
            resources.ApplyResources(this.m_tsm, "m_tsm");
            this.m_tsm.Name = "m_tsm";
            this.m_tsm.UseVisualStyleBackColor = true;
            this.m_tsm.Click += new System.EventHandler(this.OnChangeTSM);
            // 
            // m_prm
            // 
            resources.ApplyResources(this.m_prm, "m_prm");
            this.m_prm.Name = "m_prm";
            this.m_prm.UseVisualStyleBackColor = true;
            this.m_prm.Click += new System.EventHandler(this.OnClickPRM);
            // 
            // m_cfm
            // 
            resources.ApplyResources(this.m_cfm, "m_cfm");
            this.m_cfm.Name = "m_cfm";
            this.m_cfm.UseVisualStyleBackColor = true;
            this.m_cfm.Click += new System.EventHandler(this.OnClickCFM);
            // 
            // m_information
            // 
            resources.ApplyResources(this.m_information, "m_information");
            this.m_information.Name = "m_information";
            this.m_information.ReadOnly = true;
            // 
            // m_label_information
            // 
            resources.ApplyResources(this.m_label_information, "m_label_information");
            this.m_label_information.Name = "m_label_information";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // m_rbm
            // 
            resources.ApplyResources(this.m_rbm, "m_rbm");
            this.m_rbm.Name = "m_rbm";
            this.m_rbm.UseVisualStyleBackColor = true;
            this.m_rbm.CheckedChanged += new System.EventHandler(this.OnClickRBM);
            // 
            // m_label_opt
            // 
            resources.ApplyResources(this.m_label_opt, "m_label_opt");
            this.m_label_opt.Name = "m_label_opt";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_user_attr
            // 
            this.m_user_attr.FormattingEnabled = true;
            this.m_user_attr.Items.AddRange(new object[] {
            resources.GetString("m_user_attr.Items"),
            resources.GetString("m_user_attr.Items1"),
            resources.GetString("m_user_attr.Items2"),
            resources.GetString("m_user_attr.Items3"),
            resources.GetString("m_user_attr.Items4"),
            resources.GetString("m_user_attr.Items5"),
            resources.GetString("m_user_attr.Items6"),
            resources.GetString("m_user_attr.Items7"),
            resources.GetString("m_user_attr.Items8"),
            resources.GetString("m_user_attr.Items9"),
            resources.GetString("m_user_attr.Items10"),
            resources.GetString("m_user_attr.Items11"),
            resources.GetString("m_user_attr.Items12"),
            resources.GetString("m_user_attr.Items13"),
            resources.GetString("m_user_attr.Items14"),
            resources.GetString("m_user_attr.Items15"),
            resources.GetString("m_user_attr.Items16")});
            resources.ApplyResources(this.m_user_attr, "m_user_attr");
            this.m_user_attr.Name = "m_user_attr";
            this.m_user_attr.SelectedIndexChanged += new System.EventHandler(this.OnSelChangeUserAttr);
            this.m_user_attr.TextChanged += new System.EventHandler(this.OnSelChangeUserAttr);
            // 
            // m_info
            // 
            resources.ApplyResources(this.m_info, "m_info");
            this.m_info.Name = "m_info";
            this.m_info.ReadOnly = true;
            // 
            // m_label_info
            // 
            resources.ApplyResources(this.m_label_info, "m_label_info");
            this.m_label_info.Name = "m_label_info";
            // 
            // m_name1
            // 
            resources.ApplyResources(this.m_name1, "m_name1");
            this.m_name1.Name = "m_name1";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m_set);
            this.tabPage2.Controls.Add(this.m_update);
            this.tabPage2.Controls.Add(this.m_value);
            this.tabPage2.Controls.Add(this.m_default);
            this.tabPage2.Controls.Add(this.m_empty);
            this.tabPage2.Controls.Add(this.m_attr_combo);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.m_description);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.pictureBox9);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.pictureBox7);
            this.tabPage2.Controls.Add(this.pictureBox8);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_set
            // 
            resources.ApplyResources(this.m_set, "m_set");
            this.m_set.Name = "m_set";
            this.m_set.UseVisualStyleBackColor = true;
            this.m_set.Click += new System.EventHandler(this.OnSetAttrValue);
            // 
            // m_update
            // 
            resources.ApplyResources(this.m_update, "m_update");
            this.m_update.Name = "m_update";
            this.m_update.UseVisualStyleBackColor = true;
            this.m_update.Click += new System.EventHandler(this.OnUpdateAttr);
            // 
            // m_value
            // 
            resources.ApplyResources(this.m_value, "m_value");
            this.m_value.Name = "m_value";
            this.m_value.TextChanged += new System.EventHandler(this.OnChangeAttr);
            // 
            // m_default
            // 
            resources.ApplyResources(this.m_default, "m_default");
            this.m_default.Name = "m_default";
            this.m_default.UseVisualStyleBackColor = true;
            this.m_default.Click += new System.EventHandler(this.OnDefaultAttr);
            // 
            // m_empty
            // 
            resources.ApplyResources(this.m_empty, "m_empty");
            this.m_empty.Name = "m_empty";
            this.m_empty.UseVisualStyleBackColor = true;
            this.m_empty.Click += new System.EventHandler(this.OnEmptyAttr);
            // 
            // m_attr_combo
            // 
            this.m_attr_combo.FormattingEnabled = true;
            resources.ApplyResources(this.m_attr_combo, "m_attr_combo");
            this.m_attr_combo.Name = "m_attr_combo";
            this.m_attr_combo.Sorted = true;
            this.m_attr_combo.SelectedIndexChanged += new System.EventHandler(this.OnAttrComboSelChange);
            this.m_attr_combo.TextChanged += new System.EventHandler(this.OnComboTextChanged);
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // m_description
            // 
            resources.ApplyResources(this.m_description, "m_description");
            this.m_description.Name = "m_description";
            this.m_description.ReadOnly = true;
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pictureBox9
            // 
            this.pictureBox9.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.pictureBox9, "pictureBox9");
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            // 
            // m_apply
            // 
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.Name = "m_apply";
            this.m_apply.UseVisualStyleBackColor = true;
            this.m_apply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // GlobalEx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_apply);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "GlobalEx";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.ResumeLayout(false);

		}
		
		
		#endregion
		
	}
	#endregion
}
