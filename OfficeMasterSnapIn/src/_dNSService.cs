/*
 * Parses an mDNS or DNS message into a list of resource records. _dNSService skips the 12-byte
 * header and decodes records back to back without reading the header's section counts. It advances
 * by each record's Length until the data ends or a record fails. Each _dNSRecord reads its owner
 * name, following compression pointers, then the type and class and, except for ANY, the TTL and
 * data, which become a string Value. Decoding errors are caught inside the record and exposed
 * through ParserError rather than thrown.
 */
namespace Microsoft.ManagementConsole.OfficeMaster;

internal class _dNSRecord
{
    private string m_Record_Name = "";
    byte[] m_data;
    private dnsRecordType m_Record_Type;
    private int m_Record_Port;
    private string m_Value = "";
    private int m_Length;
    /// <summary>
    /// Offset of the record's first byte; Length is measured from here, and the single-argument
    /// constructor leaves it at 0.
    /// </summary>
    int m_pos;
    private bool m_error;

    public _dNSRecord(byte[] Data)
    {
        m_data = Data;
        Decode();
    }

    public _dNSRecord(byte[] Data, int Position)
    {
        m_data = Data;
        m_pos = Position;
        Decode();
    }

    /// <summary>
    /// Reads a name at StartPosition and returns it with the position just after it. Each label is
    /// a length byte followed by that many bytes; labels are joined with dots and a zero byte ends
    /// the name, so 04 'host' 05 'local' 00 gives "host.local". A byte with both top bits set
    /// starts a two-byte pointer whose lower 14 bits give the offset of the rest of the name. The
    /// pointer also ends the name here.
    /// </summary>
    _dnsNameInfo GetNameString(int StartPosition)
    {
        System.Text.UTF8Encoding enc = new ();
        var b = 1;
        var pos = StartPosition;
        var Name = "";

        while (b > 0)
        {
            b = m_data[pos];
            pos++;

            if (b > 0)
            {
                if ((b & 0xC0) == 0xC0)
                {
                    // Compressed Value, point to offset
                    b = 0;
                    int offset = GetBigEndianWord(m_data, pos - 1);
                    // A pointer must refer to an offset before this name's start. Otherwise a
                    // FormatException is thrown, which Decode turns into a parser error. Example:
                    // C0 0C points to offset 12, just after the header.
                    if ((offset & 0x3FFF) >= StartPosition)
                        throw new System.FormatException("Name compression pointer does not refer to a prior name.");
                    pos++;
                    string tmpName = GetCompressedName(offset);
                    if (tmpName.Length > 0)
                    {
                        if (Name.Length > 0)
                            Name += ".";
                        Name += tmpName;
                    }
                }
                else
                {
                    // using length to retrieve substring
                    if (Name.Length > 0)
                        Name += ".";

                    Name += enc.GetString(m_data, pos, b);
                    pos += b;
                    if (m_data[pos - 1] == 0x00)
                    {
                        // Check if last Char is 0x00 and remove it if true.
                        var lentmp = Name.Length;
                        Name = Name.Substring(0, lentmp - 1);
                        break;
                    }
                }
            }
        }
        return new _dnsNameInfo(pos, Name);

    }
    /// <summary>
    /// Follows a compression pointer, masking off its two flag bits, and returns the name found
    /// there. Unlike GetNameString, it does not report where the name ends.
    /// </summary>
    string GetCompressedName(int Offset)
    {
        System.Text.UTF8Encoding enc = new ();
        var b = 1;
        var pos = Offset;
        string Name = "";

        pos &= 0x3FFF;
        var start = pos;

        while (b > 0)
        {
            b = m_data[pos];
            pos++;

            if (b > 0)
            {
                if ((b & 0xC0) == 0xC0)
                {
                    // Compressed Value, point to offset
                    b = 0;
                    int offset = GetBigEndianWord(m_data, pos - 1);
                    // Each hop must move strictly backward in the data, so a chain of pointers
                    // cannot loop and the recursion ends.
                    if ((offset & 0x3FFF) >= start)
                        throw new System.FormatException("Name compression pointer does not refer to a prior name.");
                    pos++;
                    string tmpName = GetCompressedName(offset);
                    if (tmpName.Length > 0)
                    {
                        if (Name.Length > 0)
                            Name += ".";
                        Name += tmpName;
                    }
                }
                else
                {
                    // using length to retrieve substring
                    if (Name.Length > 0)
                        Name += ".";

                    Name += enc.GetString(m_data, pos, b);
                    pos += b;
                }
            }
        }
        return Name;
    }

    /// <summary>
    /// Decodes the record at m_pos and sets its name, type, value and Length, the byte count the
    /// service uses to find the next record. Any exception, such as reading past the end of a
    /// truncated datagram, marks the record as a parser error.
    /// </summary>
    private void Decode()
    {
        System.Text.UTF8Encoding enc = new ();
        var DatLength = 0xFF;
        var pos = m_pos;
        var NameHasOffset = false;
        var b = 0xFF;

        enc.GetString(m_data, pos, m_data.Length - pos);
        try
        {
            _dnsNameInfo info = GetNameString(pos);

            m_Record_Name = info.Data;
            if (info.EndPosition > pos + 4)
            {
                NameHasOffset = true;
            }

            pos = info.EndPosition;
            if (NameHasOffset)
            {
                pos += 6;
            }

            // Type codes other than PTR, A, TXT, SRV and ANY leave m_Record_Type at its default
            // and fall to the last branch below.
            var Type = GetBigEndianWord(m_data, pos);
            pos += 2;

            switch (Type)
            {
                case (int)dnsRecordType.dnsRecordType_PTR:
                    m_Record_Type = dnsRecordType.dnsRecordType_PTR;
                    break;
                case (int)dnsRecordType.dnsRecordType_A:
                    m_Record_Type = dnsRecordType.dnsRecordType_A;
                    break;
                case (int)dnsRecordType.dnsRecordType_TXT:
                    m_Record_Type = dnsRecordType.dnsRecordType_TXT;
                    break;
                case (int)dnsRecordType.dnsRecordType_SRV: // SRV Record
                    m_Record_Type = dnsRecordType.dnsRecordType_SRV;
                    break;
                case (int)dnsRecordType.dnsRecordType_ANY:
                    m_Record_Type = dnsRecordType.dnsRecordType_ANY;
                    break;
            }

            var Class = GetBigEndianWord(m_data, pos);
            pos += 2;

            if (info != null)
            {
                info.Clear();
            }

            if (m_Record_Type == dnsRecordType.dnsRecordType_SRV)
            {
                var TTL = GetBigEndianDWord(m_data, pos);
                pos += 4;
                DatLength = GetBigEndianWord(m_data, pos);
                pos += 2;

                // Length comes from the declared data length, not from where the target name
                // ended.
                var endpos = pos + DatLength;

                // SRV data is priority, weight and port, two bytes each, followed by the target
                // name; only the port and the target are kept.
                var Priority = GetBigEndianWord(m_data, pos);
                pos += 2;
                var Weight = GetBigEndianWord(m_data, pos);
                pos += 2;
                m_Record_Port = GetBigEndianWord(m_data, pos);
                pos += 2;

                // Get Name...
                info = GetNameString(pos);
                m_Value = info.Data;

                m_Length = endpos - m_pos;
            }
            else if (m_Record_Type == dnsRecordType.dnsRecordType_A)
            {
                var TTL = GetBigEndianDWord(m_data, pos);
                pos += 4;
                DatLength = GetBigEndianWord(m_data, pos);
                pos += 2;

                var Data = "";
                var endpos = pos + DatLength;
                Data += m_data[pos].ToString();
                pos++;
                Data += ".";
                Data += m_data[pos].ToString();
                pos++;
                Data += ".";
                Data += m_data[pos].ToString();
                pos++;
                Data += ".";
                Data += m_data[pos].ToString();
                pos++;
                m_Value = Data;

                m_Length = endpos - m_pos;
            }
            else if (m_Record_Type == dnsRecordType.dnsRecordType_PTR)
            {
                var TTL = GetBigEndianDWord(m_data, pos);
                pos += 4;
                DatLength = GetBigEndianWord(m_data, pos);
                pos += 2;

                var endpos = pos + DatLength;

                // Get Name...
                info = GetNameString(pos);
                m_Value = info.Data;

                m_Length = endpos - m_pos;
            }
            else if (m_Record_Type == dnsRecordType.dnsRecordType_TXT)
            {
                var TTL = GetBigEndianDWord(m_data, pos);
                pos += 4;
                DatLength = GetBigEndianWord(m_data, pos);
                pos += 2;

                var endpos = pos + DatLength;

                // Get Text strings within the record data...
                var Text = "";
                while (pos < endpos)
                {
                    // Each TXT string is a length byte plus text. The length is capped at what
                    // remains of the data, and strings are joined with dots, so 03 'a=1' 03 'b=2'
                    // becomes "a=1.b=2".
                    var len = System.Math.Min((int)m_data[pos], endpos - pos - 1);
                    pos++;
                    if (Text.Length > 0)
                        Text += ".";
                    Text += enc.GetString(m_data, pos, len);
                    pos += len;
                }
                m_Value = Text;


                m_Length = endpos - m_pos;
            }
            else if (m_Record_Type == dnsRecordType.dnsRecordType_ANY)
            {
                // No TTL or data is read, so the record ends right after its class field.
                m_Length = pos - m_pos;
            }
            else
            {
                // Other types step over the TTL and then use the declared data length to skip the
                // data.
                var TTL = GetBigEndianDWord(m_data, pos);
                pos += 4;
                b = GetBigEndianWord(m_data, pos);
                pos += 2;

                if (m_Record_Type != 0)
                {
                    m_Value = enc.GetString(m_data, pos, b);
                }
                pos += b;
                m_Length = pos - m_pos;
            }
        }
        catch
        {
            m_error = true;
        }
    }

    public bool ParserError => m_error;

    /// <summary>
    /// Reads a big-endian 16-bit value by placing the two bytes in reverse order for BitConverter;
    /// for example, 01 BB gives 443.
    /// </summary>
    private ushort GetBigEndianWord(byte[] Data, int Position)
    {
        byte[] n = [0, Data[Position]];

        // I do the swapping here.
        n[0] = Data[Position + 1];

        var retVal = System.BitConverter.ToUInt16(n, 0);

        // No further swapping needed on Intel System.
        return retVal;
    }

    /// <summary>
    /// Does the same for 32 bits with all four bytes reversed; for example, 00 00 11 94 gives 4500.
    /// </summary>
    private uint GetBigEndianDWord(byte[] Data, int Position)
    {
        byte[] n = [0, 0, 0, Data[Position]];

        // I do the swapping here.
        n[2] = Data[Position + 1];
        n[1] = Data[Position + 2];
        n[0] = Data[Position + 3];

        var retVal = System.BitConverter.ToUInt32(n, 0);

        // No further swapping needed on Intel System.
        return retVal;
    }

    /// <summary>
    /// Pairs a decoded name with the position just after it in the data.
    /// </summary>
    private class _dnsNameInfo
    {
        private int m_pos;
        private string m_data = "";
        public _dnsNameInfo() { }

        public _dnsNameInfo(int Position, string Data)
        {
            m_pos = Position;
            m_data = Data;
        }

        public string Data
        {
            get => m_data;
            set => m_data = value;
        }

        public int EndPosition
        {
            get => m_pos;
            set => m_pos = value;
        }

        public void Clear()
        {
            m_data = "";
            m_pos = 0;
        }
    }

    public string Record_Name => m_Record_Name;

    public dnsRecordType Record_Type => m_Record_Type;

    public int Record_Port => m_Record_Port;

    public string Value => m_Value;

    public int Length => m_Length;
}

internal class _dNSRecords : System.Collections.CollectionBase
{
    public _dNSRecord this[int index]
    {
        get => (_dNSRecord)List[index];
        set => List[index] = value;
    }

    public _dNSRecords()
    {
    }

    public int Add(_dNSRecord item)
    {
        return List.Add(item);
    }

    public int IndexOf(_dNSRecord item)
    {
        return List.IndexOf(item);
    }

    public void Insert(int index, _dNSRecord item)
    {
        List.Insert(index, item);
    }

    public void Remove(_dNSRecord item)
    {
        List.Remove(item);
    }

    public bool Contains(_dNSRecord item)
    {
        return List.Contains(item);
    }

}

internal class _dNSService
{
    _dNSRecords m_records;
    private byte[] m_data;

    public _dNSService(byte[] data)
    {
        m_records = [];
        m_data = data;
        Decode();
    }

    /// <summary>
    /// Records start at offset 12, after the fixed DNS header, and each one advances the position
    /// by its Length. The loop ends at the end of the data or at the first record with a parser
    /// error; that record is dropped, but earlier ones are kept.
    /// </summary>
    private void Decode()
    {
        System.Text.UTF8Encoding enc = new ();
        var str = enc.GetString(m_data);
        var pos = 0x0C;

        do
        {
            var record = new _dNSRecord(m_data, pos);
            if (record.ParserError)
                break;

            if (record.Record_Type == dnsRecordType.dnsRecordType_TXT)
            {
                var name = record.Record_Name;
                var txt = record.Value;
            }

            m_records.Add(record);
            pos += record.Length;
        }
        while (pos < m_data.Length);
    }

    public _dNSRecords Records => m_records;

    public byte[] Data => m_data;
}
