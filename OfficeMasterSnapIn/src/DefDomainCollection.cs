/*
 * Holds the three default domains (fax, SMS, voice) as strings, where an empty string means the
 * slot is unset. Remove clears every slot that equals a given domain, ignoring case. EncodedSRS
 * writes the slots as one fax;SMS;voice string with "~E" for each empty slot.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class DefDomainCollection
    {
        public string DefaultFaxDomain = "";

        public string DefaultSMSDomain = "";

        public string DefaultVoxDomain = "";

        /// <summary>
        /// Treats both "" and the "~E" marker as unset. For example, slots "~E", "" and "~E" give
        /// false, while any other value in any slot gives true.
        /// </summary>
        public bool IsAtLeastOneEntryExistent
        {
            get
            {
                string text = "";
                if (DefaultFaxDomain != "~E")
                {
                    text = DefaultFaxDomain;
                }
                string text2 = "";
                if (DefaultSMSDomain != "~E")
                {
                    text2 = DefaultSMSDomain;
                }
                string text3 = "";
                if (DefaultVoxDomain != "~E")
                {
                    text3 = DefaultVoxDomain;
                }
                return (text != "") | (text2 != "") | (text3 != "");
            }
        }

        public void Clean()
        {
            DefaultFaxDomain = "";
            DefaultSMSDomain = "";
            DefaultVoxDomain = "";
        }

        /// <summary>
        /// One domain may hold several slots, and each matching slot is cleared. Domain must not be
        /// null.
        /// </summary>
        public void Remove(string Domain)
        {
            if (Domain.ToLower() == DefaultFaxDomain.ToLower())
            {
                DefaultFaxDomain = "";
            }
            if (Domain.ToLower() == DefaultSMSDomain.ToLower())
            {
                DefaultSMSDomain = "";
            }
            if (Domain.ToLower() == DefaultVoxDomain.ToLower())
            {
                DefaultVoxDomain = "";
            }
        }

        /// <summary>
        /// For example, with only the SMS slot set to d the result is "~E;d;~E".
        /// </summary>
        public string EncodedSRS
        {
            get
            {
                string text = "~E";
                if (DefaultFaxDomain != "")
                {
                    text = DefaultFaxDomain;
                }
                string text2 = "~E";
                if (DefaultSMSDomain != "")
                {
                    text2 = DefaultSMSDomain;
                }
                string text3 = "~E";
                if (DefaultVoxDomain != "")
                {
                    text3 = DefaultVoxDomain;
                }
                return text + ";" + text2 + ";" + text3;
            }
        }
    }
}
