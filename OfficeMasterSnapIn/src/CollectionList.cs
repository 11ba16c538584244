/*
 * Keeps an ordered list of attribute names paired with string values in two parallel arrays,
 * matched by index. Names are stored upper-cased and looked up case-insensitively by lowering both
 * sides. AddItemToList stores an empty value as the marker "~E", while SetAttributeValue stores
 * values as given. SetAttributeValue only works once at least one item exists, and Release empties
 * the list for reuse.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    class CollectionList
    {
        /// <summary>
        /// Equals the length of both arrays after every add; zero with both arrays null after
        /// Release.
        /// </summary>
        private int m_count;
        private string[] m_attributes;
        private string[] m_value;

        public void Release()
        {
            m_attributes = null;
            m_value = null;
            m_count = 0;
        }


        public void AddItemToList(string Attribute, int Value)
        {
            // The number is converted with ToString, so 0 becomes "0" and never the empty marker.
            this.AddItemToList(Attribute, Value.ToString());
        }


        public void AddItemToList(string Attribute, string Value)
        {
            int counter = 0;

            // If the attribute already exists then check the next value.
            if (m_attributes != null)
            {
                //Check to see if attribute exists
                foreach (string item in m_attributes)
                {
                    // A match on the lowered name, such as "Name" against a stored "NAME",
                    // overwrites the first such entry and returns without growing the arrays.
                    if (item.ToLower() == Attribute.ToLower())
                    {
                        if (Value.Length > 0)
                        {
                            m_value[counter] = Value;
                        }
                        else
                        {
                            m_value[counter] = "~E";
                        }

                        return;
                    }
                    counter++;
                }

                //if attribute does not exist, then add it to the collection

                string[] attributes = new string[m_count + 1];
                attributes.Initialize();
                // Each new name copies both arrays into ones a slot longer, so adding n distinct
                // names copies about n²/2 entries; the new pair lands at index m_count in both
                // arrays, keeping them aligned.
                m_attributes.CopyTo(attributes, 0);
                attributes[m_count] = Attribute.ToUpper();

                string[] values = new string[m_count + 1];
                values.Initialize();
                m_value.CopyTo(values, 0);
                if (Value.Length > 0)
                {
                    values[m_count] = Value;
                }
                else
                {
                    values[m_count] = "~E";
                }

                m_attributes = attributes;
                m_value = values;

                m_count = m_count + 1;
            }
            else
            {
                // The first item creates single-slot arrays.
                m_count = 1;

                m_attributes = new string[1];
                m_attributes.Initialize();

                m_attributes[0] = Attribute.ToUpper();

                m_value = new string[1];
                m_value.Initialize();

                if (Value.Length > 0)
                {
                    m_value[0] = Value;
                }
                else
                {
                    m_value[0] = "~E";
                }
            }
        }

        public int GetCount()
        {
            return m_count;
        }

        public string GetAttributeValue(string Attribute)
        {
            if (m_attributes != null)
            {
                int index = 0;
                foreach (string attribute in m_attributes)
                {
                    // Returns the value of the first case-insensitive match, including a stored
                    // "~E", or null when nothing matches.
                    if (attribute.ToLower() == Attribute.ToLower())
                    {
                        return m_value[index];
                    }
                    index++;
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        public Boolean SetAttributeValue(string Attribute, string Value)
        {
            if (m_attributes != null)
            {
                int counter = 0;
                Boolean found = false;

                // If the attribute already exists then set its value.
                foreach (string item in m_attributes)
                {
                    // This loop does not stop at the first match, so every matching entry is
                    // overwritten, and an empty Value is stored unchanged.
                    if (item.ToLower() == Attribute.ToLower())
                    {
                        m_value[counter] = Value;
                        found = true;
                    }
                    counter++;
                }

                //Add if does not exist
                if (found == false)
                {
                    // Adding through AddItemToList means an empty Value here becomes "~E".
                    AddItemToList(Attribute, Value);
                }

                return true;
            }
            else
            {
                // With no items yet nothing is added, so callers must add at least one item with
                // AddItemToList first.
                return false;
            }
        }

        public string GetAttribute(int Index)
        {
            // The index is not checked; it must lie in 0 to GetCount()-1, and after Release the
            // null array throws.
            return m_attributes[Index];
        }

        public string GetValue(int Index)
        {
            return m_value[Index];
        }
    }
}
