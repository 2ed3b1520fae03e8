/*
 * Provides a modal dialog for creating a new solution or editing an existing one. The dialog
 * collects a solution name, a description and a set of custom properties shown in a property grid,
 * and stores them through BLSolutions. The constructor must store the id before it sets EditMode,
 * because the EditMode setter calls LoadProperties, which reads that id to fetch the existing
 * solution and its properties. The name and description setters and the grid's change event raise
 * a shared isDirty flag. Save, Cancel and the Escape key read that flag, and they set IsValid to
 * report whether the dialog ended with a successful save.
 */
using System;
using System.Windows.Forms;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;
using Insight.BusinessLayer;
using Insight.PresentationLayer.CustomControls;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace Insight.PresentationLayer
{
    /// <summary>
    /// Summary description for frmSolutionNew.
    /// </summary>
    public class frmSolutionNew : System.Windows.Forms.Form
    {        
        #region Members
        /// <summary>
        /// Business-layer access object created once per form and used both for loading
        /// (GetSelectedSolution, GetSolutionProperties) and for saving (AddSolution,
        /// UpdateSolution).
        /// </summary>
        private BLSolutions objBLSolutions = new BLSolutions(GlobalVariables.InsightConnString);

        private string solutionName = string.Empty;
        private string solutionDescription = string.Empty;        
        /// <summary>
        /// Starts true but the constructor sets it to false, so it only becomes true again after
        /// SaveSolution succeeds.
        /// </summary>
        private bool isValid = true;              
        #endregion

        #region Constructor

        /// <summary>
        /// The id is only meaningful for EditModes.Update; for New it is stored but LoadProperties
        /// does not use it.
        /// </summary>
        public frmSolutionNew(EditModes mode, int id)
        {
            // Any exception during setup, including one thrown from LoadProperties through the
            // EditMode setter, is shown in a message box and the form is still constructed.
            try
            {
                InitializeComponent();
                // CancelButton made btnCancel's DialogResult Cancel, which would close the modal
                // form even when CancelSolution keeps it open.
                this.btnCancel.DialogResult = DialogResult.None;

                this.txtSolutionName.DataBindings.Add("Text", this, "SelectedSolution.SolutionName");
                this.txtSolutionDescription.DataBindings.Add("Text", this, "SelectedSolution.SolutionDescription");
                // Must come before EditMode is assigned, since the EditMode setter immediately
                // runs LoadProperties, which reads ID in Update mode.
                this.ID = id;
                this.EditMode = mode;                
                this.txtSolutionName.Focus();                  
                // The dialog starts as not valid, so closing it without a successful save leaves
                // IsValid false for the caller.
                IsValid = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }        
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Holds the id of the saved solution: it is copied from ID when an existing solution is
        /// loaded, or taken from AddSolution's return value after a new one is saved.
        /// </summary>
        public int SolutionID
        {
            get { return solutionID; }
            set { solutionID = value; }
        }        

        /// <summary>
        /// Gets or sets the solution name.
        /// </summary>
        /// <value>The solution name.</value>
        public string SolutionName
        {
            get { return solutionName; }
            set 
            { 
                // Marks the form dirty only on a real change, so assigning the same string again
                // does not trigger the unsaved-changes prompt.
                if (solutionName != value)
                {
                    solutionName = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the solution description.
        /// </summary>
        /// <value>The solution description.</value>
        public string SolutionDescription
        {
            get { return solutionDescription; }
            set 
            { 
                // Same rule as SolutionName: only a differing value sets isDirty.
                if (solutionDescription != value)
                {
                    solutionDescription = value;
                    isDirty = true;
                }

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            // Cancel and Escape set this to false, and SaveSolution sets it to true or false
            // depending on whether the save succeeded.
            get { return isValid; }
            set { isValid = value; }
        }
        #endregion

        /// <summary>
        /// Gets or sets the edit mode.
        /// </summary>
        /// <value>The edit mode.</value>
        public EditModes EditMode
        {
            get
            {
                return _EditMode;
            }

            set
            {
                // Assigning a mode rebuilds the property grid through LoadProperties and sets the
                // caption; values other than New and Update only store the mode.
                _EditMode = value;
                switch (_EditMode)
                {
                    case EditModes.New:
                        this.Text = "New Solution";
                        LoadProperties();
                        break;
                    case EditModes.Update:
                        this.Text = "Edit Solution";
                        LoadProperties();
                        break;
                }
            }

        }

        #region Events

        /// <summary>
        /// Handles the PropertyValueChanged event of the objProperyGrid control.
        /// </summary>
        /// <param name="s">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PropertyValueChangedEventArgs"/> instance containing the event data.</param>
        private void objProperyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Any edit in the custom property grid counts as an unsaved change, even if the name
            // and description are untouched.
            isDirty = true;
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The close decision lives in CancelSolution, which is why the button's DialogResult
            // is reset in the constructor.
            CancelSolution();
        }

        /// <summary>
        /// Handles the Click event of the btnSaveSolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSaveSolution_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming makes input made only of spaces count as blank; the message is the
                // label text followed by the blank-field message, e.g. "Solution Name " plus that
                // resource.
                if (this.txtSolutionName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this.lblSolutionName.Text + " " + Resources.BlankFieldErrorMessage, Resources.InsightMessageCaption, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here leaves the form open with IsValid false so the user can
                    // correct the field.
                    IsValid = false;
                    return;
                }
                if (this.txtSolutionDescription.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this.lblSolutionDescription.Text + " " + Resources.BlankFieldErrorMessage, Resources.InsightMessageCaption, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    IsValid = false;
                    return;
                }
                // When nothing changed there is nothing to send to the business layer, so the
                // dialog just closes.
                if (isDirty)
                    SaveSolution();
                else
                    Close();

                // After a save, isValid tells whether it succeeded; on failure SaveSolution has
                // already shown the error and the form stays open.
                if (isValid)
                    this.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }              
        }

        /// <summary>
        /// Handles the Validating event of the txtSolutionName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void txtSolutionName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // These Validating handlers only set an ErrorProvider message and never set
                // e.Cancel, so focus can still leave the text box.
                if (!Validations.InputValidation.IsAlphaNumeric(this.txtSolutionName.Text))
                    epSolution.SetError((Control)sender, Resources.SpecialCharErrorMessage); 
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }           
        }

        /// <summary>
        /// Handles the Validating event of the txtSolutionDescription control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void txtSolutionDescription_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Shows the blank-field message beside the description box while focus moves away;
                // it does not block saving, which does its own blank check.
                if (!Validations.InputValidation.IsNotBlank(this.txtSolutionDescription.Text))
                    epSolution.SetError((Control)sender, Resources.BlankFieldErrorMessage);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
        }

        /// <summary>
        /// Handles the KeyUp event of the frmSolutionNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void frmSolutionNew_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // KeyPreview is enabled in the designer, so this handler sees Escape even when a
                // child control has focus; the branches match CancelSolution.
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    if (this.isDirty)
                    {
                        DialogResult comfirmResult = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (comfirmResult == DialogResult.OK)
                        {
                            this.IsValid = false;
                            this.Close();
                        }
                        else if (comfirmResult == DialogResult.Cancel)
                        {
                            this.IsValid = false;
                            return;
                        }
                    }
                    else
                    {
                        this.IsValid = false;
                        this.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Methods
        private void CancelSolution()
        {
            try
            {
                // Unsaved changes need confirmation: OK closes without saving, Cancel keeps the
                // dialog open. In every branch IsValid ends false, because no save happened.
                if (this.isDirty)
                {
                    DialogResult comfirmResult = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (comfirmResult == DialogResult.OK)
                    {
                        this.IsValid = false;
                        this.Close();
                    }
                    else if (comfirmResult == DialogResult.Cancel)
                    {
                        this.IsValid = false;
                        // Returning keeps the form open, since btnCancel's DialogResult is None
                        // and nothing else closes it.
                        return;
                    }
                }
                else
                {
                    this.IsValid = false;
                    this.Close();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }        
        }

        /// <summary>
        /// Loads the properties.
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                DataSet properties = null;
                // The properties panel is shown in both modes, and the form is widened to 600 by
                // 255 to fit it next to the name and description fields.
                this.splitContainer1.Panel2Collapsed = false;
                this.Size = new System.Drawing.Size(600, 255);
                if (EditMode == EditModes.Update)
                {
                    // The grid is built fresh on each call and then added to pnlProperties below;
                    // in Update mode it is given the solution id.
                    objProperyGrid = new PropertyGridControl("Solution", ID);
                    objProperyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objProperyGrid_PropertyValueChanged);
                    objProperyGrid.TabIndex = 5;
                    this.SolutionID = ID;
                    Insight.BusinessEntities.SlnSolution _objSolution = objBLSolutions.GetSelectedSolution(ID);
                    // These setters raise isDirty while the stored values load; the reset at the
                    // end of this method clears that, so loaded data does not count as a user
                    // edit.
                    this.SolutionName = _objSolution.SolutionName;
                    this.SolutionDescription = _objSolution.SolutionDescription;
                    this.splitContainer1.Panel2Collapsed = false;

                    // Properties are fetched for this solution's id in Update mode, and with a
                    // null id for a new solution below.
                    properties = objBLSolutions.GetSolutionProperties(ID, null);
                    properties.DataSetName = "Solution";
                    objProperyGrid.SetProperties(properties, false);
                }
                else
                {
                    objProperyGrid = new PropertyGridControl("Solution");
                    objProperyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objProperyGrid_PropertyValueChanged);
                    properties = objBLSolutions.GetSolutionProperties(null, null);
                    properties.DataSetName = "Solution";
                    objProperyGrid.SetProperties(properties, false);
                }
                objProperyGrid.Dock = DockStyle.Fill;
                this.pnlProperties.Controls.Add(objProperyGrid);
                // Must be the last step, after every setter and grid assignment above, so that a
                // freshly opened dialog reports no unsaved changes.
                this.isDirty = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }   
        }

        /// <summary>
        /// Saves the solution.
        /// </summary>
        private void SaveSolution()
        {
            try
            {
                // Grid properties are flattened into one string of "PropertyID=Value" pairs joined
                // by "[;;]"; e.g. ids 3 and 7 with values A and B give "3=A[;;]7=B". With a null
                // or empty list the string stays empty.
                List<CustomProperty> lstCustomProperties = objProperyGrid.GetAllProperties();
                StringBuilder sbPropertList = new StringBuilder();
                
                if (lstCustomProperties != null  && lstCustomProperties.Count > 0)
                {
                    int sIndex = 0;
                    foreach (CustomProperty cp in lstCustomProperties)
                    {                        
                        sbPropertList.Append(cp.PropertyID.ToString().Trim());
                        sbPropertList.Append("=");
                        sbPropertList.Append(cp.Value.ToString());
                        // The separator is only written between pairs: with 3 properties it
                        // follows indexes 0 and 1 but not 2.
                        if(sIndex < (lstCustomProperties.Count - 1))
                            sbPropertList.Append("[;;]");
                        sIndex++;
                    }
                }


                // A new solution takes its id from AddSolution, while an update writes to the id
                // the form was opened with. Name and description are trimmed before they are
                // stored.
                if(this.EditMode == EditModes.New)
                    this.SolutionID = objBLSolutions.AddSolution(SolutionName.Trim(),SolutionDescription.Trim(), sbPropertList.ToString(), GlobalVariables.User, null);
                else                    
                    objBLSolutions.UpdateSolution(ID, SolutionName.Trim(), SolutionDescription.Trim(), sbPropertList.ToString(), GlobalVariables.User); 
                
                // Success marks the dialog valid and clean, so btnSaveSolution_Click goes on to
                // close it.
                IsValid = true;
                this.isDirty = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed save keeps isDirty set and makes IsValid false, so the caller of
                // SaveSolution leaves the form open.
                IsValid = false;
            }
        }
        #endregion

        #region Windows Form Script

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Standard designer disposal: components (which owns epSolution) is disposed only on
            // an explicit Dispose call, then the base form releases itself.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSolutionName = new System.Windows.Forms.Label();
            this.lblSolutionDescription = new System.Windows.Forms.Label();
            this.txtSolutionName = new System.Windows.Forms.TextBox();
            this.txtSolutionDescription = new System.Windows.Forms.TextBox();
            this.btnSaveSolution = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlProperties = new System.Windows.Forms.Panel();
            this.epSolution = new System.Windows.Forms.ErrorProvider(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epSolution)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel1MinSize = 320;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.pnlProperties);
            this.splitContainer1.Size = new System.Drawing.Size(544, 222);
            this.splitContainer1.SplitterDistance = 320;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblSolutionName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSolutionDescription, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtSolutionName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtSolutionDescription, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveSolution, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(318, 220);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblSolutionName
            // 
            this.lblSolutionName.AutoSize = true;
            this.lblSolutionName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSolutionName.Location = new System.Drawing.Point(3, 10);
            this.lblSolutionName.Margin = new System.Windows.Forms.Padding(3);
            this.lblSolutionName.Name = "lblSolutionName";
            this.lblSolutionName.Size = new System.Drawing.Size(45, 19);
            this.lblSolutionName.TabIndex = 0;
            this.lblSolutionName.Text = "Solution Name";
            this.lblSolutionName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSolutionDescription
            // 
            this.lblSolutionDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblSolutionDescription, 2);
            this.lblSolutionDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSolutionDescription.Location = new System.Drawing.Point(3, 40);
            this.lblSolutionDescription.Margin = new System.Windows.Forms.Padding(3);
            this.lblSolutionDescription.Name = "lblSolutionDescription";
            this.lblSolutionDescription.Size = new System.Drawing.Size(101, 19);
            this.lblSolutionDescription.TabIndex = 2;
            this.lblSolutionDescription.Text = "Solution Description";
            this.lblSolutionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtSolutionName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtSolutionName, 2);
            this.txtSolutionName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSolutionName.Location = new System.Drawing.Point(83, 10);
            this.txtSolutionName.MaxLength = 100;
            this.txtSolutionName.Name = "txtSolutionName";
            this.txtSolutionName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSolutionName.Size = new System.Drawing.Size(212, 20);
            this.txtSolutionName.TabIndex = 1;
            this.txtSolutionName.Validating += new System.ComponentModel.CancelEventHandler(this.txtSolutionName_Validating);
            // 
            // txtSolutionDescription
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtSolutionDescription, 3);
            this.txtSolutionDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSolutionDescription.Location = new System.Drawing.Point(3, 65);
            this.txtSolutionDescription.Multiline = true;
            this.txtSolutionDescription.Name = "txtSolutionDescription";
            this.txtSolutionDescription.Size = new System.Drawing.Size(292, 119);
            this.txtSolutionDescription.TabIndex = 3;
            this.txtSolutionDescription.Validating += new System.ComponentModel.CancelEventHandler(this.txtSolutionDescription_Validating);
            // 
            // btnSaveSolution
            // 
            this.btnSaveSolution.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveSolution.Location = new System.Drawing.Point(139, 190);
            this.btnSaveSolution.Name = "btnSaveSolution";
            this.btnSaveSolution.Size = new System.Drawing.Size(75, 27);
            this.btnSaveSolution.TabIndex = 4;
            this.btnSaveSolution.Text = "&Save";
            this.btnSaveSolution.UseVisualStyleBackColor = true;
            this.btnSaveSolution.Click += new System.EventHandler(this.btnSaveSolution_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(220, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlProperties
            // 
            this.pnlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProperties.Location = new System.Drawing.Point(0, 0);
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.Size = new System.Drawing.Size(218, 220);
            this.pnlProperties.TabIndex = 0;
            // 
            // epSolution
            // 
            this.epSolution.ContainerControl = this;
            // 
            // frmSolutionNew
            // 
            this.AcceptButton = this.btnSaveSolution;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(544, 222);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSolutionNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Solution";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSolutionNew_KeyUp);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epSolution)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Container created in InitializeComponent that owns the ErrorProvider, so Dispose can
        /// release it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private SplitContainer splitContainer1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblSolutionName;
        private Label lblSolutionDescription;
        private TextBox txtSolutionName;
        private TextBox txtSolutionDescription;
        private Button btnSaveSolution;
        private Button btnCancel;
        private Panel pnlProperties;
        private ErrorProvider epSolution;
        /// <summary>
        /// Created by LoadProperties rather than the designer, so it is null until EditMode has
        /// been set. SaveSolution reads all property values from it.
        /// </summary>
        private PropertyGridControl objProperyGrid;
        /// <summary>
        /// Backing field for EditMode; write it through the property so the caption and property
        /// grid are set up.
        /// </summary>
        EditModes _EditMode;        
        /// <summary>
        /// The solution id passed to the constructor, used for loading and for UpdateSolution.
        /// </summary>
        private int ID;
        /// <summary>
        /// Shared unsaved-changes flag: set by the name and description setters and by grid edits,
        /// and cleared by LoadProperties and by a successful SaveSolution.
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// Backing field for SolutionID; it is separate from ID so a newly added solution's id can
        /// be reported after saving.
        /// </summary>
        private int solutionID;

        #endregion


    }
}
