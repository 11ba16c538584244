using System;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Liste für Benutzer-Anmeldeinformationen
    /// </summary>
    internal class UserCollectionList
    {
        private int m_count;
        /// <summary>
        /// Parallel arrays: the entry at index i has its name in m_attributes[i] and its value in
        /// m_value[i], and both always hold m_count entries.
        /// </summary>
        private string[]  m_attributes = null;
        private string[]  m_value = null;

        /// <summary>
        /// Liste freigeben
        /// </summary>
        public void Release()
        {
            m_attributes = null;
            m_value = null;
            m_count = 0;
        }

        /// <summary>
        /// Integer als Eintrag zur Liste hinzufügen
        /// </summary>
        /// <param name="Attribute">Name des Eintrags</param>
        /// <param name="Value">Wert des Eintrags</param>
        public void AddItemToList(String Attribute, int Value)
        {
            AddItemToList(Attribute, Value.ToString());
        }

        /// <summary>
        /// String als Eintrag zur Liste hinzufügen
        /// </summary>
        /// <param name="Attribute">Name des Eintrags</param>
        /// <param name="Value">Wert des Eintrags</param>
        public void AddItemToList(String Attribute, String Value)
        {
            int c = 0;
            if (m_attributes != null)
            {
                //Attributliste durchlaufen
                foreach(string Filter in m_attributes)
                {
                    // ToLower on both sides makes the match case-insensitive. A null name in the
                    // list would throw here.
                    if (Filter.ToLower() == Attribute.ToLower())
                    {
                        // An empty value is stored as the marker "~E", never as "".
                        // GetAttributeValue then returns "" only for a missing name.
                        if (Value.Length > 0)
                            m_value[c] = Value;
                        else
                            m_value[c] = "~E";
                        return;
                    }
                    c++;
                }

                //Attribut in eine der Listen legen
                string[] tmpAttributes = new string[m_count + 1];
                tmpAttributes.Initialize();

                m_attributes.CopyTo(tmpAttributes, 0);
                // New names are stored upper-cased, so GetAttribute returns "MODE" for a name
                // added as "Mode".
                tmpAttributes[m_count] = Attribute.ToUpper();

                string[] tmpValue = new string[m_count + 1];
                tmpValue.Initialize();

                m_value.CopyTo(tmpValue, 0);
                if (Value.Length > 0)
                    tmpValue[m_count] = Value;
                else
                    tmpValue[m_count] = "~E";

                m_attributes = tmpAttributes;
                m_value = tmpValue;
                m_count += 1;
            }
            else
            {
                // First entry: the arrays are created here because CopyTo above needs existing
                // arrays.
                m_count = 1;
                m_attributes = new string[1];
                m_attributes.Initialize();
                m_attributes[0] = Attribute.ToUpper();

                m_value = new string[1];
                m_value.Initialize();
                if (Value.Length > 0)
                    m_value[0] = Value;
                else
                    m_value[0] = "~E";
            }
        }

        /// <summary>
        /// Anzahl der Einträge in der Liste zurückgeben
        /// </summary>
        /// <returns>Anzahl an Einträgen</returns>
        public int GetCount()
        {
            return m_count;
        }

        /// <summary>
        /// Wert eines Eintrags nach Name (Attribute) zurückgeben
        /// </summary>
        /// <param name="Attribute">Name des Eintrags</param>
        /// <returns>Wert des Eintrags</returns>
        public String GetAttributeValue(String Attribute)
        {
            if (m_attributes != null)
            {
                int c = 0;
                foreach (string Filter in m_attributes)
                {
                    if (Filter.ToLower() == Attribute.ToLower())
                    {
                        return m_value[c];
                    }
                    c++;
                }
                return "";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Wert eines Attributes setzen
        /// wenn nicht vorhanden wird das Attribut hinzugefügt
        /// </summary>
        /// <param name="Attribute">Name des Eintrags</param>
        /// <param name="Value">Neuer Wert des Eintrags</param>
        public bool SetAttributeValue(String Attribute,String Value)
        {
            if (m_attributes != null)
            {
                int c = 0;
                bool found = false;
                foreach (string Filter in m_attributes)
                {
                    // The loop does not stop at the first match, but AddItemToList never lets a
                    // name appear twice.
                    if (Filter.ToLower() == Attribute.ToLower())
                    {
                        m_value[c] = Value == "" ? "~E" : Value;
                        found = true;
                    }
                    c++;
                }
                if (!found)
                    AddItemToList(Attribute,Value);


                return true;
            }
            return false;
        }

        /// <summary>
        /// Eintrag an bestimmtem Index zurückgeben
        /// </summary>
        /// <param name="Index">Indexnummer</param>
        /// <returns>Name des Eintrags</returns>
        public string GetAttribute(int Index)
        {
            return m_attributes[Index];
        }

        /// <summary>
        /// Wert eines Eintrags an bestimmtem Index zurückgeben
        /// </summary>
        /// <param name="Index">Indexnummer</param>
        /// <returns>Wert</returns>
        public string GetValue(int Index)
        {
            return m_value[Index];
        }
    }
}
