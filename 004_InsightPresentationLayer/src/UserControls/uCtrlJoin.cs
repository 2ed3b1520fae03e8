/*
 * Edits a Join action of a model in a dialog. The property grid holds the left and right sources,
 * the join type and the saved column strings, while three grids hold the key pairs and the chosen
 * columns of each side. The constructor binds the grids to binding lists and calls LoadProperties.
 * LoadProperties fills the property grid, lists the model's other non-Destination actions as
 * sources, and rebuilds the column and key lists through LoadSource. Changing a source reloads
 * that side and clears the key pairs. Save gathers the key pairs and selected columns, validates
 * them in CheckNull, writes the action and its column info, and closes the parent form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using Insight.PresentationLayer.Properties;

#endregion

namespace Insight.PresentationLayer.UserControls
{
    /// <summary>
    /// Joins a left and a right source on pairs of key columns and outputs the chosen columns of
    /// both under their output names.
    /// </summary>
    public partial class uCtrlJoin : UserControl
    {
        #region Private Class Member declarations

        /// <summary>
        /// Static, so it is shared by every instance of the control; only btnPrefixSuffix_Click
        /// sets it, and only for the length of its loop.
        /// </summary>
        static bool isPrefixSuffix;
        EditModes mode;
        /// <summary>
        /// Stays true unless Save succeeds, so the caller can tell a cancelled dialog from a saved
        /// one.
        /// </summary>
        bool isCancelled = true;
        int modelActionID;
        int modelID;
        /// <summary>
        /// Action ID of the Join type, looked up in LoadProperties and passed to ModelAction_Add
        /// when a new action is created.
        /// </summary>
        short actionID;
        string actionName = string.Empty;
        string actionDescription;
        /// <summary>
        /// Set by any edit and cleared at the end of LoadProperties; btnCancel_Click asks for
        /// confirmation before closing only while it is true.
        /// </summary>
        public bool isDirty;

        PropertyGridControl objPropertyGrid = new PropertyGridControl("Action");
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
        /// <summary>
        /// ModelActionID of every action that can be a source, by name.
        /// </summary>
        Dictionary<string, int> sources = new Dictionary<string, int>();
        /// <summary>
        /// Column metadata of the left source, in the same order as leftColumns; AddOutputColumns
        /// pairs the two by index, so LoadSource must rebuild both together.
        /// </summary>
        List<SlnModelActionColumnInfo> leftColumnInfo = new List<SlnModelActionColumnInfo>();
        List<SlnModelActionColumnInfo> rightColumnInfo = new List<SlnModelActionColumnInfo>();
        BindingList<ColumnList> leftColumns = new BindingList<ColumnList>();
        BindingList<ColumnList> rightColumns = new BindingList<ColumnList>();
        /// <summary>
        /// Left/right key column pairs of the join; the key drop-downs list the column names of
        /// each side.
        /// </summary>
        BindingList<MappingColumns> joinColumns = new BindingList<MappingColumns>();
        /// <summary>
        /// The side Prefix/Suffix All renames: the column grid entered last.
        /// </summary>
        BindingList<ColumnList> activeColumns;

        #endregion

        #region Constructors

        /// <summary>
        /// mode picks Update, which loads saved column info, or insert; modelActionID is the action
        /// being edited and is replaced by the new ID after an insert.
        /// </summary>
        public uCtrlJoin(EditModes mode, int modelActionID, int modelID)
        {
            InitializeComponent();
            // Binding the text boxes to these properties routes typing through the setters, which
            // set isDirty.
            txtActionName.DataBindings.Add("Text", this, "ActionName");
            txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");
            this.mode = mode;
            this.modelActionID = modelActionID;
            this.modelID = modelID;
            objPropertyGrid.Dock = DockStyle.Fill;
            objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
            pnlPropertyGrid.Controls.Add(objPropertyGrid);
            dgvJoinColumns.AutoGenerateColumns = false;
            dgvLeftColumns.AutoGenerateColumns = false;
            dgvRightColumns.AutoGenerateColumns = false;
            dgvJoinColumns.DataSource = joinColumns;
            dgvLeftColumns.DataSource = leftColumns;
            dgvRightColumns.DataSource = rightColumns;
            // The right side is the default target of Prefix/Suffix All until a column grid gets
            // focus.
            activeColumns = rightColumns;
            // Runs last, so the grids are already bound to the lists it fills.
            LoadProperties();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// While set, output renames made by Prefix/Suffix All do not mark the columns modified.
        /// </summary>
        public static bool IsPrefixSuffix
        {
            get { return isPrefixSuffix; }
            set { isPrefixSuffix = value; }
        }

        public Button ButtonSave
        {
            get { return btnSaveModel; }
        }

        public bool IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }

        public string ActionName
        {
            get { return actionName; }
            set
            {
                if (!actionName.Equals(value))
                {
                    actionName = value;
                    isDirty = true;
                }
            }
        }

        public string ActionDescription
        {
            get { return actionDescription; }
            set
            {
                if (actionDescription != value)
                {
                    actionDescription = value;
                    isDirty = true;
                }
            }
        }

        public int ModelActionID
        {
            get { return modelActionID; }
        }

        public PropertyGridControl ActionPropertyGrid
        {
            get { return objPropertyGrid; }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Reads a property as trimmed text, giving an empty string when the property is absent or
        /// has no value, so callers can compare without null checks.
        /// </summary>
        private string GetValue(string strPropertyName)
        {
            CustomProperty property = objPropertyGrid.GetCustomProperty(strPropertyName);
            return (property == null || property.Value == null) ? string.Empty : property.Value.ToString().Trim();
        }

        /// <summary>
        /// Missing properties are ignored; every property set here becomes a drop-down of
        /// valueList.
        /// </summary>
        private void SetValue(string strPropertyName, object value, object[] valueList)
        {
            CustomProperty property = objPropertyGrid.GetCustomProperty(strPropertyName);
            if (property != null)
            {
                property.Value = value;
                property.Type = typeof(PropertyGridControl.Values);
                property.ValueList = valueList;
            }
        }

        private void LoadProperties()
        {
            try
            {
                actionID = uCtrlGetSource.GetMetaActionID(GlobalVariables.Join);
                string name;
                // A null modelAction leaves the description unset.
                SlnModelAction modelAction = uCtrlGetSource.LoadActionProperties(objPropertyGrid, mode, actionID, modelActionID, modelID, out name);
                ActionName = name;
                if (modelAction != null)
                    ActionDescription = modelAction.ModelActionDescription.Trim();

                int? actionsCount;
                foreach (DataRow row in new BLModels(GlobalVariables.InsightConnString).GetModelActions(modelID, out actionsCount).Tables[0].Rows)
                {
                    // Skips the action being edited and any Destination action, so a join can't
                    // use itself or an output as a source; a repeated name keeps the last ID.
                    if (Convert.ToInt32(row["ModelActionID"]) != modelActionID && row["ActionName"].ToString().Trim() != GlobalVariables.Destination)
                        sources[row["ModelActionName"].ToString().Trim()] = Convert.ToInt32(row["ModelActionID"]);
                }
                // Sources are saved as ModelActionIDs and shown by name.
                object[] names = new List<string>(sources.Keys).ToArray();
                // The saved value of each side is an ID; it is replaced by the matching name, or
                // by an empty string when no listed action has that ID.
                foreach (string side in new string[] { GlobalVariables.SourceLeft, GlobalVariables.SourceRight })
                {
                    string shown = string.Empty;
                    foreach (KeyValuePair<string, int> source in sources)
                    {
                        if (source.Value.ToString() == GetValue(side))
                            shown = source.Key;
                    }
                    SetValue(side, shown, names);
                }
                int joinType;
                // A missing or non-numeric saved join type falls back to InnerJoin; the number is
                // then shown as its string value.
                SetValue(GlobalVariables.JoinType, StringValueAttribute.GetEnumStringValue(typeof(JoinType), int.TryParse(GetValue(GlobalVariables.JoinType), out joinType) ? joinType : (int)JoinType.InnerJoin),
                    (object[])StringValueAttribute.GetStringValues(typeof(JoinType)));

                // Saved column info exists only in Update mode; null tells LoadSource to select
                // every column.
                List<SlnModelActionColumnInfo> saved = mode == EditModes.Update ? objBLModelActionColumnInfo.GetModelActionColumnInfo(modelActionID) : null;
                int savedIndex = 0;
                // Left must load before right, because both consume saved through one running
                // index, so left outputs come first, as they were saved.
                LoadSource(true, saved, ref savedIndex);
                LoadSource(false, saved, ref savedIndex);
                // JoinColumn is stored as pairs separated by ';', each written as left|right; e.g.
                // 'ID|CustID;Date|Day' gives two pairs, and any piece without exactly one '|' is
                // dropped.
                foreach (string pair in GetValue(GlobalVariables.JoinColumn).Split(';'))
                {
                    string[] columns = pair.Split('|');
                    if (columns.Length == 2)
                    {
                        MappingColumns mapping = new MappingColumns();
                        mapping.ColumnLeft = columns[0];
                        mapping.ColumnRight = columns[1];
                        joinColumns.Add(mapping);
                    }
                }
                objPropertyGrid.Refresh();
                // Loading went through the setters, which set isDirty; clearing it here lets an
                // untouched dialog close without asking.
                isDirty = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lists the columns of one side. Saved output names are taken in save order, left
        /// columns first; with nothing saved every column is selected under its display name.
        /// </summary>
        private void LoadSource(bool isLeft, List<SlnModelActionColumnInfo> saved, ref int savedIndex)
        {
            // After LoadProperties the grid holds the source's name, not its ID, so the name is
            // looked up in sources; an unknown or empty name gives an empty column list.
            string source = GetValue(isLeft ? GlobalVariables.SourceLeft : GlobalVariables.SourceRight);
            List<SlnModelActionColumnInfo> info = sources.ContainsKey(source) ? objBLModelActionColumnInfo.GetModelActionColumnInfo(sources[source]) : new List<SlnModelActionColumnInfo>();
            List<string> selected = new List<string>(GetValue(isLeft ? GlobalVariables.LeftColumns : GlobalVariables.RightColumns).Split(';'));
            BindingList<ColumnList> list = isLeft ? leftColumns : rightColumns;
            List<string> keys = new List<string>();
            // Clearing first makes a reload replace the side's rows rather than append to them.
            list.Clear();
            foreach (SlnModelActionColumnInfo column in info)
            {
                // A column is selected when nothing was saved or when its name is in the saved
                // ';'-list. E.g. saved 'A;C' with columns A, B, C selects A and C; A takes
                // saved[savedIndex], C takes the next entry, and B keeps its display name.
                bool isSelected = saved == null || selected.Contains(column.ColumnName.Trim());
                string output = (isSelected && saved != null && savedIndex < saved.Count) ? saved[savedIndex++].AliasName.Trim() : column.AliasName.Trim();
                list.Add(new ColumnList(column.ColumnName.Trim(), output, isSelected));
                keys.Add(column.ColumnName.Trim());
            }
            // The key drop-down of each side lists only that side's column names.
            if (isLeft)
            {
                leftColumnInfo = info;
                colJoinLeft.DataSource = keys;
            }
            else
            {
                rightColumnInfo = info;
                colJoinRight.DataSource = keys;
            }
        }

        /// <summary>
        /// The selected columns of one side, named by their output names.
        /// </summary>
        private void AddOutputColumns(BindingList<ColumnList> list, List<SlnModelActionColumnInfo> info, List<SlnModelActionColumnInfo> output, StringBuilder selected)
        {
            // Index i of list and of info refer to the same column, because LoadSource builds both
            // in one loop.
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsSelected)
                    continue;
                SlnModelActionColumnInfo source = info[i];
                string name = list[i].OutputColumn == null ? string.Empty : list[i].OutputColumn.Trim();
                // The output name is used both as column name and as alias; the type details are
                // copied from the source column.
                output.Add(new SlnModelActionColumnInfo(modelActionID, source.TableSchema, source.TableName, name, source.DataType, source.ColumnDefault, source.IsNullable,
                    source.CharacterMaximumLength, source.NumericPrecision, source.NumericPrecisionRadix, source.NumericScale, name));
                // Collects the source names of the selected columns, ';'-separated, in the form
                // LoadSource reads back.
                selected.Append((selected.Length > 0 ? ";" : "") + list[i].SourceColumn);
            }
        }

        private bool CheckNull(List<SlnModelActionColumnInfo> columns, string joinColumn)
        {
            string message = null;
            // Checks run in order and only the first failure is shown; both sources must be known
            // names and must differ.
            if (ActionName.Trim().Length == 0)
                message = lblActionName.Text + " " + Resources.BlankFieldErrorMessage;
            else if (!sources.ContainsKey(GetValue(GlobalVariables.SourceLeft)))
                message = objPropertyGrid.GetCustomProperty(GlobalVariables.SourceLeft).DisplayName + " " + Resources.BlankFieldErrorMessage;
            else if (!sources.ContainsKey(GetValue(GlobalVariables.SourceRight)))
                message = objPropertyGrid.GetCustomProperty(GlobalVariables.SourceRight).DisplayName + " " + Resources.BlankFieldErrorMessage;
            else if (GetValue(GlobalVariables.SourceLeft) == GetValue(GlobalVariables.SourceRight))
                message = Resources.SourceLeftAndRightSame;
            else if (joinColumn.Length == 0)
                message = "Join " + Resources.ColumnsNotSpecifiedErrorMessage;
            else if (columns.Count == 0)
                message = Resources.ColumnNotSelected;
            // Output names must be non-empty and unique ignoring case; e.g. 'Id' on the left and
            // 'ID' on the right is rejected.
            List<string> names = new List<string>();
            foreach (SlnModelActionColumnInfo column in columns)
            {
                if (message == null && column.AliasName.Length == 0)
                    message = Resources.DisplayNameMessage;
                else if (message == null && names.Contains(column.AliasName.ToLower()))
                    message = Resources.UniqueDisplayName;
                names.Add(column.AliasName.ToLower());
            }
            if (message != null)
                MessageBox.Show(message);
            // True only when every check passed.
            return message == null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Makes the named action the left source, e.g. the action the new join was added below.
        /// </summary>
        public void SetSourceProperty(string strSourceName)
        {
            // Keeps the existing drop-down list; only the left side is reloaded, and the key pairs
            // are kept.
            SetValue(GlobalVariables.SourceLeft, strSourceName, objPropertyGrid.GetCustomProperty(GlobalVariables.SourceLeft).ValueList);
            int savedIndex = 0;
            // With null, every column is selected under its display name.
            LoadSource(true, null, ref savedIndex);
            objPropertyGrid.Refresh();
        }

        #endregion

        #region Event handlers

        private void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                // Only a change of source reloads columns; the key pairs are cleared because they
                // named columns of the old source.
                string name = ((CustomPropertyDescriptor)e.ChangedItem.PropertyDescriptor).Name;
                if (name == GlobalVariables.SourceLeft || name == GlobalVariables.SourceRight)
                {
                    int savedIndex = 0;
                    LoadSource(name == GlobalVariables.SourceLeft, null, ref savedIndex);
                    joinColumns.Clear();
                }
                isDirty = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dgvColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            isDirty = true;
        }

        private void dgvColumns_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a check box or drop-down at once, so a Save that follows sees it.
            DataGridView grid = (DataGridView)sender;
            // Without committing here, CellValueChanged for a check box waits until the cell loses
            // focus.
            if (grid.IsCurrentCellDirty)
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgvLeftColumns_Enter(object sender, EventArgs e)
        {
            activeColumns = leftColumns;
        }

        private void dgvRightColumns_Enter(object sender, EventArgs e)
        {
            activeColumns = rightColumns;
        }

        private void btnPrefixSuffix_Click(object sender, EventArgs e)
        {
            string text;
            bool isPrefix;
            if (uCtrlGetSource.AskPrefixSuffix(this, out text, out isPrefix))
            {
                // Set around the loop so the renames don't mark the columns as modified, then
                // reset afterwards.
                IsPrefixSuffix = true;
                foreach (ColumnList column in activeColumns)
                {
                    if (column.IsSelected)
                        column.OutputColumn = isPrefix ? text + column.OutputColumn : column.OutputColumn + text;
                }
                IsPrefixSuffix = false;
                dgvLeftColumns.Refresh();
                dgvRightColumns.Refresh();
                isDirty = true;
            }
        }

        private void btnSaveModel_Click(object sender, EventArgs e)
        {
            try
            {
                // Ends any open cell edit, so the lists hold the values shown on screen.
                dgvJoinColumns.EndEdit();
                dgvLeftColumns.EndEdit();
                dgvRightColumns.EndEdit();
                StringBuilder joinColumn = new StringBuilder();
                foreach (MappingColumns mapping in joinColumns)
                {
                    // Rows with either key empty are left out of the saved string.
                    if (!string.IsNullOrEmpty(mapping.ColumnLeft) && !string.IsNullOrEmpty(mapping.ColumnRight))
                        joinColumn.Append((joinColumn.Length > 0 ? ";" : "") + mapping.ColumnLeft + "|" + mapping.ColumnRight);
                }
                List<SlnModelActionColumnInfo> columns = new List<SlnModelActionColumnInfo>();
                StringBuilder left = new StringBuilder();
                StringBuilder right = new StringBuilder();
                AddOutputColumns(leftColumns, leftColumnInfo, columns, left);
                AddOutputColumns(rightColumns, rightColumnInfo, columns, right);
                // Validation runs after the columns are gathered because it checks their output
                // names.
                if (!CheckNull(columns, joinColumn.ToString()))
                    return;

                // CheckNull has confirmed that both names are in sources, so these lookups find an
                // ID.
                int leftID = sources[GetValue(GlobalVariables.SourceLeft)];
                int rightID = sources[GetValue(GlobalVariables.SourceRight)];
                StringBuilder columnNames = new StringBuilder();
                foreach (SlnModelActionColumnInfo column in columns)
                {
                    columnNames.Append((columnNames.Length > 0 ? ";" : "") + column.ColumnName);
                }
                Dictionary<string, string> values = new Dictionary<string, string>();
                values[GlobalVariables.SourceLeft] = leftID.ToString();
                values[GlobalVariables.SourceRight] = rightID.ToString();
                // The shown string value of the join type is stored as its number.
                values[GlobalVariables.JoinType] = StringValueAttribute.GetEnumNumericValue(typeof(JoinType), GetValue(GlobalVariables.JoinType)).ToString();
                values[GlobalVariables.JoinColumn] = joinColumn.ToString();
                values[GlobalVariables.LeftColumns] = left.ToString();
                values[GlobalVariables.RightColumns] = right.ToString();
                values[GlobalVariables.ColumnName] = columnNames.ToString();
                string properties = uCtrlGetSource.GetActionProperties(objPropertyGrid, modelID, ActionName, columns, values);
                // A blank description is saved as null.
                string description = string.IsNullOrEmpty(ActionDescription) || ActionDescription.Trim().Length == 0 ? null : ActionDescription.Trim();
                // On insert, the returned ID replaces modelActionID, so the column info below is
                // saved under the new action.
                if (mode == EditModes.Update)
                    objBLModelActions.UpdateModelAction(modelID, modelActionID, ActionName.Trim(), description, GlobalVariables.User, properties, leftID, rightID);
                else
                    modelActionID = objBLModelActions.ModelAction_Add(modelID, actionID, ActionName.Trim(), description, GlobalVariables.User, properties, leftID, rightID, null);
                uCtrlGetSource.SaveColumnInfo(modelActionID, columns);
                new BLModels(GlobalVariables.InsightConnString).SetModelModifiedDate(modelID);
                // Marks the dialog as saved before the form closes.
                IsCancelled = false;
                ParentForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes at once when nothing changed; otherwise closes only after the user confirms.
            if (!isDirty || MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                ParentForm.Close();
            }
        }

        #endregion
    }
}
