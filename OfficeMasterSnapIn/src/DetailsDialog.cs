/*
 * Shows the voice settings of the helper's current object in the VoiceEx editor. The static Read
 * gathers six values from the helper before the base constructor runs. When the dialog closes with
 * OK, the edited values are queued on the same helper; any other result writes nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The details of an object's voice settings: VoiceEx on the values of the object that the
    /// helper edits. OK collects the changed values, which the properties dialog saves with its own.
    /// </summary>
    public class DetailsDialog : VoiceEx
    {
        /// <summary>
        /// The order must match the values array built in OnClosed, since the two are paired by
        /// index.
        /// </summary>
        private static readonly string[] Attributes = { "CNR", "CAD", "VIP", "CMP", "CMA", "CLI" };
        private CSSnapinHelper m_snapinhelper;

        public DetailsDialog(CSSnapinHelper SnapinHelper, SnapInLogonCredentials Credentials)
            : this(SnapinHelper, "", Credentials)
        {
        }

        public DetailsDialog(CSSnapinHelper SnapinHelper, string VoiceAddress, SnapInLogonCredentials Credentials)
            : base(Read(SnapinHelper))
        {
            m_snapinhelper = SnapinHelper;
            // The two-argument constructor passes an empty address, which leaves the title
            // unchanged.
            if (VoiceAddress != "")
                this.Text += " - " + VoiceAddress;
            this.FormClosed += new FormClosedEventHandler(OnClosed);
        }

        /// <summary>
        /// Static because it runs inside the base-constructor call, before m_snapinhelper is
        /// assigned.
        /// </summary>
        private static VoiceExData Read(CSSnapinHelper SnapinHelper)
        {
            VoiceExData data = new VoiceExData();
            data.CNR = SnapinHelper.GetObjectPrirozaValue("CNR");
            data.CAD = SnapinHelper.GetObjectPrirozaValue("CAD");
            data.VIP = SnapinHelper.GetObjectPrirozaValue("VIP");
            data.CMP = SnapinHelper.GetObjectPrirozaValue("CMP");
            data.CMA = SnapinHelper.GetObjectPrirozaValue("CMA");
            data.CLI = SnapinHelper.GetObjectPrirozaValue("CLI");
            return data;
        }

        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel or closing the window queues no values.
            if (this.DialogResult != DialogResult.OK)
                return;
            VoiceExData data = GetData();
            string[] values = { data.CNR, data.CAD, data.VIP, data.CMP, data.CMA, data.CLI };
            for (int i = 0; i < Attributes.Length; i++)
                m_snapinhelper.AddValueToCollect(Attributes[i], values[i]);
        }
    }
}
