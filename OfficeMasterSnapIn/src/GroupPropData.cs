/*
 * Plain holder classes with public fields and empty constructors: basic naming fields of a group,
 * its member and member-of lists, proxy addresses with included policies, a cache-reload flag and
 * two access flags. None of them holds logic.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class GroupBasicParam
	{
		public string DisplayName;
		public string MailNickname;
		public string samAccountName;
		public string Name;
		public string Info;
		public GroupBasicParam()
		{
		}
	}

	public class GroupMemberParam
	{
		public string[] Member;
		public GroupMemberParam()
		{
		}
	}
	public class GroupMemberOfParam
	{
		public string[]	MemberOf;
		public GroupMemberOfParam()
		{
		}
	}

	public class GroupProxyParam
	{
		public string[] ProxyAddresses;
		public string[] IncludedPolicies;
		public GroupProxyParam()
		{
		}

	}

	public class GroupOMParam
	{
		public bool CacheReloaded;
		public GroupOMParam()
		{
		}
	}

	public class GroupAccessLevel
	{
		public bool Access;
		public bool CriticalAccessLevel;
		public GroupAccessLevel()
		{
		}
	}
}
