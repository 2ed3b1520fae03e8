/*
 * Lets a user set up one "Filter" step of a model. The left pane holds the name, the description
 * and the conditions grid (objCtrlConditions), and the right pane holds a property grid built from
 * the properties of the selected action. The constructor binds the text boxes and sets the IDs,
 * and the Mode setter builds the property grid and fills the action combo. SetSelectedAction then
 * picks the "Filter" row and runs LoadProperties, which loads defaults in Add mode or the stored
 * step in Update mode. Picking a source, through the property grid or SetSourceProperty, fills
 * sourceColumnsList with the source step's columns and passes their aliases and data types to the
 * conditions grid. Save validates, packs every property into one "id=value[;;]" string, adds or
 * updates the step, rewrites its column info, records the parameters it uses and closes the parent
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Insight.PresentationLayer.CustomControls;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using System.Data;
using Insight.PresentationLayer.Properties;
using Insight.PresentationLayer.Common;
using System.Text;
using System.ComponentModel;
using System.Collections;

namespace Insight.PresentationLayer.UserControls
{
    /// <summary>
    /// Defines user control to configure 'Filter' action.
    /// </summary>
    public partial class uCtrlFilter : UserControl
    {
        #region Variable

        /// <summary>
        /// Add or Update. It chooses the branch in LoadProperties, whether SaveColumnNames deletes
        /// old rows first, and whether btnSave_Click calls AddModelAction or UpdateModelAction.
        /// </summary>
        private EditModes mode;
        /// <summary>
        /// The step being edited and its model. In Add mode modelActionID is replaced with the ID
        /// that AddModelAction returns, before the column info and parameter links are written.
        /// </summary>
        int modelActionID, modelID;
        /// <summary>
        /// Business-layer objects, all built from the same global connection string. blModels is
        /// only used in the finally block of btnSave_Click, to stamp the model's modified date.
        /// </summary>
        BLModels blModels = new BLModels(GlobalVariables.InsightConnString);
        BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
        /// <summary>
        /// Starts as an empty string, not null, because the ActionName setter calls
        /// actionName.Equals(value) on this field.
        /// </summary>
        string actionName = string.Empty;
        /// <summary>
        /// Filled only by the ButtonSave getter, which copies btnSaveModel into it.
        /// </summary>
        private Button buttonSave;

        /// <summary>
        /// A new instance is made each time Mode is set. The constructor and LoadProperties add it
        /// to pnlPropertyGrid.
        /// </summary>
        private PropertyGridControl objPropertyGrid;
        /// <summary>
        /// ID of the source step the filter reads from. It stays 0 until a source name is resolved,
        /// and becomes -1 when GetParentModelActionID finds no match. Save writes it as the
        /// SourceName value and passes it to AddModelAction or UpdateModelAction.
        /// </summary>
        private int parentModelActionId = 0;
        /// <summary>
        /// The model's steps as loaded by LoadProperties. The first table supplies the SourceName
        /// choices and the lookups in GetActionType.
        /// </summary>
        private DataSet dsModelActions;
        /// <summary>
        /// Starts as null. The setter compares with != rather than Equals, so null is handled.
        /// </summary>
        private string actionDescription;
        /// <summary>
        /// Column info of the source step. It is replaced each time a source resolves to an ID of 0
        /// or more. It is read for the condition columns, for validation, for the criteria text,
        /// for the log table script and column map, and for SaveColumnNames.
        /// </summary>
        private List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Set by the ActionName and ActionDescription setters when a value changes, and cleared at
        /// the end of LoadProperties so that loading counts as no edit. Save and Cancel OR it with
        /// the conditions grid's IsDirty.
        /// </summary>
        public bool isDirty = false;

        /// <summary>
        /// True if User has cancelled.
        /// </summary>
        bool isCancelled = true;

        /// <summary>
        /// Alias names of the source columns, handed to the conditions grid. GetParentProperties
        /// clears and refills the same instance instead of allocating a new one.
        /// </summary>
        List<string> lstColumns = null;
        /// <summary>
        /// Loaded lazily the first time a criterion value starting with "@" is checked during save.
        /// It is then kept for the life of the control.
        /// </summary>
        List<SlnParam> lstParams = null;
        /// <summary>
        /// The conditions grid. InitializeComponent creates it and places it in tlpConditionsGrid.
        /// </summary>
        private uCtrlConditions objCtrlConditions;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the control for the given mode, model action and model.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="modelActionID"></param>
        /// <param name="modelID"></param>
        public uCtrlFilter(EditModes mode, int modelActionID, int modelID)
        {
            // Must run first, because every following line uses controls that it creates.
            InitializeComponent();

            // Binds the text boxes to the ActionName and ActionDescription properties. Edits made
            // in the boxes therefore go through the setters, which set isDirty.
            txtActionName.DataBindings.Add("Text", this, "ActionName");
            txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");

            // The IDs are stored before SetSelectedAction runs, because LoadProperties reads
            // ModelID and ModelActionID.
            this.ModelActionID = modelActionID;
            this.ModelID = modelID;
            // The Mode setter creates objPropertyGrid and fills cbActions, so it has to come
            // before the next lines; until then objPropertyGrid is null.
            Mode = mode;

            this.objPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;

            // Puts the new property grid into the right-hand pane of the split container.
            pnlPropertyGrid.Controls.Add(objPropertyGrid);

            // Display SelectedAction.
            SetSelectedAction();

            // cbActions is disabled in the designer, so it cannot take the focus.
            cbActions.Focus();
            // The conditions grid gets the same IDs, assigned here after LoadProperties has
            // already passed it the source columns and criteria.
            objCtrlConditions.ModelID = modelID;
            objCtrlConditions.ModelActionID = modelActionID;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// It gets Save button.
        /// </summary>
        public Button ButtonSave
        {
            // Exposes the designer's Save button and also copies it into the buttonSave field.
            get { return buttonSave = this.btnSaveModel; }
        }

        /// <summary>
        /// It gets or sets whether operation is Canceled or Not.
        /// </summary>
        public bool IsCancelled
        {
            // Defaults to true. It is set to false only in btnSave_Click, and btnCancel_Click sets
            // it back to true.
            get { return isCancelled; }
            set { isCancelled = value; }
        }

        /// <summary>
        /// It gets or sets Action Name.
        /// </summary>
        public string ActionName
        {
            get
            {
                return actionName;
            }
            set
            {
                // Marks the control dirty only when the text really changes. Setting the same text
                // again leaves isDirty alone.
                if (!actionName.Equals(value))
                {
                    actionName = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// It gets or sets Action Description.
        /// </summary>
        public string ActionDescription
        {
            get
            {
                return actionDescription;
            }
            set
            {
                // String != compares values, so a null description and an equal string both count
                // as no change.
                if (actionDescription != value)
                {
                    actionDescription = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// It gets or sets the mode.
        /// </summary>
        public EditModes Mode
        {
            get
            {
                return mode;
            }
            set
            {
                // Each assignment builds a fresh PropertyGridControl, hooks its change and leave
                // handlers, and reloads the action list. It does not add the grid to the panel;
                // the constructor and LoadProperties do that.
                this.mode = value;
                objPropertyGrid = new PropertyGridControl("Action");
                this.objPropertyGrid.TabIndex = 12;
                this.objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
                this.objPropertyGrid.Leave += new EventHandler(objPropertyGrid_Leave);
                objPropertyGrid.Name = "Action";
                // Refills cbActions from the meta-action table so that SetSelectedAction has rows
                // to search.
                ListMetaActions();
            }
        }

        /// <summary>
        /// It gets or sets ModelActionId.
        /// </summary>
        public int ModelActionID
        {
            get { return modelActionID; }
            set { modelActionID = value; }
        }

        /// <summary>
        /// It gets or sets ModelId.
        /// </summary>
        public int ModelID
        {
            get { return modelID; }
            set { modelID = value; }
        }

        private int iColumnWidth;

        public int ColumnWidth
        {
            get
            {
                return iColumnWidth;
            }
            set
            {
                iColumnWidth = value;
            }
        }

        /// <summary>
        /// Returns the grid that the last Mode assignment created.
        /// </summary>
        public PropertyGridControl ActionPropertyGrid
        {
            get
            {
                return objPropertyGrid;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// It gets Model Action Type.
        /// </summary>
        /// <param name="iModelActionID"></param>
        /// <returns></returns>
        private string GetActionType(int iModelActionID)
        {
            // Scans the first table of dsModelActions for the row whose ModelActionID equals the
            // argument and returns that row's ActionName. It returns null when the data set has
            // not been loaded, has no tables or rows, or has no matching row.
            try
            {
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    DataTable dtModelActions = dsModelActions.Tables[0];
                    if (dtModelActions != null && dtModelActions.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtModelActions.Rows)
                        {
                            // The ID goes through ToString before Convert.ToInt32. A DBNull cell
                            // becomes "" and throws FormatException, which the catch shows as a
                            // message before returning null.
                            if (Convert.ToInt32(row["ModelActionID"].ToString()) == iModelActionID)
                            {
                                return row["ActionName"].ToString();
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// It gets the properties of the model action on which current action is dependent.
        /// </summary>
        /// <param name="dsProperties"></param>
        private void GetParentProperties(DataSet dsProperties)
        {
            // Builds the list of column aliases and data types for the conditions grid from
            // sourceColumnsList. Column names are joined with ";", written into the ColumnName
            // property, then split again and looked up one by one. Callers check that dsProperties
            // has at least one table, because Tables[0] is read.
            try
            {
                // The same list instance is reused, so anything that already holds lstColumns sees
                // it emptied here before it is refilled.
                if (lstColumns != null)
                {
                    lstColumns.Clear();
                }
                else
                {
                    lstColumns = new List<string>();
                }

                // Holds KeyValuePair<string, string> entries that map each alias to its trimmed
                // data type.
                ArrayList dataType = new ArrayList();

                DataTable dtProperties = dsProperties.Tables[0];
                string strColumns = string.Empty;

                StringBuilder sb = new StringBuilder();
                // i counts the columns so that no ";" is added after the last one. For example,
                // names "A " and "B" give "A;B".
                int i = 0;
                foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                {
                    sb.Append(columnInfo.ColumnName.Trim());
                    if (i < sourceColumnsList.Count - 1)
                    {
                        sb.Append(";");
                    }
                    i++;
                }
                // If the grid has a ColumnName property, it receives the joined names as its
                // value.
                CustomProperty columnNameProperty = objPropertyGrid.GetCustomProperty("ColumnName");
                if (columnNameProperty != null)
                {
                    columnNameProperty.Value = sb.ToString();
                }
                strColumns = sb.ToString();
                if (strColumns != null)
                {
                    // An empty sourceColumnsList gives an empty string. Then the conditions grid's
                    // lists are not reassigned, but lstColumns has already been cleared.
                    if (strColumns != null && strColumns.Trim() != string.Empty)
                    {
                        string[] columns = strColumns.Split(';');

                        if (columns != null && columns.Length > 0)
                        {
                            for (int iCnt = 0; iCnt < columns.Length; iCnt++)
                            {
                                SlnModelActionColumnInfo columnInfo = null;
                                // Find returns the first column whose trimmed name compares equal.
                                // If two columns share a name, both entries take the first one's
                                // alias and type.
                                columnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                        { return info.ColumnName.Trim().CompareTo(columns[iCnt].Trim()) == 0; });
                                {
                                    // The names being looked up came from sourceColumnsList
                                    // itself, with both sides trimmed, so the lookup normally
                                    // finds the column. A miss would throw and end up in the catch
                                    // below.
                                    lstColumns.Add(columnInfo.AliasName.Trim());
                                    dataType.Add(new KeyValuePair<string, string>(columnInfo.AliasName.Trim(), columnInfo.DataType.Trim()));
                                }
                            }
                            // Both lists are handed over only after the whole split has been
                            // processed, so the grid sees them together.
                            objCtrlConditions.ListColumnsDataType = dataType;
                            objCtrlConditions.LstColumns = lstColumns;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It shows the Model Action Id of the selected source.
        /// </summary>
        /// <param name="strModelActionName"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private int GetParentModelActionID(string strModelActionName, CustomProperty property)
        {
            // Turns a source display name into its model-action ID. It uses the ValueListWithIds
            // table that AddModelActionsList fills, where [i,0] is the ID and [i,1] is the name.
            // The match is exact and case-sensitive, and the argument itself is not trimmed, so
            // callers trim it. It returns -1 when there is no match or when the property has no ID
            // table.
            try
            {
                if (property != null && property.ValueListWithIds != null)
                {
                    // The loop is bounded by ValueList.Length. AddModelActionsList sizes both
                    // arrays to the same count, so the indexes line up. For example, rows (12,
                    // "Load") and (15, "Sort") with the name "Sort" give 15.
                    for (int iCnt = 0; iCnt < property.ValueList.Length; iCnt++)
                    {
                        if (property.ValueListWithIds[iCnt, 1].ToString().Trim().Equals(strModelActionName))
                        {
                            return Convert.ToInt32(property.ValueListWithIds[iCnt, 0].ToString());
                        }
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// It sets the selected Model Action Type.
        /// </summary>
        private void SetSelectedAction()
        {
            // Looks through the combo's bound rows for the one whose ActionName is "Filter",
            // selects it and loads its properties once. If there is no such row, nothing is
            // selected and LoadProperties is not called.
            try
            {
                foreach (Object obj in cbActions.Items)
                {
                    // The items are DataRowView objects because ListMetaActions binds the combo to
                    // a DataTable.
                    DataRowView drv = (obj as DataRowView);
                    if (drv.Row["ActionName"].ToString() == "Filter")
                    {
                        cbActions.SelectedItem = obj;
                        // LoadProperties reads cbActions.SelectedValue, so the selection has to be
                        // made first.
                        LoadProperties();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It lists all model actions.
        /// </summary>
        private void ListMetaActions()
        {
            try
            {
                // Fetches every meta action and binds the first table to the combo. If the data
                // set is null or has no tables, the combo keeps whatever it had.
                DataSet dsMetaActions = objBLActions.GetAllMetaActions();

                if (dsMetaActions != null && dsMetaActions.Tables.Count > 0)
                {
                    // DataSource is set before DisplayMember and ValueMember. SelectedValue then
                    // yields the ActionID of the chosen row.
                    cbActions.DataSource = dsMetaActions.Tables[0];
                    cbActions.DisplayMember = "ActionName";
                    cbActions.ValueMember = "ActionID";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It adds the list of Model Actions.
        /// </summary>
        /// <param name="strComponent"></param>
        /// <param name="dsPropertyValues"></param>
        private void AddModelActionsList(string strComponent, DataSet dsPropertyValues, CustomProperty customProperty)
        {
            // Fills the SourceName drop-down with the model's steps. It leaves out the step being
            // edited and any step whose action is "Model Destination". It also turns the
            // property's stored source ID into the matching display name.
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable dtModelActions = dsPropertyValues.Tables[0];
                    if (dtModelActions != null && dtModelActions.Rows.Count > 0)
                    {
                        // Both arrays are sized to the full row count and filled from index 0.
                        // Skipped rows leave unused slots at the end, which are cut off below.
                        object[] values1 = new object[dtModelActions.Rows.Count];
                        object[,] values = new object[dtModelActions.Rows.Count, 2];
                        int iCnt = 0;
                        string value = null;
                        foreach (DataRow row in dtModelActions.Rows)
                        {
                            // For example, with rows (5,"Src"), (7, this step), (9, a "Model
                            // Destination") and (11,"Sort"), while editing 7, the kept entries are
                            // Src and Sort with IDs 5 and 11.
                            if (Convert.ToInt32(row["ModelActionID"]) != ModelActionID && !row["ActionName"].ToString().Trim().Equals("Model Destination"))
                            {
                                values1[iCnt] = row["ModelActionName"];
                                values[iCnt, 0] = row["ModelActionID"];
                                values[iCnt, 1] = row["ModelActionName"];
                                // The property's current value is the stored source ID as text.
                                // When it equals this row's ID, the row's name becomes the value
                                // shown. In the example, a stored "11" gives "Sort".
                                if (customProperty.Name.Equals("SourceName")
                                    && customProperty.Value.ToString() == values[iCnt, 0].ToString())
                                {
                                    value = row["ModelActionName"].ToString();
                                }
                                iCnt++;
                            }
                        }
                        // iCnt is the number of kept rows. These arrays hold exactly those rows.
                        object[] activeModelActions = new object[iCnt];
                        object[,] activeModelActionsValues = new object[iCnt, 2];

                        if (iCnt <= dtModelActions.Rows.Count)
                        {
                            Array.Copy(values1, activeModelActions, iCnt);
                            // Array.Copy treats the two-dimensional array as flattened row by row.
                            // So copying iCnt * 2 elements takes the first iCnt rows with both
                            // their ID and name columns.
                            Array.Copy(values, activeModelActionsValues, iCnt * 2);
                        }
                        // The value becomes the display name. If the stored ID matched no kept
                        // row, it stays null and the property is cleared.
                        customProperty.Value = value;
                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = activeModelActions;
                        customProperty.ValueListWithIds = activeModelActionsValues;
                        // NoSort keeps the properties in the order they were loaded.
                        objPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It checks whether all Filter options are entered or not.
        /// </summary>
        /// <returns></returns>
        private bool CheckNull()
        {
            // Checks three things in order and stops at the first failure, showing a message and
            // returning false. The three are a non-blank action name, no visible property whose
            // non-null value is blank, and no Like condition on a varchar(max) or nvarchar(max)
            // column.
            try
            {
                if (this.ActionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Resources.BlankFieldErrorMessage);
                    return false;
                }

                List<CustomProperty> properties = objPropertyGrid.GetAllProperties();
                foreach (CustomProperty property in properties)
                {
                    // Hidden properties such as FilterCriteria are skipped, and so are properties
                    // whose value is null. Only visible, non-null values that trim to empty are
                    // rejected.
                    if (property.Value != null && property.Visible == true)
                    {
                        if (property.Value.ToString().Trim().Length == 0)
                        {
                            MessageBox.Show(property.DisplayName + " " + Resources.BlankFieldErrorMessage);
                            return false;
                        }
                    }
                }

                BindingList<FilterCriteriaColumns> filterCriterias = objCtrlConditions.ListCriteria;
                if (filterCriterias != null && filterCriterias.Count > 0)
                {
                    foreach (FilterCriteriaColumns filterCriteria in filterCriterias)
                    {
                        if (filterCriteria.Condition == FilterCondition.Like)
                        {
                            SlnModelActionColumnInfo columnInfo = null;
                            // Criteria carry the column alias, so the source column is found by
                            // AliasName and not by ColumnName.
                            columnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                    { return info.AliasName.Trim().CompareTo(filterCriteria.ColumnName.Trim()) == 0; });
                            switch (columnInfo.DataType.Trim())
                            {
                                case "varchar":
                                case "nvarchar":
                                    // A CharacterMaximumLength of -1 marks a (max) column. For
                                    // those, Like is refused with a message such as the condition
                                    // "Like" and the type "nvarchar(max)". Other data types fall
                                    // through the switch and pass.
                                    if (columnInfo.CharacterMaximumLength == -1)
                                    {
                                        MessageBox.Show(string.Format(Resources.InvalidFilterOperation, filterCriteria.Condition.ToString().Trim(), columnInfo.DataType.Trim() + "(max)"), Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return false;
                                    }
                                    break;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// It loads the properties of the selected action.
        /// </summary>
        private void LoadProperties()
        {
            // Fills the property grid and the conditions grid for the selected action. In Add mode
            // it uses default properties and a generated name. In Update mode it uses the stored
            // step, resolves its source, loads the source columns and reloads the saved criteria.
            try
            {
                // Add all the Action Properties
                int iActionID = Convert.ToInt32(cbActions.SelectedValue);
                // Convert.ToInt32 turns a null SelectedValue into 0, so with no action selected
                // nothing is loaded.
                if (iActionID > 0)
                {
                    int? iActionIndex = null;
                    DataSet dsProperties = null;

                    BLModels objBLModel=new BLModels(GlobalVariables.InsightConnString);
                    // Loads the model's steps into dsModelActions. AddModelActionsList builds the
                    // SourceName choices from it.
                    dsModelActions = objBLModel.GetModelActions(ModelID, out iActionIndex);
                    pnlPropertyGrid.Controls.Add(objPropertyGrid);

                    if (Mode == EditModes.Add)
                    {
                        ActionName = objBLModelActions.GetNewModelActionName(modelID, iActionID, string.Empty);
                        // Passing null as the model-action ID requests the action's default
                        // properties, not the values of a stored step.
                        dsProperties = objBLModelActions.GetModelActionProperties(iActionID, null, null);
                        objPropertyGrid.SetProperties(dsProperties, false);
                        CustomProperty customPropertySourceName = objPropertyGrid.GetCustomProperty("SourceName");
                        if (customPropertySourceName != null)
                        {
                            AddModelActionsList("SourceName", dsModelActions, customPropertySourceName);
                        }
                        CustomProperty filterConditionProperty = objPropertyGrid.GetCustomProperty("FilterCriteria");
                        if (filterConditionProperty != null)
                        {
                            // FilterCriteria is hidden because the conditions grid edits it. The
                            // grid counts as having a source only if the defaults already carry
                            // criteria text.
                            filterConditionProperty.Visible = false;
                            if (filterConditionProperty.Value != null && filterConditionProperty.Value.ToString().Trim() != string.Empty)
                            {
                                objCtrlConditions.IsSourceSelected = true;
                            }
                            else
                            {
                                objCtrlConditions.IsSourceSelected = false;
                            }
                        }

                        CustomProperty customPropertyLogStatistics = objPropertyGrid.GetCustomProperty("LogStatistics");
                        // The default for LogStatistics comes from the model's global setting for
                        // this property ID.
                        string logStatisticsValue = objBLModelActions.GetGlobalSettingsValue(customPropertyLogStatistics.PropertyID, modelID);
                        if (customPropertyLogStatistics != null)
                        {
                            customPropertyLogStatistics.Value = logStatisticsValue;
                            // When the global setting is one of the two "Default" choices, the
                            // property is made read-only, so the step follows the model-wide
                            // choice.
                            if (customPropertyLogStatistics.Value.ToString() == "Default Log" || customPropertyLogStatistics.Value.ToString() == "Default Don't Log")
                            {
                                customPropertyLogStatistics.ReadOnly = true;
                            }
                        }

                        CustomProperty customPropertyLogResults = objPropertyGrid.GetCustomProperty("LogResults");
                        string logResultsValue = objBLModelActions.GetGlobalSettingsValue(customPropertyLogResults.PropertyID, modelID);
                        if (customPropertyLogResults != null)
                        {
                            customPropertyLogResults.Value = logResultsValue;
                            if (customPropertyLogResults.Value.ToString() == "Default Archive" || customPropertyLogResults.Value.ToString() == "Default Don't Archive")
                            {
                                customPropertyLogResults.ReadOnly = true;
                            }
                        }
                        // Resets the flag that the generated name set. Opening an Add editor and
                        // cancelling at once therefore does not ask for confirmation.
                        isDirty = false;
                    }
                    if (Mode == EditModes.Update)
                    {
                        // The ID goes through ToString and back to an int, which gives the same
                        // number.
                        SlnModelAction modelAction = objBLModelActions.GetSelectedModelAction(Convert.ToInt32(ModelActionID.ToString()));

                        if (modelAction != null)
                        {
                            this.ActionName = modelAction.ModelActionName.Trim();
                            this.ActionDescription = modelAction.ModelActionDescription.Trim();
                            // This time the properties are requested with the step's own ID, so
                            // the stored values are loaded.
                            dsProperties = objBLModelActions.GetModelActionProperties(iActionID, ModelActionID, null);
                            objPropertyGrid.SetProperties(dsProperties, false);

                            CustomProperty customPropertySourceName = objPropertyGrid.GetCustomProperty("SourceName");
                            if (customPropertySourceName != null)
                            {
                                AddModelActionsList("SourceName", dsModelActions, customPropertySourceName);
                            }
                            CustomProperty customPropertyLogStatistics = objPropertyGrid.GetCustomProperty("LogStatistics");
                            if (customPropertyLogStatistics != null)
                            {
                                if (customPropertyLogStatistics.Value.ToString() == "Default Log" || customPropertyLogStatistics.Value.ToString() == "Default Don't Log")
                                {
                                    customPropertyLogStatistics.ReadOnly = true;
                                }
                            }
                            CustomProperty customPropertyLogResults = objPropertyGrid.GetCustomProperty("LogResults");
                            if (customPropertyLogResults != null)
                            {
                                if (customPropertyLogResults.Value.ToString() == "Default Archive" || customPropertyLogResults.Value.ToString() == "Default Don't Archive")
                                {
                                    customPropertyLogResults.ReadOnly = true;
                                }
                            }

                            // After AddModelActionsList the SourceName value is the source's
                            // display name, or null when its stored ID is no longer offered. The
                            // name is resolved back to an ID here.
                            if (customPropertySourceName.Value != null)
                            {
                                // Gets the Columns of the Parent action
                                parentModelActionId = GetParentModelActionID(customPropertySourceName.Value.ToString().Trim(), customPropertySourceName);
                                // An ID of -1 means the name was not found. Then sourceColumnsList
                                // keeps its previous contents, which is empty for a newly built
                                // control.
                                if (parentModelActionId >= 0)
                                {
                                    sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);

                                    GetActionType(parentModelActionId);
                                    DataSet dsParentProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                                    if (dsParentProperties != null && dsParentProperties.Tables.Count > 0)
                                    {
                                        GetParentProperties(dsParentProperties);
                                    }
                                }

                                CustomProperty filterConditionProperty = objPropertyGrid.GetCustomProperty("FilterCriteria");
                                // An empty FilterCriteria means the step was saved in
                                // regular-expression form. The criterion is rebuilt from
                                // RegExColName and RegEx as one row in the same pipe layout:
                                // opening bracket, column, condition, value, closing bracket.
                                if (string.IsNullOrEmpty(filterConditionProperty.Value.ToString().Trim()))
                                {
                                    StringBuilder value = new StringBuilder();
                                    objPropertyGrid.GetCustomProperty("IsRegEx");
                                    CustomProperty regExColNameProperty = objPropertyGrid.GetCustomProperty("RegExColName");
                                    CustomProperty regExProperty = objPropertyGrid.GetCustomProperty("RegEx");
                                    // For example, RegExColName "Email" and RegEx "^a" give
                                    // "|Email|RegularExpression|^a|". The brackets are empty, and
                                    // the condition is the enum name.
                                    value.Append("|");
                                    value.Append(regExColNameProperty.Value.ToString().Trim());
                                    value.Append("|");
                                    value.Append(FilterCondition.RegularExpression.ToString());
                                    value.Append("|");
                                    value.Append(regExProperty.Value.ToString().Trim());
                                    value.Append("|");

                                    // From here on the RegEx property holds this composed string.
                                    // On save the RegEx value is rebuilt from the first criterion
                                    // instead of being read from this property.
                                    regExProperty.Value = value.ToString();
                                    objCtrlConditions.LoadFilterGrid(regExProperty.Value, sourceColumnsList);
                                    objCtrlConditions.IsSourceSelected = true;
                                }
                                else
                                {
                                    if (filterConditionProperty != null)
                                    {
                                        // The stored criteria string goes straight to the
                                        // conditions grid, together with the source columns needed
                                        // to match its column names.
                                        filterConditionProperty.Visible = false;
                                        objCtrlConditions.LoadFilterGrid(filterConditionProperty.Value, sourceColumnsList);
                                        objCtrlConditions.IsSourceSelected = true;
                                    }
                                    else
                                    {
                                        objCtrlConditions.IsSourceSelected = false;
                                    }
                                }
                            }
                            else
                            {
                                // Shown when the stored source ID matched none of the offered
                                // steps, so the step has no source to read columns from.
                                MessageBox.Show("Source Not available.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        // Marks the freshly loaded step as unedited, so Cancel closes without
                        // asking.
                        isDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It sets the Name Property of the Action.
        /// </summary>
        private void SetNameProperty()
        {
            // Copies the trimmed action name into the grid's "Name" property, if one exists.
            // btnSave_Click calls this first, so the name is serialized and validated with the
            // other properties.
            try
            {
                CustomProperty propName = objPropertyGrid.GetCustomProperty("Name");
                if (propName != null)
                {
                    propName.Value = ActionName.Trim();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #endregion Methods

        #region Events

        /// <summary>
        /// It fires when control is left.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            // Together with the two Leave handlers below, this sets the focus order: the
            // description goes to the property grid, the property grid to the conditions grid, and
            // Cancel back to the name box.
            objCtrlConditions.Focus();
        }

        private void txtActionDescription_Leave(object sender, EventArgs e)
        {
            objPropertyGrid.Focus();
        }
        private void btnCancel_Leave(object sender, EventArgs e)
        {
            txtActionName.Focus();
        }
        /// <summary>
        /// It updates the source column names.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Reacts to a change of SourceName. It resolves the new source name to an ID, loads
            // that step's columns and passes them to the conditions grid. Changes to other
            // properties only trigger the early-return check.
            try
            {
                // == on two object values compares references, so only the identical object
                // returns early. An equal value held in a different object goes on.
                if (e.ChangedItem.Value == e.OldValue)
                {
                    return;
                }
                // The descriptor is cast to CustomPropertyDescriptor to read the property's name.
                // A descriptor of another type throws, and the catch below shows it.
                string strName = ((CustomPropertyDescriptor)e.ChangedItem.PropertyDescriptor).Name;
                if (strName.Trim().Equals("SourceName"))
                {
                    // The grid is marked as having a source before the name is resolved, even if
                    // the lookup then finds no ID.
                    objCtrlConditions.IsSourceSelected = true;
                    CustomProperty customPropertySourceName = objPropertyGrid.GetCustomProperty("SourceName");
                    // A failed lookup stores -1 in parentModelActionId, and sourceColumnsList
                    // keeps the previous source's columns.
                    parentModelActionId = GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(), customPropertySourceName);
                    if (parentModelActionId >= 0)
                    {
                        sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);

                        DataSet dsParentProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                        if (dsParentProperties != null && dsParentProperties.Tables.Count > 0)
                        {
                            GetParentProperties(dsParentProperties);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It sets the value member of the actions list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                cbActions.ValueMember = "ActionID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It saves filtered column names.
        /// </summary>
        private void SaveColumnNames()
        {
            // Writes sourceColumnsList as the column info of this step. In Update mode the
            // existing rows are deleted first; in Add mode the step is new. An empty list does
            // nothing, so the stored rows stay as they were.
            try
            {
                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                {
                    // A new instance is made in a local variable that hides the field of the same
                    // name.
                    BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
                    if (Mode == EditModes.Update)
                    {
                        // Deleting before adding means a changed source replaces the old column
                        // set instead of being appended to it.
                        objBLModelActionColumnInfo.DeleteModelActionColumnInfo(ModelActionID);
                    }
                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                    {
                        // ModelActionID is already the new ID here in Add mode, because
                        // btnSave_Click calls this after AddModelAction. The string fields other
                        // than AliasName are trimmed directly, so they must not be null. A null
                        // AliasName is passed as null.
                        objBLModelActionColumnInfo.AddModelActionColumnInfo(ModelActionID, columnInfo.TableSchema.Trim(), columnInfo.TableName.Trim(),
                            columnInfo.ColumnName.Trim(), columnInfo.DataType.Trim(), columnInfo.ColumnDefault.Trim(), columnInfo.IsNullable.Trim(), columnInfo.CharacterMaximumLength,
                            columnInfo.NumericPrecision, columnInfo.NumericPrecisionRadix, columnInfo.NumericScale, columnInfo.AliasName == null ? null : columnInfo.AliasName.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// It saves all action parameters.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save runs in this order: copy the name into the grid, validate, serialize the
            // properties, check the "@" parameters, add or update the step, write its columns and
            // parameter links, then close. The finally block stamps the model's modified date on
            // every exit.
            try
            {
                SetNameProperty();
                // The && means the conditions grid is validated only after CheckNull passes.
                if (CheckNull() && objCtrlConditions.ValidateGrid())
                {
                    SlnParam objParam = null;
                    StringBuilder sbPropertyValue = new StringBuilder();
                    List<CustomProperty> properties = objPropertyGrid.GetAllProperties();
                    BindingList<FilterCriteriaColumns> filterCriterias = objCtrlConditions.ListCriteria;
                    if (properties != null && properties.Count > 0)
                    {
                        BLModels blModel = new BLModels(GlobalVariables.InsightConnString);
                        // The log table is named from the model and the action. For example, model
                        // "Sales" and action "Filter 1" give "Sales_Filter 1_Log".
                        SlnModel model = blModel.GetSelectedModel(modelID);
                        string tableName = model.ModelName.Trim() + "_" + this.ActionName.Trim() + "_Log";

                        int iCnt = 0;
                        foreach (CustomProperty property in properties)
                        {
                            // Each property is written as "PropertyID=value[;;]". For SourceName
                            // the parent ID is stored instead of the display name.
                            if (property.Name == "SourceName")
                            {
                                sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                sbPropertyValue.Append("=");
                                sbPropertyValue.Append(parentModelActionId);
                                sbPropertyValue.Append("[;;]");
                            }
                            else if (property.Name == "IsRegEx")
                            {
                                // IsRegEx, RegExColName and RegEx are written only when the first
                                // criterion is a regular expression, and FilterCriteria only when
                                // it is not. So a saved step holds one form or the other.
                                if (filterCriterias[0].Condition == FilterCondition.RegularExpression)
                                {
                                    sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                    sbPropertyValue.Append("=");
                                    sbPropertyValue.Append("True");
                                    sbPropertyValue.Append("[;;]");
                                }
                            }
                            else if (property.Name == "RegExColName")
                            {
                                if (filterCriterias[0].Condition == FilterCondition.RegularExpression)
                                {
                                    sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                    sbPropertyValue.Append("=");
                                    sbPropertyValue.Append(filterCriterias[0].ColumnName.Trim());
                                    sbPropertyValue.Append("[;;]");
                                }
                            }
                            else if (property.Name == "RegEx")
                            {
                                if (filterCriterias[0].Condition == FilterCondition.RegularExpression)
                                {
                                    sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                    sbPropertyValue.Append("=");
                                    // A value starting with "@" names a parameter and is written
                                    // as "@[User::name]". For example, "@MinDate" gives
                                    // "@[User::MinDate]".
                                    if (filterCriterias[0].EnteredValue.Trim().StartsWith("@"))
                                    {
                                        sbPropertyValue.Append("@[User::" + filterCriterias[0].EnteredValue.Trim().Remove(0, 1) + "]");
                                    }
                                    else
                                    {
                                        sbPropertyValue.Append(filterCriterias[0].EnteredValue.Trim());
                                    }
                                    sbPropertyValue.Append("[;;]");
                                }
                            }
                            else if (property.Name == "FilterCriteria")
                            {
                                // Each criterion becomes "open|column|operator|value|close". Every
                                // criterion except the last also gets "|" plus its Clause and ";",
                                // and one "[;;]" closes the whole list.
                                if (filterCriterias[0].Condition != FilterCondition.RegularExpression)
                                {
                                    sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                    sbPropertyValue.Append("=");
                                    if (filterCriterias != null && filterCriterias.Count > 0)
                                    {
                                        int iIndex = 0;
                                        foreach (FilterCriteriaColumns criterion in filterCriterias)
                                        {
                                            // An empty bracket adds nothing, so the field between
                                            // the separators stays empty.
                                            if (string.IsNullOrEmpty(criterion.OpeningBracket))
                                            {
                                                sbPropertyValue.Append("");
                                            }
                                            else
                                            {
                                                sbPropertyValue.Append(criterion.OpeningBracket.ToString());
                                            }
                                            sbPropertyValue.Append("|");

                                            // Get Data type of the selected column
                                            SlnModelActionColumnInfo columnInfo = null;
                                            // Criteria carry aliases, but the real ColumnName is
                                            // what goes into the text, found through the alias.
                                            columnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                                        { return info.AliasName.Trim().CompareTo(criterion.ColumnName.Trim()) == 0; });
                                            // For =, <>, < and > on a char column, the column is
                                            // wrapped in TRIM(...), because char values are fixed
                                            // length and padded with spaces. For example, "Code"
                                            // becomes "TRIM(Code)". Other conditions and types use
                                            // the plain name.
                                            if (criterion.Condition == FilterCondition.EqualTo || criterion.Condition == FilterCondition.NotEqualTo
                                                 || criterion.Condition == FilterCondition.LessThan || criterion.Condition == FilterCondition.GreaterThan)
                                            {
                                                if (columnInfo.DataType.Trim().Equals("char"))
                                                {
                                                    sbPropertyValue.Append("TRIM(" + columnInfo.ColumnName.Trim() + ")");
                                                }
                                                else
                                                {
                                                    sbPropertyValue.Append(columnInfo.ColumnName.Trim());
                                                }
                                            }
                                            else
                                            {
                                                sbPropertyValue.Append(columnInfo.ColumnName.Trim());
                                            }

                                            sbPropertyValue.Append("|");
                                            // The operator field is the string that
                                            // StringValueAttribute attaches to the FilterCondition
                                            // value.
                                            sbPropertyValue.Append(StringValueAttribute.GetStringValue(criterion.Condition));

                                            sbPropertyValue.Append("|");

                                            // Like is written in the value field as a FINDSTRING
                                            // test. For example, column Name with "ab" gives
                                            // FINDSTRING(Name, "ab", 1)>0, and "@p" gives
                                            // FINDSTRING(Name, @[User::p], 1)>0.
                                            if (criterion.Condition == FilterCondition.Like)
                                            {
                                                SlnModelActionColumnInfo likeColumnInfo = null;
                                                likeColumnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                                        { return info.AliasName.Trim().CompareTo(criterion.ColumnName.Trim()) == 0; });

                                                if (criterion.EnteredValue.Trim().StartsWith("@"))
                                                {
                                                    sbPropertyValue.Append("FINDSTRING(" + likeColumnInfo.ColumnName.Trim() + ", @[User::" + criterion.EnteredValue.Trim().Remove(0, 1) + "], 1)>0");
                                                }
                                                else
                                                {
                                                    sbPropertyValue.Append("FINDSTRING(" + likeColumnInfo.ColumnName.Trim() + ", \"" + criterion.EnteredValue.Trim() + "\", 1)>0");
                                                }
                                            }
                                            else if (criterion.Condition == FilterCondition.IsNull)
                                            {
                                                // For IsNull and IsNotNull the entered value is
                                                // ignored, and the test is written as ISNULL(column)
                                                // compared with True or False.
                                                sbPropertyValue.Append("ISNULL(" + columnInfo.ColumnName.Trim() + ") == True");
                                            }
                                            else if (criterion.Condition == FilterCondition.IsNotNull)
                                            {
                                                sbPropertyValue.Append("ISNULL(" + columnInfo.ColumnName.Trim() + ") == False");
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // A missing or blank value is written as the literal
                                                    // token "<NULL>".
                                                    if (criterion.EnteredValue == null || criterion.EnteredValue.Trim() == string.Empty)
                                                    {
                                                        sbPropertyValue.Append("<NULL>");
                                                    }
                                                    else
                                                    {
                                                        DateTime? dtDate = null;
                                                        if (columnInfo.DataType.Trim().Equals("datetime") || columnInfo.DataType.Trim().Equals("smalldatetime"))
                                                        {
                                                            if (!criterion.EnteredValue.Trim().StartsWith("@"))
                                                            {
                                                                // DateTime.Parse runs before anything is appended
                                                                // for this value. If it throws FormatException, the
                                                                // handler below appends only the raw text, with no
                                                                // partial output. Parsing uses the current culture,
                                                                // and the text below is written in the invariant
                                                                // yyyy-MM-dd HH:mm:ss form. For example,
                                                                // "2020-01-31" is emitted as
                                                                // (DT_DBTIMESTAMP)("2020-01-31 00:00:00").
                                                                dtDate = DateTime.Parse(criterion.EnteredValue.Trim());
                                                            }
                                                            // A parameter reference on a date column skips
                                                            // parsing and is written in the @[User::name] form.
                                                            if (criterion.EnteredValue.Trim().StartsWith("@"))
                                                            {
                                                                sbPropertyValue.Append("@[User::" + criterion.EnteredValue.Trim().Remove(0, 1) + "]");
                                                            }
                                                            else
                                                            {
                                                                sbPropertyValue.Append("(DT_DBTIMESTAMP)(\"" + dtDate.Value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "\")");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (criterion.EnteredValue.Trim().StartsWith("@"))
                                                            {
                                                                sbPropertyValue.Append("@[User::" + criterion.EnteredValue.Trim().Remove(0, 1) + "]");
                                                            }
                                                            else
                                                            {
                                                                // Values for other types are written as trimmed
                                                                // text, without quotes.
                                                                sbPropertyValue.Append(criterion.EnteredValue.Trim());
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (FormatException)
                                                {
                                                    sbPropertyValue.Append(criterion.EnteredValue.Trim());
                                                }
                                            }
                                            // For example, with no brackets, column Amount and
                                            // value 5, a middle criterion ends "|5||" plus its
                                            // Clause and ";", and the last one ends "|5|".
                                            if (iIndex < filterCriterias.Count - 1)
                                            {
                                                sbPropertyValue.Append("|");
                                                if (!string.IsNullOrEmpty(criterion.ClosingBracket))
                                                {
                                                    sbPropertyValue.Append(criterion.ClosingBracket.ToString());
                                                }
                                                else
                                                {
                                                    sbPropertyValue.Append("");
                                                }
                                                sbPropertyValue.Append("|");
                                                sbPropertyValue.Append(criterion.Clause.ToString());
                                                sbPropertyValue.Append(";");
                                            }
                                            else
                                            {
                                                sbPropertyValue.Append("|");
                                                if (!string.IsNullOrEmpty(criterion.ClosingBracket))
                                                {
                                                    sbPropertyValue.Append(criterion.ClosingBracket.ToString());
                                                }
                                                else
                                                {
                                                    sbPropertyValue.Append("");
                                                }
                                            }
                                            iIndex++;
                                        }
                                    }
                                    sbPropertyValue.Append("[;;]");
                                }
                            }
                            else if (property.Name == "LogTableScript")
                            {
                                // Stores a script that drops the log table if it exists and
                                // creates it with one column per source column. If there are no
                                // source columns, the value is left empty.
                                sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                sbPropertyValue.Append("=");
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    // Doubling "]" keeps the name inside its square brackets; for
                                    // example, "A]B" becomes "[A]]B]". The copy inside N'...' also
                                    // doubles "'" for the string literal.
                                    string safeTableName = tableName.Trim().Replace("]", "]]");
                                    string strDrop = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + safeTableName.Replace("'", "''") + "]') AND type in (N'U')) DROP TABLE [" + safeTableName + "]\n";
                                    StringBuilder strCreate = new StringBuilder(strDrop + "CREATE TABLE ");
                                    strCreate.Append("[" + safeTableName + "] (");
                                    int iCount = 0;
                                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                                    {
                                        strCreate.Append("[" + columnInfo.ColumnName.Trim().Replace("]", "]]") + "] " + columnInfo.DataType.Trim());
                                        // CharacterMaximumLength is nullable, and a null length
                                        // adds no suffix. For example, varchar length 50 gives
                                        // "[Name] varchar(50) ".
                                        if (columnInfo.CharacterMaximumLength != null && columnInfo.CharacterMaximumLength > 0)
                                        {
                                            strCreate.Append("(" + columnInfo.CharacterMaximumLength.Value.ToString() + ") ");
                                        }
                                        // numeric and decimal get precision and scale, for example
                                        // "decimal(10, 2) ". A string type with length -1 gets
                                        // "(max) ", for example "nvarchar(max) ".
                                        if (columnInfo.DataType == "numeric" || columnInfo.DataType == "decimal")
                                        {
                                            strCreate.Append("(" + columnInfo.NumericPrecision.Value.ToString() + ", " + columnInfo.NumericScale.Value.ToString() + ") ");
                                        }
                                        else if (columnInfo.DataType == "varchar" || columnInfo.DataType == "nvarchar" || columnInfo.DataType == "char" || columnInfo.DataType == "nchar")
                                        {
                                            if (columnInfo.CharacterMaximumLength == -1)
                                            {
                                                strCreate.Append("(");
                                                strCreate.Append("max");
                                                strCreate.Append(") ");
                                            }
                                        }
                                        // Adds ", " after every column except the last, so the
                                        // column list closes cleanly with the ")" that follows.
                                        if (iCount < sourceColumnsList.Count - 1)
                                        {
                                            strCreate.Append(", ");
                                        }
                                        iCount++;
                                    }
                                    strCreate.Append(")");
                                    sbPropertyValue.Append(strCreate.ToString().Trim());
                                }
                                sbPropertyValue.Append("[;;]");
                            }
                            else if (property.Name == "LogColumnMap")
                            {
                                sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                sbPropertyValue.Append("=");
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    StringBuilder sbValue = new StringBuilder();
                                    int iCount = 0;
                                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                                    {
                                        // Each source column maps to a log column of the same
                                        // name. For example, A and B give "A|A;B|B".
                                        sbValue.Append(columnInfo.ColumnName.Trim() + "|" + columnInfo.ColumnName.Trim());
                                        if (iCount < sourceColumnsList.Count - 1)
                                        {
                                            sbValue.Append(";");
                                        }
                                        iCount++;
                                    }
                                    sbPropertyValue.Append(sbValue.ToString().Trim());
                                }
                                sbPropertyValue.Append("[;;]");
                            }
                            else if (property.Name == "LogTableName")
                            {
                                sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                sbPropertyValue.Append("=");
                                // The log table name is stored bracketed and escaped the same way
                                // as in the script.
                                sbPropertyValue.Append("[" + tableName.Trim().Replace("]", "]]") + "]");
                                sbPropertyValue.Append("[;;]");
                            }
                            else if (property.Name == "LogConnectionString")
                            {
                                sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                sbPropertyValue.Append("=");
                                // The log connection string is looked up for this model, not taken
                                // from the property grid.
                                sbPropertyValue.Append(GlobalFunctions.GetLogConnectionString(ModelID));
                                sbPropertyValue.Append("[;;]");
                            }
                            else
                            {
                                sbPropertyValue.Append(property.PropertyID.ToString().Trim());
                                sbPropertyValue.Append("=");
                                // Every other property is stored as its current value's text.
                                sbPropertyValue.Append(property.Value.ToString());
                                sbPropertyValue.Append("[;;]");
                            }
                            if (iCnt < properties.Count - 1)
                            {
                                iCnt++;
                            }
                        }
                    }

                    // Collects the IDs of the parameters that the criteria reference, each
                    // followed by a comma, for example "4,9,".
                    StringBuilder paramIds = new StringBuilder();

                    int invalidParamCount = 0;
                    #region To get Parameter Ids.

                    foreach (FilterCriteriaColumns criterion in filterCriterias)
                    {
                        if (criterion.EnteredValue != null && criterion.EnteredValue.Trim().StartsWith("@"))
                        {
                            if (lstParams == null)
                                lstParams = objBLModelActions.GetActionParameters(modelActionID, modelID, (int)CommonCode.ParamGroupName.All);

                            // The "@" is removed and the remaining name must equal a parameter
                            // name exactly. objParam is overwritten on each "@" criterion.
                            objParam = lstParams.Find(delegate(SlnParam param) { return param.Name.CompareTo(criterion.EnteredValue.Trim().Remove(0, 1)) == 0; });
                            if (objParam == null)
                            {
                                invalidParamCount++;
                            }
                            else
                            {
                                paramIds.Append(objParam.ID);
                                paramIds.Append(",");
                            }

                        }
                    }

                    #endregion

                    // A single unknown parameter stops the save before anything is written. The
                    // finally block still stamps the modified date.
                    if (invalidParamCount > 0)
                    {
                        MessageBox.Show(Resources.FilterParameterCheck, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (Mode == EditModes.Add)
                    {
                        // In Add mode the returned ID replaces ModelActionID, and both the column
                        // info and the parameter link use it. A blank description is stored as
                        // null.
                        ModelActionID = objBLModelActions.AddModelAction(ModelID, Convert.ToInt16(cbActions.SelectedValue), this.ActionName.Trim(), ((ActionDescription == null || ActionDescription.Trim().Equals(string.Empty)) ? null : ActionDescription.Trim()),
                        GlobalVariables.User, sbPropertyValue.ToString(), parentModelActionId, null);
                    }
                    else
                    {
                        objBLModelActions.UpdateModelAction(ModelID, ModelActionID, this.ActionName.Trim(), this.ActionDescription.Trim(), GlobalVariables.User, sbPropertyValue.ToString(), parentModelActionId);
                    }
                    // Runs after the add or update, so the column rows are keyed by the final ID.
                    SaveColumnNames();
                    if (objParam != null)
                    {
                        BLModelParam objBLModelParam = new BLModelParam(GlobalVariables.InsightConnString);
                        objBLModelParam.AddModelParam(modelID, objParam.ID, modelActionID, paramIds.ToString(), Convert.ToInt32(cbActions.SelectedValue));
                    }

                    // Merges the conditions grid's edits into isDirty, so after closing the host
                    // can see whether anything changed.
                    isDirty = isDirty || objCtrlConditions.IsDirty;
                    this.IsCancelled = false; // Mono closes a modal form at once, so the editor must see the save before Close.
                    this.ParentForm.Close();
                }
                IsCancelled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // Runs on every exit path: success, failed validation, the unknown-parameter
                // return and exceptions.
                blModels.SetModelModifiedDate(this.ModelID);
            }
        }

        /// <summary>
        /// It closes the User Control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Marks the editor as cancelled. If the name, description or conditions were edited,
            // the user must confirm with OK before the form closes; Cancel leaves it open. With no
            // edits it closes at once.
            try
            {
                IsCancelled = true;
                if (isDirty || objCtrlConditions.IsDirty)
                {
                    DialogResult dialogResult = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.OK)
                    {
                        this.ParentForm.Close();
                    }
                    if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    this.ParentForm.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtActionName_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        /// <summary>
        /// Sets the Source Property.
        /// </summary>
        /// <param name="strSourceName"></param>
        public void SetSourceProperty(string strSourceName)
        {
            // Lets a host preset the source by display name. It runs the same steps as a
            // SourceName change in the grid: mark the source as selected, resolve the ID, load the
            // columns and refresh the conditions grid. It does not set isDirty. This method has no
            // try/catch, so exceptions from the lookups reach the caller.
            CustomProperty customPropertySourceName = objPropertyGrid.GetCustomProperty("SourceName");
            if (customPropertySourceName != null)
            {
                customPropertySourceName.Value = strSourceName;
                objCtrlConditions.IsSourceSelected = true;
                // If the name is not in the drop-down, parentModelActionId becomes -1 and the
                // previous columns stay.
                parentModelActionId = GetParentModelActionID(strSourceName.Trim(), customPropertySourceName);
                if (parentModelActionId >= 0)
                {
                    sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                    DataSet dsParentProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                    if (dsParentProperties != null && dsParentProperties.Tables.Count > 0)
                    {
                        GetParentProperties(dsParentProperties);
                    }
                }
            }
        }
        #endregion Events
    }
}
