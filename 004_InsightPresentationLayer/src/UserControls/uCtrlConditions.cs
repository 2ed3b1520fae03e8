#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

#endregion

namespace Insight.PresentationLayer.UserControls
{
    /// <summary>
    /// The conditions grid of Filter and Aggregate: one criterion a row, as
    /// "open|column|condition|value|close|clause".
    /// </summary>
    public partial class uCtrlConditions : UserControl
    {
        #region Private Class Member declarations

        bool isDirty;
        bool isSourceSelected;
        int modelActionID;
        int modelID;
        ArrayList listColumnsDataType;
        List<string> lstColumns;
        BindingList<FilterCriteriaColumns> listCriteria;
        FilterCriteriaColumns selectedCriteria;

        #endregion

        #region Constructors

        public uCtrlConditions()
        {
            InitializeComponent();
            dgvConditions.AutoGenerateColumns = false;
            ColOpeningBracket.DataSource = GlobalVariables.OpeningBracket;
            ColClosingBracket.DataSource = GlobalVariables.ClosingBracket;
            ColCondition.DataSource = Enum.GetValues(typeof(FilterCondition));
            ColCondition.ValueType = typeof(FilterCondition);
            ColClause.DataSource = Enum.GetValues(typeof(FilterClause));
            ColClause.ValueType = typeof(FilterClause);
            ListCriteria = null;
        }

        #endregion

        #region Public Properties

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Criteria can be entered only once the action has a source.
        /// </summary>
        public bool IsSourceSelected
        {
            get { return isSourceSelected; }
            set
            {
                isSourceSelected = value;
                dgvConditions.Enabled = value;
            }
        }

        /// <summary>
        /// KeyValuePair&lt;string, string&gt; of display name and data type for each column.
        /// </summary>
        public ArrayList ListColumnsDataType
        {
            get { return listColumnsDataType; }
            set { listColumnsDataType = value; }
        }

        /// <summary>
        /// The criteria bound to the grid; null gives an empty list.
        /// </summary>
        public BindingList<FilterCriteriaColumns> ListCriteria
        {
            get { return listCriteria; }
            set
            {
                listCriteria = value ?? new BindingList<FilterCriteriaColumns>();
                dgvConditions.DataSource = listCriteria;
            }
        }

        /// <summary>
        /// The display names offered in the Column drop-down.
        /// </summary>
        public List<string> LstColumns
        {
            get { return lstColumns; }
            set
            {
                lstColumns = value;
                ColColumnName.DataSource = value;
            }
        }

        public int ModelActionID
        {
            get { return modelActionID; }
            set { modelActionID = value; }
        }

        public int ModelID
        {
            get { return modelID; }
            set { modelID = value; }
        }

        public FilterCriteriaColumns SelectedCriteria
        {
            get { return selectedCriteria; }
            set { selectedCriteria = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fills the grid from a saved FilterCriteria value. Column names become display names
        /// again and values lose the expression wrapping Save gave them, e.g.
        /// FINDSTRING(Name, "ab", 1)>0 gives ab and @[User::P] gives @P.
        /// </summary>
        public void LoadFilterGrid(object filterCriteria, List<SlnModelActionColumnInfo> sourceColumns)
        {
            BindingList<FilterCriteriaColumns> criteria = new BindingList<FilterCriteriaColumns>();
            foreach (string row in Convert.ToString(filterCriteria).Split(';'))
            {
                string[] fields = row.Split('|');
                if (fields.Length < 5)
                    continue;
                FilterCriteriaColumns criterion = new FilterCriteriaColumns();
                criterion.OpeningBracket = fields[0];
                string column = Regex.Replace(fields[1], @"^TRIM\((.*)\)$", "$1");
                SlnModelActionColumnInfo info = sourceColumns.Find(delegate(SlnModelActionColumnInfo c) { return c.ColumnName.Trim() == column; });
                criterion.ColumnName = info == null ? column : info.AliasName.Trim();
                foreach (FilterCondition condition in Enum.GetValues(typeof(FilterCondition)))
                {
                    if (StringValueAttribute.GetStringValue(condition) == fields[2])
                        criterion.Condition = condition;
                }
                string value = fields[3];
                Match wrapped = Regex.Match(value, @"^(?:FINDSTRING\(.*?, |\(DT_DBTIMESTAMP\)\()""?(.*?)""?(?:, 1\)>0|\))$");
                if (value.StartsWith("ISNULL(") || value == GlobalVariables.NullValue)
                    value = string.Empty;
                else if (wrapped.Success)
                    value = wrapped.Groups[1].Value;
                criterion.EnteredValue = Regex.Replace(value, @"^@\[User::(.*)\]$", "@$1");
                criterion.ClosingBracket = fields[4];
                if (fields.Length > 5)
                    criterion.Clause = (FilterClause)Enum.Parse(typeof(FilterClause), fields[5]);
                criteria.Add(criterion);
            }
            ListCriteria = criteria;
            isDirty = false;
        }

        /// <summary>
        /// Every row needs a column, a value unless it tests for null, and a clause unless it is
        /// the last; brackets must balance.
        /// </summary>
        public bool ValidateGrid()
        {
            dgvConditions.EndEdit();
            // Mono's grid keeps the item it added for its new row though nothing was entered in it; it is dropped, as .NET cancels it.
            while (listCriteria.Count > 0 && string.IsNullOrEmpty(listCriteria[listCriteria.Count - 1].ColumnName) && string.IsNullOrEmpty(listCriteria[listCriteria.Count - 1].EnteredValue))
                listCriteria.RemoveAt(listCriteria.Count - 1);
            if (listCriteria.Count == 0)
            {
                MessageBox.Show("Filter " + Resources.ColumnsNotSpecifiedErrorMessage);
                return false;
            }
            int brackets = 0;
            for (int i = 0; i < listCriteria.Count; i++)
            {
                FilterCriteriaColumns criterion = listCriteria[i];
                string blank = null;
                if (string.IsNullOrEmpty(criterion.ColumnName))
                    blank = ColColumnName.HeaderText;
                else if (criterion.Condition != FilterCondition.IsNull && criterion.Condition != FilterCondition.IsNotNull && (criterion.EnteredValue == null || criterion.EnteredValue.Trim().Length == 0))
                    blank = ColEnteredValue.HeaderText;
                else if (i < listCriteria.Count - 1 && criterion.Clause == FilterClause.BLANK)
                    blank = ColClause.HeaderText;
                if (blank != null)
                {
                    MessageBox.Show(blank + " " + Resources.BlankFieldErrorMessage);
                    return false;
                }
                brackets += (criterion.OpeningBracket ?? string.Empty).Length - (criterion.ClosingBracket ?? string.Empty).Length;
            }
            if (brackets != 0)
            {
                MessageBox.Show("Opening and closing brackets do not match.");
                return false;
            }
            return true;
        }

        #endregion

        #region Event handlers

        private void dgvConditions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            isDirty = true;
        }

        private void dgvConditions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a drop-down choice at once, so a Save that follows sees it.
            if (dgvConditions.IsCurrentCellDirty)
                dgvConditions.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgvConditions_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A saved column that the source no longer has stays in the row as text.
            e.ThrowException = false;
        }

        #endregion
    }
}
