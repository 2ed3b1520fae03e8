/*
 * Covers a model's actions through the BL calls the model tab uses: adding with a property string,
 * naming, hierarchy and union inputs, updating, deleting, inserting, copy and paste, ordering,
 * groups, and derived column expressions. Every test starts from a new model made through the
 * SolutionTests helpers, so tests never share actions. Add builds each action's Name entry from
 * its type, and the small helpers read back action names, parents and property values for the
 * asserts.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// A model's actions, their properties, hierarchy, copy and paste, groups and expressions, through the BL as the model tab calls it.
	/// </summary>
	public class ModelActionTests
	{
		const string Db = SolutionTests.Db;
		/// <summary>
		/// Action type ids as the BL stores them; 8, used below for the derived column, has no
		/// constant.
		/// </summary>
		const short Source = 1, Sort = 2, Destination = 3, Filter = 4, Union = 7, UnionAll = 9;
		readonly BLModelActions bl = new BLModelActions(Db);

		static int NewModel() { return SolutionTests.NewModel(SolutionTests.NewProject(SolutionTests.NewSolution())); }

		// Adds an action with its "Name" property (ActionPropertyID (type - 1) * 25 + 1) and its first parent.
		int Add(int model, short type, string name, int parent = 0, string props = "")
		{
			// Example: Sort (2) gives key 26 and Filter (4) gives 76, the same key that
			// UpdateModelAction sets as "76=Flt2".
			return bl.AddModelAction(model, type, name, null, "test", ((type - 1) * 25 + 1) + "=" + name + "[;;]" + props, parent, null);
		}

		static string[] Names(DataTable t, string column = "ModelActionName") { return t.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray(); }

		static DataTable ActionRows(int model)
		{
			int? count;
			return new BLModels(Db).GetModelActions(model, out count).Tables[0];
		}

		static string[] Actions(int model) { return Names(ActionRows(model)); }

		/// <summary>
		/// The right parent, used only by unions, is dropped.
		/// </summary>
		int Parent(int action) { int right; return bl.GetParentModelActionID(action, out right); }

		string Property(int action, string name)
		{
			// Single() throws when the property is missing or appears twice.
			return bl.GetModelActionProperties(null, action, null).Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["PropertyName"] == name)["PropertyValue"].ToString();
		}

		[Fact]
		public void AddSourceAndSort_ListedInOrderWithHierarchy()
		{
			int m = NewModel();
			int src = Add(m, Source, "Src"), sort = Add(m, Sort, "Srt", src, "27=" + src);
			Assert.Equal(new[] { "Src", "Srt" }, Actions(m));
			Assert.Equal(src, Parent(sort));
			SlnModelAction a = bl.GetSelectedModelAction(sort);
			Assert.Equal("Sort", a.ActionName);
			Assert.Equal(0, a.GroupID);
			Assert.NotNull(a.ModifiedDate);
			// The source has exactly one output row, its child Srt.
			DataRow output = bl.GetModelActionSourceAndDestination(m, src).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal("2", output["HierarchyType"].ToString());
			Assert.Equal("Srt", output["ModelActionName"]);
		}

		[Fact]
		public void NewActionName_IsFreeAndDuplicateNameIsRefused()
		{
			int m = NewModel();
			// Whatever name is suggested first is taken, so the next suggestion must be Sort_2.
			Add(m, Sort, bl.GetNewModelActionName(m, Sort, string.Empty));
			Assert.Equal("Sort_2", bl.GetNewModelActionName(m, Sort, string.Empty));
			// The first suggestion was Sort_1, so adding that name again is refused.
			Assert.Contains("already exists", Assert.ThrowsAny<System.Exception>(() => Add(m, Sort, "Sort_1")).Message);
		}

		[Fact]
		public void AddMode_PropertiesHaveDefaultsAndLogSettings()
		{
			int m = NewModel();
			// Passing the type and a null action id returns the type's property list with its
			// default values.
			DataTable props = bl.GetModelActionProperties(Sort, null, null).Tables[0];
			DataRow log = props.Rows.Cast<DataRow>().Single(r => (string)r["PropertyName"] == "LogStatistics");
			Assert.Equal("No", props.Rows.Cast<DataRow>().Single(r => (string)r["PropertyName"] == "GenerateRank")["PropertyValue"]);
			Assert.False((bool)props.Rows.Cast<DataRow>().Single(r => (string)r["PropertyName"] == "RankSSISExp")["IsVisible"]);
			// The LogStatistics default comes from the global settings for this property id and
			// model.
			Assert.Equal("Log", bl.GetGlobalSettingsValue(System.Convert.ToInt32(log["ActionPropertyID"]), m));
			Assert.Equal(UnionAll, System.Convert.ToInt32(new BLActions(Db).GetAllMetaActions().Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["ActionName"] == "Union All")["ActionID"]));
		}

		[Fact]
		public void DestinationConnection_FollowsModelSettings()
		{
			int prj = SolutionTests.NewProject(SolutionTests.NewSolution());
			List<TreeGridBaseData> settings = new List<TreeGridBaseData> { new SlnSetting { SettingId = 1, ModelValue = "On" },
				new SlnSetting { SettingId = 2, ModelValue = "Dest" }, new SlnSetting { SettingId = 3, ModelValue = "Logs" } };
			// Settings 2 and 3 carry the connection names the model's actions use for output and
			// logging.
			int m = new BLModels(Db).AddModel(new SlnModel { ProjectID = prj, ModelName = SolutionTests.Unique("Mdl"), CreatedByUser = "test" }, new List<TreeGridBaseData>(), settings);
			Assert.Equal(new[] { "Dest", "Logs" }, new[] { bl.GetSingleConnectionName(m), bl.GetSingleConnectionNameForLogging(m) });
			// A model made without these settings gives an empty string, not null.
			Assert.Equal("", bl.GetSingleConnectionName(NewModel()));
		}

		[Fact]
		public void UpdateAction_PropertyStringRoundTrip()
		{
			int m = NewModel();
			int src = Add(m, Source, "Src"), flt = Add(m, Filter, "Flt", src, "79=True[;;]80=Code[;;]81=^A=B$[;;]");
			// This update has no 79 entry and has an empty entry between two "[;;]" separators;
			// IsRegEx then reads False.
			bl.UpdateModelAction(m, flt, "Flt2", "", "test", "76=Flt2[;;]77=" + src + "[;;]78=(|Code|Equal To|1|)|AND;[;;][;;]80=Code[;;]81=x", src);
			Assert.Equal("Flt2", bl.GetSelectedModelAction(flt).ModelActionName);
			Assert.Equal("(|Code|Equal To|1|)|AND;", Property(flt, "FilterCriteria"));
			Assert.Equal("False", Property(flt, "IsRegEx"));
			// Only the filter criteria are listed as logic properties once regex is off.
			Assert.Equal(new[] { "FilterCriteria" }, Names(bl.GetModelActionLogicProperties(flt).Tables[0], "PropertyName"));
			bl.UpdateModelAction(m, flt, "Flt2", "", "test", "79=True[;;]80=Code[;;]81=^A=B$", src);
			Assert.Equal("^A=B$", Property(flt, "RegEx"));
			// With regex on, the logic properties become the column and pattern, in that order.
			Assert.Equal(new[] { "RegExColName", "RegEx" }, Names(bl.GetModelActionLogicProperties(flt).Tables[0], "PropertyName"));
		}

		[Fact]
		public void UnionInputs_LeftBeforeRightAndUnionAllAddsParents()
		{
			int m = NewModel();
			int a = Add(m, Source, "A"), b = Add(m, Source, "B"), c = Add(m, Source, "C");
			// c is passed as the left input and a as the right; the parent lookup returns them the
			// same way.
			int union = bl.ModelAction_Add(m, Union, "U", null, "test", "", c, a, null);
			int right;
			Assert.Equal(c, bl.GetParentModelActionID(union, out right));
			Assert.Equal(a, right);
			int all = bl.ModelAction_Add(m, UnionAll, "UA", null, "test", "", b, a, null);
			bl.AddParent(m, all, c);
			// Adding the same parent twice leaves one link, so C is listed once after B and A.
			bl.AddParent(m, all, c);
			Assert.Equal(new[] { "B", "A", "C" }, Names(bl.GetModelActionSourceAndDestination(m, all).Tables[0]));
		}

		[Fact]
		public void DeleteAction_OnlyOrWithChildren()
		{
			int m = NewModel();
			int src = Add(m, Source, "Src"), sort = Add(m, Sort, "Srt", src), flt = Add(m, Filter, "Flt", sort), dst = Add(m, Destination, "Dst", flt);
			// The sort has a child, so it cannot be deleted alone.
			Assert.False(bl.CanDeleteThisModelAction(sort));
			// Deletes only the sort and hangs its child on the sort's parent. The child's
			// SourceName follows, and the orders are renumbered without gaps.
			bl.DeleteParentModelActionOnly(sort);
			Assert.Equal(src, Parent(flt));
			Assert.Equal(src.ToString(), Property(flt, "SourceName"));
			Assert.Equal(new[] { "1", "2", "3" }, Names(ActionRows(m), "ModelActionOrder"));
			Assert.True(bl.CanDeleteThisModelAction(dst));
			bl.DeleteModelAction(dst);
			// Removes the source together with everything under it, which empties the model.
			bl.DeleteModelActionWithHierarchy(src);
			Assert.Empty(Actions(m));
		}

		[Fact]
		public void InsertAfter_SplicesIntoChain()
		{
			int m = NewModel();
			int src = Add(m, Source, "Src"), dst = Add(m, Destination, "Dst", src), sort = Add(m, Sort, "Srt", src);
			// Moves src's other child, dst, under sort, so sort is spliced in between src and dst.
			bl.UpdateModelActionChildHierarchy(sort, src);
			Assert.Equal(sort, Parent(dst));
			Assert.Equal(sort.ToString(), Property(dst, "SourceName"));
		}

		[Fact]
		public void PasteRun_RelinksHierarchy()
		{
			int m = NewModel();
			int src = Add(m, Source, "Src"), sort = Add(m, Sort, "Srt", src), flt = Add(m, Filter, "Flt", sort), dst = Add(m, Destination, "Dst", flt);
			string copied = sort + ", " + flt;
			// Of the copied ids, only the sort is returned: its parent lies outside the copied
			// set, while the filter's parent is the sort.
			Assert.Equal(new[] { sort.ToString() }, Names(bl.GetModelActionHierarchyForPaste(copied).Tables[0], "ModelActionID"));
			// Pasting the run after flt. The empty last argument gives the head no copied parent;
			// the filter copy gets sort2 as its parent.
			int sort2 = bl.CopyModelAction(sort, flt, copied, "");
			int flt2 = bl.CopyModelAction(flt, sort2, copied, sort2.ToString());
			// Moves flt's child dst under the last pasted action, so the chain runs Src, Srt, Flt,
			// Srt_Copy_1, Flt_Copy_1, Dst.
			bl.UpdateModelActionChildHierarchyOnCopyPaste(sort2, flt, flt2);
			Assert.Equal(new[] { flt, sort2, flt2 }, new[] { Parent(sort2), Parent(flt2), Parent(dst) });
			Assert.Equal(sort2.ToString(), Property(flt2, "SourceName"));
			Assert.Equal(new[] { "Src", "Srt", "Flt", "Srt_Copy_1", "Flt_Copy_1", "Dst" }, Actions(m));
		}

		[Fact]
		public void ResetOrder_ReordersWithoutTouchingModifiedDate()
		{
			int m = NewModel();
			int a = Add(m, Source, "A"), b = Add(m, Source, "B");
			System.DateTime? modified = bl.GetSelectedModelAction(a).ModifiedDate;
			// Order 3 is past both actions, so A moves after B.
			bl.ResetModelActionOrder(a, 3);
			Assert.Equal(new[] { "B", "A" }, Actions(m));
			Assert.Equal(modified, bl.GetSelectedModelAction(a).ModifiedDate);
		}

		[Fact]
		public void Groups_CreateMoveCopyAndDelete()
		{
			int m = NewModel();
			BLGroups groups = new BLGroups(Db);
			int src = Add(m, Source, "Src"), sort = Add(m, Sort, "Srt", src);
			int outer = groups.AddGroup(m, "Outer", null, null), inner = groups.AddGroup(m, "Inner", "d", null);
			groups.UpdateGroupHierarchy(inner, outer);
			groups.UpdateGroupActionHierarchy(sort, inner);
			Assert.Equal(m, groups.GetSelectedGroup(inner).ModelID);
			// Putting outer under its own child would form a cycle, and the call must fail.
			Assert.ThrowsAny<System.Exception>(() => groups.UpdateGroupHierarchy(outer, inner));
			// Copying outer copies its nested group and the sort in it. The copied action is
			// renamed with _Copy_1 and hung under the sort given here.
			int copy = groups.CopyGroup(outer, sort);
			Assert.Equal(new[] { "Src", "Srt", "Srt_Copy_1" }, Actions(m));
			Assert.Equal(sort, Parent((int)ActionRows(m).Rows[2]["ModelActionID"]));
			int? count;
			// Four groups: outer, inner, and the copy of each.
			Assert.Equal(4, new BLModels(Db).GetModelGroups(m, out count).Tables[0].Rows.Count);
			groups.DeleteGroupWithActions(copy);
			Assert.Equal(new[] { "Src", "Srt" }, Actions(m));
			groups.DeleteGroup(outer);
			// Deleting outer leaves the sort in no group, although the sort sat in the nested
			// inner group.
			Assert.Equal(0, bl.GetSelectedModelAction(sort).GroupID);
		}

		[Fact]
		public void DerivedColumn_ExpressionsColumnsAndFunctions()
		{
			int m = NewModel();
			BLExpressions exp = new BLExpressions(Db);
			BLModelActionColumnInfo cols = new BLModelActionColumnInfo(Db);
			int dc = Add(m, 8, "Dc", Add(m, Source, "Src"));
			exp.AddExpParamInfo(dc, 1, 3, "SUBSTRING(Code,1,2)", "Code");
			// A second entry for the same column replaces the first, so FunctionID reads 4, not 3.
			exp.AddExpParamInfo(dc, 1, 4, "UPPER(Code)", "Code");
			Assert.Equal(4, exp.GetExpParamInfo(dc, "Code").FunctionID);
			// Deleting by action and column removes the column's entry, so the next read is null.
			exp.DeleteExpParamInfo(dc, 1, 0, "", "Code");
			Assert.Null(exp.GetExpParamInfo(dc, "Code"));
			cols.AddModelActionColumnInfo(dc, "dbo", "T", "Amount", "decimal", null, "YES", null, 10, 10, 2, null);
			SlnModelActionColumnInfo c = cols.GetModelActionColumnInfo(dc).Single();
			// The alias was passed as null, and it reads back as the column name.
			Assert.Equal(new object[] { (byte?)10, (short?)10, "Amount" }, new object[] { c.NumericPrecision, c.NumericPrecisionRadix, c.AliasName });
			List<string> functions = Names(exp.GetExpressionInfo("varchar"), "Name").Distinct().ToList();
			Assert.Contains("SUBSTRING", functions);
			Assert.DoesNotContain("DIVIDE", functions);
			List<string> nullExps = exp.GetDataTypes(false).Rows.Cast<DataRow>().Where(r => r["TypeID"].ToString() == "1").Select(r => r["NullExp"].ToString()).ToList();
			// Within TypeID 1, the null expressions already come back in ordinal order.
			Assert.Equal(nullExps.OrderBy(x => x, System.StringComparer.Ordinal), nullExps);
			Assert.DoesNotContain("nvarchar", Names(exp.GetDataTypes(true), "DataType"));
		}
	}
}
