/*
 * Adds child scope nodes under six host node types, choosing the children from the host node's
 * type guid. On initialization it registers three shared-data formats. Where a branch needs it, it
 * reads a guid string from one format and looks up the matching tenant in the stored
 * Configuration. When a tenant is found, the ADS and O365 branches show only a login node; their
 * Authenticated callbacks replace it with configuration, server and user-list nodes that carry the
 * credentials, and SnapInLogoff reverses the O365 swap. One branch adds its user-list node later,
 * from a BackgroundWorker that checks for known domains.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Microsoft.Win32;
using System.Security.Cryptography;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Each ExtendsNodeType guid listed below has a matching branch in OnInitialize; a host node of
    /// any other type gets no children.
    /// </summary>
    [SnapInSettings("{FEE6204B-439F-4466-93EA-016B6385A844}",
      DisplayName = "Extension to MS Exchange Server 2013/2016/2019 System Management",
      Description = "OfficeMaster Configuration for MS Exchange Server 2013/2016/2019")]
    [ExtendsNodeType("{4aba5290-f3ee-4811-bfd0-3cec21b9414f}")]
    [ExtendsNodeType("{55098a5b-68b2-4549-bfdd-1b7997dc4caa}")]
    [ExtendsNodeType("{4aef5564-ead1-43dd-9933-64f2469a4bf1}")]
    [ExtendsNodeType("{4aef5564-ead1-43dd-9933-64f2469a4bf2}")]
    [ExtendsNodeType("{4aef5564-ead1-43dd-9933-64f2469a4bf3}")]
    [ExtendsNodeType("{1b436c44-2fa1-49ae-86d8-1120410f160d}")]

    public class OfficeMasterSnapIn : NamespaceExtension
    {
        /// <summary>
        /// Node references are kept after OnInitialize so that the callbacks can later add and
        /// remove these same instances. Which group gets filled depends on the host node type.
        /// </summary>
        private ConfigurationScopeNode confRootNode;
        private ServerScopeNode confServerNode;
        private UserListScopeNode confRecipientsNode;

        /// <summary>
        /// SnapInAuthenticated and SnapInLogoff dereference these, so they work only after the
        /// ...bf3 branch of OnInitialize has created them.
        /// </summary>
        private O365ConfigurationScopeNode O365confRootNode;
        private O365ServerScopeNode O365confServerNode;
        private O365UserListScopeNode O365confRecipientsNode;
        private O365LoginScopeNode O365Login;

        private ConfigurationScopeNode ADSconfRootNode;
        private ServerScopeNode ADSconfServerNode;
        private UserListScopeNode ADSconfRecipientsNode;
        /// <summary>
        /// ADSAuthenticated dereferences this group, so it needs the ...bf2 branch to have run
        /// first.
        /// </summary>
        private ADSLoginScopeNode ADSLogin;

        /// <summary>
        /// Created only in the ...bf1 branch. It outlives OnInitialize and adds the user-list node
        /// when its work completes.
        /// </summary>
        private BackgroundWorker m_worker;

        /// <summary>
        /// These are the names of the shared-data formats registered in OnInitialize. Each payload
        /// is decoded as ASCII text and used as a tenant unique id.
        /// </summary>
        public const string RootOrgClipBoardId  = "OMNodeClpBrd";
        public const string RootO365NodeClpId   = "OMO365NodeClpBrd";
        public const string RootADSNodeClpId    = "OMADSNodeClpBrd";

        /// <summary>
        /// Images are appended in a fixed order, so a node's ImageIndex is the image's position in
        /// this list. ConfigSmall is 0, which ConfigurationScopeNode uses. Inserting or reordering
        /// an entry shifts every later index.
        /// </summary>
        public OfficeMasterSnapIn()
        {
            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConfigSmall);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConfigSmall);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ServerSmall);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ServerSmall);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.RecipientsSmall);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.RecipientsSmall);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.recipient);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.recipient);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.contact);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.contact);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.public_folder);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.public_folder);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.connectorsmall);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.connectorsmall);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_disable);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_disable);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_remove);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_remove);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.properties);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.properties);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.wizard);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.wizard);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.refresh);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.refresh);
                                                                                                
            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConnBCS);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConnBCS);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.orgdelegate);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.orgdelegate);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.gatewaynodedel);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.gatewaynodedel);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.sendconndel);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.sendconndel);

			this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.gc);
			this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.gc);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_password);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_password);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.domain);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.domain);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_enable);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_enable);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.O365_Basenode_Ico);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.O365_Basenode_Ico);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.O365_Server_Ico);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.O365_Server_Ico);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.O365_User_Ico);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.O365_User_Ico);

            // Each step adds one small and one large image, which keeps the two lists' indexes
            // aligned. The two key entries share the same large image.
            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keys_small);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keys);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keys_logoff);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keys);

            this.SmallImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_password_rotation);
            this.LargeImages.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_password_rotation);
        }

        /// <summary>
        /// The three formats are added to the primary node's shared data before any branch reads
        /// them back by name with GetItem.
        /// </summary>
        protected override void OnInitialize()
        {
            this.PrimaryNode.SharedData.Add(new SharedDataItem(RootOrgClipBoardId));
            this.PrimaryNode.SharedData.Add(new SharedDataItem(RootO365NodeClpId));
            this.PrimaryNode.SharedData.Add(new SharedDataItem(RootADSNodeClpId));

            if (PrimaryNode.NodeType.ToString() == "4aba5290-f3ee-4811-bfd0-3cec21b9414f")
            {
                confRootNode = new ConfigurationScopeNode(true);
                PrimaryNode.Children.Add(confRootNode);
            }
            else if (PrimaryNode.NodeType.ToString().ToLower() == "55098a5b-68b2-4549-bfdd-1b7997dc4caa")
            {
                // This branch and the one after it add a single child immediately and start no
                // background work.
                confServerNode = new ServerScopeNode(true);
                PrimaryNode.Children.Add(confServerNode);
            }
            else if (PrimaryNode.NodeType.ToString().ToLower() == "1b436c44-2fa1-49ae-86d8-1120410f160d" | PrimaryNode.NodeType.ToString().ToLower() == "1b436c44-2fa1-49ae-86d8-1120410f160d")
            {
                confRecipientsNode = new UserListScopeNode(true);
                PrimaryNode.Children.Add(confRecipientsNode);
            }
            else if (PrimaryNode.NodeType.ToString().ToLower() == "4aef5564-ead1-43dd-9933-64f2469a4bf1")
            {
                string SharedData = "";
#pragma warning disable 0618
                SharedData = ByteArrayToString((byte[])this.PrimaryNode.SharedData.GetItem(RootOrgClipBoardId).GetData());
#pragma warning restore 0618
                confRootNode = new ConfigurationScopeNode(true);
                confServerNode = new ServerScopeNode(true);
                PrimaryNode.Children.Add(confRootNode);
                PrimaryNode.Children.Add(confServerNode);

                // The root and server nodes are already in the tree. The domain check runs on a
                // background thread and receives the guid string as its argument. The user-list
                // node follows only if DoWork reports success.
                m_worker = new BackgroundWorker();
                m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.m_worker_RunWorkerCompleted);
                m_worker.DoWork += new DoWorkEventHandler(this.m_worker_DoWork);
                m_worker.RunWorkerAsync(SharedData);
            }
            else if (PrimaryNode.NodeType.ToString().ToLower() == "4aef5564-ead1-43dd-9933-64f2469a4bf2")
            {
                string SharedData = "";
#pragma warning disable 0618
                SharedData = ByteArrayToString((byte[])this.PrimaryNode.SharedData.GetItem(RootADSNodeClpId).GetData());
#pragma warning restore 0618
                // All four ADS nodes receive the same guid string that selects the tenant below.
                this.ADSconfRootNode = new ConfigurationScopeNode(SharedData, true);
                this.ADSconfServerNode = new ServerScopeNode(SharedData, true);
                this.ADSconfRecipientsNode = new UserListScopeNode(SharedData, true);
                this.ADSLogin = new ADSLoginScopeNode(SharedData, true);

                MMCUserListItem Tennant = null;

                // Creates and loads a fresh Configuration, then asks it for the entry with this
                // unique id. A null result takes the else branch below, which adds the three
                // configuration nodes directly.
                Tennant = GetTennantData(SharedData);

                if (Tennant != null)
                {
                    bool logon = true;

                    if (Tennant.ADS_Password == string.Empty)
                    {
                        logon = true;
                    }

                    // With a tenant present, only the login node is added and the method returns.
                    // ADSAuthenticated later replaces it with the three configuration nodes.
                    if (logon)
                    {
                        this.ADSLogin.ParentSnapInInterface = this;
                        this.PrimaryNode.Children.Add(this.ADSLogin);
                        return;
                    }
                    else
                    {
                        ADSconfRecipientsNode.ParentSnapInInterface = this;
                        this.PrimaryNode.Children.Add(this.ADSconfRootNode);
                        this.PrimaryNode.Children.Add(this.ADSconfServerNode);
                        this.PrimaryNode.Children.Add(this.ADSconfRecipientsNode);
                    }
                }
                else
                {
                    // no login can be done because tennant does not exist
                    ADSconfRecipientsNode.ParentSnapInInterface = this;
                    // Only the recipients node gets a ParentSnapInInterface reference here; the
                    // root and server nodes are added without one.
                    this.PrimaryNode.Children.Add(this.ADSconfRootNode);
                    this.PrimaryNode.Children.Add(this.ADSconfServerNode);
                    this.PrimaryNode.Children.Add(this.ADSconfRecipientsNode);
                }
            }
            else if (PrimaryNode.NodeType.ToString().ToLower() == "4aef5564-ead1-43dd-9933-64f2469a4bf3")
            {
                string SharedData = "";
#pragma warning disable 0618
                SharedData = ByteArrayToString((byte[])this.PrimaryNode.SharedData.GetItem(RootO365NodeClpId).GetData());
#pragma warning restore 0618
                // Same layout as the ADS branch, but with O365 node classes and the O365
                // shared-data format.
                this.O365confRootNode = new O365ConfigurationScopeNode(SharedData, true);
                this.O365confServerNode = new O365ServerScopeNode(SharedData, true);
                this.O365confRecipientsNode = new O365UserListScopeNode(SharedData, true);
                this.O365Login = new O365LoginScopeNode(SharedData, true);

                MMCUserListItem Tennant     = null;

                Tennant = GetTennantData(SharedData);

                if (Tennant != null)
                {
                        bool logon = true;
                        
                        if (Tennant.O365_UseLocalADS == false && Tennant.O365_UseADSBasenode == true)
                        {
                            if (Tennant.ADS_Password == string.Empty)
                                {
                                    logon = true;
                                }
                        }

                        if (Tennant.O365_Password == string.Empty)
                        {
                            logon = true;
                        }

                        // With a tenant present, the login node goes in alone. SnapInAuthenticated
                        // swaps it for the three configuration nodes, and SnapInLogoff swaps it
                        // back.
                        if (logon == true)
                        {
                            this.O365Login.ParentSnapInInterface = this;
                            this.PrimaryNode.Children.Add(this.O365Login);
                            return;
                        }
                        else
                        {
                            O365confRecipientsNode.ParentSnapInInterface = this;
                            this.PrimaryNode.Children.Add(this.O365confRootNode);
                            this.PrimaryNode.Children.Add(this.O365confServerNode);
                            this.PrimaryNode.Children.Add(this.O365confRecipientsNode);
                        }
                }
                else
                {
                    // no login can be done because tennant does not exist
                    O365confRecipientsNode.ParentSnapInInterface = this;
                    this.PrimaryNode.Children.Add(this.O365confRootNode);
                    this.PrimaryNode.Children.Add(this.O365confServerNode);
                    this.PrimaryNode.Children.Add(this.O365confRecipientsNode);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and only builds a ResultData, without touching any scope node.
        /// The guid string passed to RunWorkerAsync travels through unchanged in Data.
        /// </summary>
        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ResultData Result = new ResultData();

            Result.Data = (string)e.Argument;
            Result.Success = false;

            CsLog.Log("Getting Domains for Usernode...");
            Fadsi2 adsi = new Fadsi2();

            DomainList List = new DomainList();

            // The empty catch means a cached entry with fewer than four fields, or a null cache
            // setting, ends the loop without an error. Entries added before that point are kept.
            try
            {
                // Each cached entry is four fields joined by "##". Fields 0 and 1 become booleans
                // only on an exact "True" match, and fields 2 and 3 become the first two
                // constructor arguments. For example, "True##false##a##b" gives
                // DomainListItem("a", "b", true, false).
                foreach (string item in Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.DomainCache)
                {
                    string[] parms = item.Split(new string[] { "##" }, StringSplitOptions.None);

                    DomainListItem dlitem = new DomainListItem(parms[2], parms[3], parms[0] == "True" ? true : false,
                                                                        parms[1] == "True" ? true : false);
                    List.Add(dlitem);
                }

            }
            catch { }

            // Success means either at least one cached domain parsed, or the live lookup returned
            // non-null. The live directory query runs only when the cache yielded nothing.
            if (List.Count > 0)
            {
                Result.Success = true;
                CsLog.Log("Cached Domains found. Userscope enable.");
            }
            else
            {
                // Only a null return counts as failure, so any non-null result, whatever it holds,
                // enables the user-list node.
                if (adsi.GetDomains() != null)
                {
                    Result.Success = true;
                    CsLog.Log("Domains found. Userscope enable.");
                }
                else
                {
                    CsLog.Log("No domains found.");
                    CsLog.Log(adsi.GetLastErrorMessage());
                }
            }

            e.Result = Result;
        }

        /// <summary>
        /// Adds the user-list node only on success, passing back the guid string carried in Data.
        /// On failure the node is not added, and this code does not try again.
        /// </summary>
        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ResultData Result = (ResultData)e.Result;

            if (Result.Success)
            {
                confRecipientsNode = new UserListScopeNode(true, Result.Data);
                PrimaryNode.Children.Add(confRecipientsNode);
            }
        }

        /// <summary>
        /// Removes the O365 login node. It then gives each of the three O365 nodes the same
        /// credentials object before adding it, so each node already has credentials when it enters
        /// the tree.
        /// </summary>
        public void SnapInAuthenticated(string Guid, SnapInLogonCredentials  credentials)
        {
            this.PrimaryNode.Children.Remove(this.O365Login);

            O365confRootNode.LogonCredentials = credentials;
            this.PrimaryNode.Children.Add(O365confRootNode);

            O365confServerNode.LogonCredentials = credentials;
            this.PrimaryNode.Children.Add(O365confServerNode);

            O365confRecipientsNode.LogonCredentials = credentials;
            O365confRecipientsNode.ParentSnapInInterface = this;
            this.PrimaryNode.Children.Add(O365confRecipientsNode);
        }

        /// <summary>
        /// ADS counterpart of SnapInAuthenticated: it removes ADSLogin and adds the three ADS nodes
        /// carrying the given credentials.
        /// </summary>
        public void ADSAuthenticated(string Guid, SnapInLogonCredentials credentials)
        {
            this.PrimaryNode.Children.Remove(this.ADSLogin);

            ADSconfRootNode.LogonCredentials = credentials;
            this.PrimaryNode.Children.Add(ADSconfRootNode);

            ADSconfServerNode.LogonCredentials = credentials;
            this.PrimaryNode.Children.Add(ADSconfServerNode);

            ADSconfRecipientsNode.LogonCredentials = credentials;
            ADSconfRecipientsNode.ParentSnapInInterface = this;
            this.PrimaryNode.Children.Add(ADSconfRecipientsNode);
        }

        /// <summary>
        /// Reverses SnapInAuthenticated by putting the login node back first and then removing the
        /// three O365 nodes. Their LogonCredentials keep the old object until the next
        /// SnapInAuthenticated overwrites it.
        /// </summary>
        public void SnapInLogoff()
        {
            this.PrimaryNode.Children.Add(this.O365Login);

            this.PrimaryNode.Children.Remove(this.O365confRootNode);
            this.PrimaryNode.Children.Remove(this.O365confServerNode);
            this.PrimaryNode.Children.Remove(this.O365confRecipientsNode);
        }

        
        MMCUserListItem GetTennantData(string Data)
        {
            Configuration configdata = new Configuration();
            configdata.Load();

            return configdata.GetItemByUniqueId(Data);
        }

        private byte[] StringToByteArray(string str)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// ASCII decoding turns any byte above 0x7F into '?', so the shared-data id must be plain
        /// ASCII to match a stored unique id.
        /// </summary>
        private string ByteArrayToString(byte[] arr)
        {
            if (arr == null)
            {
                return "";
            }
            else
            {
                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                return encoding.GetString(arr);
            }
        }
    }
    /// <summary>
    /// Carries DoWork's outcome to RunWorkerCompleted through e.Result. Data is the guid string the
    /// worker started with; Success says whether the cache or the live lookup produced domains.
    /// </summary>
    public class ResultData
    {
        public string Data;
        public bool Success;
    }
}
