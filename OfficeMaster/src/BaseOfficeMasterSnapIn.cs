using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The standalone snap-in: its root node shows the tenant list and holds one node per tenant,
    /// which the extension snap-in fills, and the Tools node.
    /// </summary>
    [SnapInSettings("{4AEF5690-DA44-4466-886C-0108EADB8400}",
      DisplayName = "OfficeMaster",
      Description = "OfficeMaster Configuration for Active Directory, MS Exchange Server and Office 365")]
    public class BaseOfficeMasterSnapIn : SnapIn
    {
        public BaseOfficeMasterSnapIn()
        {
            this.SmallImages.Add(Properties.Resources.ConfigSmall1);
            this.LargeImages.Add(Properties.Resources.ConfigSmall1);
            this.RootNode = new RootNode();
        }
    }

    [NodeType("4AEF5690-DA44-4466-886C-0108EADB8410",
            Description = "OfficeMaster Root Node")]
    public class RootNode : ScopeNode
    {
        /// <summary>
        /// The node types and shared-data ids of the tenant nodes, as the extension snap-in reads
        /// them: the logon domain, a directory tenant and a cloud tenant.
        /// </summary>
        private const string LocalOrganisationNodeType = "4aef5564-ead1-43dd-9933-64f2469a4bf1";
        private const string DirectoryTenantNodeType = "4aef5564-ead1-43dd-9933-64f2469a4bf2";
        private const string CloudTenantNodeType = "4aef5564-ead1-43dd-9933-64f2469a4bf3";
        private const string RootOrgClipBoardId = "OMNodeClpBrd";
        private const string RootADSNodeClpId = "OMADSNodeClpBrd";
        private const string RootO365NodeClpId = "OMO365NodeClpBrd";
        private const string LogonDomainKey = "logondomain";

        private Dictionary<string, ScopeNode> m_tenants = new Dictionary<string, ScopeNode>();
        private ToolsNode m_tools = new ToolsNode();

        public RootNode()
        {
            this.DisplayName = "OfficeMaster";
            FormViewDescription viewDescription = new FormViewDescription();
            viewDescription.DisplayName = "OfficeMaster Organisations";
            viewDescription.ViewType = typeof(BaseOfficeMasterView);
            viewDescription.ControlType = typeof(BaseOfficeMasterDialog);
            ViewDescriptions.Add(viewDescription);
            ViewDescriptions.DefaultIndex = 0;
            Children.Add(m_tools);
        }

        /// <summary>
        /// Brings the tenant nodes in line with the saved configuration: nodes of removed tenants
        /// go, new tenants get a node before the Tools node, names follow. The node of
        /// ConfigurationId is made anew, so that its extension reads the changed settings; null
        /// changes no node that still has its tenant.
        /// </summary>
        public void RefreshByConfiguration(string ConfigurationId)
        {
            Configuration config = new Configuration();
            config.Load();

            Dictionary<string, ScopeNode> nodes = new Dictionary<string, ScopeNode>();
            if (config.ShowLogonDomainAsDefault)
            {
                nodes[LogonDomainKey] = GetTenantNode(LogonDomainKey, LocalOrganisationNodeType, RootOrgClipBoardId, "", Environment.UserDomainName, ConfigurationId);
            }
            foreach (MMCUserListItem item in config.UserListTennants)
            {
                if (item.Type == MMCUserEntryType.MMCUserEntryTypeADS)
                    nodes[item.UniqueId] = GetTenantNode(item.UniqueId, DirectoryTenantNodeType, RootADSNodeClpId, item.UniqueId, item.DisplayName, ConfigurationId);
                else if (item.Type == MMCUserEntryType.MMCUserEntryTypeO365)
                    nodes[item.UniqueId] = GetTenantNode(item.UniqueId, CloudTenantNodeType, RootO365NodeClpId, item.UniqueId, item.DisplayName, ConfigurationId);
            }

            foreach (KeyValuePair<string, ScopeNode> old in m_tenants)
            {
                ScopeNode node;
                if (!nodes.TryGetValue(old.Key, out node) || node != old.Value)
                    Children.Remove(old.Value);
            }
            foreach (ScopeNode node in nodes.Values)
            {
                if (!Children.Contains(node))
                    Children.Insert(Children.IndexOf(m_tools), node);
            }
            m_tenants = nodes;
        }

        /// <summary>
        /// The tenant's present node, or a new one for a new or changed tenant; it publishes the
        /// tenant id as ASCII under the shared-data id its node type is read with.
        /// </summary>
        private ScopeNode GetTenantNode(string Key, string NodeType, string ClipBoardId, string UniqueId, string Name, string ChangedId)
        {
            ScopeNode node;
            if (!m_tenants.TryGetValue(Key, out node) || Key == ChangedId)
            {
                node = new ScopeNode(new Guid(NodeType), false);
                SharedDataItem data = new SharedDataItem(ClipBoardId);
                data.SetData(Encoding.ASCII.GetBytes(UniqueId));
                node.SharedData.Add(data);
            }
            node.DisplayName = Name;
            return node;
        }
    }
}
