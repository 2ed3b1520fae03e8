// Stand-in for the SSIS 2005 data flow object model (Microsoft.SqlServer.Dts.Pipeline.Wrapper): only the members this project calls.
// Design time only. A component's kind is read from its class id (Source, Destination, Sort, Merge, UnionAll, Aggregate,
// Multicast, DerivedColumn, Script); sources and destinations read their table's columns through SqlClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
	public enum DTSUsageType { UT_READONLY = 0, UT_READWRITE = 1 }
	public enum DTSRowDisposition { RD_NotUsed = 0, RD_IgnoreFailure = 1 }
	public enum DTSInsertPlacement { IP_BEFORE = 0 }

	public interface IDTSPipeline90
	{
		IDTSComponentMetaDataCollection90 ComponentMetaDataCollection { get; }
		IDTSPathCollection90 PathCollection { get; }
	}

	public interface MainPipe : IDTSPipeline90
	{
	}

	public interface IDTSComponentMetaDataCollection90 : IEnumerable
	{
		IDTSComponentMetaData90 New();
	}

	public interface IDTSPathCollection90 : IEnumerable
	{
		IDTSPath90 New();
	}

	public interface IDTSPath90
	{
		void AttachPathAndPropagateNotifications(IDTSOutput90 pIDTSOutput, IDTSInput90 pIDTSInput);
	}

	public interface IDTSComponentMetaData90
	{
		string ComponentClassID { get; set; }
		string Name { get; set; }
		int LocaleID { get; set; }
		bool UsesDispositions { get; set; }
		bool ValidateExternalMetadata { get; set; }
		int Version { get; set; }
		int PipelineVersion { get; set; }
		CManagedComponentWrapper Instantiate();
		IDTSInputCollection90 InputCollection { get; }
		IDTSOutputCollection90 OutputCollection { get; }
		IDTSRuntimeConnectionCollection90 RuntimeConnectionCollection { get; }
		IDTSCustomPropertyCollection90 CustomPropertyCollection { get; }
	}

	public interface IDTSDesigntimeComponent90
	{
		void ProvideComponentProperties();
		IDTSCustomProperty90 SetComponentProperty(string propertyName, object propertyValue);
		void AcquireConnections(object pTransaction);
		void ReinitializeMetaData();
		void ReleaseConnections();
		IDTSInputColumn90 SetUsageType(int lInputID, IDTSVirtualInput90 pIDTSVirtualInputObject, int lLineageID, DTSUsageType eUsageType);
		IDTSCustomProperty90 SetInputColumnProperty(int lInputID, int lInputColumnID, string propertyName, object propertyValue);
		IDTSCustomProperty90 SetOutputColumnProperty(int lOutputID, int lOutputColumnID, string propertyName, object propertyValue);
		IDTSCustomProperty90 SetOutputProperty(int lOutputID, string propertyName, object propertyValue);
		IDTSOutput90 InsertOutput(DTSInsertPlacement eInsertPlacement, int lOutputID);
		IDTSOutputColumn90 InsertOutputColumnAt(int lOutputID, int lOutputColumnIndex, string strName, string strDescription);
		void DeleteOutput(int lOutputID);
	}

	public interface CManagedComponentWrapper : IDTSDesigntimeComponent90
	{
	}

	public interface IDTSInputCollection90 : IEnumerable
	{
		IDTSInput90 this[int index] { get; }
		int Count { get; }
	}

	public interface IDTSOutputCollection90 : IEnumerable
	{
		IDTSOutput90 this[int index] { get; }
		int Count { get; }
	}

	public interface IDTSRuntimeConnectionCollection90 : IEnumerable
	{
		IDTSRuntimeConnection90 this[int index] { get; }
	}

	public interface IDTSRuntimeConnection90
	{
		string ConnectionManagerID { get; set; }
		IDTSConnectionManager90 ConnectionManager { get; set; }
	}

	public interface IDTSInput90
	{
		int ID { get; }
		IDTSVirtualInput90 GetVirtualInput();
		IDTSInputColumnCollection90 InputColumnCollection { get; }
		IDTSExternalMetadataColumnCollection90 ExternalMetadataColumnCollection { get; }
		bool HasSideEffects { get; set; }
	}

	public interface IDTSOutput90
	{
		int ID { get; }
		string Name { get; set; }
		DTSRowDisposition ErrorRowDisposition { get; set; }
		DTSRowDisposition TruncationRowDisposition { get; set; }
		bool IsErrorOut { get; set; }
		bool IsSorted { get; set; }
		int ExclusionGroup { get; set; }
		int SynchronousInputID { get; set; }
		IDTSOutputColumnCollection90 OutputColumnCollection { get; }
		IDTSExternalMetadataColumnCollection90 ExternalMetadataColumnCollection { get; }
	}

	public interface IDTSOutputColumnCollection90 : IEnumerable
	{
		IDTSOutputColumn90 this[string name] { get; }
		IDTSOutputColumn90 New();
		void RemoveObjectByID(int lID);
	}

	public interface IDTSOutputColumn90
	{
		string Name { get; set; }
		int ID { get; }
		int SortKeyPosition { get; set; }
		int ExternalMetadataColumnID { get; set; }
		DTSRowDisposition ErrorRowDisposition { get; set; }
		DTSRowDisposition TruncationRowDisposition { get; set; }
		void SetDataTypeProperties(DataType eDataType, int lLength, int lPrecision, int lScale, int lCodePage);
		IDTSCustomPropertyCollection90 CustomPropertyCollection { get; }
	}

	public interface IDTSInputColumnCollection90 : IEnumerable
	{
		IDTSInputColumn90 this[int index] { get; }
		int Count { get; }
		IDTSInputColumn90 GetInputColumnByName(string bstrComponentName, string bstrName);
	}

	public interface IDTSInputColumn90
	{
		string Name { get; }
		int ID { get; }
		int LineageID { get; }
		DataType DataType { get; }
		int Length { get; }
		int Precision { get; }
		int Scale { get; }
		int CodePage { get; }
		int ExternalMetadataColumnID { get; set; }
		IDTSCustomPropertyCollection90 CustomPropertyCollection { get; }
	}

	public interface IDTSVirtualInput90
	{
		IDTSVirtualInputColumnCollection90 VirtualInputColumnCollection { get; }
	}

	public interface IDTSVirtualInputColumnCollection90 : IEnumerable
	{
		IDTSVirtualInputColumn90 this[int index] { get; }
		int Count { get; }
		IDTSVirtualInputColumn90 GetVirtualInputColumnByName(string bstrComponentName, string bstrName);
	}

	public interface IDTSVirtualInputColumn90
	{
		string Name { get; }
		int LineageID { get; }
		DataType DataType { get; }
	}

	public interface IDTSExternalMetadataColumnCollection90 : IEnumerable
	{
		bool IsUsed { get; set; }
	}

	public interface IDTSExternalMetadataColumn90
	{
		string Name { get; }
		int ID { get; }
	}

	public interface IDTSCustomPropertyCollection90 : IEnumerable
	{
		IDTSCustomProperty90 this[string name] { get; }
		IDTSCustomProperty90 this[int index] { get; }
		int Count { get; }
		IDTSCustomProperty90 New();
	}

	public interface IDTSCustomProperty90
	{
		string Name { get; set; }
		object Value { get; set; }
	}

	// The task's data flow: its components, their paths, and the ids they share.
	class Pipe : MainPipe
	{
		internal readonly Package Package;
		readonly Components components;
		readonly Links links = new Links();
		int lastID;

		internal Pipe(Package package)
		{
			Package = package;
			components = new Components { Pipe = this };
		}

		public IDTSComponentMetaDataCollection90 ComponentMetaDataCollection { get { return components; } }
		public IDTSPathCollection90 PathCollection { get { return links; } }

		internal int NextID()
		{
			return ++lastID;
		}

		internal XElement Xml()
		{
			return new XElement("Pipeline", components.Cast<Component>().Select(c => c.Xml()),
				links.Cast<Link>().Select(l => new XElement("Path", XmlText.A("StartId", l.From.ID), XmlText.A("EndId", l.To.ID))));
		}
	}

	class Components : List<IDTSComponentMetaData90>, IDTSComponentMetaDataCollection90
	{
		internal Pipe Pipe;

		public IDTSComponentMetaData90 New()
		{
			Component c = new Component(Pipe);
			Add(c);
			return c;
		}
	}

	class Links : List<IDTSPath90>, IDTSPathCollection90
	{
		public IDTSPath90 New()
		{
			Link l = new Link();
			Add(l);
			return l;
		}
	}

	class Link : IDTSPath90
	{
		internal Output From;
		internal Input To;

		// Attaching a Multicast's last output adds a new output, and a Union All's last input a new input.
		public void AttachPathAndPropagateNotifications(IDTSOutput90 pIDTSOutput, IDTSInput90 pIDTSInput)
		{
			// Apart from the Multicast and Union All growth below, no component is told of the new
			// path, whereas SSIS notifies the components at both ends.
			From = (Output)pIDTSOutput;
			To = (Input)pIDTSInput;
			To.Upstream = From;
			if (From.Owner.Is("Multicast") && From == From.Owner.Outs.Last())
				From.Owner.AddOutput(From.Owner.Outs.Count);
			if (To.Owner.Is("UnionAll") && To == To.Owner.Ins.Last())
				To.Owner.AddInput();
		}
	}

	class Prop : IDTSCustomProperty90
	{
		public string Name { get; set; }
		public object Value { get; set; }
	}

	class Props : List<IDTSCustomProperty90>, IDTSCustomPropertyCollection90
	{
		/// <summary>
		/// A missing name gives null here, and Set relies on this to create the property. The SSIS
		/// collection throws for an unknown name.
		/// </summary>
		public IDTSCustomProperty90 this[string name] { get { return Find(p => p.Name == name); } }

		public IDTSCustomProperty90 New()
		{
			Prop p = new Prop();
			Add(p);
			return p;
		}

		internal IDTSCustomProperty90 Set(string name, object value)
		{
			IDTSCustomProperty90 p = this[name] ?? New();
			p.Name = name;
			p.Value = value;
			return p;
		}

		internal IEnumerable<XElement> Xml()
		{
			return this.Select(p => new XElement("Property", XmlText.A("Name", p.Name), p.Value is string[] ? string.Join("\n", (string[])p.Value) : p.Value));
		}
	}

	class Column : IDTSOutputColumn90, IDTSInputColumn90, IDTSVirtualInputColumn90, IDTSExternalMetadataColumn90
	{
		internal readonly Props Props = new Props();
		public int Length { get; set; }
		public int Precision { get; set; }
		public int Scale { get; set; }
		internal DTSUsageType UsageType;
		public string Name { get; set; }
		public int ID { get; set; }
		public int LineageID { get; set; }
		public DataType DataType { get; set; }
		public int CodePage { get; set; }
		public int SortKeyPosition { get; set; }
		public int ExternalMetadataColumnID { get; set; }
		public DTSRowDisposition ErrorRowDisposition { get; set; }
		public DTSRowDisposition TruncationRowDisposition { get; set; }
		public IDTSCustomPropertyCollection90 CustomPropertyCollection { get { return Props; } }

		public void SetDataTypeProperties(DataType eDataType, int lLength, int lPrecision, int lScale, int lCodePage)
		{
			DataType = eDataType;
			Length = lLength;
			Precision = lPrecision;
			Scale = lScale;
			CodePage = lCodePage;
		}

		internal XElement Xml(string tag)
		{
			return new XElement(tag, XmlText.A("Name", Name), XmlText.A("ID", ID), XmlText.A("LineageID", LineageID), XmlText.A("DataType", DataType),
				XmlText.A("SortKeyPosition", SortKeyPosition), XmlText.A("ExternalMetadataColumnID", ExternalMetadataColumnID), Props.Xml());
		}
	}

	class InputColumns : List<IDTSInputColumn90>, IDTSInputColumnCollection90
	{
		public IDTSInputColumn90 GetInputColumnByName(string bstrComponentName, string bstrName)
		{
			// The component-name argument is ignored in this stub; only the column name is
			// matched.
			return Find(c => c.Name == bstrName);
		}
	}

	class VirtualColumns : List<IDTSVirtualInputColumn90>, IDTSVirtualInputColumnCollection90, IDTSVirtualInput90
	{
		public IDTSVirtualInputColumnCollection90 VirtualInputColumnCollection { get { return this; } }

		public IDTSVirtualInputColumn90 GetVirtualInputColumnByName(string bstrComponentName, string bstrName)
		{
			// The component-name argument is ignored here as well; only the column name is
			// matched.
			return Find(c => c.Name == bstrName);
		}
	}

	class ExternalColumns : List<IDTSExternalMetadataColumn90>, IDTSExternalMetadataColumnCollection90
	{
		public bool IsUsed { get; set; } = true;
	}

	class OutputColumns : List<IDTSOutputColumn90>, IDTSOutputColumnCollection90
	{
		internal Component Owner;
		/// <summary>
		/// A missing name gives null, as in Props, and SetUsageType relies on this to create the
		/// column.
		/// </summary>
		public IDTSOutputColumn90 this[string name] { get { return Find(c => c.Name == name); } }

		public IDTSOutputColumn90 New()
		{
			Column c = Owner.NewColumn(null);
			Add(c);
			return c;
		}

		public void RemoveObjectByID(int lID)
		{
			RemoveAll(c => c.ID == lID);
		}
	}

	class Input : IDTSInput90
	{
		internal Component Owner;
		internal Output Upstream;
		internal string Name;
		internal readonly InputColumns Cols = new InputColumns();
		internal readonly ExternalColumns External = new ExternalColumns();
		public int ID { get; set; }
		public bool HasSideEffects { get; set; }
		public IDTSInputColumnCollection90 InputColumnCollection { get { return Cols; } }
		public IDTSExternalMetadataColumnCollection90 ExternalMetadataColumnCollection { get { return External; } }

		// The columns the attached path carries.
		public IDTSVirtualInput90 GetVirtualInput()
		{
			VirtualColumns v = new VirtualColumns();
			if (Upstream != null)
				v.AddRange(Upstream.Columns());
			return v;
		}
	}

	class Output : IDTSOutput90
	{
		internal readonly Component Owner;
		internal readonly OutputColumns Cols;
		internal readonly ExternalColumns External = new ExternalColumns();
		internal readonly Props Props = new Props();

		internal Output(Component owner)
		{
			Owner = owner;
			Cols = new OutputColumns { Owner = owner };
		}

		public int ID { get; set; }
		public string Name { get; set; }
		public DTSRowDisposition ErrorRowDisposition { get; set; }
		public DTSRowDisposition TruncationRowDisposition { get; set; }
		public bool IsErrorOut { get; set; }
		public bool IsSorted { get; set; }
		public int ExclusionGroup { get; set; }
		public int SynchronousInputID { get; set; }
		public IDTSOutputColumnCollection90 OutputColumnCollection { get { return Cols; } }
		public IDTSExternalMetadataColumnCollection90 ExternalMetadataColumnCollection { get { return External; } }

		// A synchronous output passes on its input's columns, followed by its own.
		internal IEnumerable<IDTSVirtualInputColumn90> Columns()
		{
			IEnumerable<IDTSVirtualInputColumn90> own = Cols.Cast<IDTSVirtualInputColumn90>();
			return Owner.Synchronous ? ((VirtualColumns)Owner.Ins[0].GetVirtualInput()).Concat(own) : own;
		}
	}

	class Component : IDTSComponentMetaData90, CManagedComponentWrapper
	{
		readonly Pipe pipe;
		internal readonly List<Input> Ins = new List<Input>();
		internal readonly List<Output> Outs = new List<Output>();
		readonly Props props = new Props();
		readonly List<IDTSRuntimeConnection90> connections = new List<IDTSRuntimeConnection90>();

		internal Component(Pipe pipe)
		{
			this.pipe = pipe;
		}

		public string ComponentClassID { get; set; }
		public string Name { get; set; }
		public int LocaleID { get; set; }
		public bool UsesDispositions { get; set; }
		public bool ValidateExternalMetadata { get; set; }
		public int Version { get; set; }
		public int PipelineVersion { get; set; }
		public IDTSInputCollection90 InputCollection { get { return new View(Ins); } }
		public IDTSOutputCollection90 OutputCollection { get { return new View(Outs); } }
		public IDTSRuntimeConnectionCollection90 RuntimeConnectionCollection { get { return new View(connections); } }
		public IDTSCustomPropertyCollection90 CustomPropertyCollection { get { return props; } }

		internal bool Is(string kind)
		{
			return ComponentClassID.IndexOf(kind, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		// Sort, Merge, Merge Join and Union All give each input column they use an output column of its name.
		bool Copies { get { return Is("Sort") || Is("Merge") || Is("UnionAll"); } }
		internal bool Synchronous { get { return !Copies && !Is("Aggregate") && !Is("Source"); } }

		internal Column NewColumn(string name, DataType type = 0, int codePage = 0)
		{
			int id = pipe.NextID();
			return new Column { Name = name, ID = id, LineageID = id, DataType = type, CodePage = codePage };
		}

		internal void AddInput()
		{
			Ins.Add(new Input { Owner = this, ID = pipe.NextID(), Name = "Input " + Ins.Count });
		}

		internal Output AddOutput(int index)
		{
			Output o = new Output(this) { ID = pipe.NextID(), Name = "Output " + Outs.Count };
			Outs.Insert(index, o);
			return o;
		}

		Input In(int id)
		{
			return Ins.Find(i => i.ID == id);
		}

		Output Out(int id)
		{
			return Outs.Find(o => o.ID == id);
		}

		public CManagedComponentWrapper Instantiate()
		{
			// The metadata object serves as its own design-time instance, whereas SSIS returns a
			// separate wrapper.
			return this;
		}

		public void ProvideComponentProperties()
		{
			if (!Is("Source"))
				AddInput();
			if (Is("Merge"))
				AddInput();
			if (!Is("Destination"))
				AddOutput(0);
			if (Is("Source"))
				AddOutput(1).IsErrorOut = true;
			if (Is("Source") || Is("Destination"))
				connections.Add(new RuntimeConnection());
			if (Is("Script"))
				props.Set("VsaProjectName", "ScriptComponent_" + Guid.NewGuid().ToString("N"));
		}

		public IDTSCustomProperty90 SetComponentProperty(string propertyName, object propertyValue)
		{
			return props.Set(propertyName, propertyValue);
		}

		/// <summary>
		/// Empty, like ReleaseConnections: nothing is opened or held here, whereas SSIS connects
		/// through the component's connection manager. ReinitializeMetaData opens its own
		/// connection instead.
		/// </summary>
		public void AcquireConnections(object pTransaction)
		{
		}

		public void ReleaseConnections()
		{
		}

		// A source or destination reads the columns of its table, of the table its variable names, or of its SQL command.
		public void ReinitializeMetaData()
		{
			if (!Is("Source") && !Is("Destination"))
				return;
			int mode = Convert.ToInt32(props["AccessMode"].Value);
			string sql = mode == 2 ? (string)props["SqlCommand"].Value : "SELECT * FROM "
				+ (mode == 1 ? pipe.Package.Variables[(string)props["OpenRowsetVariable"].Value].Value : props["OpenRowset"].Value) + " WHERE 1=0";
			// The OLE DB keywords Provider and Auto Translate are removed so the query can run
			// through SqlClient, unlike SSIS, which reads the metadata through the OLE DB
			// provider. The WHERE 1=0 form returns the columns without any rows.
			DbConnectionStringBuilder cs = new DbConnectionStringBuilder { ConnectionString = ((ConnectionManager)connections[0].ConnectionManager).ConnectionString };
			cs.Remove("Provider");
			cs.Remove("Auto Translate");
			using (SqlConnection cn = new SqlConnection(cs.ConnectionString))
			{
				cn.Open();
				using (SqlDataReader r = new SqlCommand(sql, cn).ExecuteReader())
					for (int i = 0; i < r.FieldCount; i++)
					{
						// Map gives one SSIS type per .NET type, so varchar and nvarchar both
						// become DT_WSTR, and Length, Precision, Scale and code page stay 0. SSIS
						// takes these from the table's metadata.
						Column x = NewColumn(r.GetName(i), Map(r.GetFieldType(i)));
						if (Is("Destination"))
						{
							Ins[0].External.Add(x);
							continue;
						}
						Outs[0].External.Add(x);
						Column c = NewColumn(x.Name, x.DataType);
						c.ExternalMetadataColumnID = x.ID;
						Outs[0].Cols.Add(c);
						Outs[1].Cols.Add(NewColumn(x.Name, x.DataType));
					}
			}
			if (Is("Source"))
				Outs[1].Cols.AddRange(new[] { NewColumn("ErrorCode", DataType.DT_I4), NewColumn("ErrorColumn", DataType.DT_I4) });
		}

		static DataType Map(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: return DataType.DT_BOOL;
				case TypeCode.Byte: return DataType.DT_UI1;
				case TypeCode.Int16: return DataType.DT_I2;
				case TypeCode.Int32: return DataType.DT_I4;
				case TypeCode.Int64: return DataType.DT_I8;
				case TypeCode.Decimal: return DataType.DT_NUMERIC;
				case TypeCode.Double: return DataType.DT_R8;
				case TypeCode.DateTime: return DataType.DT_DBTIMESTAMP;
				case TypeCode.String: return DataType.DT_WSTR;
				default: return DataType.DT_BYTES;
			}
		}

		public IDTSInputColumn90 SetUsageType(int lInputID, IDTSVirtualInput90 pIDTSVirtualInputObject, int lLineageID, DTSUsageType eUsageType)
		{
			Input input = In(lInputID);
			Column c = (Column)input.Cols.Find(x => x.LineageID == lLineageID);
			if (c == null)
			{
				Column v = (Column)((VirtualColumns)pIDTSVirtualInputObject).Find(x => x.LineageID == lLineageID);
				c = NewColumn(v.Name, v.DataType, v.CodePage);
				c.LineageID = lLineageID;
				input.Cols.Add(c);
				if (Copies)
				{
					Column o = (Column)Outs[0].Cols[v.Name];
					if (o == null)
						Outs[0].Cols.Add(o = NewColumn(v.Name, v.DataType, v.CodePage));
					c.Props.Set("OutputColumnLineageID", o.LineageID);
				}
				if (Is("DerivedColumn"))
				{
					c.Props.Set("Expression", null);
					c.Props.Set("FriendlyExpression", null);
				}
			}
			c.UsageType = eUsageType;
			return c;
		}

		public IDTSCustomProperty90 SetInputColumnProperty(int lInputID, int lInputColumnID, string propertyName, object propertyValue)
		{
			return ((Column)In(lInputID).Cols.Find(c => c.ID == lInputColumnID)).Props.Set(propertyName, propertyValue);
		}

		public IDTSCustomProperty90 SetOutputColumnProperty(int lOutputID, int lOutputColumnID, string propertyName, object propertyValue)
		{
			return ((Column)Out(lOutputID).Cols.Find(c => c.ID == lOutputColumnID)).Props.Set(propertyName, propertyValue);
		}

		public IDTSCustomProperty90 SetOutputProperty(int lOutputID, string propertyName, object propertyValue)
		{
			return Out(lOutputID).Props.Set(propertyName, propertyValue);
		}

		public IDTSOutput90 InsertOutput(DTSInsertPlacement eInsertPlacement, int lOutputID)
		{
			// The placement argument is ignored; the new output is always inserted before the
			// given one.
			return AddOutput(Outs.IndexOf(Out(lOutputID)));
		}

		public IDTSOutputColumn90 InsertOutputColumnAt(int lOutputID, int lOutputColumnIndex, string strName, string strDescription)
		{
			// The description is dropped, and the new column has no data type until one is set.
			Column c = NewColumn(strName);
			Out(lOutputID).Cols.Insert(lOutputColumnIndex, c);
			return c;
		}

		public void DeleteOutput(int lOutputID)
		{
			Outs.Remove(Out(lOutputID));
		}

		internal XElement Xml()
		{
			return new XElement("Component", XmlText.A("Name", Name), XmlText.A("ComponentClassID", ComponentClassID), props.Xml(),
				Ins.Select(i => new XElement("Input", XmlText.A("Name", i.Name), XmlText.A("ID", i.ID), i.Cols.Select(c => ((Column)c).Xml("InputColumn")),
					i.External.Select(c => ((Column)c).Xml("ExternalMetadataColumn")))),
				Outs.Select(o => new XElement("Output", XmlText.A("Name", o.Name), XmlText.A("ID", o.ID), XmlText.A("IsErrorOut", o.IsErrorOut), o.Props.Xml(),
					o.Cols.Select(c => ((Column)c).Xml("OutputColumn")), o.External.Select(c => ((Column)c).Xml("ExternalMetadataColumn")))));
		}
	}

	class RuntimeConnection : IDTSRuntimeConnection90
	{
		public string ConnectionManagerID { get; set; }
		public IDTSConnectionManager90 ConnectionManager { get; set; }
	}

	// A read-only view of a component's inputs, outputs or runtime connections.
	class View : IDTSInputCollection90, IDTSOutputCollection90, IDTSRuntimeConnectionCollection90
	{
		readonly IList items;

		internal View(IList items)
		{
			this.items = items;
		}

		public int Count { get { return items.Count; } }
		IDTSInput90 IDTSInputCollection90.this[int index] { get { return (IDTSInput90)items[index]; } }
		IDTSOutput90 IDTSOutputCollection90.this[int index] { get { return (IDTSOutput90)items[index]; } }
		IDTSRuntimeConnection90 IDTSRuntimeConnectionCollection90.this[int index] { get { return (IDTSRuntimeConnection90)items[index]; } }

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
