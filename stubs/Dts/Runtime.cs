// Stand-in for the SSIS 2005 runtime object model (Microsoft.SqlServer.Dts.Runtime): only the members this project calls.
namespace Microsoft.SqlServer.Dts.Runtime
{
	public class ConnectionManager
	{
	}
}
