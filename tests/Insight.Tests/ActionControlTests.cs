/*
 * Tests that uCtrlConditions.LoadFilterGrid turns a saved criteria string back into grid rows.
 * LoadGrid builds a fresh control against two column descriptions and loads the string into it.
 * Each test then checks the resulting ListCriteria entries, the dirty flag and ValidateGrid. In
 * the inputs, a row is pipe-separated fields and rows end with a clause and a semicolon.
 */
using System.Collections.Generic;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls;
using Xunit;

namespace Insight.Tests
{
    /// <summary>
    /// The conditions grid of Filter and Aggregate: a saved FilterCriteria value comes back as
    /// the rows the user entered.
    /// </summary>
    public class ActionControlTests
    {
        /// <summary>
        /// Code carries the alias "Code Alias" while Name's alias equals its name, so the
        /// assertions can tell whether a row reports the alias or the column.
        /// </summary>
        static uCtrlConditions LoadGrid(string criteria)
        {
            List<SlnModelActionColumnInfo> columns = new List<SlnModelActionColumnInfo>();
            columns.Add(new SlnModelActionColumnInfo(1, "dbo", "T", "Code", "char", null, "YES", 5, null, null, null, "Code Alias"));
            columns.Add(new SlnModelActionColumnInfo(1, "dbo", "T", "Name", "varchar", null, "YES", 50, null, null, null, "Name"));
            uCtrlConditions conditions = new uCtrlConditions();
            // Starts with no list, so the rows checked are only those LoadFilterGrid builds.
            conditions.ListCriteria = null;
            conditions.LoadFilterGrid(criteria, columns);
            return conditions;
        }

        [Fact]
        public void LoadFilterGridUndoesTheExpressionsFilterSaves()
        {
            // The first row opens a bracket, wraps Code in TRIM and compares it to @[User::P],
            // which comes back as @P. The second row's FINDSTRING(Name, "ab", 1)>0 comes back as
            // Like with value ab. The third row's ISNULL test comes back as Is Null with no value.
            uCtrlConditions conditions = LoadGrid("(|TRIM(Code)|Equal To|@[User::P]||AND;|Name|Like|FINDSTRING(Name, \"ab\", 1)>0|)|OR;|Name|Is Null|ISNULL(Name) == True|");
            Assert.Equal(3, conditions.ListCriteria.Count);
            FilterCriteriaColumns first = conditions.ListCriteria[0];
            Assert.Equal(new object[] { "(", "Code Alias", FilterCondition.EqualTo, "@P", FilterClause.AND },
                new object[] { first.OpeningBracket, first.ColumnName, first.Condition, first.EnteredValue, first.Clause });
            Assert.Equal("ab", conditions.ListCriteria[1].EnteredValue);
            Assert.Equal(FilterClause.OR, conditions.ListCriteria[1].Clause);
            Assert.Equal(FilterCondition.IsNull, conditions.ListCriteria[2].Condition);
            Assert.Equal(string.Empty, conditions.ListCriteria[2].EnteredValue);
            // Loading a saved value is not an edit, so the control stays clean and its rows pass
            // validation.
            Assert.False(conditions.IsDirty);
            Assert.True(conditions.ValidateGrid());
        }

        [Fact]
        public void LoadFilterGridReadsDatesBlanksAndRegularExpressions()
        {
            // A DT_DBTIMESTAMP cast yields only the quoted date text, and <NULL> yields an empty
            // value.
            uCtrlConditions conditions = LoadGrid("|Name|Greater Than|(DT_DBTIMESTAMP)(\"1/2/2020\")||OR;|Name|Not Equal To|<NULL>|");
            Assert.Equal("1/2/2020", conditions.ListCriteria[0].EnteredValue);
            Assert.Equal(string.Empty, conditions.ListCriteria[1].EnteredValue);
            FilterCriteriaColumns regEx = LoadGrid("|Name|RegularExpression|^a|").ListCriteria[0];
            Assert.Equal(FilterCondition.RegularExpression, regEx.Condition);
            Assert.Equal("^a", regEx.EnteredValue);
            // An empty criteria string gives an empty list, not a null one.
            Assert.Empty(LoadGrid(string.Empty).ListCriteria);
        }
    }
}
