// Stand-in for the SSIS 2005 runtime object model (Microsoft.SqlServer.Dts.Runtime): only the members this project calls.
// The package keeps its object graph. Execute moves no data and returns Success. SaveToXml writes the package as plain
// XML, and LoadPackage reads back its name, ID, variables, connections and tasks. Configurations use the .dtsconfig shape.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Microsoft.SqlServer.Dts
{
	static class XmlText
	{
		// An attribute, or nothing when the value is null or 0.
		internal static XAttribute A(string name, object value)
		{
			return value == null || value.Equals(0) ? null : new XAttribute(name, value);
		}

		internal static object Parse(string text, string valueType)
		{
			return Convert.ChangeType(text, Type.GetType("System." + valueType), CultureInfo.InvariantCulture);
		}
	}
}

namespace Microsoft.SqlServer.Dts.Runtime
{
	public enum DTSExecResult { Success = 0, Failure = 1, Completion = 2, Canceled = 3 }
	public enum DTSExecStatus { None = 1, Completed = 4 }

	public interface IDTSEvents
	{
	}

	public interface IDTSLogging
	{
	}

	public interface Executable
	{
	}

	public class DefaultEvents : IDTSEvents
	{
	}

	public class DtsErrors
	{
		/// <summary>
		/// Always 0 in this stub, because nothing runs; the real Package.Errors collection holds
		/// the errors an execution raised.
		/// </summary>
		public int Count { get { return 0; } }
	}

	public class HResults
	{
		public const int DTS_E_OLEDBERROR = unchecked((int)0xC0202009);
		public const int DTS_E_CANNOTACQUIRECONNECTIONFROMCONNECTIONMANAGER = unchecked((int)0xC020801C);
	}

	public static class DtsConvert
	{
		public static Wrapper.IDTSConnectionManager90 ToConnectionManager90(ConnectionManager connectionManager)
		{
			return connectionManager;
		}
	}

	public class ConnectionManager : Wrapper.IDTSConnectionManager90
	{
		internal string CreationName;
		public string Name { get; set; }
		public string ConnectionString { get; set; }
		public string ID { get; internal set; } = Guid.NewGuid().ToString("B").ToUpper();
	}

	public class Connections
	{
		internal readonly List<ConnectionManager> Items = new List<ConnectionManager>();

		public ConnectionManager Add(string creationName)
		{
			ConnectionManager c = new ConnectionManager { CreationName = creationName };
			Items.Add(c);
			return c;
		}
	}

	public class TaskHost : Executable
	{
		internal string CreationName;
		public string Name { get; set; }
		public object InnerObject { get; internal set; }
	}

	public class Executables
	{
		readonly Package package;
		internal readonly List<TaskHost> Items = new List<TaskHost>();

		internal Executables(Package package)
		{
			this.package = package;
		}

		// A moniker naming the SQL task gives an Execute SQL task; any other gives a data flow task.
		public Executable Add(string moniker)
		{
			TaskHost t = new TaskHost { CreationName = moniker };
			t.InnerObject = moniker.IndexOf("SQLTask", StringComparison.OrdinalIgnoreCase) >= 0 ? (object)new Tasks.ExecuteSQLTask.ExecuteSQLTask() : new Pipe(package);
			Items.Add(t);
			return t;
		}
	}

	public class PrecedenceConstraints
	{
		internal readonly List<Executable[]> Items = new List<Executable[]>();

		public void Add(Executable from, Executable to)
		{
			Items.Add(new Executable[] { from, to });
		}
	}

	public class DtsProperty
	{
		readonly DtsProperties owner;
		readonly string name;

		internal DtsProperty(DtsProperties owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		/// <summary>
		/// The container argument is ignored in this stub, and the flag is kept per variable by
		/// property name alone.
		/// </summary>
		public void SetExport(object container, bool export)
		{
			owner.Exported.Remove(name);
			if (export)
				owner.Exported.Add(name);
		}
	}

	public class DtsProperties
	{
		internal readonly List<string> Exported = new List<string>();
		public DtsProperty this[string index] { get { return new DtsProperty(this, index); } }
	}

	public class Variable
	{
		internal string Namespace;
		public string Name { get; internal set; }
		public object Value { get; internal set; }
		public DtsProperties Properties { get; } = new DtsProperties();
	}

	public class VariableEnumerator
	{
		readonly IEnumerator<Variable> items;

		internal VariableEnumerator(IEnumerator<Variable> items)
		{
			this.items = items;
		}

		public bool MoveNext()
		{
			return items.MoveNext();
		}

		public Variable Current { get { return items.Current; } }
	}

	public class Variables
	{
		internal readonly List<Variable> Items = new List<Variable>();

		/// <summary>
		/// readOnly is ignored in this stub, so every variable stays writable; the real
		/// Variables.Add makes the variable read-only when it is true.
		/// </summary>
		public Variable Add(string name, bool readOnly, string nameSpace, object val)
		{
			Variable v = new Variable { Name = name, Namespace = nameSpace, Value = val };
			Items.Add(v);
			return v;
		}

		public VariableEnumerator GetEnumerator()
		{
			return new VariableEnumerator(Items.GetEnumerator());
		}

		// By name, or by "Namespace::Name".
		public Variable this[string index] { get { return Items.Find(v => v.Name == index || v.Namespace + "::" + v.Name == index); } }
	}

	public class Package
	{
		public Package()
		{
			Executables = new Executables(this);
		}

		public string Name { get; set; }
		public string ID { get; private set; } = Guid.NewGuid().ToString("B").ToUpper();
		/// <summary>
		/// Fixed at 1033 in this stub, whereas the real LocaleID is a property the package can set.
		/// </summary>
		public int LocaleID { get { return 1033; } }
		public Variables Variables { get; } = new Variables();
		public Connections Connections { get; } = new Connections();
		public Executables Executables { get; }
		public PrecedenceConstraints PrecedenceConstraints { get; } = new PrecedenceConstraints();
		public bool EnableConfigurations { get; set; }
		public DTSExecStatus ExecutionStatus { get; private set; } = DTSExecStatus.None;
		public DtsErrors Errors { get; } = new DtsErrors();
		public DateTime StartTime { get; private set; }
		public DateTime StopTime { get; private set; }

		// Nothing runs and no data moves: the run is reported as a success.
		public DTSExecResult Execute()
		{
			StartTime = StopTime = DateTime.Now;
			ExecutionStatus = DTSExecStatus.Completed;
			return DTSExecResult.Success;
		}

		public DTSExecResult Execute(Connections connections, Variables variables, IDTSEvents events, IDTSLogging log, object transaction)
		{
			return Execute();
		}

		// One Configuration element per exported variable property, its value in the first child.
		public void ExportConfigurationFile(string str)
		{
			new XElement("DTSConfiguration", Variables.Items.SelectMany(v => v.Properties.Exported.Select(p => new { Path = @"\Package.Variables[" + v.Namespace + "::" + v.Name + "].Properties[" + p + "]", Value = p == "Name" ? v.Name : v.Value }))
				.Select(c => new XElement("Configuration", new XAttribute("ConfiguredType", "Property"), new XAttribute("Path", c.Path), new XAttribute("ValueType", c.Value.GetType().Name),
					new XElement("ConfiguredValue", c.Value)))).Save(str);
		}

		/// <summary>
		/// Only Configuration entries whose path is a variable's Value property take effect in this
		/// stub; the real import applies any property path of the package.
		/// </summary>
		public void ImportConfigurationFile(string str)
		{
			foreach (XElement c in XElement.Load(str).Elements("Configuration"))
			{
				Match m = Regex.Match((string)c.Attribute("Path"), @"^\\Package\.Variables\[(.+)\]\.Properties\[Value\]$");
				Variable v = m.Success ? Variables[m.Groups[1].Value] : null;
				if (v != null)
					v.Value = XmlText.Parse((string)c.Element("ConfiguredValue"), (string)c.Attribute("ValueType"));
			}
		}

		internal XElement Xml()
		{
			return new XElement("Package", XmlText.A("Name", Name), XmlText.A("ID", ID),
				Variables.Items.Select(v => new XElement("Variable", XmlText.A("Namespace", v.Namespace), XmlText.A("Name", v.Name), XmlText.A("ValueType", v.Value.GetType().Name), v.Value)),
				Connections.Items.Select(c => new XElement("Connection", XmlText.A("Name", c.Name), XmlText.A("ID", c.ID), XmlText.A("CreationName", c.CreationName), XmlText.A("ConnectionString", c.ConnectionString))),
				Executables.Items.Select(t => new XElement("Executable", XmlText.A("Name", t.Name), XmlText.A("CreationName", t.CreationName),
					t.InnerObject is Pipe ? ((Pipe)t.InnerObject).Xml() : ((Tasks.ExecuteSQLTask.ExecuteSQLTask)t.InnerObject).Xml())),
				PrecedenceConstraints.Items.Select(p => new XElement("PrecedenceConstraint", XmlText.A("From", ((TaskHost)p[0]).Name), XmlText.A("To", ((TaskHost)p[1]).Name))));
		}

		/// <summary>
		/// Precedence constraints and task contents are written by Xml but not read back here, so a
		/// loaded package has fresh, empty tasks and no constraints, unlike a real package load.
		/// </summary>
		internal static Package Load(XElement x)
		{
			Package p = new Package { Name = (string)x.Attribute("Name"), ID = (string)x.Attribute("ID") };
			foreach (XElement v in x.Elements("Variable"))
				p.Variables.Add((string)v.Attribute("Name"), false, (string)v.Attribute("Namespace"), XmlText.Parse(v.Value, (string)v.Attribute("ValueType")));
			foreach (XElement c in x.Elements("Connection"))
			{
				ConnectionManager m = p.Connections.Add((string)c.Attribute("CreationName"));
				m.Name = (string)c.Attribute("Name");
				m.ID = (string)c.Attribute("ID");
				m.ConnectionString = (string)c.Attribute("ConnectionString");
			}
			foreach (XElement t in x.Elements("Executable"))
				((TaskHost)p.Executables.Add((string)t.Attribute("CreationName"))).Name = (string)t.Attribute("Name");
			return p;
		}
	}

	public class Application
	{
		public void SaveToXml(string fileName, Package package, IDTSEvents events)
		{
			package.Xml().Save(fileName);
		}

		public Package LoadPackage(string fileName, IDTSEvents events)
		{
			return Package.Load(XElement.Load(fileName));
		}
	}
}
