/*
 * Bundles a Fadsi2 object, snap-in helper, item type, EwsAddress string and NoAccess flag for a
 * worker.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class WorkerParam
    {
        public Fadsi2 adsObject;

        public CSSnapinHelper snapinHelper;

        public ADListItemType itemType;

        public string EwsAddress;
        
        public bool NoAccess;
    }
}
