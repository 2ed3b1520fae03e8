// Stand-in for the SSIS 2005 data flow object model (Microsoft.SqlServer.Dts.Pipeline.Wrapper): only the members this project calls.
namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
	public interface IDTSComponentMetaData90
	{
	}
}
