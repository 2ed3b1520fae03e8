/*
 * Drives the action editors and the model tab through their real forms against the database named
 * by SolutionTests.Db. Each fact builds a fresh solution, project and model and adds source
 * actions with known columns. It opens frmModelActionEdit or a CustomTabPage, changes values
 * through the controls' own grids and private handlers, and reads what was stored back through the
 * business layer. Private controls and handlers are reached by reflection. Assertions compare the
 * string returned by Message or DialogTests.Click with the expected error text, or with null when
 * the step must pass.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.PresentationLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using Insight.PresentationLayer.UserControls;
using Insight.PresentationLayer.UserControls.TreeGridView;
using Xunit;
using static Insight.Tests.DialogTests;

namespace Insight.Tests
{
	/// <summary>
	/// The action editors as the model tab opens them: each control saves through the BL and
	/// what it saved is read back.
	/// </summary>
	public class ActionJobTests
	{
		/// <summary>
		/// Every business-layer object here uses this connection-string name; NewActjobConnection
		/// looks it up in the configuration file.
		/// </summary>
		const string Db = SolutionTests.Db;
		/// <summary>
		/// xUnit creates a new class instance for each fact, so each fact gets its own
		/// business-layer object.
		/// </summary>
		readonly BLModelActions bl = new BLModelActions(Db);

		// A source action "name" with the columns CustId (int) and Name (varchar(20)).
		int Source(int model, string name)
		{
			// Action type 1 with the property string "1=A" for name A: property ID 1 set to the
			// name, in the ID=value form the property-string fact also uses.
			int id = bl.AddModelAction(model, 1, name, null, "test", "1=" + name, 0, null);
			BLModelActionColumnInfo cols = new BLModelActionColumnInfo(Db);
			// The last argument is read back later as AliasName (the Aggregate fact gets CustId),
			// so both columns keep their own names as display names.
			cols.AddModelActionColumnInfo(id, "dbo", "T", "CustId", "int", null, "NO", null, null, null, null, "CustId");
			cols.AddModelActionColumnInfo(id, "dbo", "T", "Name", "varchar", null, "YES", 20, null, null, null, "Name");
			return id;
		}

		static frmModelActionEdit Open(int model, ActionType type, string source, EditModes mode = EditModes.Add, int action = 0)
		{
			// The form stays open after this; the caller disposes it.
			frmModelActionEdit form = new frmModelActionEdit(mode, action, model, type, source);
			// Show runs inside Message, so a message box raised while the editor loads does not
			// stop the fact.
			Message(form.Show);
			return form;
		}

		// Sets a property in the control's grid and raises PropertyValueChanged as the grid does;
		// returns the text of the message box that raised, or null.
		static string Change(Control ctrl, string name, object value)
		{
			PropertyGridControl grid = (PropertyGridControl)DialogTests.Get(ctrl, "objPropertyGrid");
			// With nothing selected, the private root item field of PropertyGrid is read by
			// reflection instead.
			GridItem root = grid.SelectedGridItem ?? (GridItem)typeof(PropertyGrid).GetField("root_grid_item", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
			// Climbs to the top, so the search below covers every category whatever item was
			// selected.
			while(root.Parent != null)
				root = root.Parent;
			// Searches the top items and one level under them, where properties sit under their
			// category rows; First throws when no item has the name.
			GridItem item = root.GridItems.Cast<GridItem>().SelectMany(g => new[] { g }.Concat(g.GridItems.Cast<GridItem>())).First(g => g.PropertyDescriptor != null && g.PropertyDescriptor.Name == name);
			// Kept so the event arguments carry the value before the change.
			object old = item.Value;
			// Writing through the descriptor raises no PropertyValueChanged, so the handler is
			// invoked directly next.
			item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
			// The handler is private and found by name; an exception inside it arrives wrapped in
			// a TargetInvocationException.
			return Message(() => ctrl.GetType().GetMethod("objPropertyGrid_PropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctrl, new object[] { grid, new PropertyValueChangedEventArgs(item, old) }));
		}

		/// <summary>
		/// Keeps row order, because the assertions compare ordered arrays.
		/// </summary>
		static string[] Names(DataTable t) { return t.Rows.Cast<DataRow>().Select(r => r["ModelActionName"].ToString()).ToArray(); }

		/// <summary>
		/// Each call makes a new solution and project, so no two facts share a model.
		/// </summary>
		static int NewModel() { return SolutionTests.NewModel(SolutionTests.NewProject(SolutionTests.NewSolution())); }

		// A new connection to the database actjob, which holds the tables Cust (CustId, Name) and Price (Amount); returns its name.
		static string NewActjobConnection()
		{
			using(SqlConnection db = new SqlConnection(ConfigurationManager.ConnectionStrings[Db].ConnectionString))
			{
				db.Open();
				// IF NOT EXISTS lets every run and every fact call this again without failing on
				// objects already made.
				new SqlCommand("CREATE DATABASE IF NOT EXISTS actjob; CREATE TABLE IF NOT EXISTS actjob.Cust (CustId INT, Name VARCHAR(20)); CREATE TABLE IF NOT EXISTS actjob.Price (Amount DECIMAL(18,2))", db).ExecuteNonQuery();
			}
			// A unique name per call, so the connection list never refuses it as a duplicate.
			string con = SolutionTests.Unique("Con");
			new BLConnections(Db).AddConnection(new Insight.BusinessEntities.SlnConnection { ConnectionName = con, ConnectionType = "SQL Server", DataSource = "127.0.0.1,11433", InitialCatalog = "actjob", AuthUsername = "insight", AuthPassword = "insight" });
			return con;
		}

		string Property(int action, string name)
		{
			// Passes only the model action ID; Single throws when the property is missing or
			// appears twice, so each lookup also checks it exists exactly once.
			return bl.GetModelActionProperties(null, action, null).Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["PropertyName"] == name)["PropertyValue"].ToString();
		}


		[Fact]
		public void UnionAll_NeedsSecondSourceThenSavesBothParents()
		{
			int m = NewModel();
			Source(m, "A");
			Source(m, "B");
			Source(m, "C");
			// Opened with A as its source, the Union All editor has Source1 set, so the first Save
			// asks for the second source.
			frmModelActionEdit form = Open(m, ActionType.UnionAll, "A");
			Control ctrl = DialogTests.Get(form, "objCtrlMergeAll");
			Assert.Equal("Select Source2.", DialogTests.Click(form, ctrl, "btnSaveModel"));
			// The returned message is not checked here; later steps depend on B being taken.
			Change(ctrl, "Source2", "B");
			// The blank choice of Source3 clears it again.
			Assert.Null(Change(ctrl, "Source3", "C"));
			Assert.Null(Change(ctrl, "Source3", null));
			DataGridView grid = (DataGridView)DialogTests.Get(ctrl, "dgvUnionColumns");
			// With Source3 cleared, its column in the mapping grid is hidden.
			Assert.False(grid.Columns["Source3"].Visible);
			// Names the first output column Id, which the reopened editor must show.
			grid.Rows[0].Cells[0].Value = "Id";
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			// The new action is looked up by the name the editor gave it, the type name with _1,
			// in a model with no other Union All.
			int all = (int)new BLModels(Db).GetModelActions(m, out _).Tables[0].Rows.Cast<DataRow>().Single(r => r["ModelActionName"].ToString() == "Union All_1")["ModelActionID"];
			// C was cleared, so only A and B are saved as parents, in that order.
			Assert.Equal(new[] { "A", "B" }, Names(bl.GetModelActionSourceAndDestination(m, all).Tables[0]));
			// '=' separates property ID and value in the property string, so the saved column
			// value must not contain one.
			Assert.DoesNotContain("=", Property(all, "UnionAllColumn"));
			form.Dispose();
			// Reopened, the step shows the display name saved for its column.
			form = Open(m, ActionType.UnionAll, null, EditModes.Update, all);
			Assert.Equal("Id", ((DataGridView)DialogTests.Get(DialogTests.Get(form, "objCtrlMergeAll"), "dgvUnionColumns")).Rows[0].Cells[0].Value);
			form.Dispose();
		}

		[Fact]
		public void GetSource_BlankConnectionRefusedThenSavesTheTableColumns()
		{
			string con = NewActjobConnection();
			frmModelActionEdit form = Open(NewModel(), ActionType.GetSource, null);
			Control ctrl = DialogTests.Get(form, "objCtrlGetSrc");
			// With no connection chosen, Save is refused before anything is stored.
			Assert.Equal("Connection Name cannot be blank.", DialogTests.Click(form, ctrl, "btnSaveModel"));
			Change(ctrl, "ConnectionName", con);
			// Choosing Price loads its single column, whose type shows precision and scale as
			// decimal(18,2).
			Change(ctrl, "TableViewName", "[actjob].[price]");
			Assert.Equal("decimal(18,2)", ((DataGridView)DialogTests.Get(ctrl, "dgvColumns")).Rows[0].Cells["colDataType"].Value);
			// Switching to Cust replaces the columns, so only Cust's two are saved.
			Change(ctrl, "TableViewName", "[actjob].[cust]");
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			Assert.True(form.ModelActionID > 0);
			Assert.Equal(new[] { "CustId", "Name" }, new BLModelActionColumnInfo(Db).GetModelActionColumnInfo(form.ModelActionID).Select(c => c.ColumnName.Trim()));
		}

		// Adding (the tab opens the editor with the row dropped on as source), then editing it.
		[Fact]
		public void Sort_NoColumnsRefusedThenSavesUnderItsSourceAndRenames()
		{
			int m = NewModel(), a = Source(m, "A");
			frmModelActionEdit form = Open(m, ActionType.Sort, "A");
			Control ctrl = DialogTests.Get(form, "objCtrlSort");
			Assert.Equal("Sort columns are not specified.", DialogTests.Click(form, ctrl, "btnSaveModel"));
			((ListBox)DialogTests.Get(ctrl, "lstColumnNames")).SelectedIndex = 1;
			// Index 1 is Name, since Source adds CustId and then Name; Add moves it into the sort
			// columns.
			Message(((Button)DialogTests.Get(ctrl, "btnAdd")).PerformClick);
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			int sort = form.ModelActionID;
			// The new sort action is stored as a child of A.
			Assert.Equal(a, bl.GetParentModelActionID(sort, out _));
			// Only the start is checked: the saved value begins with the column name.
			Assert.StartsWith("Name", Property(sort, "SortedColumn"));
			form = Open(m, ActionType.Sort, null, EditModes.Update, sort);
			ctrl = DialogTests.Get(form, "objCtrlSort");
			DialogTests.Get(ctrl, "txtActionName").Text = "ByName";
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			// A Save in Update mode also clears IsCancelled.
			Assert.False(form.IsCancelled);
			Assert.Equal("ByName", bl.GetSelectedModelAction(sort).ModelActionName);
		}

		[Fact]
		public void Filter_LikeOnMaxColumnRefusedThenCriteriaSaved()
		{
			int m = NewModel(), a = Source(m, "A");
			// Length -1 gives the varchar(max) type named in the refusal below.
			new BLModelActionColumnInfo(Db).AddModelActionColumnInfo(a, "dbo", "T", "Notes", "varchar", null, "YES", -1, null, null, null, "Notes");
			frmModelActionEdit form = Open(m, ActionType.Filter, "A");
			Control ctrl = DialogTests.Get(form, "objCtrlFilter");
			uCtrlConditions conditions = (uCtrlConditions)DialogTests.Get(ctrl, "objCtrlConditions");
			// Sets the criteria list directly instead of typing in the cells; a BLANK clause is
			// allowed because the row is the last.
			conditions.ListCriteria = new System.ComponentModel.BindingList<FilterCriteriaColumns> { new FilterCriteriaColumns { ColumnName = "Notes", Condition = FilterCondition.Like, EnteredValue = "a", Clause = FilterClause.BLANK } };
			Assert.Equal("The condition Like cannot be used with the data type varchar(max).", DialogTests.Click(form, ctrl, "btnSaveModel"));
			// Name is varchar(20), where Like is accepted.
			conditions.ListCriteria[0].ColumnName = "Name";
			conditions.ListCriteria.AddNew(); // the item Mono's grid keeps for its new row
			// ValidateGrid drops the empty trailing item, so this Save passes.
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			Assert.True(form.ModelActionID > 0);
			// The saved criteria string names the column.
			Assert.Contains("Name", Property(form.ModelActionID, "FilterCriteria"));
		}

		[Fact]
		public void Aggregate_DuplicateDisplayNameRefusedThenSaved()
		{
			int m = NewModel();
			Source(m, "A");
			frmModelActionEdit form = Open(m, ActionType.Aggregate, "A");
			Control ctrl = DialogTests.Get(form, "objCtrlAggregate");
			ListBox columns = (ListBox)DialogTests.Get(ctrl, "lstColumnNames");
			// Adds the first column, CustId, twice, giving two rows from the same source column.
			for(int i = 0; i < 2; i++)
			{
				columns.SelectedIndex = 0;
				Message(((Button)DialogTests.Get(ctrl, "btnAdd")).PerformClick);
			}
			DataGridView grid = (DataGridView)DialogTests.Get(ctrl, "dgvSelectedColumns");
			MethodInfo endEdit = ctrl.GetType().GetMethod("dgvSelectedColumns_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance);
			// Copies row 0's display name into column 2 of row 1, then runs the end-edit handler
			// with that cell's indexes, as the grid would.
			grid.Rows[1].Cells[2].Value = grid.Rows[0].Cells[2].Value;
			Assert.Equal("Display names must be unique.", Message(() => endEdit.Invoke(ctrl, new object[] { grid, new DataGridViewCellEventArgs(2, 1) })));
			grid.Rows[1].Cells[2].Value = "Other";
			endEdit.Invoke(ctrl, new object[] { grid, new DataGridViewCellEventArgs(2, 1) });
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			Assert.True(form.ModelActionID > 0);
			// Display names come back in row order: the first keeps CustId and the second is
			// Other.
			Assert.Equal(new[] { "CustId", "Other" }, new BLModelActionColumnInfo(Db).GetModelActionColumnInfo(form.ModelActionID).Select(c => c.AliasName.Trim()));
		}

		[Fact]
		public void DerivedColumn_NoExpressionRefused()
		{
			int m = NewModel();
			Source(m, "A");
			frmModelActionEdit form = Open(m, ActionType.DerivedField, "A");
			uCtrlDerivedField ctrl = (uCtrlDerivedField)DialogTests.Get(form, "objCtrlDerivedField");
			// Save is refused while no expression is entered.
			Assert.Equal("Enter an expression.", DialogTests.Click(form, ctrl, "btnSaveModel"));
			// A NULL of a new numeric column takes precision, then scale.
			ctrl.iDecimalPrecision = 18;
			ctrl.iDecimalScale = 2;
			frmExpBuilder builder = new frmExpBuilder { uCtrlRef = ctrl };
			// BuildTypesExpression is private; with precision 18 and scale 2 set on the control,
			// the cast comes out as NULL(DT_NUMERIC,18,2).
			Assert.Equal("NULL(DT_NUMERIC,18,2)", typeof(frmExpBuilder).GetMethod("BuildTypesExpression", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(builder, new object[] { "NULL(DT_NUMERIC", "DT_NUMERIC", true }));
			builder.Dispose();
			form.Dispose();
		}

		// Compile: a model is valid while every action has its inputs.
		[Fact]
		public void Compile_OrphanActionMakesTheModelInvalid()
		{
			int m = NewModel();
			Source(m, "A");
			CustomTabPage page = new CustomTabPage("Model", m, "M", null);
			// With only A, a source action, the model is valid.
			page.ListModelActions(m);
			Assert.True(page.ValidateModelActions());
			// Type 2 is added with no parent; the tab is listed again so the check sees the new
			// action.
			bl.AddModelAction(m, 2, "Orphan", null, "test", "26=Orphan", 0, null);
			page.ListModelActions(m);
			Assert.False(page.ValidateModelActions());
		}

		// Each action type's default property string is saved and read back unchanged.
		[Fact]
		public void PropertyString_RoundTripsForEveryActionType()
		{
			int m = NewModel();
			foreach(DataRow type in new BLActions(Db).GetAllMetaActions().Tables[0].Rows)
			{
				short id = Convert.ToInt16(type["ActionID"]);
				// With only the action type ID given, the rows are that type's property
				// definitions.
				DataRow[] props = bl.GetModelActionProperties(id, null, null).Tables[0].Rows.Cast<DataRow>().ToArray();
				// For type 3 with properties 5 (Name) and 6, this gives "5=N3[;;]6=v6": Name gets
				// N and the type ID, every other property gets v and its property ID, so each
				// value is distinct.
				string text = string.Join("[;;]", props.Select(r => r["ActionPropertyID"] + "=" + (r["PropertyName"].ToString() == "Name" ? "N" + id : "v" + r["ActionPropertyID"])));
				int action = bl.AddModelAction(m, id, "N" + id, null, "test", text, 0, null);
				foreach(DataRow saved in bl.GetModelActionProperties(null, action, null).Tables[0].Rows)
					Assert.Equal(saved["PropertyName"].ToString() == "Name" ? "N" + id : "v" + saved["ActionPropertyID"], saved["PropertyValue"].ToString());
			}
		}

		// Union: the same action on both sides is refused; the source cells offer the model's actions.
		[Fact]
		public void Union_SameSourceBothSidesRefused()
		{
			int m = NewModel();
			Source(m, "A");
			Source(m, "B");
			frmModelActionEdit form = Open(m, ActionType.Union, "A");
			Control ctrl = DialogTests.Get(form, "objCtrlMerge");
			PropertyGridControl grid = (PropertyGridControl)DialogTests.Get(ctrl, "objPropertyGrid");
			// Through the grid's own entry, as a pick in the drop-down sets it.
			Func<string, string, string> pick = (name, value) => Message(() =>
			{
				// Searches the siblings of the selected item, so an item must be selected before
				// the first call.
				GridItem item = grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().First(g => g.PropertyDescriptor != null && g.PropertyDescriptor.Name == name);
				grid.SelectedGridItem = item;
				// Calls the item's SetValue(object, out string) overload, passing null for the out
				// argument.
				item.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(item, new object[] { value, null });
			});
			// Selects the first top item, so the lambda has a parent to search from.
			grid.SelectedGridItem = ((GridItem)typeof(PropertyGrid).GetField("root_grid_item", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid)).GridItems[0];
			Assert.Null(pick("SourceLeft", "A"));
			Assert.Equal("The left and right sources cannot be the same.", pick("SourceRight", "A"));
			Assert.Null(pick("SourceRight", "B"));
			// Once both sources are chosen, the column grid has two rows here.
			Assert.Equal(2, ((DataGridView)DialogTests.Get(ctrl, "dgvUnionColumns")).Rows.Count);
			// Refused once B is chosen: B stays the right source that is saved.
			Assert.Equal("The left and right sources cannot be the same.", pick("SourceRight", "A"));
			DataGridView columns = (DataGridView)DialogTests.Get(ctrl, "dgvUnionColumns");
			// Column 2 holds the output display names.
			columns.Rows[0].Cells[2].Value = "Id";
			columns.Rows[1].Cells[2].Value = "Who";
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			// Parents are saved left source first, then right.
			Assert.Equal(new[] { "A", "B" }, Names(bl.GetModelActionSourceAndDestination(m, form.ModelActionID).Tables[0]));
			form.Dispose();
		}

		// Navigation: "(Source) B" makes B, inside a collapsed group, the current row.
		[Fact]
		public void Navigation_SelectsTheNamedActionInAGroup()
		{
			int m = NewModel(), a = Source(m, "A"), b = Source(m, "B");
			BLGroups groups = new BLGroups(Db);
			// AddGroup returns the new group's ID, and B is moved into that group.
			groups.UpdateGroupActionHierarchy(b, groups.AddGroup(m, "G", null, null));
			CustomTabPage page;
			Form host;
			InsightGridView grid = ShowTab(m, out page, out host);
			// The menu text holds the action type in parentheses, then the action name.
			page.GetType().GetMethod("NavigationSubMenu_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { new MenuItem("(Source) B"), EventArgs.Empty });
			// CurrentRow is already a node; GetNodeForRow only casts it.
			Assert.Equal("B", ((Insight.BusinessEntities.SlnModelAction)grid.GetNodeForRow(grid.CurrentRow).NodeData).ModelActionName);
			host.Dispose();
		}

		// An action name dropped onto a group row, or below the rows when the last one is a group,
		// raises no error box (the name "X" opens no editor).
		[Fact]
		public void ModelTab_DropOnAGroupRowRaisesNoError()
		{
			int m = NewModel(), a = Source(m, "A");
			BLGroups groups = new BLGroups(Db);
			groups.UpdateGroupActionHierarchy(a, groups.AddGroup(m, "G", null, null));
			CustomTabPage page;
			Form host;
			InsightGridView grid = ShowTab(m, out page, out host);
			MethodInfo drop = page.GetType().GetMethod("treeGridViewActions_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
			// One point just below the column headers, on the first row, which is group G, and one
			// near the bottom edge, below the rows.
			foreach(System.Drawing.Point at in new[] { new System.Drawing.Point(5, grid.ColumnHeadersHeight + 5), new System.Drawing.Point(5, grid.Height - 5) })
			{
				// DragEventArgs carries screen coordinates, so the grid points are converted.
				System.Drawing.Point p = grid.PointToScreen(at);
				Assert.Null(Message(() => drop.Invoke(page, new object[] { grid, new DragEventArgs(new DataObject(DataFormats.Text, "X"), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy) })));
			}
			host.Dispose();
		}

		// The model's tab in a window of the program's size, as a model node opens it; returns its
		// action grid.
		internal static InsightGridView ShowTab(int model, out CustomTabPage page, out Form host)
		{
			page = new CustomTabPage("Model", model, "M", null);
			// Disposing the host also disposes the tab control and page placed on it.
			host = new Form { Width = 1000, Height = 700 };
			TabControl tabs = new TabControl { Dock = DockStyle.Fill };
			tabs.TabPages.Add(page);
			host.Controls.Add(tabs);
			host.Show();
			page.ListModelActions(model);
			return (InsightGridView)DialogTests.Get(page, "treeGridViewActions");
		}

		// A click on a cell selects that action's whole row, enables the tab's Edit, and edits no cell.
		[Fact]
		public void ModelTab_CellClickSelectsTheActionRow()
		{
			int m = NewModel();
			Source(m, "A");
			Source(m, "B");
			CustomTabPage page;
			Form host;
			InsightGridView grid = ShowTab(m, out page, out host);
			// Row 1 is B. InsightGridView sets FullRowSelect, so making a cell current selects its
			// whole row.
			grid.CurrentCell = grid.Rows[1].Cells[2];
			Assert.Equal(new[] { 1 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
			Assert.True(((ToolStripButton)page.GetType().GetField("tsbEdit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Enabled);
			// BeginEdit returns false, so no cell enters edit mode.
			Assert.False(grid.BeginEdit(false));
			host.Dispose();
		}

		// Model Destination: with a table chosen and nothing mapped, Save is refused; then a new
		// table is made from the source columns and the mapping is saved. Its load tries the not
		// yet chosen server and raises an error box, so it is built inside Message.
		[Fact]
		public void Destination_NoMappedColumnRefusedThenNewTableSaved()
		{
			string con = NewActjobConnection(), table = SolutionTests.Unique("Out");
			int m = NewModel();
			Source(m, "A");
			frmModelActionEdit form = null;
			Message(() => form = Open(m, ActionType.Destination, "A"));
			Control ctrl = DialogTests.Get(form, "objCtrlDestination");
			Assert.Null(Change(ctrl, "DestinationConnectionName", con));
			PropertyGridControl grid = (PropertyGridControl)DialogTests.Get(ctrl, "objPropertyGrid");
			// Picks the first offered table whose name contains cust, ignoring case.
			string r = Change(ctrl, "DestinationTableName", grid.GetCustomProperty("DestinationTableName").ValueList.Cast<object>().First(v => v.ToString().ToLower().Contains("cust")).ToString());
			Assert.Null(r);
			// Setting every mapping to the null entry leaves no column mapped.
			foreach(DataGridViewRow row in ((DataGridView)DialogTests.Get(ctrl, "dgvColumns")).Rows)
				row.Cells[1].Value = GlobalConstants.DefaultComboboxnNullText;
			Assert.Equal("Map at least one column to the destination.", DialogTests.Click(form, ctrl, "btnSaveModel"));
			Assert.Null(Change(ctrl, "DestinationTableName", GlobalConstants.CreateNewTable));
			// A unique name, so the table does not exist yet.
			Assert.Null(Change(ctrl, "DestinationTableName", table));
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			// Pairs of column names are joined by | and separated by ;.
			Assert.Equal("CustId|CustId;Name|Name", Property(form.ModelActionID, "MappedColumns"));
			Assert.Equal("CustId;Name", Property(form.ModelActionID, "ColumnName"));
			Assert.Contains("User ID=insight", Property(form.ModelActionID, "ConnectionString"));
			// A separate connection confirms the new table exists; COUNT fails if it is missing,
			// and 0 shows that saving wrote no rows.
			using(SqlConnection db = new SqlConnection("Data Source=127.0.0.1,11433;Initial Catalog=actjob;User ID=insight;Password=insight;Encrypt=False;Pooling=False"))
			{
				db.Open();
				Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM " + table, db).ExecuteScalar()));
			}
			form.Dispose();
		}
	}
}
