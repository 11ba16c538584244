/*
 * Holds a fixed, in-memory catalogue of three-letter attribute codes. Each entry carries a short
 * title, two description texts, a global default value, a default value and a bit flag of the
 * scopes it applies to. The constructor builds the catalogue once: InitializeList appends every
 * entry through AddAttrToList into the shared ArrayList. Each public getter turns a code into a
 * list index through GetItem, a case-insensitive linear scan, and then reads one field of the
 * AttributeData at that index. A code that is not in the catalogue never throws; each getter
 * returns its own fallback value, and GetLocalDescription picks the German or English getter from
 * the thread culture.
 */
using System;
using System.Collections;
using System.Management.Automation;

namespace Microsoft.ManagementConsole
{
    namespace OfficeMaster
    {
        /// <summary>
        /// Lookup table that no public member can change: entries are added only by the private
        /// AddAttrToList, called only from the private InitializeList, which only the constructor
        /// runs. Every instance therefore holds the same entries in the same order, and lookups on
        /// one instance never see entries added to another.
        /// </summary>
        internal class CAttrDataCs
        {
            /// <summary>
            /// Scope bits stored in each entry's Flag. They are ordinary public instance fields,
            /// not constants, and InitializeList reads them during construction, so each entry
            /// keeps the values they had at that moment. Zero means no bit is set. Every entry
            /// added in InitializeList sets at least one bit, so a 0 from GetAttrFlag means the
            /// code was not found.
            /// </summary>
            public int ATTR_FLAG_NONE = 0;
            /// <summary>
            /// Bit value 1. USER, CONNECTOR and GLOBAL are distinct powers of two (1, 2, 4), so
            /// they combine with | without overlap, e.g. USER | GLOBAL is 1 | 4 = 5 and all three
            /// together are 7.
            /// </summary>
            public int ATTR_FLAG_USER = 1;
            /// <summary>
            /// Bit value 2. A single scope is tested with &amp;, e.g. for VA1's flag 5, 5 &amp; 2
            /// is 0, so VA1 has no CONNECTOR bit, while 5 &amp; 1 is 1.
            /// </summary>
            public int ATTR_FLAG_CONNECTOR = 2;
            /// <summary>
            /// Bit value 4, the highest of the three scope bits, so any stored Flag lies in the
            /// range 1 to 7.
            /// </summary>
            public int ATTR_FLAG_GLOBAL = 4;

            /// <summary>
            /// Untyped list of AttributeData in the order InitializeList adds them. The index
            /// GetItem returns is a position in this list, and every getter reads that position
            /// straight back, so the list must keep its order between the two steps.
            /// </summary>
            private ArrayList m_attr_list;

            // constructor
            public CAttrDataCs()
            {
                // The list must exist before InitializeList runs, because AddAttrToList appends to
                // it and would fail on a null list.
                m_attr_list = new ArrayList();
                // After this call the list is filled, so the null and empty guards in GetItem
                // never apply to a constructed instance. The returned value is not read here.
                InitializeList();
            }

            /// <summary>
            /// Returns the short title passed as the Description argument, e.g. "coc" finds the COC
            /// entry and yields "Country Code". For a code that is not found it returns an empty
            /// string, while the German and English getters return a full sentence for the same
            /// case.
            /// </summary>
            public string GetDescription(String Name)
            {
                AttributeData attr_data = null;
                // GetItem yields -1 for a miss; that is the only value that skips the lookup and
                // falls through to the fallback below.
                int Index = GetItem(Name);

                if (Index != -1)
                {
                    if (m_attr_list[Index] != null)
                    {
                        // The ArrayList stores plain objects, so the element is cast back.
                        // AddAttrToList adds nothing but AttributeData, so the cast matches every
                        // stored element.
                        attr_data = (AttributeData)m_attr_list[Index];
                    }
                    return attr_data.Description;
                }
                // Fallback for an unknown code. An empty string here also means a caller cannot
                // use this getter alone to tell a miss from a stored empty title.
                return "";
            }

            /// <summary>
            /// Returns the text stored in the GermanDescription field of the matched entry, e.g.
            /// "SID" gives "Absenderkennung (CSID)". The code is matched case-insensitively through
            /// GetItem, so "sid" gives the same text.
            /// </summary>
            public string GetGermanDescription(string Name)
            {
                AttributeData attr_data = null;
                int Index = GetItem(Name);

                if (Index != -1)
                {
                    if (m_attr_list[Index] != null)
                    {
                        attr_data = (AttributeData)m_attr_list[Index];
                    }
                    return attr_data.GermanDescription;
                }
                // Fixed German sentence returned for any code that GetItem cannot find, so the
                // result is never an empty string for a miss.
                return "Es ist keine Beschreibung verfügbar.";
            }

            /// <summary>
            /// Returns the EnglishDescription field of the matched entry, e.g. "SID" gives "Common
            /// sender identification string.". An unknown code gives the fixed English sentence
            /// below, by the same -1 check as the other getters.
            /// </summary>
            public string GetEnglishDescription(string Name)
            {
                AttributeData attr_data = null;
                int Index = GetItem(Name);

                if (Index != -1)
                {
                    if (m_attr_list[Index] != null)
                    {
                        attr_data = (AttributeData)m_attr_list[Index];
                    }
                    return attr_data.EnglishDescription;
                }
                // Fixed English counterpart of the German miss sentence, returned for every code
                // that GetItem cannot find.
                return "There is no description available.";
            }

            /// <summary>
            /// Chooses the language from the formatting culture of the calling thread,
            /// CurrentCulture, not CurrentUICulture, so changing only the UI culture does not
            /// switch the text.
            /// </summary>
            public string GetLocalDescription(string Name)
            {
                // Exact, case-sensitive comparison with "de-DE". Other German cultures such as
                // "de-AT" or "de-CH", and the neutral "de", do not match and get the English text.
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "de-DE")
                {
                    return GetGermanDescription(Name);
                }
                return GetEnglishDescription(Name);
            }

            /// <summary>
            /// Returns the GlobalDefaultValue argument of the matched entry, e.g. "DFI" gives "3",
            /// "VAS" gives "de" and "URI" gives its stored letter string unchanged. Many
            /// CONNECTOR-only entries were given an empty string here, so an empty result can be a
            /// real stored value.
            /// </summary>
            public string GetGlobalDefaultValue(string Name)
            {
                AttributeData attr_data = null;
                int Index = GetItem(Name);

                if (Index != -1)
                {
                    if (m_attr_list[Index] != null)
                    {
                        attr_data = (AttributeData)m_attr_list[Index];
                    }
                    return attr_data.GlobalDefaultValue;
                }
                // Miss marker. The same string is also stored as the global default of entries
                // such as VA1, SID and BCO, so a result of "~E" does not by itself prove the code
                // was unknown.
                return "~E";
            }

            /// <summary>
            /// Returns the DefaultValue argument of the matched entry as a string, e.g. "COC" gives
            /// "+49", "PRT" gives "10025" and "MSC" gives "~D". Numbers are never converted here,
            /// so callers parse them themselves.
            /// </summary>
            public string GetDefaultValue(string Name)
            {
                AttributeData attr_data = null;
                int Index = GetItem(Name);

                if (Index != -1)
                {
                    if (m_attr_list[Index] != null)
                    {
                        attr_data = (AttributeData)m_attr_list[Index];
                    }
                    return attr_data.DefaultValue;
                }
                // Miss marker, identical to the stored default of entries such as BAG, USD and
                // EIP. A caller comparing the result with "~E" cannot tell those entries from an
                // unknown code.
                return "~E";
            }

            /// <summary>
            /// Returns the OR-combined scope bits of the matched entry, e.g. "VA1" gives 1 | 4 = 5,
            /// "SOM" gives 2 | 1 | 4 = 7, "PFS" gives 4 and "CTG" gives 1.
            /// </summary>
            public int GetAttrFlag(string Name)
            {
                AttributeData attr_data = null;
                int Index = GetItem(Name);

                if (Index != -1)
                {
                    if (m_attr_list[Index] != null)
                    {
                        attr_data = (AttributeData)m_attr_list[Index];
                    }
                    return attr_data.Flag;
                }
                // 0 for an unknown code. No entry built in InitializeList has the value 0, so this
                // result alone marks the miss.
                return ATTR_FLAG_NONE;
            }

            /// <summary>
            /// Copies the seven arguments unchanged into a new AttributeData and appends it, so
            /// entries keep the order of the calls. A repeated Name is not checked; if two entries
            /// shared one, GetItem would always return the earlier of them.
            /// </summary>
            private void AddAttrToList(string Name, string Description, string GermanDescription, string EnglishDescription, string GlobalDefaultValue, string DefaultValue, int Flag)
            {
                AttributeData new_attr_data = new AttributeData();

                new_attr_data.Name = Name;
                new_attr_data.Description = Description;
                new_attr_data.GermanDescription = GermanDescription;
                new_attr_data.EnglishDescription = EnglishDescription;
                new_attr_data.GlobalDefaultValue = GlobalDefaultValue;
                new_attr_data.DefaultValue = DefaultValue;
                new_attr_data.Flag = Flag;

                // Append only: the index of the new entry equals the number of entries added
                // before it, e.g. VA1, added first, sits at index 0.
                m_attr_list.Add(new_attr_data);
            }

            /// <summary>
            /// Linear search that compares codes case-insensitively by upper-casing both sides. It
            /// returns the position of the first entry whose Name matches, or -1. The cost grows
            /// with the position of the match: VA1 at index 0 needs one comparison, while an
            /// unknown code compares against every entry.
            /// </summary>
            private int GetItem(string Name)
            {
                // Guards for a list that was never created or has no entries; both return the same
                // -1 miss that the getters already handle.
                if (m_attr_list == null) return -1;
                if (m_attr_list.Count == 0) return -1;

                // Every element is cast to AttributeData, which holds because AddAttrToList is the
                // only place that adds to the list.
                for (int i = 0; i < m_attr_list.Count; i++)
                {
                    // The requested code is upper-cased here, so a null Name throws at this point
                    // once the list has entries, rather than returning -1.
                    string X = Name.ToUpper();
                    // Each stored Name is upper-cased the same way, so stored and requested codes
                    // compare on equal terms, e.g. "Coc" and "COC" both become "COC".
                    string Y = ((AttributeData)m_attr_list[i]).Name.ToUpper();
                    // Ordinal equality of the upper-cased forms. ToUpper follows the current
                    // culture: under a Turkish culture "i" becomes a dotted capital, so "uis"
                    // would turn into "UİS" and not equal the stored "UIS", while "UIS" typed in
                    // capitals still matches.
                    if (X == Y)
                    {
                        // Returning at the first hit is what makes the earliest entry win when
                        // names repeat.
                        return i;
                    }
                }
                // -1 is the miss sentinel that every getter checks before it indexes the list.
                return -1;
            }

            /// <summary>
            /// Appends the whole catalogue, one call per code, in a fixed order that sets each
            /// code's index. Each call passes, in order, the code, a short title stored as
            /// Description, the GermanDescription and EnglishDescription texts, the global default,
            /// the default and the scope flags. Running it a second time on the same list would
            /// append a second copy of every entry, which GetItem would never reach because the
            /// first copy matches first.
            /// </summary>
            private int InitializeList()
            {
                // VA1 to VA3, like many USER | GLOBAL entries below, pair a global default of "~E"
                // with a default of "~D". The getters return these strings unchanged and give them
                // no meaning in this class.
                AddAttrToList("VA1", "Voice Authentication 1", "Abfrageerlaubnis 1", "Query permission no 1.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("VA2", "Voice Authentication 2", "Abfrageerlaubnis 2", "Query permission no 2.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("VA3", "Voice Authentication 3", "Abfrageerlaubnis 3", "Query permission no 3.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("SID", "Sender Identification (CSID)", "Absenderkennung (CSID)", "Common sender identification string.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // UAR starts a pattern used by many CONNECTOR-only entries: an empty global
                // default and a concrete default. Here GetGlobalDefaultValue("UAR") returns an
                // empty string, while GetDefaultValue("UAR") returns "1".
                AddAttrToList("UAR", "Use Address Resolution", "Adressbuchauflösung des Absenders wird durchgeführt.", "Resolve users in GAL.", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("BAG", "Base Address Gateway", "Adresspräfix für eingehende Dokumente.", "Address prefix for incoming documents.", "", "~E", ATTR_FLAG_CONNECTOR);
                // COC's default "+49" keeps its plus sign because every value in the table is a
                // string; nothing here turns it into a number.
                AddAttrToList("COC", "Country Code", "Aktueller Ländercode zur ermittlung ausländischer Vorwahlen.", "Current country code to differ foreign phone numbers.", "", "+49", ATTR_FLAG_CONNECTOR);
                AddAttrToList("USD", "User Search Domains", "Angabe der Domänen, in denen die Benutzer aufgelöst werden sollen.", "Domainlist, which will be used for resolving userdata.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CUS", "Currency Symbol", "Angabe der Einheitenwährung.", "Currency unit for phone units.", "", "€", ATTR_FLAG_CONNECTOR);
                AddAttrToList("BCO", "Billing Code", "Angabe der Kostenstelle.", "Costs will be billed by using this entry, which appears in logfile.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // MSC is USER | GLOBAL with the concrete value "0" as global default and "~D" as
                // default. This is the reverse of the CONNECTOR pattern at UAR, where the concrete
                // value sits in the default.
                AddAttrToList("MSC", "Multi Status Chunk", "Angabe der Multistatusoption.", "Multi status chunk for bulk documents.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // EFS combines CONNECTOR | GLOBAL, so its flag is 2 | 4 = 6, and it has no USER
                // bit.
                AddAttrToList("EFS", "Electronic Fax Signature", "Angabe der Qualifizierten Elektronischen Faxsignatur.", "Use electronic fax signature.", "0", "~D", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL);
                // CUT's default "0.06" has its decimal point fixed in the string, whatever the
                // thread culture, and GetDefaultValue returns it as written.
                AddAttrToList("CUT", "Currency Unit", "Angabe des Einheitenpreises.", "Unit for phone unit based costs.", "", "0.06", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EIP", "Exchange Server IP-Address", "Angabe des Exchange Servers, der das Postfach des Dienstkontos besitzt.", "Exchange Server, which inherits the service account mailbox.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("PRT", "SMTP Send Port ", "Angabe des SMTP-Sendeports der Komponente.", "SMTP send port for component.", "", "10025", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CAD", "CTI OAD", "Angabe einer CTI-OAD.", "Originator Address Digits for CTI.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("TDM", "Transfer Domain", "Angabe einer Domäne, die ausgehend im IMCEA-Befehl verwendet wird.", "Domain, which will be used to identify the gateway.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("HTL", "HTML Template Name", "Angabe einer HTL-Datei als Template für alle Dokumenteneingänge.", "HTML Template for incoming documents.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("UMP", "Use Metacache Path", "Angabe einer Metacache-Datei.", "Metacache file for resolution purposes.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CLI", "CTI Line Identifier", "Angabe einer Tapi-Line.", "Tapi line for CTI purposes.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("SHD", "Second Home DSA", "Angabe eines alternativen Namens für den Kontakt zu einem Exchange Server oder mehrerer Exchange Server über einen A-Record.", "Alternative Exchange server, which will be used for sending mails.", "", "~E", ATTR_FLAG_CONNECTOR);
                // PFS carries only the GLOBAL bit, so GetAttrFlag("PFS") returns 4 and a test with
                // the CONNECTOR or USER bit gives 0.
                AddAttrToList("PFS", "Public Folder Search Specification", "Angabe eines Öffentlichen Ordners zum Suchen der Benutzer.", "Public folder, which will be only used for resolution purposes.", "", "~E", ATTR_FLAG_GLOBAL);
                // SOM sets all three bits, 2 | 1 | 4 = 7. The order of the operands does not
                // change the result, so CFO below, written as CONNECTOR | GLOBAL | USER, stores
                // the same 7.
                AddAttrToList("SOM", "Ministatus Mode", "Angabe, ob die Ministatuszeile verwendet wird.", "Usage of mini status line.", "", "1", ATTR_FLAG_CONNECTOR | ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("OCR", "OCR PDF Required", "Angabe, ob PDF mit OCR-Funktionen angefordert werden soll.", "PDF will be ordered with OCR information.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("DFI", "Data Format Inbound", "Attachment-Format der eingehenden Dokumente und Rückmeldungen.", "Attachment format for incoming documents.", "3", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("VAS", "Voice Audio Select", "Audiobaum des Voice-Projektes.", "Audio directory for voice project.", "de", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("USP", "User Profile", "Benutzervorlage (Gruppe oder Zentrale Vorgabe)", "User template data (group or centrally).", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("UGC", "Use Global Catalog", "Benutzung des globalen Catalogs für Deckblattdaten und/oder Benutzerverifizierung.", "Usage of global catalog for resolution purposes.", "", "0", ATTR_FLAG_CONNECTOR);
                // PFF, PLF and PNF are GLOBAL-only entries with an empty global default and "0" as
                // default, so their flag is 4.
                AddAttrToList("PFF", "Priority Time Fast (High Priority)", "Bestimmt die höhere Priorisierung des Auftrages in der Messaging Server Warteschlange für hohe Mailpriorität.", "Specifies the higher priority in Messaging Server Queue of outgoing documents send with high mail priority.", "", "0", ATTR_FLAG_GLOBAL);
                AddAttrToList("PLF", "Priority Time Low (High Priority)", "Bestimmt die höhere Priorisierung des Auftrages in der Messaging Server Warteschlange für niedrige Mailpriorität.", "Specifies the higher priority in Messaging Server Queue of outgoing documents send with low mail priority.", "", "0", ATTR_FLAG_GLOBAL);
                AddAttrToList("PNF", "Priority Time Normal (High Priority)", "Bestimmt die höhere Priorisierung des Auftrages in der Messaging Server Warteschlange für normale Mailpriorität.", "Specifies the higher priority in Messaging Server Queue of outgoing documents send with normal mail priority.", "", "0", ATTR_FLAG_GLOBAL);
                AddAttrToList("VPC", "Voice Picture", "Bild für interne Voicemails.", "Picture for internal voicemails.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("ALO", "Attachment Letterhead Option", "Briefpapieroption für das Briefpapier des Attachments.", "Letterhead option for attachment letterhead.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("CLO", "Coverpage Letterhead Option", "Briefpapieroption für das Briefpapier des Deckblatts.", "Letterhead option for coverpage letterhead.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("U3C", "Use G3C", "Das Fax wird mit 64kbit (Fax G3C) übertragen (wenn möglich).", "Fax will be send with 64kbit (if possible).", "1", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("HTM", "HTML Layout Mode", "Das Layout bestimmt den HTML Code für die eingehenden Mails und Rückmeldungen.", "Hardcoded HTML Layout for incoming documents.", "2", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("UEC", "Use ECM", "Der ECM (Error Correction Mode) Modus wird eingeschaltet.", "Error Correction Mode will be specified.", "1", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("FAR", "Fax Resolution Mode", "Der Faxmodus setzt die Auflösung des Faxes auf 200x200dpi anstatt 200x100dpi.", "Resolution of fax transmission will be set to 200x200dpi or 200x100dpi.", "1", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("CPM", "Coverpage Mode", "Der Modus bestimmt die Unterdrückung des Deckblattes anhand der Sendemail.", "Surpresses the coverpage if subject and/or mailbody is empty.", "1", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("DRM", "Delivery Report Mode", "Der Rückmeldemodus bestimmt die Attachments und die Art der Mail.", "Specifies the attachment/mail mode of the incoming documents.", "4", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // From UCC through CPS the description texts mark the entries as no longer used,
                // but they stay in the table. Lookups of these codes still succeed, and
                // GetAttrFlag still returns their bits, e.g. 2 for UCC, whose global default and
                // default are both "1".
                AddAttrToList("UCC", "Use Central Conversion", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "1", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("URC", "Use RTF Conversion", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "1", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("UER", "Use Extended Routing", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("LOT", "Logging Type", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DFO", "Data Format Outbound", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                // COU stores the letters "DE" as its default. This is unrelated to the "de-DE"
                // culture check in GetLocalDescription.
                AddAttrToList("COU", "Country Entry", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "DE", ATTR_FLAG_CONNECTOR);
                AddAttrToList("IDG", "In-Directory for Gateway", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("IDC", "In-Directory for Connector", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("ODG", "Out-Directory for Gateway", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("ODC", "Out-Directory for Connector", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("UDR", "UNC Gateway Directory", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("WDR", "Working Directory", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("NPS", "Network Protocol of Faxserver", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("FSN", "Priroza Server Name", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "FFSERVER", ATTR_FLAG_CONNECTOR);
                AddAttrToList("FUN", "Priroza User Name", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "FFAXCON", ATTR_FLAG_CONNECTOR);
                AddAttrToList("FUP", "Priroza User Password", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("STP", "Standard Telephone Provider", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DPR", "Dialprefix", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "~E", ATTR_FLAG_CONNECTOR);
                // SOY is among the entries described as no longer used, yet it still carries all
                // three bits (7) and a default of "9999".
                AddAttrToList("SOY", "Status Offset Y", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "9999", ATTR_FLAG_CONNECTOR | ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("SOA", "Ministatus Append Mode", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AUR", "Archive User for Receiving", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AUS", "Archive User for Sending", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DBL", "Destination Blacklist", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("REF", "Remote Function", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                // SNR is a USER | GLOBAL entry in the no-longer-used block, so GetAttrFlag gives 5
                // for it, like the active USER | GLOBAL entries.
                AddAttrToList("SNR", "SMS-Number", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("NBS", "No Body Show", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DEL", "Delay für Faxserverlogin", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("LBD", "Load Balancing Directories", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("LBM", "Load Balancing Mode", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("GAM", "Gateway Address Mode", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("IMB", "IMCEA Block Mode", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "", "1", ATTR_FLAG_CONNECTOR);
                // QPL keeps its concrete value "8" in the global default and "~D" in the default,
                // the same pairing as MSC.
                AddAttrToList("QPL", "Quota Password Length", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "8", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("CPS", "CTI Password", "Dieses Attribut ist veraltet und wird nicht mehr verwendet.", "The attribute is obsolete and will not be used anymore.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // CFO and CFI spell the flags as CONNECTOR | GLOBAL | USER, which equals 7, the
                // same as SOM's differently ordered operands.
                AddAttrToList("CFO", "Copy Folder Outbound", "Distinguished Name des Kopieausgangsobjektes.", "Distinguished name of inbound copy object.", "~E", "~D", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("CFI", "Copy Folder Inbound", "Distinguished Name des Kopieeingangsobjektes.", "Distinguished name of outgoing copy object.", "~E", "~D", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("CNR", "CTI Own Phone Number", "Eigene Telefonnummer.", "Own phone number.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("AEM", "Alternativ Error message", "Einschalten der alternativen Fehlermeldung für Benutzer, die keine Faxadresse besitzen.", "Alternative error message if user has no fax address.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("NLM", "SMTP NTLM Authentication ", "Einschalten der NTLM-Authentifikation.", "NTLM authentication will be enabled/disabled.", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("APF", "Use Private Folder Address Resolution", "Erweiterung der Benutzerauflösung in den privaten Kontakten des Empfängers.", "User resolution in private contact folders of recipient.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("UAP", "Use Adress Resolution for Public Folder", "Erweiterung der Benutzerauflösung in Öffentlichen Ordnern.", "User resolution in public contact folders.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("SFM", "Subject Format", "Format der Betreffzeile.", "Subject format.", "", "~E", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("TBF", "Thumbnail Format", "Format der Vorschaugrafiken.", "Preview file format.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("OMG", "OfficeMaster License Group", "Gibt an in welche Benutzergruppe die User Mitglied sein müssen um berechtigt zu sein, den Connetcor zu nutzen.", "Specifies the group, in which users must be members to allow sending.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DIR", "(Global) Directory", "Globales Verzeichnis der Deckblätter und anderer Dateien.", "Global directory for letterheads and coverpages.", "", "", ATTR_FLAG_GLOBAL);
                AddAttrToList("VIP", "Voice IP Phone Number", "IP-Telefonnummer (für die MWI-Signalisierung.", "IP-Phone for MWI usage.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("CRD", "SMTP Authentication Credentials", "Kodierte SMTP-Credentials.", "Coded SMTP credentials.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CHD", "Cluster Home DSA", "Kommasepariertes Multivalue Feld für Exchange Server, die nacheinander benutzt werden, um Nachrichten hinein zu routen.", "Comma separated value field, which inherits alternativ Exchange Servers for connection.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("STX", "Sender Text", "Kopfzeilentext", "Headline text.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("URI", "User Rights", "Liste der Benutzerrechte.", "List of user permissions.", "YYYYYNYNYYYYYNNYYYYNNN", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("SML", "SMS Maximal Length", "Maximale SMS-Anzahl.", "Maximum SMS count.", "3", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("VLG", "Voice Logging", "Modus für das Zustellen von Nachrichten ohne Voice-Anhang.", "Mode for logging of messages without voice attachment.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("CPL", "Coverpage Letterhead", "Name der Briefpapierdatei für das Deckblatt (*.pcx, *.dcx)", "Name of the coverpage letterhead. (*.pcx, *.dcx)", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("CVT", "Coverpage Template", "Name der Deckblattdatei. (*.rtf)", "Name of coverpage file. (*.rtf)", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("ORG", "Organization", "Name der Exchange-Organisation.", "Name of Exchange organization.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("PMD", "Primary Managed Domain", "Name der primären Domäne.", "Name of primary managed domain.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SIT", "Signature Template", "Name der Unterschriftendatei (*.rtf)", "Name of signature template. (*.rtf)", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("ATL", "Attachment Letterhead", "Name des Briefpapieres für den Anhang. (*.pcx, *.dcx)", "Name of attachment letterhead. (*.pcx, *.dcx)", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("LOC", "Location Server", "Name des Messaging Servers, der mit dem Gateway verbunden ist.", "Messaging Server, which is related to the gateway.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CMA", "CTI 'To My Phone' OAD", "OAD für die Funktion des Knopfes 'Auf mein Telefon...'.", "OAD for 'To my phone ...'.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("MCA", "Metacache Active Directory Replication", "Option zur Replikation von Active Directory Benutzern in den Metacache.", "Replicate Active Directory to Metacache.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MCP", "Metacache Public Folder Replication", "Option zur Replikation von Öffentlichen Ordnern in den Metacache.", "Replicate Public Folder data to Metacache.", "", "0", ATTR_FLAG_CONNECTOR);
                // MCO and MCI defaults are comma-separated lists kept as one string. Nothing in
                // this class splits them, so GetDefaultValue returns the whole text.
                AddAttrToList("MCO", "Message Class Outbound", "Outlook-Nachrichtenklassen der Rückmeldungen.", "Outlook message classes for feedback mails.", "", "IPM.Note,IPM.Note,IPM.Note.FFVoice", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MCI", "Message Class Inbound", "Outlook-Nachrichtenklassen eingehender Dokumente.", "Outlook message classes for incoming mails.", "", "IPM.Note,IPM.Note,IPM.Note.FFVoice", ATTR_FLAG_CONNECTOR);
                AddAttrToList("VPN", "Voice PIN", "Pin für die Sprachmailbox.", "PIN for voicebox.", "0000", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // RBM and RBS hold the concrete value "0" in the global default and an empty
                // string in the default, with only the GLOBAL bit (4). A GetDefaultValue call for
                // them returns an empty string, not the "~E" miss marker.
                AddAttrToList("RBM", "Rules Based Mailmode", "Regelbasierte Antwortnachrichten (Autoresponder) werden (bei Wert 1) versendet.", "Rules based mails (Autoresponder) will be processed (at value 1).", "0", "", ATTR_FLAG_GLOBAL);
                AddAttrToList("RBS", "Rules Based Status-Mailmode", "Regelbasierte Statusnachrichten werden verarbeitet. Dieser Parameter ist veraltet und wird ab Version 7.1 nicht mehr gelesen.", "Rules based status mails (autoresponder) will be processed. This parameter is obsolete and will not be used since Version 7.1.", "0", "", ATTR_FLAG_GLOBAL);
                AddAttrToList("MAL", "RTF Margin Left ", "RTF Deckblatt- Randangabe links.", "RTF margin left.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MAT", "RTF Margin Top ", "RTF Deckblatt- Randangabe oben.", "RTF margin top.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MAR", "RTF Margin Right ", "RTF Deckblatt- Randangabe rechts.", "RTF margin right.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MAB", "RTF Margin Bottom", "RTF Deckblatt- Randangabe unten.", "RTF margin bottom.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SFD", "Special Fax CSID", "Spezielle Fax CSID zur Nachahmung der alten Faxserver-Funktionen.", "Special Fax CSID for compatibility with old fax server.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SFA", "Special Fax OAD", "Spezielle Fax OAD zur Nachahmung der alten Faxserver-Funktionen.", "Special Fax OAD for compatibility with old fax server.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SSA", "Special SMS OAD", "Spezielle SMS OAD zur Nachahmung der alten Faxserver-Funktionen.", "Special SMS OAD for compatibility with old fax server.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("LAN", "Language", "Sprache der Rückmeldungen und eingehenden Dokumente.", "Language of feedback and incoming documents.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("POM", "Postmaster", "Standardempfänger des Gateways.", "Postmaster of gateway.", "", "", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("CMP", "CTI 'To My Phone' Number", "Telefonnummer für die Funktion des Knopfes 'Auf mein Telefon...'.", "Phone number for 'To my phone...'.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // PTF, PTN and PTL use "--:--" as default, returned verbatim by GetDefaultValue.
                // They are GLOBAL-only like PFF, PLF and PNF above.
                AddAttrToList("PTF", "Priority Time Fast", "Uhrzeit für die Sendung mit hoher Priorität.", "Time for high mail priority mails.", "", "--:--", ATTR_FLAG_GLOBAL);
                AddAttrToList("PTN", "Priority Time Normal", "Uhrzeit für die Sendung mit normaler Priorität.", "Time for normal mail priority mails.", "", "--:--", ATTR_FLAG_GLOBAL);
                AddAttrToList("PTL", "Priority Time Low", "Uhrzeit für Sendung mit niederer Priorität.", "Time for low mail priority mails.", "", "--:--", ATTR_FLAG_GLOBAL);
                AddAttrToList("PRO", "Printer for Outbound", "UNC-Name des Ausgangsdruckers.", "UNC name for printer for feedback.", "~E", "~D", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("PRI", "Printer for Inbound", "UNC-Name des Eingangsdruckers.", "UNC name for printer for incoming documents.", "~E", "~D", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("UVC", "Use Vcards", "VCARDS werden versendet.", "Vcards will be processed.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MWI", "Message Waiting Indication Behaviour", "Verhaltensangabe zur Löschung der MWI-Lampe.", "MWI behaviour.", "0", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("VER", "Connectorversion", "Version des Connectors zur Unterscheidung der Snap-In-Dialoge.", "Version string for mmc snap-in purposes.", "", "7100", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SVA", "Supress Voice Attachtments", "Voice-Anhänge werden als hidden Attachments versendet.", "Voice attachments will be send as hidden.", "0", "~D", ATTR_FLAG_CONNECTOR | ATTR_FLAG_GLOBAL);
                AddAttrToList("VPR", "Voice Project", "Voice-Projekt der Sprachmailbox.", "Voice project of voicebox.", "ProjectVox", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("UIR", "Use Images in RTF", "Wenn 1 werden eingebettete OLE Attachments in das RTF gerendert.", "If 1, OLE attachments will be rendered in coverpage rtf.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("UIS", "Use Inbound SMTP Address", "Wenn 1 wird als Absenderadresse keine IMCEA-Mimik, sondern der primäre SMTP-Adressraum als Absenderadresse benutzt.", "If 1, sender address will be combined with SMTP address space instead of using IMCEA.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("UTS", "Use Time Stamp Attachment Names", "Wenn 1 wird an die eingehenden Bild-Attachments ein Time Stamp angefügt.", "If 1 incoming documents will get an unique identifier.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("UMC", "Use Meta Cache Resolver", "Zeitplan der Metacache-Replikation.", "Time schedule for Metacache replication.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CNC", "Canonical Number Correction", "Korrektur der führenden Null nach einer Länderkennung.", "Correct the zero character after a country code.", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("TKD", "TK Id", "TK Id des Benutzers zur Vorwahl für das Amt.", "PBX ID for users with a special dial prefix.", "~E", "~D", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                // CTG carries only the USER bit, so GetAttrFlag returns 1. It stores "0" as both
                // global default and default, so both default getters give the same result.
                AddAttrToList("CTG", "CTI Group Flag", "Wert 1 markiert die Gruppe als Gruppe mit CTI Benutzer.", "Value 1 marks the group as group for CTI users.", "0", "0", ATTR_FLAG_USER);
                // IPM and IRX keep "0:1" as a single default string; any splitting at the colon is
                // left to the caller.
                AddAttrToList("IPM", "Internal Phone Number Mode", "Kodiert den Modus zur Metacache-Replikation für interne Rufnummern.", "Codes the Metacache replication mode for internal phone numbers.", "", "0:1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("IRX", "Ignore Related Exchange Server", "Ignoriert den Bezugs-Exchange-Server für den Mailversand des Connectors.", "Ignores the related Exchange Server for inbound mail routing.", "", "0:1", ATTR_FLAG_CONNECTOR);
                // PNC is USER | GLOBAL (5) but, unlike the "~E"/"~D" pairing above, stores "0" in
                // both default fields.
                AddAttrToList("PNC", "(Voice) PIN Encryption Mode", "Wert 1 sorgt für eine PBKDF2-Verschlüsselung der Voice-PIN.", "Value 1 marks a PBKDF2 encryption of the voice PIN.", "0", "0", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("SME", "Support MAPI Encryption", "Wert 1 sorgt für das Erzwingen der Unterstützung der MAPI Encryption.", "Value 1 forces the support of the Exchange Server MAPI Encryption.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CFM", "Copy Folder Mode", "Wert 0 erzwingt eine Kopie der Statusnachrichten, auch wenn der Absender keine Statusnachricht bekommt. Wert 1 bedeutet eine Direktkopie der Statusnachricht.", "Value 0 forces a copy of the status document. Value 1 forces a direct copy.", "", "0", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("PRM", "Status Printer Mode", "Wert 0 sorgt für das Drucken aller Statusseiten. Wert 1 sorgt dafür, dass nur die erste Seite gedruckt wird.", "Value 0 forces to print all status document pages. Value 1 configures only printing of first status document page.", "", "0", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("TSM", "Truncate SMS Content", "Wert 1 sorgt dafür, dass eine SMS auf die erforderliche Menge Zeichen gekürzt wird, um das Senden zu sichern..", "Value 1 ensures SMS sending through truncating the content to allowed char number.", "", "0", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("TLS", "Transport Layer Security", "Formatliste 'YYYY' Unterwert 'Y' sorgt dafür, dass Feature unterstützt wird. 'N' deaktiviert das entsprechende Feature.", "Format list 'YYYY' Subvalue 'Y' enables a special feature. 'N' disables features.", "", "YNNN", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EWS", "Exchange Web Services", "Wert 1 sorgt für eine Verbindung mit den Exchange Web Services des CAS Servers. Wert 0 erzwingt eine Mapi-Verbindung.", "Value 1 will use the Exchange Web Services with a CAS server. Value 0 forces a MAPI connection.", "", "0", ATTR_FLAG_CONNECTOR);
                // SRS's default contains the miss marker "~E" inside a longer string.
                // GetDefaultValue returns it whole, so a caller comparing the result with "~E"
                // finds no match for this entry.
                AddAttrToList("SRS", "Special Recipient Service Domains", "Bestimmt eine bestimmte Adressraumdomäne für einen Adresstyp im Absenderfeld der Mail.(1.Wert: Fax, 2.Wert: SMS, 3.Wert: Voice)", "Specifies a special address space entry for a inbound document type as sender domain.(Value 1: Fax, Value 2: SMS, Value 3: Voice)", "", "~E;~E~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("PRX", "Proxy Authentication Method", "Bestimmt die Authorisierungsmethode für Exchange 2013 Proxy. (0=Keine, 1=Basic, 2=NTLM, 5=Negotiation)", "Specifies the authentication method for Exchange 2013 Proxy connections. (0=None, 1=Basic, 2=NTLM, 5=Negotiation)", "", "5", ATTR_FLAG_CONNECTOR);
                AddAttrToList("PRA", "Profile authentication", "Bestimmt die Profil-Authorisierung ab Exchange 2013. (0=Keine, 1=Negotiation, 2=NTLM)", "Specifies profile authentication package of Exchange 2013 connections.(0=None, 1=Negotiation, 2=NTLM)", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("PSL", "Proxy SSL Connection", "Wert 1 bestimmt, ob die Proxy-Verbindung per SSL erfolgt.", "Value 1 forces a proxy ssl connection.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CPX", "CAS Proxy RPC Server (Exchange 2013)", "Überschreibung des CAS RPC Servers für Exchange 2013 Mapi Profilerstellungen.", "Overrides CAS RPC Server for Exchange 2013 Mapi profile creation.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SFT", "Special Features", "Kodierte Freischaltung interner Features.", "Encoded enabling special gateway features.", "", "~E", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EVR", "Enable Voice Reporting", "Wert 1 aktiviert die Vorlesefunktion der Absenderrufnummer bei Voice.", "Value 1 enables the Voice Reading Feature.", "0", "0", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("ESL", "Exchange Web Services SSL", "Wert 0 schaltet die EWS SSL Verbindung ab. Wert 1 schaltet die (standardmäßige) EWS SSL Verbindung ein.", "Value 0 disables the EWS connection with SSL. Value 1 enables SSL on EWS connection.", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("ECT", "EWS Certification", "Wert 0 ignoriert SSL Zertifikate. Wert 1 schaltet die SSL Zertifikatsüberprüfung ein.", "Value 0 disables the EWS Certificate verification. Value 1 enables the EWS Certificate verification.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("ERL", "Exchange Web Services URL", "Alternative URL für die Exchange Web Services", "Alternative URL for Exchange Web Services.", "", "EWS/Exchange.asmx", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AXA", "Advanced Special SMS Automation", "Flag 1 bestimmt, ob die versendete SMS-Nachrichten mit dem Absendernamen ergänzt werden.", "Flag 1 prepends Originator name in SMS.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AVA", "Advanced Voice Automation", "Wert 1 bestimmt, die Voice Engine die Suche nach Mailboxnachrichten optimieren soll.", "Value 1 optimizes the resolution for mailbox items.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EVC", "Enable Voice Calendar Feature", "Wert 1 aktiviert den Kalendarcheck des Mailbox-Benutzers bei Anruf.", "Value 1 enables the calendar check while calling the voicebox.", "0", "0", ATTR_FLAG_USER | ATTR_FLAG_GLOBAL);
                AddAttrToList("LMD", "LPD Mail DSA", "Alternativer SMTP-Sendeserver für LPD-Mailaufträge.", "Alternative SMTP outgoing server for LPD mail jobs.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("LMP", "LPD Mail Send Port", "Sendeport für den alternativen SMTP-Sendeserver für LPD Mails. Kann nur mit LMD benutzt werden.", "Send port for alternative SMTP send server for LPD mails. Can only be used in addition to LMD attribute.", "", "25", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EPI", "EWS Polling Interval", "Umlaufzeit für den Postfachtransfer und der Postfachkontrolle des Dienstkontos. (0-99) (Minuten)", "Polling interval for EWS inbox check and EWS mailbox transfer. (1-99) (Minutes)", "", "5", ATTR_FLAG_CONNECTOR);
                AddAttrToList("TAC", "Transfer Account Mailbox", "Primäre E-Mail Adresse des Transferpostfachs.", "Primary E-Mail address of transfer mailbox.", "", "5", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EAC", "Enable Transfer Account Mailbox", "Enables the transfer mailbox polling.", "Wert 1 aktiviert das zyklische Abholen der Transfer-Nachrichten aus dem Transferpostfach.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DFB", "Disable Font Blackening", "Disables the HTML fax font blacking feature.", "Wert 1 deaktiviert die HTML-Schriftschwärzung.", "", "0", ATTR_FLAG_CONNECTOR);
                // UMV lists its bits as GLOBAL | USER, which is 4 | 1 = 5, the same value as the
                // USER | GLOBAL entries above.
                AddAttrToList("UMV", "Unified Messaging Voice Messages", "Activates sending voice messages like Exchange Unified Messaging.", "Wert 1 aktiviert die Zustellung der Voice-Nachrichten als Exchange UM Nachricht.", "", "0", ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("DTC", "Disable Transfer Domain Check", "Disables the transfer domain check of BCS connectors if 1.", "Wert 1 deaktiviert den Check der Transferdomänen bei BCS Connectoren.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DSM", "Disable SMTP Mime Sender", "0 = default, 1 = Mime from is ignored, 2 = Mime sender is ignored", "0 = standard, 1 = Mime from wird ignoriert, 2 = Mime sender wird ignoriert", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AMW", "Advanced MWI Mode", "Activates read notification and disables originator set of voice messages.", "Wert 1 aktiviert die Lesebestätigungen und deaktiviert das Setzen des Absenders als Rufnummer.", "", "0", ATTR_FLAG_GLOBAL | ATTR_FLAG_USER);
                AddAttrToList("EQU", "Transferaccount equals Serviceaccount", "1 disables the automatic check and sets the internal mechanism to 'equal'.", "Wert 1 deaktiviert den internen Check und setzt den internen Mechanismus auf 'gleich'.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EMI", "EWS Mail Injection", "1 Injects mails via service account (EWS).", "Wert 1 sorgt für ein Einliefern aller Mails über den ServiceAccount per EWS.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("EMM", "EWS Mail Injection Mode", "0 (Default) sent objects remain in 'sent' folder, 1 erases the sent objects", "Wert 0 (Standard) behält eine Ausgangskopie im 'gesendete Elemente'-Ordner, Wert 1 sorgt für eine Löschung.", "", "0", ATTR_FLAG_CONNECTOR);
                // OCN's default is a semicolon-separated list returned as one string, like the
                // comma-separated MCO and MCI defaults.
                AddAttrToList("OCN", "OfficeMaster Connector Names", "List of Names to use: Fax-Connector;SMS-Connector;Voice-Connector;OM-Connector", "List of Names to use: Fax-Connector;SMS-Connector;Voice-Connector;OM-Connector", "", "Fax-Connector;SMS-Connector;Voice-Connector;OfficeMaster-Connector", ATTR_FLAG_CONNECTOR);
                AddAttrToList("SWJ", "Suppress EWS Juggling", "1 disables the automatic check of hybrid cloud e-mail addresses.", "Wert 1 deaktiviert die standardmäßige Prüfung von Hybrid-Cloud-E-Mail-Adressen.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("USM", "User Settings Mode", "1 uses user mailbox as settings store. 0 uses Active Directory.", "Wert 1 benutzt das Benutzerpostfach als Speicher für Eigenschaften. Wert 0 benutzt das AD.", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("MAU", "Modern Authentication Mode", "1 enabled OAuth 2.0. 0 uses Basic Auth..", "Wert 1 schaltet die OAuth 2.0 Authentifizierung ein. Wert 0 sorgt für eine Basic Authentication.", "", "1", ATTR_FLAG_CONNECTOR);
                AddAttrToList("TID", "Tenant Id", "Tenant Id for OAuth 2.0 login usage.", "Mandanten Id, die für die OAuth 2.0 Authentifizierung verwendet wird.", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("LSL", "LPD Server List", "List of servers for LPD mail. (REGEX1,SERVER1;REGEX2,SERVER2)", "Liste spezieller Postausgangsserver für LPD-Mailversand. (REGEX1,SERVER1;REGEX2,SERVER2)", "", "", ATTR_FLAG_CONNECTOR);
                // AUA through AVS store empty strings for both defaults, so both default getters
                // return an empty string for them. That result differs from the "~E" returned for
                // an unknown code.
                AddAttrToList("AUA", "ADS User Attribute", "OpenLDAP Mode: User Attribute (e.g. extensionAttribute15)", "OpenLDAP Mode: Benutzer-Attribut (z.B. extensionAttribute15)", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AFA", "ADS Fax Address Attribute", "OpenLDAP Mode: Attribute that inherits the fax address. (e.g. proxyAdddresses)", "OpenLDAP Mode: Attribute, das die Faxadresse beinhaltet. (z.B. proxyAdddresses)", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AMA", "ADS Mail Address Attribute", "OpenLDAP Mode: Attribute that inherits the mail address. (e.g. proxyAdddresses)", "OpenLDAP Mode: Attribute, das die Mailadresse beinhaltet. (z.B. proxyAdddresses)", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AAB", "ADS Address Behaviour", "OpenLDAP Mode: Sets the mode for using the address search (0=default with prefix 'SMTP:' or 'FAX:', 0=without prefix)", "OpenLDAP Mode: Modus für die Adress-Suche (0=Standard mit Präfix 'SMTP:' oder 'FAX:', 0=ohne Präfix)", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("ASA", "ADS SMS Address Attribute", "OpenLDAP Mode: Attribute that inherits the SMS address. (e.g. proxyAdddresses)", "OpenLDAP Mode: Attribute, das die SMS-Adresse beinhaltet. (z.B. proxyAdddresses)", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AVT", "ADS VOX Address Attribute", "OpenLDAP Mode: Attribute that inherits the VOX address. (e.g. proxyAdddresses)", "OpenLDAP Mode: Attribute, das die VOX-Adresse beinhaltet. (z.B. proxyAdddresses)", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AOC", "ADS User Object Classes", "OpenLDAP Mode: List of objectclasses defining users. (e.g.'user,publicFolder,aduser')", "Liste von Objektklassen, die Benutzerobjekte bezeichnen. (z.B.'user,publicFolder,aduser')", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AGC", "ADS Group Object Classes", "OpenLDAP Mode: List of objectclasses defining groups (e.g.'group').", "Liste von Objektklassen, die Gruppenobjekte bezeichnen. (z.B.'group')", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AGA", "ADS Group Member Attribute", "OpenLDAP Mode: Attributename that inherits member of a group. (e.g. 'member')", "OpenLDAP Mode: Attributname des Attributs, dass Mitglieder einer Gruppe enthält. (z.B. 'member')", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AGR", "ADS Group Member Related Attribute", "OpenLDAP Mode: Attributename of user, that is related to the member attribute of a group. (e.g. 'uid')", "Attributname des Benutzerobjekts, dass sich auf das Mitgliederattribut einer Gruppe bezieht. (z.B. 'uid')", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AVN", "ADS Voice Account Name", "OpenLDAP Mode: Attribute that inherits the accound name. (e.g. 'sAmAccountName')", "OpenLDAP Mode: Attribut, dass den Anmeldenamen enthält. (z.B. 'sAmAccountName')", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("AVS", "ADS Voice Account Name Search Expression", "OpenLDAP Mode: Voice account ldap search expression. (e.g. '*')", "OpenLDAP Mode: Voice account LDAP-Suchausdruck. (z.B. '*')", "", "", ATTR_FLAG_CONNECTOR);
                AddAttrToList("DCR", "Drain Mode Error Critical Restart", "Restart if drainmode remains. (0=without restart, 1=restart)", "Startet den Connector neu, wenn ein Drainmode länger auftritt. (0=Ohne Neustart, 1=Neustart)", "", "0", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CLG", "Cache OfficeMaster License Group", "Caches the license group in memory. (0=no cache (default), 1=caching enabled)", "Speichert den Inhalt der Lizenzgruppe im Arbeitsspeicher. (0=Kein Cache (standard), 1=Cache aktiviert)", "", "0", ATTR_FLAG_CONNECTOR);
                // RPN's default is the string "10"; the getters never convert it to a number.
                AddAttrToList("RPN", "Recipient Placeholder Count", "Maximum numbers of resolved recipient placeholders. (0=all, n=count (Default: 10))", "Maximale Anzahl der Empfängerplatzhalter per Deckblatt. (0=alle, n=Anzahl (Standard: 10))", "", "10", ATTR_FLAG_CONNECTOR);
                AddAttrToList("CPA", "Cache Voice Pin Read/Write Approval", "Check if Voice Pin is changeable. (0=Runtime Test (Default), 1=No Test (Pinchange marked as not changeable), 2=No Test (Pinchange marked as changeable))", "Test, ob die Voice-Pin speicherbar ist. (0=Test zur Laufzeit (Standard), 1=Kein Test (Pin wird als nicht speicherbar markiert.), 2=Kein Test (Pin wird als speicherbar markiert.))", "", "0", ATTR_FLAG_CONNECTOR);

                // Always 1 once every entry is appended; the value carries no count of entries.
                return 1;
            }
        }
    }
}
