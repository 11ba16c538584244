namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The kind of a directory recipient; the cloud kinds (O365ListItemType) have the same values,
    /// since UserProperties casts one to the other.
    /// </summary>
    public enum ADListItemType
    {
        ADListItemTypeUnknown = 0,
        ADListItemTypeUser = 1,
        ADListItemTypeContact = 2,
        ADListItemTypePublicFolder = 3
    }

    public enum O365ListItemType
    {
        O365ListItemTypeUnknown = 0,
        O365ListItemTypeUser = 1,
        O365ListItemTypeContact = 2,
        O365ListItemTypePublicFolder = 3
    }

    public enum ADRootType
    {
        rootDefault,
        rootDomain,
        rootOrganisation,
        rootAdmGroups
    }

    public enum ADSTrustItemType
    {
        ADSTrustItemRoot,
        ADSTrustItemDomain,
        ADSTrustItemTrust
    }

    public enum ActionType
    {
        ActionTypeUnknown,
        ActionTypeProperties,
        ActionTypeWizard,
        ActionTypePasswordReset,
        ActionTypePasswordRotation,
        ActionTypeUserEnable
    }

    public enum AddressSpaceType
    {
        AddrTypeOrganization,
        AddrTypeRoutinggroup
    }

    public enum BCSConnectorWorkMode
    {
        BCSConnectorDefault,
        BCSConnectorNative,
        BCSConnectorOnPremise
    }

    public enum BulkSnapInType
    {
        BulkSnapInTypeGroup,
        BulkSnapInTypeFolder
    }

    public enum CSSnapInType
    {
        Basenode,
        TypeGlobal = Basenode,
        ITGlobal = Basenode,
        TypeConnector
    }

    public enum CSUserSnapInType
    {
        SnapInTypeUser,
        SnapInTypeGroup,
        SnapInTypeFolder,
        SnapInTypePublicFolder,
        SnapInTypeBulk
    }

    public enum ConnectorType
    {
        ErrorConnector,
        FaxConnector,
        SMSConnector,
        VoiceConnector,
        UMS_Connector,
        BCSConnector
    }

    public enum DomainType
    {
        UnknownDomain,
        TypeDomain,
        TypeDomainTrust
    }

    public enum MessageBoxCheckableIconType
    {
        MessageBoxInfo,
        MessageBoxWarning,
        MessageBoxError
    }

    public enum ScopeObject
    {
        All_Objects,
        ScopeObjectMailbox,
        ScopeObjectMailboxAndPublicFolder,
        ScopeObjectGroup
    }

    public enum ServerListType
    {
        ServerListTypePriroza,
        ServerListTypeService,
        ServerListTypeBCS
    }

    public enum TNodeType
    {
        NodeTypeRoot,
        NodeTypeServer,
        NodeTypeTapiComponent
    }

    /// <summary>
    /// The DNS record type codes, as they stand in a DNS answer.
    /// </summary>
    public enum dnsRecordType
    {
        dnsRecordType_A = 1,
        dnsRecordType_PTR = 12,
        dnsRecordType_TXT = 16,
        dnsRecordType_SRV = 33,
        dnsRecordType_ANY = 255
    }

    /// <summary>
    /// Starts at 1, so a default-initialized BasenodeType (0) matches no node kind.
    /// </summary>
    public enum BasenodeType
    {
        RootNode = 1,
        DomainNode = 2,
        LocalConfig = 3
    }

    /// <summary>
    /// Reports whether a domain answered in time.
    /// </summary>
    public delegate void ResultCallback(bool Result);
}

/// <summary>
/// How a SnapInCombobox shows its SnapInBoxItems: a fixed list, or an editable box.
/// </summary>
public enum SnapInBoxMode
{
    ComboBoxList,
    ComboboxEdit
}
