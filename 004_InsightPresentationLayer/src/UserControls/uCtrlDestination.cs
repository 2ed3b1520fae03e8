using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;

namespace Insight.PresentationLayer.UserControls
{
    public partial class uCtrlDestination : UserControl
    {
        /// <summary>
        /// Set when the user picks the NewConnection entry; LoadProperties then selects the
        /// connection just before that appended entry, and OpenNewConnection clears it again when
        /// its dialog is cancelled.
        /// </summary>
        private bool isNewConnection;
        /// <summary>
        /// Add or Update. Chooses the branch of LoadProperties, whether Save calls AddModelAction
        /// or UpdateModelAction, and whether SaveColumnNames deletes the stored column rows before
        /// writing them.
        /// </summary>
        private EditModes mode;
        /// <summary>
        /// Becomes OnSelectChange on the first property edit handled by
        /// objPropertyGrid_PropertyValueChanged and is not reset here; from then on AddServersList
        /// blanks the property value whenever it refills a list.
        /// </summary>
        private EditModes onSelectMode;
        /// <summary>
        /// Backs ModelActionID. In Add mode Save replaces it with the ID returned by
        /// AddModelAction, before SaveColumnNames and AddModelParam use it as their key.
        /// </summary>
        private int modelActionID;
        private int modelID;
        /// <summary>
        /// Built by the Mode setter, not by InitializeComponent, so nothing may touch it before
        /// Mode has been set; each set of Mode replaces it with a new instance.
        /// </summary>
        private PropertyGridControl objPropertyGrid;
        /// <summary>
        /// All actions of the model from GetModelActions; AddModelActionsList turns its first table
        /// into the SourceName choices.
        /// </summary>
        private DataSet dsModelActions;
        /// <summary>
        /// ID of the chosen source action, found by GetParentModelActionID from the source name; -1
        /// when the name is not in the list. Save writes this ID, not the name, as the SourceName
        /// value, and LoadSourceColumnInfo loads this action's columns.
        /// </summary>
        private int parentModelActionId;
        private string actionDescription;
        /// <summary>
        /// Set by the ActionName and ActionDescription setters, by any grid cell edit and by
        /// connection, table and source changes; LoadProperties clears it at the end of each
        /// branch. btnCancel_Click asks for confirmation only while it is true.
        /// </summary>
        public bool isDirty;
        /// <summary>
        /// True after the user picks CreateNewTable for the destination table. Then LoadColumnsGrid
        /// skips the destination schema lookup and offers the source columns as destinations, and
        /// Save builds and runs a CREATE TABLE from sourceColumnsList.
        /// </summary>
        private bool newDestinationTable;
        /// <summary>
        /// True while LoadProperties runs. It stops dgvColumns_CellValueChanged from checking
        /// cells, lets LoadColumnsGrid apply the stored mapping string, and makes SetMatchingColumn
        /// clear newDestinationTable.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Table-name parameters of the action, refreshed by each AddServersList call; Save looks
        /// up the chosen parameter here by name.
        /// </summary>
        private List<SlnParam> lstParams;
        /// <summary>
        /// Width handed to GlobalFunctions.SetGridColumnWidths when LoadColumnsGrid finishes the
        /// grid; set through ColumnWidth.
        /// </summary>
        private int iColumnWidth;

        /// <summary>
        /// Business-layer objects for actions, model actions and connections, all built on
        /// GlobalVariables.InsightConnString when the control is constructed.
        /// </summary>
        private BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);
        private BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        private BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        /// <summary>
        /// Starts empty rather than null because the ActionName setter calls Equals on it.
        /// </summary>
        private string actionName = String.Empty;
        /// <summary>
        /// Collects DataSource, InitialCatalog, Provider and Authentication of the destination as
        /// connections are loaded or picked. Every SqlConnection string here is concatenated from
        /// it, CreateConnectionstring copies it into the ConnectionString property, and Save passes
        /// Authentication on only when it starts with "User ID=".
        /// </summary>
        DataConnection objDataConnection = new DataConnection();
        /// <summary>
        /// Shared connection reused by TableExists, which sets its connection string only while it
        /// is not open.
        /// </summary>
        SqlConnection destinationConnection = new SqlConnection();

        /// <summary>
        /// Columns of the source action, reloaded by LoadSourceColumnInfo with a placeholder entry
        /// at index 0; grid row r-1 shows entry r, and the loops that build SQL or strings skip the
        /// placeholder.
        /// </summary>
        private List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Columns of the chosen existing table in ordinal order with a placeholder appended last,
        /// or, for a new table, the very same list object as sourceColumnsList.
        /// </summary>
        private List<SlnModelActionColumnInfo> destinationColumnsList = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Used by the finally block of btnSave_Click; Save and LoadProperties create local
        /// BLModels instances of their own.
        /// </summary>
        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);

        /// <summary>
        /// The call order matters: Mode must run before objPropertyGrid is used, the action type
        /// must be selected before LoadProperties reads cbActions.SelectedValue, and ModelID and
        /// ModelActionID must already be set when LoadProperties queries by them.
        /// </summary>
        public uCtrlDestination(Common.EditModes mode, int modelActionID, int modelID)
        {
            InitializeComponent();

            // With the default update mode the bindings write the box text into ActionName and
            // ActionDescription when the box is validated, so typing reaches the properties, and
            // isDirty, only once focus moves to a control that causes validation.
            txtActionName.DataBindings.Add("Text", this, "ActionName");
            txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");
            ModelActionID = modelActionID;
            ModelID = modelID;
            // Creates objPropertyGrid, wires its PropertyValueChanged and Leave handlers and binds
            // cbActions to the meta-actions.
            Mode = mode;
            
            objPropertyGrid.Dock = DockStyle.Fill;
            // The property grid fills the right-hand panel of scMain, beside the name, description
            // and mapping controls.
            pnlPropertyGrid.Controls.Add(objPropertyGrid);
            // If no meta-action is named ComponentTypeDestination nothing is selected,
            // SelectedValue converts to 0 and LoadProperties loads nothing.
            SetSelectedAction();
            LoadProperties();
            cbActions.Focus();
        }

        /// <summary>
        /// Together with the two Leave handlers below this forms a focus cycle: leaving the
        /// description goes to the property grid, leaving the property grid goes to the mapping
        /// grid, and leaving Cancel returns to the name box. The property grid sits in the other
        /// panel, so these handlers splice it in between description and mapping grid.
        /// </summary>
        void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            dgvColumns.Focus();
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
        /// Resets ValueMember to the literal column name ActionID on every selection change, while
        /// ListMetaActions sets it from GlobalConstants.CbItemValueMember.
        /// </summary>
        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbActions.ValueMember = "ActionID";
        }

        /// <summary>
        /// Clicking Save validates the focused text box first, so its text reaches ActionName or
        /// ActionDescription through the bindings before this runs. The steps run in order: fill
        /// the hidden ConnectionString and ActionName properties, validate, create a new table when
        /// asked, serialise the properties, add or update the action, store column info and the
        /// table-name parameter, then close the form.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs before CheckNull, which rejects any property whose value is null, hidden
                // ones included; the connection string and, next, the action name are filled here
                // so those hidden properties pass.
                CreateConnectionstring();
                SetNameProperty();

                // When a check fails nothing below runs and the form stays open; the finally block
                // still runs.
                if (CheckNull())
                {
                    if (newDestinationTable)
                    {
                        StringBuilder sbCreateTableColumns = new StringBuilder();

                        int iCounter = 0;
                        string schema = null;
                        string destinationTableName = null;
                        string destinationDatabaseName = null;
                        string destinationServerName = null;

                        // Builds the column list for CREATE TABLE from every non-placeholder
                        // source column: "[name] type " plus "(len) " for a positive length,
                        // "(precision, scale) " for numeric and decimal, "(max) " for character
                        // types of length -1, and a comma after each entry but the last. With
                        // [placeholder, Id int, Name nvarchar 50, Notes nvarchar -1] the text is
                        // "[Id] int ,[Name] nvarchar (50) ,[Notes] nvarchar (max) ".
                        foreach (SlnModelActionColumnInfo column in sourceColumnsList)
                        {
                            if (column.ColumnName.Trim() != GlobalConstants.DefaultComboboxnNullText)
                            {
                                sbCreateTableColumns.Append("[" + column.ColumnName + "] " + column.DataType + " ");
                                if (column.CharacterMaximumLength != null)
                                {
                                    if (column.CharacterMaximumLength > 0)
                                        sbCreateTableColumns.Append("(" + column.CharacterMaximumLength.Value.ToString() + ") ");
                                }
                                if (column.DataType == "numeric" || column.DataType == "decimal")
                                {
                                    sbCreateTableColumns.Append("(" + column.NumericPrecision.Value.ToString() + ", " + column.NumericScale.Value.ToString() + ") ");
                                }
                                else if (column.DataType == "varchar" || column.DataType == "nvarchar" || column.DataType == "char" || column.DataType == "nchar")
                                {
                                    if (column.CharacterMaximumLength == -1)
                                    {
                                        sbCreateTableColumns.Append("(");
                                        sbCreateTableColumns.Append("max");
                                        sbCreateTableColumns.Append(") ");
                                    }
                                }
                                // iCounter also counts the placeholder, so comparing with Count -
                                // 1 singles out the final list entry; with the placeholder at
                                // index 0 that is the last real column, where the names below are
                                // read.
                                if (iCounter < (sourceColumnsList.Count - 1))
                                {
                                    sbCreateTableColumns.Append(",");
                                }
                                else
                                {
                                    // Schema, table, database and server names are read once, on
                                    // the last entry. The schema of the last source column is passed
                                    // on, but the table is created in dbo. A table name containing a
                                    // Dot keeps only its second part: "sales.Orders" gives "Orders".
                                    schema = column.TableSchema;
                                    CustomProperty tableNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);
                                    if (tableNameProperty != null)
                                    {
                                        if (tableNameProperty.Value.ToString().Contains(GlobalConstants.Dot))
                                        {
                                            string[] splittedTableName = tableNameProperty.Value.ToString().Trim().Split(GlobalConstants.DotChar);
                                            if (splittedTableName.Length > 1)
                                                destinationTableName = splittedTableName[1];
                                        }
                                        else
                                        {
                                            destinationTableName = tableNameProperty.Value.ToString();
                                        }
                                    }
                                    CustomProperty destDBNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationDatabaseName);
                                    if (destDBNameProperty != null)
                                        destinationDatabaseName = destDBNameProperty.Value.ToString();
                                    CustomProperty destServerNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationServerName);
                                    if (destServerNameProperty != null)
                                        destinationServerName = destServerNameProperty.Value.ToString();
                                }
                            }
                            iCounter++;
                        }

                        // No CREATE TABLE is sent when only the placeholder was present.
                        // Credentials go along only for a SQL login, that is when Authentication
                        // starts with "User ID="; otherwise null is passed.
                        if (sbCreateTableColumns != null && sbCreateTableColumns.Length > 0)
                            objBLModelActions.CreateNewDestinationTable(destinationServerName, destinationDatabaseName, schema, destinationTableName, sbCreateTableColumns.ToString(), objDataConnection.Authentication.StartsWith("User ID=") ? objDataConnection.Authentication : null);
                    }

                    // Every grid property becomes PropertyID, EqualsCharacter, value, and
                    // LineSeparator joins them. Most values are written as shown in the grid; the
                    // branches below replace the source name with its ID and generate the table
                    // name, column map and log settings.
                    StringBuilder modelActionProperties = new StringBuilder();
                    List<CustomProperty> properties = objPropertyGrid.GetAllProperties();

                    if (properties != null && properties.Count > 0)
                    {
                        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                        SlnModel model = objBLModels.GetSelectedModel(modelID);
                        // The log table name is model name, "_", action name and "_Log", so model
                        // "Sales" with action "Load" gives "Sales_Load_Log"; the log script and
                        // the LogTableName property both use it.
                        string logTableName = model.ModelName.Trim() + "_" + ActionName.Trim() + "_Log";

                        int propertyCounter = 0;

                        foreach (CustomProperty property in properties)
                        {
                            modelActionProperties.Append(property.PropertyID.ToString().Trim());
                            modelActionProperties.Append(GlobalConstants.EqualsCharacter);

                            if (property.Name == GlobalConstants.ComponentPropertySourceName)
                            {
                                // The stored source value is the parent action ID;
                                // AddModelActionsList turns that ID back into a name when the
                                // action is edited again.
                                modelActionProperties.Append(parentModelActionId);
                            }
                            else if (property.Name == GlobalConstants.ComponentPropertyDestinationTableName)
                            {
                                // A parameter entry is stored as PackageUserVariableStart followed
                                // by the name without ParameterSymbol; LoadProperties turns that
                                // prefix back into ParameterSymbol. Names containing Dot are kept
                                // as they are, and bare names get DefaultSchemaName and Dot in
                                // front.
                                if (property.Value.ToString().StartsWith(GlobalConstants.ParameterSymbol))
                                {
                                    modelActionProperties.Append(GlobalConstants.PackageUserVariableStart + property.Value.ToString().Trim().Remove(0, 1));
                                }
                                else if (property.Value.ToString().Contains(GlobalConstants.Dot))
                                {
                                    modelActionProperties.Append(property.Value.ToString());
                                }
                                else
                                {
                                    modelActionProperties.Append(GlobalConstants.DefaultSchemaName + GlobalConstants.Dot + property.Value.ToString());
                                }
                            }
                            else if (property.Name == GlobalConstants.ComponentPropertyMappedColumns)
                            {
                                int destinationPropertyCount = 0;

                                // Only rows whose destination cell is set and not the placeholder
                                // are written, as source ColumnName, Pipe, destination, Semicolon;
                                // the source entry is found by the alias in cell 0, first match
                                // winning. Rows A to X and B to the placeholder, with A being
                                // column a, give a, Pipe, X, Semicolon.
                                foreach (DataGridViewRow dgRow in dgvColumns.Rows)
                                {
                                    if (dgRow.Cells[1].Value != null && dgRow.Cells[1].Value.ToString() != GlobalConstants.DefaultComboboxnNullText)
                                    {
                                        SlnModelActionColumnInfo sourceColumnName = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                        {
                                            return info.AliasName.Trim().CompareTo(dgRow.Cells[0].Value.ToString().Trim()) == 0;
                                        });

                                        modelActionProperties.Append(sourceColumnName.ColumnName.Trim());
                                        modelActionProperties.Append(GlobalConstants.Pipe);
                                        modelActionProperties.Append(dgRow.Cells[1].Value.ToString().Trim());

                                        modelActionProperties.Append(GlobalConstants.Semicolon);
                                        destinationPropertyCount++;
                                    }
                                }

                                // Drops the trailing Semicolon. CheckNull has already required at
                                // least one mapped row, so the removed character is that separator
                                // and not the EqualsCharacter written before the value.
                                modelActionProperties = modelActionProperties.Remove(modelActionProperties.Length - 1, 1);
                            }
                            else if (property.Name == GlobalConstants.ComponentPropertyLogTableScript)
                            {
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    // The log table is dropped if present and recreated with one
                                    // column per source column. Column names are unbracketed
                                    // and joined with CommaWithBlankSpace.
                                    string dropScript = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + logTableName.Trim() + "]') AND type in (N'U')) DROP TABLE [" + logTableName.Trim() + "]\n";
                                    StringBuilder sbTableCreator = new StringBuilder(dropScript + "CREATE TABLE ");
                                    sbTableCreator.Append("[" + logTableName.Trim() + "] (");

                                    int iCounter = 0;
                                    // Column definitions follow the CREATE TABLE text above except
                                    // that names are not bracketed and entries are joined by
                                    // CommaWithBlankSpace; the placeholder is skipped but counted
                                    // so the last-entry test still lines up. [placeholder, Id int,
                                    // Code char 3] yields "Id int", CommaWithBlankSpace, "Code
                                    // char(3) " and the closing bracket.
                                    foreach (SlnModelActionColumnInfo column in sourceColumnsList)
                                    {
                                        // This skips the placeholder entry at index 0.
                                        if (column.ColumnName.Trim() == GlobalConstants.DefaultComboboxnNullText)
                                        {
                                            iCounter++;
                                            continue;
                                        }
                                        sbTableCreator.Append(column.ColumnName.Trim() + " " + column.DataType.Trim());
                                        if (column.CharacterMaximumLength != null)
                                        {
                                            if (column.CharacterMaximumLength > 0)
                                                sbTableCreator.Append("(" + column.CharacterMaximumLength.Value.ToString() + ") ");
                                        }
                                        if (column.DataType == "numeric" || column.DataType == "decimal")
                                        {
                                            sbTableCreator.Append("(" + column.NumericPrecision.Value.ToString() + ", " + column.NumericScale.Value.ToString() + ") ");
                                        }
                                        else if (column.DataType == "varchar" || column.DataType == "nvarchar" || column.DataType == "char" || column.DataType == "nchar")
                                        {
                                            if (column.CharacterMaximumLength == -1)
                                            {
                                                sbTableCreator.Append("(");
                                                sbTableCreator.Append("max");
                                                sbTableCreator.Append(") ");
                                            }
                                        }

                                        if (iCounter < (sourceColumnsList.Count - 1))
                                        {
                                            sbTableCreator.Append(GlobalConstants.CommaWithBlankSpace);
                                        }
                                        iCounter++;
                                    }

                                    // The whole drop-and-create script becomes this single
                                    // property value, trimmed at both ends.
                                    sbTableCreator.Append(")");
                                    modelActionProperties.Append(sbTableCreator.ToString().Trim());
                                }                                
                            }
                            else if (property.Name == GlobalConstants.ComponentPropertyLogColumnMap)
                            {
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    // Maps each real source column to a log column of the same
                                    // name: [placeholder, Id, Name] gives Id, Pipe, Id, Semicolon,
                                    // Name, Pipe, Name, with no separator after the last.
                                    StringBuilder sbColumnMapper = new StringBuilder();
                                    int iCounter = 0;
                                    foreach (SlnModelActionColumnInfo column in sourceColumnsList)
                                    {
                                        // This skips the placeholder entry at index 0.
                                        if (column.ColumnName.Trim() == GlobalConstants.DefaultComboboxnNullText)
                                        {
                                            iCounter++;
                                            continue;
                                        }
                                        sbColumnMapper.Append(column.ColumnName.Trim() + GlobalConstants.Pipe + column.ColumnName.Trim());
                                        if (iCounter < (sourceColumnsList.Count - 1))
                                        {
                                            sbColumnMapper.Append(GlobalConstants.Semicolon);
                                        }
                                        iCounter++;
                                    }

                                    modelActionProperties.Append(sbColumnMapper.ToString().Trim());
                                }
                            }
                            else if (property.Name == GlobalConstants.ComponentPropertyLogTableName)
                            {
                                // Brackets are added here, while the log script brackets the same
                                // name itself.
                                modelActionProperties.Append("[" + logTableName.Trim() + "]");
                            }
                            else if (property.Name == GlobalConstants.ComponentPropertyLogConnectionString)
                            {
                                // Taken from GlobalFunctions for the model, not from
                                // objDataConnection.
                                modelActionProperties.Append(GlobalFunctions.GetLogConnectionString(ModelID));
                            }
                            else
                            {
                                modelActionProperties.Append(property.Value.ToString());
                            }

                            // LineSeparator goes only between properties; the counter runs over
                            // every property, so the last one gets none.
                            if (propertyCounter < (properties.Count - 1))
                            {
                                modelActionProperties.Append(GlobalConstants.LineSeparator);
                            }

                            propertyCounter++;
                        }
                    }

                    if (Mode == EditModes.Add)
                    {
                        // Add returns the new action ID, which the steps below need. A blank
                        // description is stored as null, and the name comes from ActionName,
                        // trimmed.
                        ModelActionID = objBLModelActions.AddModelAction(ModelID, Convert.ToInt16(cbActions.SelectedValue), ActionName.Trim(), ActionDescription == null || ActionDescription.Trim().Equals(string.Empty) ? null : ActionDescription.Trim(), GlobalVariables.User, modelActionProperties.ToString(), parentModelActionId, null);
                    }
                    else if (Mode == EditModes.Update)
                    {
                        // Update reads name and description straight from the text boxes, and a
                        // blank description is passed as an empty string.
                        objBLModelActions.UpdateModelAction(ModelID, ModelActionID, txtActionName.Text.Trim(), txtActionDescription.Text.Trim(), GlobalVariables.User, modelActionProperties.ToString(), parentModelActionId);
                    }

                    // Needs ModelActionID, which in Add mode exists only after the AddModelAction
                    // call above.
                    SaveColumnNames();

                    BLModelParam objBLModelParam = new BLModelParam(GlobalVariables.InsightConnString);
                    CustomProperty destTableNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);

                    // A parameter-named destination registers that parameter for this action; any
                    // other table name goes to DeleteModelParam for the action instead.
                    if (destTableNameProperty.Value.ToString().Trim().StartsWith(GlobalConstants.ParameterSymbol))
                    {
                        if (lstParams == null) //null if in edit mode
                            lstParams = objBLModelActions.GetActionParameters(modelActionID, modelID, (int)CommonCode.ParamGroupName.TableName);

                        // Matches the parameter name with ParameterSymbol removed, exact and
                        // case-sensitive; an unknown name registers nothing.
                        SlnParam param = lstParams.Find(delegate(SlnParam param1)
                        {
                            return param1.Name.CompareTo(destTableNameProperty.Value.ToString().Remove(0, 1)) == 0;
                        });

                        if (param != null)
                        {
                            // Registers the parameter for this model and action with an empty
                            // value and the action type ID from cbActions.
                            objBLModelParam.AddModelParam(modelID, param.ID, modelActionID, string.Empty, Convert.ToInt32(cbActions.SelectedValue));
                        }
                    }
                    else
                    {
                        objBLModelParam.DeleteModelParam(modelActionID);
                    }
                    this.IsCancelled = false; // Mono closes a modal form at once, so the editor must see the save before Close.
                    this.ParentForm.Close();
                }
                IsCancelled = false;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above ends up here: the message is shown, the form
                // stays open, and the finally block still records the model's modified date.
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Save model modifieddate to DB.
                objBLModels.SetModelModifiedDate(ModelID);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Marked cancelled first, so the host sees a cancel whether the form closes now or the
            // user stays. The Cancel button does not cause validation, so text still pending in a
            // bound box has not reached ActionName or ActionDescription when isDirty is read.
            IsCancelled = true;
            if (isDirty)
            {
                DialogResult result = MessageBox.Show(Insight.PresentationLayer.Properties.Resources.FormCloseConfirmation, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    this.ParentForm.Close();
                }
                // Cancel in the prompt keeps the form open with all edits in place.
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            else
            {
                this.ParentForm.Close();
            }
        }

        /// <summary>
        /// Starts true, so the form reads as cancelled until btnSave_Click sets it false.
        /// </summary>
        private bool isCancelled = true;
        public bool IsNewConnection
        {
            get { return isNewConnection; }
            set { isNewConnection = value; }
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
                // Only a real change marks the control dirty, so writing the same text again
                // leaves isDirty unchanged.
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
                // Uses != rather than Equals so a null description, the starting value, compares
                // without error.
                if (actionDescription != value)
                {
                    actionDescription = value;
                    isDirty = true;
                }
            }
        }
        public EditModes Mode
        {
            get { return mode; }
            set
            {
                // Each set builds a new property grid and rebinds cbActions; only the constructor
                // and LoadProperties place the grid in pnlPropertyGrid.
                mode = value;
                objPropertyGrid = new PropertyGridControl("Action");
                objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
                objPropertyGrid.Leave += new EventHandler(objPropertyGrid_Leave);
                objPropertyGrid.Name = "Action";
                ListMetaActions();
            }
        }
        public EditModes OnSelectMode
        {
            get { return onSelectMode; }
            set { onSelectMode = value; }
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

        public int ColumnWidth
        {
            get { return iColumnWidth; }
            set { iColumnWidth = value; }
        }
        
        public Button ButtonSave
        {
            // Assigns btnSaveModel to the designer field buttonSave and returns it, so a host can
            // reach the Save button.
            get { return buttonSave = btnSaveModel; }
        }

        public PropertyGridControl ActionPropertyGrid
        {
            get { return objPropertyGrid; }
        }

        public void SetSourceProperty(string strSourceName)
        {
            // Sets the source by name from outside the grid, resolves it to parentModelActionId
            // and rebuilds the mapping grid without a stored mapping. A name not in the value list
            // gives -1 and leaves the grid as it was.
            CustomProperty sourceProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertySourceName);
            if (sourceProperty != null)
            {
                sourceProperty.Value = strSourceName;
                parentModelActionId = GetParentModelActionID(strSourceName.Trim(), sourceProperty);
                if (parentModelActionId >= 0)
                {
                    parentModelActionId = GetParentModelActionID(strSourceName.Trim(), sourceProperty);
                    if (parentModelActionId >= 0)
                    {
                        // The grid is rebuilt only when the properties query returns at least one
                        // table.
                        DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                        if (dsModelActionProperties != null)
                        {
                            if (dsModelActionProperties.Tables.Count > 0)
                                LoadColumnsGrid(null, dsModelActionProperties);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ID of the selected parent action
        /// </summary>
        private int GetParentModelActionID(string strModelActionName, CustomProperty property)
        {
            try
            {
                // Searches the [ID, name] pairs that AddModelActionsList stores; ValueList has the
                // same length there, so it bounds the loop. The name is trimmed on the list side
                // only and compared case-sensitively; the first match wins. Pairs (1, Src) and (3,
                // Lookup) give 3 for "Lookup", and -1 for an unlisted name, a null property or a
                // property without pairs.
                if (property != null && property.ValueListWithIds != null)
                {
                    for (int i = 0; i < property.ValueList.Length; i++)
                    {
                        if (property.ValueListWithIds[i, 1].ToString().Trim().Equals(strModelActionName))
                            return Convert.ToInt32(property.ValueListWithIds[i, 0].ToString());
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors such as a non-numeric ID are shown, and -1 is returned as for no match.
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return -1;
        }

        /// <summary>
        /// Sets the selected action type
        /// </summary>
        private void SetSelectedAction()
        {
            try
            {
                // Selects the first meta-action whose ActionName equals ComponentTypeDestination;
                // that selection sets SelectedValue, which LoadProperties reads next.
                foreach (DataRowView item in cbActions.Items)
                {
                    DataRowView drItem = item as DataRowView;
                    if (drItem.Row["ActionName"].ToString() == GlobalConstants.ComponentTypeDestination)
                    {
                        cbActions.SelectedItem = item;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Displays all meta-actions including the selected action
        /// </summary>
        private void ListMetaActions()
        {
            try
            {
                // The first table feeds the combo, with DisplayMember and ValueMember from
                // GlobalConstants; cbActions is disabled in the designer, so the user cannot
                // change the action type.
                DataSet dsMetaActions = objBLActions.GetAllMetaActions();
                if (dsMetaActions != null && dsMetaActions.Tables.Count > 0)
                {
                    cbActions.DataSource = dsMetaActions.Tables[0];
                    cbActions.DisplayMember = GlobalConstants.CbItemDisplayMember;
                    cbActions.ValueMember = GlobalConstants.CbItemValueMember;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddModelActionsList(string strComponent, DataSet dsPropertyValues, CustomProperty customProperty)
        {
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    // Builds the SourceName drop-down: every model action except those of type
                    // ComponentTypeDestination, as names in ValueList and [ModelActionID,
                    // ModelActionName] pairs in ValueListWithIds. The stored value is an ID, so
                    // the entry whose ID matches it becomes the displayed name; with no match the
                    // value becomes null.
                    DataTable dtMainTable = dsPropertyValues.Tables[0];

                    if (dtMainTable != null && dtMainTable.Rows.Count > 0)
                    {
                        object[] items = new object[dtMainTable.Rows.Count];
                        object[,] itemWithIds = new object[dtMainTable.Rows.Count, 2];
                        int iCount = 0;
                        string sel = null;

                        foreach (DataRow row in dtMainTable.Rows)
                        {
                            // Skipped rows do not advance iCount, so the arrays sized to the full
                            // row count hold iCount filled slots at the front.
                            if (!row["ActionName"].ToString().Trim().Equals(GlobalConstants.ComponentTypeDestination))
                            {
                                items[iCount] = row["ModelActionName"];
                                itemWithIds[iCount, 0] = row["ModelActionID"];
                                itemWithIds[iCount, 1] = row["ModelActionName"];
                                if (customProperty.Name.Equals(GlobalConstants.ComponentPropertySourceName))
                                {
                                    // Compares the stored value, an ID written by Save, with the
                                    // row's ID as text. Rows (1 Src), (2 Dest1 of destination
                                    // type), (3 Lookup) with stored value "3" give the list [Src,
                                    // Lookup] and the value "Lookup".
                                    if (customProperty.Value.ToString() == itemWithIds[iCount, 0].ToString())
                                    {
                                        sel = row["ModelActionName"].ToString();
                                    }
                                }
                                iCount++;
                            }
                        }

                        object[] itemList = new object[iCount];
                        object[,] finaltemWithIds = new object[iCount, 2];
                        if (iCount <= dtMainTable.Rows.Count)
                        {
                            // Array.Copy walks the two-column array in row order, so iCount * 2
                            // elements are exactly the first iCount pairs.
                            Array.Copy(items, itemList, iCount);
                            Array.Copy(itemWithIds, finaltemWithIds, iCount * 2);
                        }
                        // sel stays null when the stored ID is not among the listed actions, which
                        // the Update load reports as "Source Not available.".
                        customProperty.Value = sel;
                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = itemList;
                        customProperty.ValueListWithIds = finaltemWithIds;
                        objPropertyGrid.PropertySort = PropertySort.NoSort;
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the respective properties for the action
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                // isLoading is true for the whole load, so grid cells set while rebuilding are
                // neither checked nor prompted.
                isLoading = true;
                // SelectedValue is the action type chosen by SetSelectedAction; null converts to 0
                // and skips all loading.
                int actionId = Convert.ToInt32(cbActions.SelectedValue);
                string databaseName = string.Empty;

                if (actionId > 0)
                {
                    BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                    Nullable<int> findex = null;

                    DataSet dsSourceConnectionName = objBLConnections.GetConnectionNames();
                    // NewConnection is appended as the last row, so the connection list ends with
                    // that entry and Rows.Count - 2 is the last connection returned by
                    // GetConnectionNames.
                    dsSourceConnectionName.Tables[0].Rows.Add(new object[] {GlobalConstants.NewConnection});

                    DataSet dsAllProperties = null;
                    pnlPropertyGrid.Controls.Add(objPropertyGrid);

                    if (Mode == EditModes.Add)
                    {
                        // Add mode starts from the model's connection, a generated action name and
                        // the default properties of the action type.
                        databaseName = objBLModelActions.GetSingleConnectionName(ModelID);
                        // Assigning ActionName marks the control dirty; the reset at the end of
                        // this branch undoes that.
                        ActionName = objBLModelActions.GetNewModelActionName(modelID, actionId, String.Empty);
                        dsAllProperties = objBLModelActions.GetModelActionProperties(actionId, null, null);
                        objPropertyGrid.SetProperties(dsAllProperties, false);

                        CustomProperty destConnNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationConnectionName);

                        if (!string.IsNullOrEmpty(databaseName))
                        {
                            destConnNameProperty.Value = databaseName;
                        }
                        // Fills the connection drop-down; after a property edit AddServersList
                        // also blanks the value it was given, and IsNewConnection then puts in the
                        // newest connection.
                        if (destConnNameProperty != null)
                            AddServersList(GlobalConstants.ComponentPropertyDestinationConnectionName, dsSourceConnectionName, destConnNameProperty);
                        
                        if (IsNewConnection)
                        {
                            destConnNameProperty.Value = dsSourceConnectionName.Tables[0].Rows[dsSourceConnectionName.Tables[0].Rows.Count - 2][0].ToString();
                        }


                        dsModelActions = objBLModels.GetModelActions(ModelID, out findex);
                        CustomProperty sourceNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertySourceName);
                        if (sourceNameProperty != null)
                        {
                            AddModelActionsList(GlobalConstants.ComponentPropertySourceName, dsModelActions, sourceNameProperty);
                        }
                        // MappedColumns, ConnectionString and ActionName stay hidden: Save fills
                        // them from the grid, objDataConnection and the name box. Hidden
                        // properties still fail CheckNull while null.
                        CustomProperty mappedColumns = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyMappedColumns);
                        if (mappedColumns != null)
                        {
                            mappedColumns.Visible = false;
                        }
                        CustomProperty connStringProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyConnectionString);
                        if (connStringProperty != null)
                        {
                            connStringProperty.Visible = false;
                        }
                        CustomProperty actionName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyActionName);
                        if (actionName != null)
                        {
                            actionName.Visible = false;
                        }

                        // Type, server and catalog come from the model's connection and are made
                        // read-only; a SQL login, when the connection has one, becomes the
                        // Authentication of objDataConnection.
                        SlnConnection sourceConnection = objBLConnections.GetConnection(databaseName);
                        if (sourceConnection != null)
                        {
                            CustomProperty destinationType = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationType);
                            if (destinationType != null)
                            {
                                destinationType.Value = sourceConnection.ConnectionType;
                                destinationType.ReadOnly = true;
                                // Provider here is SourceDefaultProvider, while a connection
                                // picked later sets it from the connection type.
                                objDataConnection.Provider = GlobalConstants.SourceDefaultProvider;
                            }
                            CustomProperty destinationServerName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationServerName);
                            if (destinationServerName != null)
                            {
                                destinationServerName.Value = sourceConnection.DataSource;
                                destinationServerName.ReadOnly = true;
                                objDataConnection.DataSource = destinationServerName.Value.ToString().Trim();
                                // SQL logins carry their own credentials; Windows authentication stays for the others.
                                if (!string.IsNullOrEmpty(sourceConnection.AuthUsername)) objDataConnection.Authentication = "User ID=" + sourceConnection.AuthUsername + ";Password=" + sourceConnection.AuthPassword;
                            }
                            CustomProperty destinationDatabaseName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationDatabaseName);
                            if (destinationDatabaseName != null)
                            {
                                destinationDatabaseName.Value = sourceConnection.InitialCatalog;
                                destinationDatabaseName.ReadOnly = true;
                                objDataConnection.InitialCatalog = destinationDatabaseName.Value.ToString().Trim();
                            }

                            // Reads the destination's tables through SqlConnection.GetSchema to
                            // fill the table drop-down; a failed Open ends the whole load in the
                            // catch below.
                            SqlConnection destinationconn = new SqlConnection("Data Source=" + objDataConnection.DataSource + ";Initial Catalog=" + objDataConnection.InitialCatalog + ";" + objDataConnection.Authentication);
                            DataSet dsDestination = new DataSet();
                            destinationconn.Open();
                            dsDestination.Tables.Add(destinationconn.GetSchema(GlobalConstants.TablesCollection));
                            destinationconn.Close();

                            CustomProperty destinationTableName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);
                            if (destinationTableName != null)
                            {
                                // replace the package variable prefix with the '@' symbol.
                                if (destinationTableName.Value.ToString().Trim().StartsWith(GlobalConstants.PackageUserVariableStart))
                                    destinationTableName.Value = GlobalConstants.ParameterSymbol + destinationTableName.Value.ToString().Trim().Remove(0, 6);

                                // The table list offers table-name parameters first, then
                                // schema.table entries, then CreateNewTable.
                                AddServersList(GlobalConstants.ComponentPropertyDestinationTableName, dsDestination, destinationTableName);
                            }
                        }

                        CustomProperty logStatisticsProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyLogStatistics);
                        // LogStatistics takes the model's global setting; when that setting is one
                        // of the two defaults the user cannot override it.
                        string logStatistics = objBLModelActions.GetGlobalSettingsValue(logStatisticsProperty.PropertyID, modelID);
                        if (logStatisticsProperty != null)
                        {
                            logStatisticsProperty.Value = logStatistics;
                            if (logStatisticsProperty.Value.ToString() == GlobalConstants.DefaultLoggingSettings || logStatisticsProperty.Value.ToString() == GlobalConstants.DefaultDontLoggingSettings)
                                logStatisticsProperty.ReadOnly = true;
                        }

                        // Loading assigned values that mark the control dirty; a freshly loaded
                        // action starts clean.
                        isDirty = false;
                    }
                    else if (Mode == EditModes.Update)
                    {
                        // Update mode reloads name, description and stored property values of this
                        // model action, then rebuilds the same lists as Add mode from the stored
                        // connection and source.
                        SlnModelAction selectedModelAction = objBLModelActions.GetSelectedModelAction(Convert.ToInt32(ModelActionID.ToString()));
                        if (selectedModelAction != null)
                        {
                            ActionName = selectedModelAction.ModelActionName.Trim();
                            ActionDescription = selectedModelAction.ModelActionDescription.Trim();
                            // Stored values replace the defaults here, so the connection, table,
                            // source and mapping strings read below are the saved ones.
                            dsAllProperties = objBLModelActions.GetModelActionProperties(actionId, ModelActionID, null);
                            objPropertyGrid.SetProperties(dsAllProperties, false);

                            CustomProperty destConnNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationConnectionName);
                            if (destConnNameProperty != null)
                            {
                                // Looks up the stored connection by its trimmed name; without a
                                // match the rest of the Update load is skipped, the isDirty reset
                                // included.
                                SlnConnection destConnection = objBLConnections.GetConnection(destConnNameProperty.Value.ToString().Trim());
                                AddServersList(GlobalConstants.ComponentPropertyDestinationConnectionName, dsSourceConnectionName, destConnNameProperty);
                                if (IsNewConnection)
                                {
                                    destConnNameProperty.Value = dsSourceConnectionName.Tables[0].Rows[dsSourceConnectionName.Tables[0].Rows.Count - 2][0].ToString();
                                }
                                if (destConnection != null)
                                {
                                    CustomProperty destinationType = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationType);
                                    if (destinationType != null)
                                    {
                                        destinationType.Value = destConnection.ConnectionType;
                                        destinationType.ReadOnly = true;
                                        objDataConnection.Provider = GlobalConstants.SourceDefaultProvider;
                                    }
                                    CustomProperty destinationServerName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationServerName);
                                    if (destinationServerName != null)
                                    {
                                        destinationServerName.Value = destConnection.DataSource;
                                        destinationServerName.ReadOnly = true;
                                        objDataConnection.DataSource = destinationServerName.Value.ToString().Trim();
                                        // SQL logins carry their own credentials; Windows authentication stays for the others.
                                        if (!string.IsNullOrEmpty(destConnection.AuthUsername)) objDataConnection.Authentication = "User ID=" + destConnection.AuthUsername + ";Password=" + destConnection.AuthPassword;
                                    }
                                    CustomProperty destinationDatabaseName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationDatabaseName);
                                    if (destinationDatabaseName != null)
                                    {
                                        destinationDatabaseName.Value = destConnection.InitialCatalog;
                                        destinationDatabaseName.ReadOnly = true;
                                        objDataConnection.InitialCatalog = destinationDatabaseName.Value.ToString().Trim();
                                    }

                                    SqlConnection destinationconn = new SqlConnection("Data Source=" + objDataConnection.DataSource + ";Initial Catalog=" + objDataConnection.InitialCatalog + ";" + objDataConnection.Authentication);
                                    DataSet dsDestination = new DataSet();
                                    destinationconn.Open();
                                    dsDestination.Tables.Add(destinationconn.GetSchema(GlobalConstants.TablesCollection));
                                    destinationconn.Close();

                                    CustomProperty destinationTableName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);
                                    // AccessMode becomes "1" for a parameter-named table and "0"
                                    // for a named table, the same rule
                                    // objPropertyGrid_PropertyValueChanged applies when the user
                                    // picks a table.
                                    CustomProperty accessModeProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyAccessMode);
                                    if (destinationTableName != null)
                                    {
                                        // replace the package variable prefix with the '@' symbol.
                                        if (destinationTableName.Value.ToString().Trim().StartsWith(GlobalConstants.PackageUserVariableStart))
                                        {
                                            destinationTableName.Value = GlobalConstants.ParameterSymbol + destinationTableName.Value.ToString().Trim().Remove(0, 6);
                                            if (accessModeProperty != null)
                                                accessModeProperty.Value = "1";
                                        }
                                        else if (accessModeProperty != null)
                                            accessModeProperty.Value = "0";

                                        AddServersList(GlobalConstants.ComponentPropertyDestinationTableName, dsDestination, destinationTableName);
                                    }

                                    dsModelActions = objBLModels.GetModelActions(ModelID, out findex);
                                    CustomProperty sourceNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertySourceName);
                                    if (sourceNameProperty != null)
                                    {
                                        // AddModelActionsList turns the stored parent ID into the
                                        // action name, and GetParentModelActionID turns that name
                                        // back into parentModelActionId; stored "3" shows as
                                        // "Lookup" and resolves to 3.
                                        AddModelActionsList(GlobalConstants.ComponentPropertySourceName, dsModelActions, sourceNameProperty);
                                        
                                        if (sourceNameProperty.Value != null)
                                        {
                                            parentModelActionId = GetParentModelActionID(sourceNameProperty.Value.ToString(), sourceNameProperty);
                                            DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                                            CustomProperty mappedColumns = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyMappedColumns);
                                            // The stored MappedColumns string is passed so
                                            // LoadColumnsGrid restores the saved mapping over the
                                            // automatic name match.
                                            LoadColumnsGrid(mappedColumns.Value.ToString(), dsModelActionProperties);
                                        }
                                        else
                                        {
                                            MessageBox.Show("Source Not available.", Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }

                                    CustomProperty name = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyActionName);
                                    if (name != null)
                                    {
                                        name.Value = ActionName.Trim();
                                    }


                                    CustomProperty logStatisticsProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyLogStatistics);
                                    string logStatistics = objBLModelActions.GetGlobalSettingsValue(logStatisticsProperty.PropertyID, modelID);

                                    // Unlike Add mode the stored value is kept; only the read-only
                                    // flag follows the global setting.
                                    if (logStatistics != null)
                                        if (logStatistics == GlobalConstants.DefaultLoggingSettings || logStatistics == GlobalConstants.DefaultDontLoggingSettings)
                                            logStatisticsProperty.ReadOnly = true;

                                    isDirty = false;
                                }
                            }
                        }
                    }
                }
                // Reached only when nothing threw; from here on grid edits are checked again.
                isLoading = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void LoadSourceColumnInfo()
        {
            try
            {
                BLModelActionColumnInfo objBLModelActionsColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
                // Replaces sourceColumnsList with the stored column info of the parent action, so
                // parentModelActionId must be resolved first.
                sourceColumnsList = objBLModelActionsColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                // The inserted entry has DefaultComboboxnNullText as column and alias name; the
                // grid starts its rows at index 1 and every string builder skips it by name.
                sourceColumnsList.Insert(0, new SlnModelActionColumnInfo(parentModelActionId, null, null, GlobalConstants.DefaultComboboxnNullText, null, null, null, null, null, null, null, GlobalConstants.DefaultComboboxnNullText));
                
                // For a new table the destination list becomes the same list object, so each
                // source column can match itself in SetMatchingColumn.
                if (newDestinationTable)
                    destinationColumnsList = sourceColumnsList;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadColumnsGrid(string columnData, DataSet dsProperties)
        {
            try
            {
                // Rebuilds the mapping grid from scratch; its columns are defined by hand, so
                // AutoGenerateColumns is off and old columns and rows are cleared first.
                dgvColumns.AutoGenerateColumns = false;
                dgvColumns.Columns.Clear();
                dgvColumns.Rows.Clear();
                
                string destinationServerName = string.Empty;
                string destinationDatabaseName = string.Empty;
                string destinationTableName = string.Empty;

                CustomProperty destinationServerNameProp = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationServerName);
                destinationServerName = destinationServerNameProp.Value.ToString();
                
                CustomProperty destinationDatabaseNameProp = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationDatabaseName);
                destinationDatabaseName = destinationDatabaseNameProp.Value.ToString();
                
                string tableValue = string.Empty;
                CustomProperty destinationTableNameProp = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);
                // A parameter-named table is resolved to the parameter's value through the [value,
                // name] pairs of the table property; other names are used as they are.
                if (destinationTableNameProp.Value.ToString().Trim().StartsWith(GlobalConstants.ParameterSymbol))
                    tableValue = GetParameterValue(destinationTableNameProp.Value.ToString().Trim().Remove(0, 1), destinationTableNameProp);
                else
                    tableValue = destinationTableNameProp.Value.ToString();
                destinationTableName = tableValue;

                DataSet dsDestination = null;
                DataTable dtDestinationTable = null;
                string dataGridColumnsText = string.Empty;
                List<TableViewColumns> columnsList = new List<TableViewColumns>();

                // For an existing table the destination columns are read from the database; for a
                // new table there is nothing to read yet.
                if (!newDestinationTable)
                {
                    // A bare table name is qualified with DefaultSchemaName so the schema
                    // restriction is filled.
                    if (tableValue.Contains(GlobalConstants.Dot) == false)
                        tableValue = GlobalConstants.DefaultSchemaName + GlobalConstants.Dot + tableValue;

                    // Restrictions are catalog, schema, table and no column filter; "sales.Orders"
                    // in catalog C gives {C, "sales", "Orders", null}.
                    string[] splittedTableName = tableValue.Trim().Split(GlobalConstants.DotChar);
                    string[] restrictions = null;
                    if (splittedTableName.Length > 1)
                        restrictions = new string[] { objDataConnection.InitialCatalog, splittedTableName[0], splittedTableName[1], null };
                    else
                        restrictions = new string[] { objDataConnection.InitialCatalog, null, splittedTableName[0], null };

                    // get the destination column name for view grid
                    SqlConnection sqlconn = new SqlConnection("Data Source=" + objDataConnection.DataSource + ";Initial Catalog=" + objDataConnection.InitialCatalog + ";" + objDataConnection.Authentication);
                    dsDestination = new DataSet();

                    sqlconn.Open();
                    dtDestinationTable = sqlconn.GetSchema(GlobalConstants.ColumnsCollection, restrictions);
                    // ALIAS_NAME is added empty, so every row's alias falls back to COLUMN_NAME
                    // below, and LoadGridCombo can display it.
                    dtDestinationTable.Columns.Add("ALIAS_NAME");
                    dsDestination.Tables.Add(dtDestinationTable);
                    sqlconn.Close();

                    if (dsDestination.Tables.Count == 0) 
                        return;

                    if (dtDestinationTable != null && dtDestinationTable.Rows.Count > 0)
                    {
                        destinationColumnsList.Clear();
                        // Rebuilds destinationColumnsList in ORDINAL_POSITION order and appends
                        // the placeholder last, the opposite end from the source list.
                        foreach (DataRow row in dtDestinationTable.Select(null, "ORDINAL_POSITION ASC"))
                        {
                            destinationColumnsList.Add(new SlnModelActionColumnInfo(ModelActionID, row["TABLE_SCHEMA"].ToString().Trim(), row["TABLE_NAME"].ToString().Trim(), row["COLUMN_NAME"].ToString().Trim(),
                                row["DATA_TYPE"].ToString().Trim(), row["COLUMN_DEFAULT"].ToString().Trim(), row["IS_NULLABLE"].ToString().Trim(),
                                    row["CHARACTER_MAXIMUM_LENGTH"] != System.DBNull.Value ? (int?)row["CHARACTER_MAXIMUM_LENGTH"] : null,
                                        row["NUMERIC_PRECISION"] != System.DBNull.Value ? (byte?)row["NUMERIC_PRECISION"] : null,
                                        row["NUMERIC_PRECISION_RADIX"] != System.DBNull.Value ? (short?)row["NUMERIC_PRECISION_RADIX"] : null,
                                        row["NUMERIC_SCALE"] != System.DBNull.Value ? (int?)row["NUMERIC_SCALE"] : null,
                                        row["ALIAS_NAME"] == System.DBNull.Value ? row["COLUMN_NAME"].ToString().Trim() : row["ALIAS_NAME"].ToString().Trim()));
                        }
                        destinationColumnsList.Add(new SlnModelActionColumnInfo(ModelActionID, null, null, GlobalConstants.DefaultComboboxnNullText, null, null, null, null, null, null, null, GlobalConstants.DefaultComboboxnNullText));
                    }
                    // add the <NULL> row.
                    DataRow row1 = dtDestinationTable.NewRow();
                    row1["COLUMN_NAME"] = GlobalConstants.DefaultComboboxnNullText;
                    // The placeholder row goes first in the table so the destination combo offers
                    // it at the top; it is added even when the table has no columns.
                    dtDestinationTable.Rows.InsertAt(row1, 0);
                }

                // This must run before the ColumnName property and the rows are built: both, and
                // for a new table the destination choices, come from the list it loads.
                LoadSourceColumnInfo();

                // set the value of ColumnName property;
                StringBuilder sourceColumnNames = new StringBuilder();
                int i = 0;

                // Joins the real source column names with Semicolon; as the placeholder comes
                // first, the separator test on the full count leaves none after the last name.
                // [placeholder, Id, Name] gives Id, Semicolon, Name.
                foreach (SlnModelActionColumnInfo item in sourceColumnsList)
                {
                    // This skips the placeholder entry at index 0.
                    if (item.ColumnName.Trim() == GlobalConstants.DefaultComboboxnNullText)
                    {
                        i++;
                        continue;
                    }
                    sourceColumnNames.Append(item.ColumnName.Trim());
                    if (i < sourceColumnsList.Count - 1)
                    {
                        sourceColumnNames.Append(GlobalConstants.Semicolon);
                    }
                    i++;
                }

                // The ColumnName property carries this source column list, and Save writes it like
                // any other property.
                CustomProperty columnNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyColumnName);
                if (columnNameProperty != null)
                {
                    columnNameProperty.Value = sourceColumnNames.ToString();
                }

                dataGridColumnsText = sourceColumnNames.ToString();

                // split the column string
                string[] splittedColumNames = null;

                if (dataGridColumnsText != null && dataGridColumnsText.Trim() != String.Empty)
                {
                    splittedColumNames = dataGridColumnsText.Split(GlobalConstants.SemicolonChar);
                }

                if (splittedColumNames != null && splittedColumNames.Length > 0)
                {
                    for (int loopCounter = 0; loopCounter < splittedColumNames.Length; loopCounter++)
                    {
                        TableViewColumns column = new TableViewColumns();
                        column.Index = loopCounter;
                        column.ColumnName = splittedColumNames[loopCounter];
                        columnsList.Add(column);
                    }
                }

                // add two combos to grid.
                DataGridViewComboBoxColumn sourceColumnNamesCol = new DataGridViewComboBoxColumn();
                // Column 0, InputColumns, shows the source column of each row; its cells are made
                // read-only after each row is added.
                sourceColumnNamesCol.ReadOnly = false;
                sourceColumnNamesCol.Name = GlobalConstants.ComponentPropertyInputColumns;
                dgvColumns.Columns.Add(sourceColumnNamesCol);

                DataGridViewComboBoxColumn destinationColumnNamesCol = new DataGridViewComboBoxColumn();
                // Column 1, OutputColumns, lists the existing table's columns by COLUMN_NAME with
                // the placeholder first, or for a new table the source columns themselves.
                if (!newDestinationTable)
                {
                    destinationColumnNamesCol.DataSource = dtDestinationTable;
                    destinationColumnNamesCol.DisplayMember = "COLUMN_NAME";
                    destinationColumnNamesCol.ValueMember = "COLUMN_NAME";
                }
                else
                {
                    destinationColumnNamesCol.DataSource = sourceColumnsList;
                    destinationColumnNamesCol.DisplayMember = "ColumnName";
                    destinationColumnNamesCol.ValueMember = "ColumnName";
                }
                destinationColumnNamesCol.Name = GlobalConstants.ComponentPropertyOutputColumns;
                dgvColumns.Columns.Add(destinationColumnNamesCol);

                // add the rows and set column values
                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                {
                    // Starts at 1 to skip the placeholder, so grid row r-1 shows source entry r;
                    // SetMatchingColumn relies on this offset.
                    for (int row = 1; row < sourceColumnsList.Count; row++)
                    {
                        DataGridViewRow dataGridRow = new DataGridViewRow();

                        DataGridViewComboBoxCell sourceColumnCell = new DataGridViewComboBoxCell();
                        // Each source cell binds to sourceColumnsList and shows AliasName; its
                        // value is the alias text, which later lookups use to find the column
                        // again.
                        sourceColumnCell.DataSource = sourceColumnsList;
                        sourceColumnCell.DisplayMember = GlobalConstants.AliasName;
                        sourceColumnCell.ValueMember = GlobalConstants.CbItemSelfValueMember;
                        dataGridRow.Cells.Insert(0, sourceColumnCell);
                        dataGridRow.Cells[0].Value = sourceColumnsList[row].AliasName;
                        dataGridRow.Cells[0].ValueType = typeof(SlnModelActionColumnInfo);
                        dgvColumns.Rows.Add(dataGridRow);
                        dataGridRow.Cells[0].ReadOnly = true;
                        // Proposes a destination for the row just added; during an Update load the
                        // stored mapping below overwrites it.
                        SetMatchingColumn(row);
                    }

                    // load the combos for destination
                    if (isLoading && columnData != null)
                    {
                        // Applies the stored mapping: a source column named in it gets its saved
                        // destination, any other gets the placeholder. Id, Pipe, CustId,
                        // Semicolon, Name, Pipe, CustName maps Id to CustId and Name to CustName,
                        // and a third column to the placeholder.
                        Dictionary<string, string> mappedColumns = SplitMappedColumnData(columnData);
                        int dgRowCount = 0;

                        foreach (DataGridViewRow row in dgvColumns.Rows) // for each column in source.
                        {
                            SlnModelActionColumnInfo sourceColumnName = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                            {
                                return info.AliasName.Trim().CompareTo(row.Cells[0].Value.ToString().Trim()) == 0;
                            });
                            // Keys are source ColumnName, not alias, matching what Save writes in
                            // MappedColumns.
                            if (mappedColumns.ContainsKey(sourceColumnName.ColumnName.Trim()))
                            {
                                string destinationValue = mappedColumns[sourceColumnName.ColumnName.Trim()];
                                dgvColumns.Rows[dgRowCount].Cells[1].Value = destinationValue;
                            }
                            else
                            {
                                dgvColumns.Rows[dgRowCount].Cells[1].Value = GlobalConstants.DefaultComboboxnNullText;
                            }
                            dgRowCount++;
                        }                        
                    }

                    // Column widths are applied only when rows were built.
                    GlobalFunctions.SetGridColumnWidths(iColumnWidth, dgvColumns, 0);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Set the destination column with column datatype mathching the source column.
        /// </summary>
        /// <param name="columnNo">one-based index of the grid row</param>
        private void SetMatchingColumn(int columnNo)
        {
            try
            {
                // Looks for a destination column with the same name and data type as the row's
                // source column and stops at the first; each non-matching entry sets the
                // placeholder, so a row without a match ends with the placeholder.
                if (destinationColumnsList != null && destinationColumnsList.Count > 0)
                {
                    foreach (SlnModelActionColumnInfo dataColumn in destinationColumnsList)
                    {
                        // Finds the row's source column by the alias shown in cell 0; columnNo is
                        // one-based because grid rows start at source index 1.
                        SlnModelActionColumnInfo column = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                        {
                            return info.AliasName.Trim().CompareTo(dgvColumns.Rows[columnNo - 1].Cells[0].Value.ToString().Trim()) == 0;
                        });
                        if (dataColumn.ColumnName.Trim().Equals(column.ColumnName.Trim()) && dataColumn.DataType.Trim().Equals(column.DataType.Trim()))
                        {
                            switch (dataColumn.DataType.Trim())
                            {
                                case "char":
                                case "nchar":
                                case "varchar":
                                case "nvarchar":
                                case "binary":
                                case "varbinary":
                                    // Character and binary columns map only if the source length
                                    // fits: source varchar(100) against destination varchar(50)
                                    // gives the placeholder, against varchar(200) the column. A
                                    // source of length -1 skips the length test.
                                    if (column.CharacterMaximumLength != -1 && column.CharacterMaximumLength > dataColumn.CharacterMaximumLength)
                                        dgvColumns.Rows[columnNo - 1].Cells[1].Value = GlobalConstants.DefaultComboboxnNullText;
                                    else
                                        dgvColumns.Rows[columnNo - 1].Cells[1].Value = dataColumn.ColumnName;
                                    break;
                                case "numeric":
                                case "decimal":
                                    // Numeric and decimal compare radix first, then precision;
                                    // scale is not compared. Source decimal(18, 2) against
                                    // destination decimal(10, 2), both radix 10, gives the
                                    // placeholder.
                                    if (column.NumericPrecisionRadix > dataColumn.NumericPrecisionRadix || (column.NumericPrecisionRadix == dataColumn.NumericPrecisionRadix && column.NumericPrecision > dataColumn.NumericPrecision))
                                        dgvColumns.Rows[columnNo - 1].Cells[1].Value = GlobalConstants.DefaultComboboxnNullText;
                                    else
                                        dgvColumns.Rows[columnNo - 1].Cells[1].Value = dataColumn.ColumnName;
                                    break;
                                default:
                                    dgvColumns.Rows[columnNo - 1].Cells[1].Value = dataColumn.ColumnName;
                                    break;
                            }

                            // Stops at the first match so a later non-matching entry cannot
                            // overwrite it with the placeholder.
                            break;
                        }
                        else
                        {
                            dgvColumns.Rows[columnNo - 1].Cells[1].Value = GlobalConstants.DefaultComboboxnNullText;
                        }
                    }
                }
                // During LoadProperties each call clears newDestinationTable, so a grid built
                // while loading leaves the flag false.
                if (isLoading)
                    newDestinationTable = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private Dictionary<string, string> SplitMappedColumnData(string columnData)
        {
            Dictionary<string, string> dictColumns = new Dictionary<string, string>();
            // Parses entries of source, PipeChar, destination separated by SemicolonChar into a
            // dictionary keyed by source; for a repeated source the first entry wins. An entry
            // with no PipeChar has no index 1 and throws, which the caller's catch reports.
            string[] mappedColumns = columnData.Split(GlobalConstants.SemicolonChar);
            if (mappedColumns != null && mappedColumns.Length > 0)
            {
                for (int iCounter = 0; iCounter < mappedColumns.Length; iCounter++)
                {
                    string[] mappedColumnsWithID = mappedColumns[iCounter].Split(GlobalConstants.PipeChar);
                    if (!dictColumns.ContainsKey(mappedColumnsWithID[0]))
                        dictColumns.Add(mappedColumnsWithID[0], mappedColumnsWithID[1]);
                }
            }
            return dictColumns;
        }

        /// <summary>
        /// This function performs the null check
        /// </summary>
        /// <returns>
        /// True if the null check passed, otherwise false
        /// </returns>
        private bool CheckNull()
        {
            try
            {
                // Checks stop at the first failure, which is shown by its field name; true means
                // every check passed.
                if (txtActionName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Insight.PresentationLayer.Properties.Resources.BlankFieldErrorMessage);
                    return false;
                }

                List<CustomProperty> properties = objPropertyGrid.GetAllProperties();
                int destinationPropertyCount = 0;

                foreach (CustomProperty property in properties)
                {
                    // MappedColumns passes when at least one grid row has a real destination.
                    if (property.Name == GlobalConstants.ComponentPropertyMappedColumns)
                    {
                        destinationPropertyCount = 0;
                        foreach (DataGridViewRow dgvRow in dgvColumns.Rows)
                        {
                            if (dgvRow.Cells[1].Value != null && dgvRow.Cells[1].Value.ToString() != GlobalConstants.DefaultComboboxnNullText)
                            {
                                destinationPropertyCount++;
                            }
                        }
                        if (destinationPropertyCount == 0)
                        {
                            MessageBox.Show(Insight.PresentationLayer.Properties.Resources.ColumnNotMappedErrorMessage);
                            return false;
                        }
                    }
                    else
                    {
                        // Any null value fails, hidden properties included, which is why Save
                        // fills ConnectionString and ActionName first; an empty value fails only
                        // for visible ones.
                        if (property.Value == null)
                        {
                            MessageBox.Show(property.DisplayName + " " + Insight.PresentationLayer.Properties.Resources.BlankFieldErrorMessage);
                            return false;
                        }

                        if (property.Value != null && property.Visible && property.Value.ToString().Trim().Length == 0)
                        {
                            MessageBox.Show(property.DisplayName + " " + Insight.PresentationLayer.Properties.Resources.BlankFieldErrorMessage);
                            return false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }

        /// <summary>
        /// Selects all available servers and adds them to the corresponding property value list
        /// </summary>
        /// <param name="strComponent">property name</param>
        /// <param name="dsPropertyValues">dataset containing the values for the list</param>
        private void AddServersList(string strComponent, DataSet dsPropertyValues, CustomProperty customProperty)
        {
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable dtMainTable = dsPropertyValues.Tables[0];

                    if (dtMainTable != null && dtMainTable.Rows.Count > 0)
                    {
                        DataRow[] drSorted = null;
                        // Table lists are sorted by schema, then table name; other lists keep the
                        // row order.
                        if (strComponent == "DestinationTableName")
                            drSorted = dtMainTable.Select(null, "TABLE_SCHEMA ASC, TABLE_Name ASC");
                        else
                            drSorted = dtMainTable.Select();

                        object[] items = null;
                        object[,] itemWithIds = null;

                        int iCount = 0;

                        // Reloads the table-name parameters on every call, for any property, and
                        // keeps lstParams non-null for Save.
                        lstParams = objBLModelActions.GetActionParameters(modelActionID, modelID, (int)CommonCode.ParamGroupName.TableName);
                        if (lstParams == null)
                            lstParams = new List<SlnParam>();

                        if (customProperty.Name == GlobalConstants.ComponentPropertyDestinationTableName)
                        {
                            // For the table property the list holds every parameter, every table
                            // and CreateNewTable: 2 parameters and 3 tables give 6 slots, and only
                            // the 2 parameters get [ModelValue, Name] pairs. Other properties get
                            // one slot per row and no pairs.
                            items = new object[lstParams.Count + dtMainTable.Rows.Count + 1];
                            itemWithIds = new object[lstParams.Count, 2];
                        }
                        else
                            items = new object[dtMainTable.Rows.Count ];

                        if (items != null)
                        {
                            if (strComponent == "DestinationTableName")
                            {
                                foreach (SlnParam param in lstParams)
                                {
                                    // Parameters come first, shown with ParameterSymbol in front
                                    // of the name.
                                    items[iCount] = GlobalConstants.ParameterSymbol + param.Name;

                                    if (itemWithIds != null)
                                    {
                                        itemWithIds[iCount, 0] = param.ModelValue;
                                        itemWithIds[iCount, 1] = param.Name;
                                    }
                                    iCount++;
                                }
                            }

                            foreach (DataRow row in drSorted)
                            {
                                // Picks the column that matches the property; a property not
                                // listed here leaves its slot empty while iCount still advances.
                                switch (strComponent)
                                {
                                    case GlobalConstants.ComponentPropertyDestinationConnectionName:
                                        items[iCount] = row[GlobalConstants.ConnectionNameColumn];
                                        break;
                                    case GlobalConstants.ComponentPropertyDestinationType:
                                        items[iCount] = row[GlobalConstants.ConnectionTypeColumn];
                                        break;
                                    case GlobalConstants.ComponentPropertyDestinationServerName:
                                        items[iCount] = row[GlobalConstants.DataSourceColumn];
                                        break;
                                    case GlobalConstants.ComponentPropertyDestinationDatabaseName:
                                        items[iCount] = row[GlobalConstants.InitialCatalogColumn];
                                        break;
                                    case GlobalConstants.ComponentPropertyDestinationTableName:
                                        // Table entries read schema, Dot, table, the form the
                                        // table property is later split on.
                                        items[iCount] = row[GlobalConstants.TableSchemaColumn].ToString().Trim() + GlobalConstants.Dot + row[GlobalConstants.TableNameColumn].ToString().Trim();
                                        break;
                                }
                                iCount++;
                            }

                            // Add New Table option to destination table list
                            if (customProperty.Name == GlobalConstants.ComponentPropertyDestinationTableName)
                                items[iCount] = GlobalConstants.CreateNewTable;
                        }

                        // ValueListWithIds is null for properties other than the table, so
                        // name-to-ID lookups on them find nothing.
                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = items;
                        customProperty.ValueListWithIds = itemWithIds;
                        // After the first user edit, refilling a list also blanks its value, so
                        // choosing a new connection clears the chosen table.
                        if (onSelectMode == EditModes.OnSelectChange)
                        {
                            customProperty.Value = string.Empty;
                        }
                        objPropertyGrid.PropertySort = PropertySort.NoSort;
                    }
                }
                else
                {
                    // No dataset or no tables empties both list and value; a table with no rows
                    // leaves the property as it was.
                    customProperty.Type = typeof(PropertyGridControl.Values);
                    customProperty.ValueList = null;
                    customProperty.Value = string.Empty;
                    objPropertyGrid.PropertySort = PropertySort.NoSort;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces the output columns combo with the columns of the given table.
        /// </summary>
        /// <param name="dtColumns"></param>
        private void LoadGridCombo(DataTable dtColumns)
        {
            try
            {
                // Replaces the OutputColumns column with one bound to the given schema rows,
                // showing ALIAS_NAME and storing COLUMN_NAME; removing it also drops the
                // destination choices already made in the grid.
                if (dgvColumns.Columns[GlobalConstants.ComponentPropertyOutputColumns] != null)
                {
                    dgvColumns.Columns.Remove(GlobalConstants.ComponentPropertyOutputColumns);
                }
                DataGridViewComboBoxColumn outputColumns = new DataGridViewComboBoxColumn();
                outputColumns.DataSource = dtColumns;
                outputColumns.DisplayMember = "ALIAS_NAME";
                outputColumns.ValueMember = "COLUMN_NAME";
                outputColumns.Name = "OutputColumns";
                dgvColumns.Columns.Add(outputColumns);

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Prepares the connection string property of the action
        /// </summary>
        private void CreateConnectionstring()
        {
            try
            {
                CustomProperty logConnectionStringProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyConnectionString);
                if (logConnectionStringProperty != null)
                {
                    // The pairs DataSource, InitialCatalog, Provider, Authentication and
                    // AutoTranslate are built in that order. Each pair is joined by
                    // EqualsCharacter, pairs are separated by Semicolon, and no separator follows
                    // the last.
                    StringBuilder logConnectionString = new StringBuilder();

                    logConnectionString.Append(GlobalConstants.DataSource + GlobalConstants.EqualsCharacter);
                    logConnectionString.Append(objDataConnection.DataSource + GlobalConstants.Semicolon);
                    logConnectionString.Append(GlobalConstants.InitialCatalog + GlobalConstants.EqualsCharacter);
                    logConnectionString.Append(objDataConnection.InitialCatalog + GlobalConstants.Semicolon);
                    logConnectionString.Append(GlobalConstants.Provider + GlobalConstants.EqualsCharacter);
                    logConnectionString.Append(objDataConnection.Provider + GlobalConstants.Semicolon);
                    // Integrated Security=SSPI unless the connection has its own SQL login (see LoadProperties).
                    logConnectionString.Append(objDataConnection.Authentication + GlobalConstants.Semicolon);
                    logConnectionString.Append(GlobalConstants.AutoTranslate + GlobalConstants.EqualsCharacter + GlobalConstants.AutoTranslateStringValue);

                    // The value reflects objDataConnection at Save time, that is the connection
                    // last loaded or picked; a SQL login set here already holds its own User ID
                    // and Password pairs, so Authentication is inserted as it is.
                    logConnectionStringProperty.Value = logConnectionString.ToString();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the Name of the action
        /// </summary>
        private void SetNameProperty()
        {
            try
            {
                // Copies ActionName into the hidden ActionName property so CheckNull sees a value
                // and Save writes the current name.
                CustomProperty nameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyActionName);
                if (nameProperty != null)
                {
                    nameProperty.Value = ActionName.Trim();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SaveColumnNames()
        {
            try
            {
                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                {
                    BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

                    // Update replaces the stored rows, deleting them first so they are not
                    // duplicated; in Add mode ModelActionID is the ID just returned by
                    // AddModelAction.
                    if (mode == EditModes.Update)
                        objBLModelActionColumnInfo.DeleteModelActionColumnInfo(ModelActionID);

                    foreach (SlnModelActionColumnInfo modelActionColumnInfo in sourceColumnsList)
                    {
                        // The placeholder is skipped; each real source column is written with
                        // schema, table, type, default, nullability, length, precision, radix,
                        // scale and alias.
                        if (modelActionColumnInfo.ColumnName.Trim() != GlobalConstants.DefaultComboboxnNullText)
                        {
                            objBLModelActionColumnInfo.AddModelActionColumnInfo(ModelActionID, modelActionColumnInfo.TableSchema.Trim(),
                                                                                modelActionColumnInfo.TableName.Trim(), modelActionColumnInfo.ColumnName.Trim(), modelActionColumnInfo.DataType.Trim(),
                                                                                modelActionColumnInfo.ColumnDefault.Trim(), modelActionColumnInfo.IsNullable.Trim(),
                                                                                modelActionColumnInfo.CharacterMaximumLength.HasValue ? modelActionColumnInfo.CharacterMaximumLength : null,
                                                                                modelActionColumnInfo.NumericPrecision.HasValue ? modelActionColumnInfo.NumericPrecision : null,
                                                                                modelActionColumnInfo.NumericPrecisionRadix.HasValue ? modelActionColumnInfo.NumericPrecisionRadix : null,
                                                                                modelActionColumnInfo.NumericScale.HasValue ? modelActionColumnInfo.NumericScale : null,
                                                                                modelActionColumnInfo.AliasName == null ? null : modelActionColumnInfo.AliasName);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool TableExists(string strTableName)
        {
            try
            {
                // The connection string can only be changed while the connection is closed, so it
                // is set just before Open.
                if (destinationConnection.State != ConnectionState.Open)
                {
                    destinationConnection.ConnectionString = "Data Source=" + objDataConnection.DataSource + ";Initial Catalog=" + objDataConnection.InitialCatalog + ";" + objDataConnection.Authentication;
                    destinationConnection.Open();
                }
                DataTable dtTables = destinationConnection.GetSchema(GlobalConstants.TablesCollection);
                foreach (DataRow row in dtTables.Rows)
                {
                    // Compares only the trimmed table name column, exactly and case-sensitively;
                    // the schema column is not considered.
                    if (row[GlobalConstants.TableNameColumn].ToString().Trim().Equals(strTableName))
                    {
                        return true;
                    }
                }
                destinationConnection.Close();
                return false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                // == on the two object values compares references, so only the very same instance
                // counts as unchanged and returns early.
                if (e.ChangedItem.Value == e.OldValue)
                {
                    return;
                }

                DataSet dsPropertyValues = null;
                SlnConnection destConnection = null;
                CustomProperty destinationTableNameProperty = null;
                // From the first edit on, AddServersList blanks each list it refills.
                OnSelectMode = EditModes.OnSelectChange;
                // The changed property's Name selects the reaction; properties not named below
                // only refresh the grid.
                string strComponent = ((CustomPropertyDescriptor)e.ChangedItem.PropertyDescriptor).Name;

                switch (strComponent.Trim())
                {
                    case GlobalConstants.ComponentPropertyDestinationConnectionName:
                        isDirty = true;
                        // Picking NewConnection opens the new-connection dialog and reloads the
                        // whole control with IsNewConnection set, so the new connection gets
                        // selected; a cancelled dialog yields an empty name.
                        if (e.ChangedItem.Value.ToString().Trim() == GlobalConstants.NewConnection)
                        {
                            IsNewConnection = true;
                            destConnection = objBLConnections.GetConnection(OpenNewConnection());
                            LoadProperties();
                        }
                        else
                            destConnection = objBLConnections.GetConnection(e.ChangedItem.Value.ToString().Trim());
                        
                        if (destConnection != null)
                        {
                            CustomProperty destinationType = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationType);
                            if (destinationType != null)
                            {
                                destinationType.ReadOnly = true;
                                destinationType.Value = destConnection.ConnectionType;
                                // Provider follows the connection type: SQLServer and Oracle each
                                // get their own provider string, and any other type keeps the
                                // previous provider.
                                if (destinationType.Value.ToString().Trim() == GlobalConstants.SQLServer)
                                    objDataConnection.Provider = "SQLNCLI.1";
                                if (destinationType.Value.ToString().Trim() == GlobalConstants.Oracle)
                                    objDataConnection.Provider = "MSODORA";
                                newDestinationTable = false;
                            }
                            CustomProperty destinationServerName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationServerName);
                            if (destinationServerName != null)
                            {
                                destinationServerName.ReadOnly = true;
                                destinationServerName.Value = destConnection.DataSource;
                                objDataConnection.DataSource = destinationServerName.Value.ToString().Trim();
                                // SQL logins carry their own credentials; Windows authentication stays for the others.
                                if (!string.IsNullOrEmpty(destConnection.AuthUsername)) objDataConnection.Authentication = "User ID=" + destConnection.AuthUsername + ";Password=" + destConnection.AuthPassword;
                                newDestinationTable = false;
                            }
                            CustomProperty destinationDatabaseName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationDatabaseName);
                            if (destinationDatabaseName != null)
                            {
                                destinationDatabaseName.ReadOnly = true;
                                destinationDatabaseName.Value = destConnection.InitialCatalog;
                                objDataConnection.InitialCatalog = destinationDatabaseName.Value.ToString().Trim();

                                // Reads the new catalog's tables and refills the table list; with
                                // OnSelectMode set, the previously chosen table is blanked.
                                SqlConnection destinationconn = new SqlConnection("Data Source=" + objDataConnection.DataSource + ";Initial Catalog=" + objDataConnection.InitialCatalog + ";" + objDataConnection.Authentication);
                                dsPropertyValues = new DataSet();
                                destinationconn.Open();
                                dsPropertyValues.Tables.Add(destinationconn.GetSchema(GlobalConstants.TablesCollection));
                                destinationconn.Close();

                                destinationTableNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);
                                AddServersList(GlobalConstants.ComponentPropertyDestinationTableName, dsPropertyValues, destinationTableNameProperty);
                                isDirty = true;
                                newDestinationTable = false;
                            }
                        }
                        break;
                    case GlobalConstants.ComponentPropertyDestinationTableName:
                        destinationTableNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName);
                        // CreateNewTable turns the table property into free text and empties it;
                        // the name the user then types raises this event again and takes the else
                        // branch with newDestinationTable true.
                        if (e.ChangedItem.Value.ToString() == GlobalConstants.CreateNewTable)
                        {
                            // set the propertyValue to ""
                            if (newDestinationTable == false)
                            {
                                destinationTableNameProperty.Value = string.Empty;    
                                destinationTableNameProperty.Type = typeof(string);
                                newDestinationTable = true;
                                CustomProperty destinationConnectionName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationConnectionName);
                            }
                        }
                        else
                        {
                            CustomProperty accessModeProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyAccessMode);
                            // A parameter is resolved to its value and qualified with
                            // DefaultSchemaName when it has no Dot; a parameter without a value
                            // leaves just DefaultSchemaName and Dot. A picked table is used as
                            // listed.
                            string tableName = GlobalConstants.DefaultSchemaName + GlobalConstants.Dot;
                            // AccessMode becomes "1" for a parameter and "0" for a named table.
                            if (e.ChangedItem.Value.ToString().StartsWith(GlobalConstants.ParameterSymbol))
                            {
                                if (accessModeProperty != null)
                                    accessModeProperty.Value = "1";

                                string parameterName = e.ChangedItem.Value.ToString().Trim().Remove(0, 1);
                                string parameterValue = GetParameterValue(parameterName, objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertyDestinationTableName));
                                if (parameterValue != null)
                                {
                                    if (parameterValue != null && !parameterValue.Contains(GlobalConstants.Dot))
                                        tableName += parameterValue;
                                    else
                                        tableName = parameterValue;
                                }
                            }
                            else
                            {
                                if (accessModeProperty != null)
                                    accessModeProperty.Value = "0";
                                tableName = e.ChangedItem.Value.ToString().Trim();
                            }

                            CustomProperty sourceName = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertySourceName);

                            // The chosen table's columns are read with catalog, schema and table
                            // restrictions, as in LoadColumnsGrid.
                            string[] splittedTableName = tableName.Split(GlobalConstants.DotChar);

                            string[] restrictions = null;
                            if (splittedTableName.Length > 1)
                                restrictions = new string[] { objDataConnection.InitialCatalog, splittedTableName[0], splittedTableName[1], null };
                            else
                                restrictions = new string[] { objDataConnection.InitialCatalog, null, splittedTableName[0], null };

                            SqlConnection sqlconn = new SqlConnection("Data Source=" + objDataConnection.DataSource + ";Initial Catalog=" + objDataConnection.InitialCatalog + ";" + objDataConnection.Authentication);
                            dsPropertyValues = new DataSet();

                            if (sqlconn.State != ConnectionState.Open)
                                sqlconn.Open();                            
                            DataTable dtDestinationTable = sqlconn.GetSchema(GlobalConstants.ColumnsCollection, restrictions);
                            dtDestinationTable.Columns.Add("ALIAS_NAME");
                            dsPropertyValues.Tables.Add(dtDestinationTable);
                            sqlconn.Close();

                            if (!newDestinationTable)
                            {
                                // For an existing table the destination combo is rebound first,
                                // then the grid is rebuilt from the source when a source is
                                // chosen.
                                LoadGridCombo(dsPropertyValues.Tables[0]);
                                isDirty = true;
                                if (sourceName != null)
                                {
                                    if (sourceName.Value != null && sourceName.valueList.ToString() != string.Empty)
                                    {
                                        parentModelActionId = GetParentModelActionID(sourceName.Value.ToString().Trim(), sourceName);
                                        if (parentModelActionId >= 0)
                                        {
                                            DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                                            if (dsModelActionProperties != null && dsModelActionProperties.Tables.Count>0)
                                                LoadColumnsGrid(null, dsModelActionProperties);
                                        }
                                        isDirty = true;
                                    }
                                }
                            }
                            else
                            {
                                if (TableExists(e.ChangedItem.Value.ToString().Trim()))
                                {
                                    // The box offers only OK, so on its return the typed name is
                                    // cleared and the user must enter another.
                                    DialogResult result = MessageBox.Show(string.Format(Insight.PresentationLayer.Properties.Resources.TableDeleteConfirmation, e.ChangedItem.Value.ToString().Trim()), Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    if (result == DialogResult.OK)
                                    {
                                        destinationTableNameProperty.Value = string.Empty;
                                    }
                                }
                                if (sourceName != null)
                                {
                                    if (sourceName.Value != null && sourceName.valueList.ToString() != string.Empty)
                                    {
                                        parentModelActionId = GetParentModelActionID(sourceName.Value.ToString().Trim(), sourceName);
                                        if (parentModelActionId >= 0)
                                        {
                                            DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                                            if (dsModelActionProperties != null)
                                                if (dsModelActionProperties.Tables.Count > 0)
                                                    LoadColumnsGrid(null, dsModelActionProperties);
                                        }
                                        isDirty = true;
                                    }
                                }
                            }
                        }
                        break;
                    case GlobalConstants.ComponentPropertySourceName:
                        // A new source resolves to parentModelActionId and rebuilds the grid from
                        // that action's columns; an unknown name gives -1 and keeps the old grid.
                        destinationTableNameProperty = objPropertyGrid.GetCustomProperty(GlobalConstants.ComponentPropertySourceName);
                        parentModelActionId = GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(), destinationTableNameProperty);
                        if (parentModelActionId >= 0)
                        {
                            DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, parentModelActionId, null);
                            if (dsModelActionProperties != null)
                                if (dsModelActionProperties.Tables.Count > 0)
                                    LoadColumnsGrid(null, dsModelActionProperties);
                        }
                        isDirty = true;
                        break;
                }

                // Redraws the property grid so new values, lists and read-only flags show.
                objPropertyGrid.Refresh();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string GetParameterValue(string parameterName, CustomProperty property)
        {
            try
            {
                // Looks up a table-name parameter by name in the [ModelValue, Name] pairs filled
                // by AddServersList and returns its value as text; the first match wins, and null
                // means no match, no property or no pairs.
                if (property != null && property.ValueListWithIds != null)
                {
                    for (int i = 0; i < property.ValueList.Length; i++)
                    {
                        if (property.ValueListWithIds[i, 1].ToString().Trim().Equals(parameterName))
                            return property.ValueListWithIds[i, 0].ToString();
                    }
                }
                return null;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private void dgvColumns_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Any change in a grid cell counts as an unsaved edit, even before it is committed.
            isDirty = true;
        }

        /// <summary>
        /// Having a handler stops the grid's default error dialog; errors such as a cell value
        /// missing from its combo list are ignored.
        /// </summary>
        private void dgvColumns_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void dgvColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // With AllowUserToAddRows off there is no new-row line, so the grid is complete
                // when it has one row per source column, one fewer than sourceColumnsList with its
                // placeholder; rows set while LoadColumnsGrid is still adding are not checked.
                if (dgvColumns.RowCount == sourceColumnsList.Count - 1)
                {
                    if (!isLoading)
                    {
                        DataGridViewComboBoxCell cell = dgvColumns[0, e.RowIndex] as DataGridViewComboBoxCell;
                        DataGridViewComboBoxCell destinationCell = dgvColumns[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxCell;
                        // Empty and placeholder choices skip the type checks and go straight to
                        // the duplicate scan.
                        if (destinationCell.Value != null && destinationCell.Value.ToString().Trim() != string.Empty && destinationCell.Value != (object)GlobalConstants.DefaultComboboxnNullText)
                        {
                            // Both columns are found by alias; a destination's alias is its column
                            // name because ALIAS_NAME is added empty. If either is not found, only
                            // the duplicate scan runs.
                            SlnModelActionColumnInfo sourceColumnName = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                            {
                                return info.AliasName.Trim().CompareTo(cell.Value.ToString().Trim()) == 0;
                            });
                            SlnModelActionColumnInfo destColumnName = destinationColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                            {
                                return info.AliasName.Trim().CompareTo(destinationCell.Value.ToString().Trim()) == 0;
                            });
                            if (sourceColumnName != null && destColumnName != null)
                            {
                                if (sourceColumnName.DataType.Trim().Equals(destColumnName.DataType.Trim()))
                                {
                                    switch (sourceColumnName.DataType.Trim())
                                    {
                                        case "char":
                                        case "nchar":
                                        case "varchar":
                                        case "nvarchar":
                                        case "binary":
                                        case "varbinary":
                                            // A source longer than the destination asks before
                                            // keeping the choice: source nvarchar(100) to
                                            // nvarchar(50) prompts, and Cancel restores the
                                            // placeholder. A source length of -1 is not tested.
                                            if (sourceColumnName.CharacterMaximumLength != -1 && sourceColumnName.CharacterMaximumLength > destColumnName.CharacterMaximumLength)
                                            {
                                                DialogResult result = MessageBox.Show("Data may be truncated. Do you want to continue?", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                                if (result == DialogResult.Cancel)
                                                {
                                                    destinationCell.Value = GlobalConstants.DefaultComboboxnNullText;
                                                    return;
                                                }
                                            }
                                            break;
                                        case "numeric":
                                        case "decimal":
                                            // The same radix and precision test as
                                            // SetMatchingColumn, but here the user may keep the
                                            // mapping.
                                            if (sourceColumnName.NumericPrecisionRadix > destColumnName.NumericPrecisionRadix || (sourceColumnName.NumericPrecisionRadix == destColumnName.NumericPrecisionRadix && sourceColumnName.NumericPrecision > destColumnName.NumericPrecision))
                                            {
                                                DialogResult result = MessageBox.Show("Data may be truncated. Do you want to continue?", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                                if (result == DialogResult.Cancel)
                                                {
                                                    destinationCell.Value = GlobalConstants.DefaultComboboxnNullText;
                                                    return;
                                                }
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    // Different data types are refused outright and the cell
                                    // returns to the placeholder.
                                    MessageBox.Show("Column datatype mismatch!", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    destinationCell.Value = GlobalConstants.DefaultComboboxnNullText;
                                    return;
                                }
                            }
                        }

                        // Check if destination is repeated again.
                        foreach (DataGridViewRow dataGridViewRow in dgvColumns.Rows)
                        {
                            DataGridViewComboBoxCell destinationColumn = dataGridViewRow.Cells[1] as DataGridViewComboBoxCell;
                            // Each destination may be used by one row only: another row already
                            // holding the same value sends this one back to the placeholder.
                            // Setting the cell raises this handler again with the placeholder,
                            // which skips the type checks and cannot match in this scan, so it
                            // stops there.
                            if (destinationColumn.Value != null && destinationColumn.Value.ToString().Trim() != GlobalConstants.DefaultComboboxnNullText && destinationColumn.RowIndex != e.RowIndex)
                            {
                                if (destinationColumn.Value.ToString().Trim().Equals(destinationCell.Value.ToString().Trim()))
                                {
                                    MessageBox.Show(Insight.PresentationLayer.Properties.Resources.ColumnMapped, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    destinationCell.Value = GlobalConstants.DefaultComboboxnNullText;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string OpenNewConnection()
        {
            string connectionName = String.Empty;
            // The connection list form is never shown; it only receives the new connection through
            // AddConnection.
            frmConnectionList objFrmConnectionList = new frmConnectionList(ConnectionMode.OtherDB);
            objFrmConnectionList.Text = "Connection List (Source / Destination Database)";
            frmConnectionDetails frmConnectionDetails = new frmConnectionDetails();
            frmConnectionDetails.FrmConnectionListRef = objFrmConnectionList;
            frmConnectionDetails.ConEditMode = EditModes.Add;
            frmConnectionDetails.ConnectionMode = ConnectionMode.OtherDB;
            frmConnectionDetails.Text = "New Insight Database";
            // Shows the details dialog modally, in Add mode, for a database other than the Insight
            // one.
            frmConnectionDetails.ShowDialog();

            // A saved dialog adds the connection and returns its name; a cancelled one clears
            // IsNewConnection and returns an empty name, which the caller still looks up.
            if (!frmConnectionDetails.IsCancelled)
            {
                objFrmConnectionList.AddConnection(frmConnectionDetails.Connection);
                connectionName = frmConnectionDetails.Connection.ConnectionName;
            }
            else
                IsNewConnection = false;
            return connectionName;
        }
    }
}
