// Stand-in for the SSIS 2005 runtime wrapper types (Microsoft.SqlServer.Dts.Runtime.Wrapper): only the members this project calls.
namespace Microsoft.SqlServer.Dts.Runtime.Wrapper
{
	public enum DataType
	{
		DT_I2 = 2, DT_I4 = 3, DT_R8 = 5, DT_BOOL = 11, DT_DECIMAL = 14, DT_UI1 = 17, DT_UI4 = 19, DT_I8 = 20, DT_UI8 = 21,
		DT_BYTES = 128, DT_STR = 129, DT_WSTR = 130, DT_NUMERIC = 131, DT_DBTIMESTAMP = 135, DT_BYREF_UI1 = 16401
	}

	public interface IDTSConnectionManager90
	{
	}
}
