/*
 * Builds one browse result from the records of a single answer datagram. The instance name comes
 * from a PTR record, the host name and address from an A record, and the text from a TXT record.
 * Results are kept in a typed list.
 */
namespace Microsoft.ManagementConsole.OfficeMaster;

internal class BonjourEntry
{
    private string m_DNS_Name = "";
    private string m_FQDN = "";
    private string m_IPAddress = "";
    private string m_Info = "";
    private bool m_valid = true;

    public BonjourEntry()
    { }

    public BonjourEntry(_dNSRecords ReceivedRecords, string Filter)
    {
        // A datagram with fewer than two records leaves every field empty, so the entry is marked
        // invalid.
        if (ReceivedRecords.Count > 1)
        {
            foreach (_dNSRecord n in ReceivedRecords)
            {
                if (n.Record_Type == dnsRecordType.dnsRecordType_PTR)
                {
                    if (n.Record_Name.Contains(Filter))
                    {
                        m_FQDN = n.Value;
                        // Example: with Filter "_fmsctrl_priroza._tcp.local", the PTR value
                        // "Office1._fmsctrl_priroza._tcp.local" becomes "Office1". When several
                        // PTR records match, the last one wins.
                        m_FQDN = m_FQDN.Replace("." + Filter, "");
                    }
                }
            }

            foreach (_dNSRecord n in ReceivedRecords)
            {
                if (n.Record_Type == dnsRecordType.dnsRecordType_A)
                {
                    m_DNS_Name = n.Record_Name;
                    // Cuts off as many trailing characters as ".local" has, so "host.local"
                    // becomes "host". When there are several A records, the last one wins.
                    m_DNS_Name = m_DNS_Name.Substring(0, m_DNS_Name.Length - ".local".Length);
                    m_IPAddress = n.Value;
                }
            }

            foreach (_dNSRecord n in ReceivedRecords)
            {
                if (n.Record_Type == dnsRecordType.dnsRecordType_TXT)
                {
                    m_Info = n.Value;
                }
            }
        }

        // Valid only when the instance name, address and host name were all found.
        if (m_FQDN.Length > 0 && m_IPAddress.Length > 0 && m_DNS_Name.Length > 0)
            m_valid = true;
        else
            m_valid = false;
    }

    public string FQDN
    {
        get => m_FQDN;
        set => m_FQDN = value;
    }

    public string IPAddress
    {
        get => m_IPAddress;
        set => m_IPAddress = value;
    }

    public string DNSName
    {
        get => m_DNS_Name;
        // Only this setter upper-cases; a name set by the constructor keeps its case.
        set => m_DNS_Name = value.ToUpper();
    }

    public string Info
    {
        get => m_Info;
        set => m_Info = value;
    }

    public override string ToString()
    {
        return string.Format("{0} ({1})", m_DNS_Name, m_FQDN);
    }

    public bool IsValid => m_valid;
}

internal class BonjourEntries : System.Collections.CollectionBase
{
    public BonjourEntry this[int index]
    {
        get => (BonjourEntry)List[index];
        set => List[index] = value;
    }

    public int Add(BonjourEntry item)
    {
        return List.Add(item);
    }

    public int IndexOf(BonjourEntry item)
    {
        return List.IndexOf(item);
    }

    public void Insert(int index, BonjourEntry item)
    {
        List.Insert(index, item);
    }

    public void Remove(BonjourEntry item)
    {
        List.Remove(item);
    }

    public bool Contains(BonjourEntry item)
    {
        return List.Contains(item);
    }
}
