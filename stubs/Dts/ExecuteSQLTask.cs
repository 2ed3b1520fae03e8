// Stand-in for the SSIS 2005 Execute SQL task (Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask): only the members this project calls.
// The task keeps its settings; nothing is run.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask
{
	/// <summary>
	/// This stub has only DirectInput and ResultSetType_None, while the library enums also offer
	/// FileConnection and Variable, and SingleRow, Rowset and XML.
	/// </summary>
	public enum SqlStatementSourceType { DirectInput = 1 }
	public enum ResultSetType { ResultSetType_None = 1 }

	public interface IDTSParameterBinding
	{
		string DtsVariableName { get; set; }
		int DataType { get; set; }
		object ParameterName { get; set; }
		int ParameterSize { get; set; }
	}

	public interface IDTSParameterBindings
	{
		IDTSParameterBinding Add();
	}

	public class ExecuteSQLTask
	{
		readonly Bindings bindings = new Bindings();
		public IDTSParameterBindings ParameterBindings { get { return bindings; } }
		public string Connection { get; set; }
		public SqlStatementSourceType SqlStatementSourceType { get; set; }
		public string SqlStatementSource { get; set; }
		public ResultSetType ResultSetType { get; set; }

		internal XElement Xml()
		{
			return new XElement("SqlTask", XmlText.A("Connection", Connection), new XElement("SqlStatementSource", SqlStatementSource),
				bindings.Select(b => new XElement("ParameterBinding", XmlText.A("DtsVariableName", b.DtsVariableName), XmlText.A("ParameterName", b.ParameterName))));
		}

		class Binding : IDTSParameterBinding
		{
			public string DtsVariableName { get; set; }
			public int DataType { get; set; }
			public object ParameterName { get; set; }
			public int ParameterSize { get; set; }
		}

		class Bindings : List<IDTSParameterBinding>, IDTSParameterBindings
		{
			public IDTSParameterBinding Add()
			{
				Binding b = new Binding();
				Add(b);
				return b;
			}
		}
	}
}
