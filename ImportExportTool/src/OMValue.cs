/*
 * Carries the outcome of one operation: a success flag, an error text and a value. Setting Value
 * passes the text through InterpretValue. That method turns known keywords into short codes and
 * keeps any other text as given, so reading Value back returns the translated form. The
 * constructor starts the flag as false and both texts as empty.
 */
using System;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Summary description for OMValue.
    /// </summary>
    public class OMValue
    {
        private bool m_success;
        private string m_errortext = "";
        private string m_value = "";

        public OMValue()
        {
            m_success = false;
            m_errortext = "";
            m_value = "";
        }

        /// <summary>
        /// The switch runs on the upper-cased text, so keywords match in any case. The same digit
        /// stands for keywords from different groups. For example, "DCX", "PLAIN_TEXT", "GERMAN",
        /// "FEEDBACK_MAIL_MAIL", "NO_MWI", "SHOW" and "VOICE" all give "0", so the result alone
        /// does not tell which keyword produced it.
        /// </summary>
        private string InterpretValue(string Value)
        {
            string sresult = "~D";
            switch (Value.ToUpper())
            {
                // An empty input and "EMPTY" both give "~E", while "DEFAULT" gives "~D".
                case "":
                    sresult = "~E";
                    break;
                case "DEFAULT":
                    sresult = "~D";
                    break;
                case "EMPTY":
                    sresult = "~E";
                    break;
                case "DCX":
                    sresult = "0";
                    break;
                case "TIF_HUFFMAN":
                    sresult = "1";
                    break;
                case "TIF_G4":
                    sresult = "2";
                    break;
                case "TIF_G3":
                    sresult = "3";
                    break;
                case "TIF_G3_2D":
                    sresult = "4";
                    break;
                case "TIF_PACKED":
                    sresult = "5";
                    break;
                case "TIF_UNCOMP":
                    sresult = "6";
                    break;
                case "PDF":
                    sresult = "7";
                    break;
                case "PLAIN_TEXT":
                    sresult = "0";
                    break;
                case "LAYOUT_NEUTRAL":
                    sresult = "1";
                    break;
                case "LAYOUT_OM":
                    sresult = "2";
                    break;
                case "LAYOUT_OUTLOOK":
                    sresult = "3";
                    break;
                case "GERMAN":
                    sresult = "0";
                    break;
                case "ENGLISH":
                    sresult = "1";
                    break;
                case "FRENCH":
                    sresult = "2";
                    break;
                case "FEEDBACK_MAIL_MAIL":
                    sresult = "0";
                    break;
                case "FEEDBACK_MAIL_NDR":
                    sresult = "1";
                    break;
                case "FEEDBACK_NONE_MAIL":
                    sresult = "2";
                    break;
                case "FEEDBACK_NONE_NDR":
                    sresult = "3";
                    break;
                case "FEEDBACK_ATTMAIL_ATTMAIL":
                    sresult = "4";
                    break;
                case "FEEDBACK_ATTMAIL_NDR":
                    sresult = "5";
                    break;
                case "FEEDBACK_NONE_ATTMAIL":
                    sresult = "6";
                    break;
                case "NORMAL":
                    sresult = "1";
                    break;
                case "ONLY_FIRST_PAGE":
                    sresult = "2";
                    break;
                case "REPEAT_LAST_PAGE":
                    sresult = "3";
                    break;
                case "REPEAT_FIRST_PAGE":
                    sresult = "4";
                    break;
                case "NO_MWI":
                    sresult = "0";
                    break;
                case "MWI_OFF_CONFIGURATION":
                    sresult = "1";
                    break;
                case "MWI_OFF_ONE_MESSAGE":
                    sresult = "2";
                    break;
                case "MWI_OFF_ALL_MESSAGES":
                    sresult = "3";
                    break;
                case "SHOW":
                    sresult = "0";
                    break;
                case "SUPPRESS":
                    sresult = "1";
                    break;
                case "VOICE":
                    sresult = "0";
                    break;
                case "ALL":
                    sresult = "1";
                    break;
                // Text that is not a keyword keeps its original case. For example, "Fax" stays
                // "Fax", whereas "pdf" becomes "7".
                default:
                    sresult = Value;
                    break;
            }
            return sresult;
        }

        public string ErrorText
        {
            get
            {
                return m_errortext;
            }
            set
            {
                m_errortext = value;
            }
        }

        public bool Success
        {
            get
            {
                return m_success;
            }
            set
            {
                m_success = value;
            }
        }

        /// <summary>
        /// Reading returns the translated text: after setting "tif_g4", this returns "2".
        /// </summary>
        public string Value
        {
            get
            {
                return m_value;
            }
            // The value must not be null, because InterpretValue calls ToUpper on it.
            set
            {
                m_value = this.InterpretValue(value);
            }
        }
    }
}
