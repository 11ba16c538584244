/*
 * Shows a dialog whose constructor picks an icon by message type and fills in the window title,
 * description, question and checkbox caption. The handlers in the designer half copy the checkbox
 * state into the public Checkbox field and set DialogResult before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class AdvancedMessagebox : Form
    {
        public AdvancedMessagebox(AdvancedMessageboxType Type, string Headline, string Description, string Question, string Checkboxlabel)
        {
            InitializeComponent();
            // Any unmatched value falls back to the Information icon, just as the Info member
            // does.
            switch (Type)
            {
                case AdvancedMessageboxType.AdvancedMessageboxTypeError:
                    m_pic.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Error.ToBitmap();
                    break;
                case AdvancedMessageboxType.AdvancedMessageboxTypeWarning:
                    m_pic.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Warning.ToBitmap();
                    break;
                case AdvancedMessageboxType.AdvancedMessageboxTypeInfo:
                default:
                    m_pic.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Information.ToBitmap();
                    break;
            }
            this.Text = Headline;
            m_description.Text = Description;
            m_question.Text = Question;
            m_checkbox.Text = Checkboxlabel;

        }
    }
}
