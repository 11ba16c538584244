// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. Same name and version as the framework assembly, unsigned.
using System.Reflection;

[assembly: AssemblyTitle("System.DirectoryServices")]
[assembly: AssemblyDescription("Stand-in for System.DirectoryServices over Novell.Directory.Ldap")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
