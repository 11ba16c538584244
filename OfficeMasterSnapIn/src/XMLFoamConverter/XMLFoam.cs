/*
 * Turns whitespace-separated FOAM text into indented XML: the text is loaded from a file or passed
 * to the constructor, and GetXML rebuilds it token by token. A leading "(" opens a Document root.
 * Each STRUCT name is pushed onto a Structs stack, and each later "(" opens an element named after
 * the top of that stack. Typed entries become leaf elements, or parent elements with one child per
 * value. Most XmlWriter failures are caught and the token is skipped, so a bad token does not stop
 * the rest from being converted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections;

namespace XMLFoamConverter
{
    public class XMLFoam
    {
        /// <summary>
        /// Raw FOAM source that GetXML tokenizes; an empty string yields an XML string with no
        /// elements.
        /// </summary>
        string m_foam_text = "";

        public XMLFoam()
        {

        }
        
        public XMLFoam(string FoamText)
        {
            m_foam_text = FoamText;
        }

        public bool LoadFoamFile(string Path)
        {
            try
            {
                // The reader decodes with the system default code page unless the file starts with
                // a byte-order mark, which takes precedence.
                TextReader txt_file = new StreamReader(Path, System.Text.Encoding.Default, true);
                m_foam_text = txt_file.ReadToEnd();
                txt_file.Close();
                return true;
            }
            catch
            {
                // On any failure the previously held text stays unchanged.
                return false;
            }
        }

        public string GetXML()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settingsWriter = new XmlWriterSettings();
            settingsWriter.Indent = true;
            settingsWriter.IndentChars = "   ";
			settingsWriter.NewLineHandling = System.Xml.NewLineHandling.Entitize;
            settingsWriter.Encoding = System.Text.Encoding.UTF8;
            XmlWriter writer = XmlWriter.Create(sb, settingsWriter);
            
            Structs stucts_list = new Structs();

            int item_count = 0;
            int item_count_old = 0;

            // Spaces inside values cannot survive this split, so the source escapes them; the
            // "!`", "!h" and "!i" replacements below restore them.
            string[] split_chars = { " ", "\t", "\r", "\n" };
            string[] cols = m_foam_text.Split(split_chars, StringSplitOptions.RemoveEmptyEntries);

            //Create first
            for (int i = 0; i < cols.Length; i++)
            {
                string item = cols[i];

                // The root element is written only when the very first token is "("; later "("
                // tokens open struct elements instead.
                if (item == "(" && i == 0)
                {
                    try
                    {
                        writer.WriteStartElement("Document");
                        writer.WriteAttributeString("class", "foam");
                        writer.WriteAttributeString("creator", "Example Vendor Ltd");
                    }
                    catch
                    {
                    }
                }
                else if (item == "STRUCT")
                {
                    // Reads the token after STRUCT as the name; if STRUCT is the last token, this
                    // throws, which no catch here handles.
                    string StructName = cols[i + 1];
                    stucts_list.Add(StructName);
                }
                else if (item == "(")
                {
                    // If no STRUCT has been seen, GetLastItem returns "", which XmlWriter rejects;
                    // StartItem swallows that, so no element opens even though item_count still
                    // grows.
                    string StructName = stucts_list.GetLastItem();
                    StartItem(writer, StructName);
                    item_count++;
                }
                else if (item == ")")
                {

                    try
                    {
                        writer.WriteEndElement();
                        item_count--;

                        // The stack is popped only when a ")" follows another ")" with no "(" in
                        // between. Example: after "( (" the count is 2; the first ")" gives count
                        // 1 with old 0, so no pop, and old becomes 1; the second ")" gives count
                        // 0, which is below 1, so one name is popped.
                        if (item_count_old > item_count)
                        {
                            stucts_list.RemoveLastItem();
                        }
                        item_count_old = item_count;
                    }
                    catch
                    {

                    }

                }
                else if (item == "STRING" || item == "LONG" || item == "ULONG" || item == "SHORT" || item == "USHORT" || item == "BOOL")
                {
                    try
                    {
                        // Tokens "TYPE name value ;" form a single value; anything else up to the
                        // next ";" is read as an array.
                        if (cols[i + 3] == ";")
                        {
                            string FoamType = "";
                            // "LONG" becomes "Long"; the writers lower-case it again, so the
                            // emitted type attribute is "long".
                            FoamType = item.Substring(0, 1);
                            FoamType += item.ToLower().Substring(1, item.Length - 1);

                            string AttribName = cols[i + 1];
                            string Value = cols[i + 2];

                            // "!@" stands for an empty value in the source.
                            if (Value == "!@")
                            {
                                Value = "";
                            }

                            Value = Value.Replace("!`", " ");
                            Value = Value.Replace("!h", "(");
                            Value = Value.Replace("!i", ")");
                            
                            WriteSingleValue(writer, FoamType, AttribName, Value);

                        }
                        else
                        {
                            int array_size = 0;

                            // Counts value tokens between the name and ";". Example: "LONG x 1 2 3
                            // ;" stops at k=5, giving array_size 3. Running past the end of cols
                            // throws, and the catch below drops the entry.
                            for (int k = 2; k < 1000; k++)
                            {
                                string possible_array_size = cols[i + k];
                                if (possible_array_size == ";")
                                {
                                    break;
                                }

                                array_size++;
                            }

                            string FoamType = "";
                            FoamType = item.Substring(0, 1);
                            FoamType += item.ToLower().Substring(1, item.Length - 1);

                            string AttribName = cols[i + 1];
                            string Value = "";
                            for (int k = 0; k < array_size; k++)
                            {
                                string ValPart = cols[i + 2 + k];
                                if (ValPart == "!@")
                                {
                                    ValPart = "";
                                }
                                if (k > 0)
                                {
                                    // Values are joined with a marker so that WriteMultiValue can
                                    // split them again; escapes are undone only after joining.
                                    Value += "##FOAM_MV##";
                                }
                                Value += ValPart;
                            }
                            Value = Value.Replace("!`", " ");
                            Value = Value.Replace("!h", "(");
                            Value = Value.Replace("!i", ")");
                            WriteMultiValue(writer, FoamType, AttribName, Value);
                        }

                    }
                    catch
                    {

                    }
                }

            }

            // Closing the writer completes the document, so sb is read only afterwards.
            writer.Flush();
            writer.Close();

            return sb.ToString();

        }

        /// <summary>
        /// Opens an element without closing it; the matching ")" token in GetXML supplies
        /// WriteEndElement.
        /// </summary>
        private void StartItem(XmlWriter writer, string StructName)
        {

            try
            {
                writer.WriteStartElement(StructName);
                writer.WriteAttributeString("type", "struct");
            }
            catch
            {

            }

        }

        /// <summary>
        /// Writes one closed leaf element whose text content is the value and whose multivalue
        /// attribute is "false".
        /// </summary>
        private void WriteSingleValue(XmlWriter writer, string FoamType, string AttributeName, string Value)
        {
            try
            {

                writer.WriteStartElement(AttributeName);                
                writer.WriteAttributeString("type", FoamType.ToLower());
                writer.WriteAttributeString("multivalue", "false");                
                writer.WriteString(Value);
                writer.WriteEndElement();

            }
            catch
            {
            }

        }

        private void WriteMultiValue(XmlWriter writer, string FoamType, string AttributeName, string Value)
        {
            try
            {
                //Build Child Nodes
                string[] splitvalues = new string[1] { "##FOAM_MV##" };
                // StringSplitOptions.None keeps empty parts, so an empty array entry still
                // produces its own child element.
                string[] values = Value.Split(splitvalues, StringSplitOptions.None);
                writer.WriteStartElement(AttributeName);
                writer.WriteAttributeString("type", FoamType.ToLower());
                writer.WriteAttributeString("multivalue", "true");
                
                foreach (string v in values)
                {
                    // Each child reuses the parent's element name and records it in parentnode.
                    writer.WriteStartElement(AttributeName);
                    writer.WriteAttributeString("type", FoamType.ToLower());
                    writer.WriteAttributeString("parentnode", AttributeName);
                    writer.WriteAttributeString("multivalue", "false");
                    writer.WriteString(v);
                    writer.WriteEndElement();

                }
                
                writer.WriteEndElement();
            }
            catch
            {
            }

        }

    }
    
    /// <summary>
    /// A typed string list that GetXML uses as a stack of struct names.
    /// </summary>
    public class Structs : System.Collections.CollectionBase
    { 
        public string this[int index]
        {
           get { return ( (string) List[index] ); }
           set { List[index] = value; }

        }


        public int Add(string item)
        {
            return (List.Add(item));
        }

        public int IndexOf(string item)
        {
            return (List.IndexOf(item));
        }

        public void Insert(int index, string item)
        {
            List.Insert(index, item);
        }

        public void Remove(string item)
        {
            List.Remove(item);
        }

        public bool Contains(string item)
        {
            return (List.Contains(item));
        }

        public void RemoveLastItem()
        {
            // Removing from an empty stack does nothing, so surplus ")" tokens cannot make this
            // throw.
            if (List.Count > 0)
            { 
                List.RemoveAt(List.Count -1);
            }
        }

        public string GetLastItem()
        {
            if (List.Count > 0)
            {
                return( (string) List[List.Count -1] );
            }

            // An empty stack yields "", never null.
            return "";
         }

    }

}
