/*
 * Edits a SID_EX object in a modal dialog. On Load, the combo boxes and character list are filled
 * from resources and the stored values are pushed into the controls. The click and selection
 * handlers then enable or disable controls to match the chosen mode. OK copies the controls back
 * into the same SID_EX instance, which the caller reads through GetExtendedValues. In SID_EX, a
 * StartPoint of -1 or 0 and a CharCount of 0 or -1 are special codes, and other values are real
 * positions and counts.
 */
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public partial class CSIDEx : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays true while InitializeDialog sets controls, so the click and selection handlers
		/// that check it return early and don't change the enable states being set.
		/// </summary>
		private bool m_init;
		private SID_EX m_sid_ex;

		public CSIDEx()
		{
			InitializeComponent();
			m_sid_ex = new SID_EX();
		}

		/// <summary>
		/// Keeps the caller's reference, so pressing OK changes the caller's object in place, while
		/// Cancel leaves it as it was.
		/// </summary>
		public CSIDEx(SID_EX sid_ext)
		{
			InitializeComponent();
			m_sid_ex = sid_ext;
		}
		#region Initialization and GetResourceString

		private void OnInitDialog(System.Object sender, System.EventArgs e)
		{
			// Reads the keys ids_number0 to ids_number6 and ids_position0 to ids_position2; the
			// item index becomes PostfixIndex and picks the StartPoint mode.
			FillComboBox(m_extension_index, "ids_number", 0, 6);
			FillComboBox(m_from, "ids_position", 0, 2);

			// Index 0 is "all", and indices 1 to 20 hold 20 down to 1, so index k shows the number
			// 21 - k; for example, index 5 shows "16".
			m_chars.Items.Add(GetResourceString("ids_all"));
			for (int i = 20; i >= 1; i--)
			{
				m_chars.Items.Add(i.ToString());
			}
			// Selects the last item, "1", as the default. InitializeDialog changes this selection
			// to show a stored CharCount.
			m_chars.SelectedIndex = 20;

			InitializeDialog();
		}

		public SID_EX GetExtendedValues()
		{
			return m_sid_ex;
		}

		/// <summary>
		/// Looks in the satellite resources first and uses the project's default resources only if
		/// that lookup throws; if both throw, it returns "&lt;?&gt;".
		/// </summary>
		private string GetResourceString(string str)
		{
#pragma warning disable CS0618 // Type or member is obsolete
			System.Resources.ResourceManager rstring = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			System.Resources.ResourceManager dstring = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
#pragma warning restore CS0618 // Type or member is obsolete
			try
			{
				return rstring.GetString(str);
			}
			catch
			{
				try
				{
					return dstring.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

		private void FillComboBox(System.Windows.Forms.ComboBox control, string ResPrefix,
			int MinRes, int MaxRes)
		{
			for (int i = MinRes; i <= MaxRes; i++)
			{
				string ResString = string.Format("{0}{1}", ResPrefix, i.ToString());
				control.Items.Add(GetResourceString(ResString));
			}
		}

		private void InitializeDialog()
		{
			m_init = true;

			m_prefix.Text = m_sid_ex.Prefix;
			m_default_extension.Text = m_sid_ex.DefaultExtension;
			// PostfixIndex must be in the range 0 to 6, or the ComboBox rejects the index.
			m_extension_index.SelectedIndex = m_sid_ex.PostfixIndex;
			// StartPoint -1 selects the first "from" entry, 0 selects the second, and any other
			// value selects the third with that value as the position, which the designer limits
			// to 1 to 20.
			if (m_sid_ex.StartPoint == -1)
			{
				m_from.SelectedIndex = 0;
				m_position.Enabled = false;
				m_position.Value = 1;
			}
			else if (m_sid_ex.StartPoint == 0)
			{
				m_from.SelectedIndex = 1;
				m_position.Enabled = false;
				m_position.Value = 1;
			}
			else
			{
				m_from.SelectedIndex = 2;
				m_position.Enabled = true;
				m_position.Value = m_sid_ex.StartPoint;
			}

			// CharCount 0 means the whole extension, so the controls for part of it are turned
			// off; -1 selects "all", 1 to 20 maps to index 21 - n (3 gives index 18), and any
			// other value keeps the default "1".
			if (m_sid_ex.CharCount == 0)
			{
				m_complete_extension.Checked = true;
				m_partly_extension.Checked = false;
				m_chars.Enabled = false;
				m_label.Enabled = false;
				m_from.Enabled = false;
				m_position.Enabled = false;
			}
			else
			{
				m_complete_extension.Checked = false;
				m_partly_extension.Checked = true;
				if (m_sid_ex.CharCount == -1)
					m_chars.SelectedIndex = 0;
				else if (m_sid_ex.CharCount >= 1 && m_sid_ex.CharCount <= 20)
					m_chars.SelectedIndex = 21 - m_sid_ex.CharCount;
				m_chars.Enabled = true;
				m_label.Enabled = true;
				m_from.Enabled = true;
				m_position.Enabled = true;
			}

			// Runs last so that extension index 0 overrides the enable states set above; in this
			// mode OK also stays off while the prefix is empty.
			if (m_extension_index.SelectedIndex == 0)
			{
				if (m_prefix.Text.Length == 0)
				{
					m_ok.Enabled = false;
				}
				m_default_extension.Enabled = false;
				m_complete_extension.Enabled = false;
				m_partly_extension.Enabled = false;
				m_chars.Enabled = false;
				m_label.Enabled = false;
				m_from.Enabled = false;
				m_position.Enabled = false;
			}

			m_init = false;
		}

		/// <summary>
		/// Reverses InitializeDialog's mapping; for example, m_chars index 18 gives CharCount 3,
		/// index 0 or no selection gives -1, and the whole-extension choice stores CharCount 0 and
		/// StartPoint 0.
		/// </summary>
		private void CollectSidEx()
		{
			m_sid_ex.Prefix = m_prefix.Text;
			m_sid_ex.DefaultExtension = m_default_extension.Text;
			m_sid_ex.PostfixIndex = m_extension_index.SelectedIndex;
			if (m_complete_extension.Checked)
			{
				m_sid_ex.CharCount = 0;
				m_sid_ex.StartPoint = 0;
				return;
			}
			if (m_chars.SelectedIndex == 0)
				m_sid_ex.CharCount = -1;
			else if (m_chars.SelectedIndex == -1)
				m_sid_ex.CharCount = -1;
			else
				m_sid_ex.CharCount = 21 - m_chars.SelectedIndex;

			switch (m_from.SelectedIndex)
			{
				case 0:
					m_sid_ex.StartPoint = -1;
					break;
				case 1:
					m_sid_ex.StartPoint = 0;
					break;
				default:
					m_sid_ex.StartPoint = (int)m_position.Value;
					break;
			}
		}

		#endregion

		#region Button and selection events

		/// <summary>
		/// Both radio buttons use this handler; the position box is on only in part mode with the
		/// third "from" entry selected.
		/// </summary>
		private void OnClickCompleteExtension(object sender, System.EventArgs e)
		{
			if (m_init) return;

			if (m_complete_extension.Checked)
			{
				m_chars.Enabled = false;
				m_label.Enabled = false;
				m_from.Enabled = false;
				m_position.Enabled = false;
			}
			else
			{
				m_chars.Enabled = true;
				m_label.Enabled = true;
				m_from.Enabled = true;
				if (m_from.SelectedIndex == 2)
				{
					m_position.Enabled = true;
				}
				else
				{
					m_position.Enabled = false;
				}
			}
		}

		// from was changed
		private void OnChangeFrom(object sender, System.EventArgs e)
		{
			if (m_init) return;

			if (m_from.SelectedIndex == 2)
			{
				m_position.Enabled = true;
			}
			else
			{
				m_position.Enabled = false;
			}
		}

		// extension index was changed
		private void OnChangeExtension(object sender, System.EventArgs e)
		{
			if (m_init) return;

			if (m_extension_index.SelectedIndex == 0)
			{
				m_default_extension.Enabled = false;
				m_complete_extension.Enabled = false;
				m_partly_extension.Enabled = false;
				m_chars.Enabled = false;
				m_label.Enabled = false;
				m_from.Enabled = false;
				m_position.Enabled = false;
				if (m_prefix.Text.Length == 0)
				{
					m_ok.Enabled = false;
				}
				else
				{
					m_ok.Enabled = true;
				}
			}
			else
			{
				m_default_extension.Enabled = true;
				m_complete_extension.Enabled = true;
				m_partly_extension.Enabled = true;
				m_ok.Enabled = true;
				// Applies the radio-button state again, which turns the part-extension controls
				// back on if they were disabled while index 0 was selected.
				OnClickCompleteExtension(sender, e); // update after partial change
			}
		}

		// set text events
		private void OnChangePrefix(object sender, System.EventArgs e)
		{
			// A non-empty prefix is required only when extension index 0 is selected; every other
			// index allows OK.
			if (m_extension_index.SelectedIndex == 0)
			{
				if (m_prefix.Text.Length == 0)
				{
					m_ok.Enabled = false;
				}
				else
				{
					m_ok.Enabled = true;
				}
			}
			else
			{
				m_ok.Enabled = true;
			}
		}

		// Button handlers

		private void OnCancel(System.Object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Collects the values before closing; Cancel skips this step, so the SID_EX object is left
		/// unchanged.
		/// </summary>
		private void OnOK(System.Object sender, System.EventArgs e)
		{
			CollectSidEx();
			DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox m_extension_index;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_prefix;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton m_complete_extension;
		private System.Windows.Forms.NumericUpDown m_position;
		private System.Windows.Forms.ComboBox m_from;
        private System.Windows.Forms.Label m_label;
        private System.Windows.Forms.RadioButton m_partly_extension;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_default_extension;
		private System.Windows.Forms.DomainUpDown m_chars;
	}

	/// <summary>
	/// Holds the dialog's values; its defaults mean the whole extension (CharCount 0, StartPoint 0)
	/// with PostfixIndex 0 and DefaultExtension "0".
	/// </summary>
	public class SID_EX
	{
		private string m_Prefix = "";
		private string m_DefaultExtension = "0";
		private int m_PostfixIndex = 0;
		private int m_CharCount = 0;
		private int m_StartPoint = 0;

		public SID_EX()
		{
		}

		public string DefaultExtension
		{
			get { return m_DefaultExtension; } set { m_DefaultExtension = value; }
		}

		public string Prefix
		{
			get { return m_Prefix; } set { m_Prefix = value; }
		}

		public int PostfixIndex
		{
			get { return m_PostfixIndex; } set { m_PostfixIndex = value; }
		}

		public int CharCount
		{
			get { return m_CharCount; } set { m_CharCount = value; }
		}

		public int StartPoint
		{
			get { return m_StartPoint; } set { m_StartPoint = value; }
		}
	}
}
