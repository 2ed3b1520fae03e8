/*
 * Shows global parameters in a tree grid, grouped under one root-level group per parameter type,
 * and saves them in one call. The constructor loads types and parameters; Add and Edit open an
 * frmParameter dialog and apply its result to both lstGlobalParameter and the grid nodes; Delete
 * flags the parameter and drops its node. Save passes the whole list to UpdateGlobalParameters and
 * closes. SelectionChanged keeps igvNode and Id in step with the selected row, and isDirty decides
 * whether Cancel asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls.TreeGridView;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer
{
    public partial class frmGlobalParameters : Form
    {
        /// <summary>
        /// Working copy that Save sends back in full; deleted entries stay here with IsDeleted set
        /// rather than being removed.
        /// </summary>
        private List<TreeGridBaseData> lstGlobalParameter = new List<TreeGridBaseData>();
        private BLParam blParam;
        private BLParamType blParamType;

        private List<SlnModelActionGroup> lstGroup;
        private List<MetaParamType> lstParameterType;

        /// <summary>
        /// Selected parameter node, or null when a group row is selected or after a delete, which
        /// makes Edit and Delete do nothing.
        /// </summary>
        private InsightTreeGridNode igvNode;

        private bool isDirty;
        /// <summary>
        /// Set from the selected parameter's ID and passed to frmParameter; Edit treats 0
        /// specially.
        /// </summary>
        private int id;
        private bool isLoading = true;


        public frmGlobalParameters()
        {
            // Keeps SelectionChanged from acting while the grid is built and filled.
            isLoading = true;
            InitializeComponent();
            LoadGlobalParameters();
            isLoading = false;
            isDirty = false;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private void LoadGlobalParameters()
        {
            try
            {
                blParam = new BLParam(GlobalVariables.InsightConnString);
                blParamType = new BLParamType(GlobalVariables.InsightConnString);

                lstParameterType = blParamType.GetAllParameterTypes();

                // Each type becomes a group whose GroupID is its ParamTypeId; ParentGroupID 0 puts
                // every group at the root.
                lstGroup = new List<SlnModelActionGroup>();
                foreach (var paramtype in lstParameterType)
                {
                    var group = new SlnModelActionGroup();
                    group.GroupID = (int)paramtype.ParamTypeId;
                    group.GroupName = paramtype.ParamType;
                    group.IsAddedToGrid = false;
                    group.ParentGroupID = 0;

                    lstGroup.Add(group);
                }
                lstGlobalParameter = blParam.GetGlobalParameters();

                // Keeps later code working when the business layer returns null.
                if (lstGlobalParameter == null)
                {
                    lstGlobalParameter = new List<TreeGridBaseData>();
                }

                // An empty grid is built with groups and parameters together; otherwise parameters
                // are added one at a time, and an element that is not an SlnParam throws at the
                // cast.
                if (igvGlobalParameters.Nodes.Count > 0)
                {
                    foreach (SlnParam param in lstGlobalParameter)
                    {
                        igvGlobalParameters.AddNodeToGrid(param);
                    }
                }
                else
                {
                    igvGlobalParameters.InitializeDataGrid(lstGroup , lstGlobalParameter);
                }

                isDirty = false;
            }
            catch (Exception ex)
            {
                // Load errors are shown and the form stays open with whatever was loaded.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);    
            }            
        }


        private void btnAdd_Click(object sender, EventArgs e)
        {
            var frmParam = new frmParameter(EditModes.Add, ParamLevel.Global, this.Id);
            frmParam.ShowDialog();

            if (lstGlobalParameter == null)
            {
                lstGlobalParameter = new List<TreeGridBaseData>();    
            }

            // A dialog closed without a valid result leaves both the list and the grid unchanged.
            if (frmParam.IsValid)
            {
                lstGlobalParameter.Add(frmParam.SelectedParam);
                igvGlobalParameters.AddNodeToGrid(frmParam.SelectedParam);
                isDirty = true;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (igvNode != null)
            {
                var form = new frmParameter(EditModes.Update, ParamLevel.Global, this.Id);

                // The dialog receives the current list of parameters.
                form.CopyParameterList(lstGlobalParameter);

                // Snapshot of the node's parameter before editing, used below to detect a type
                // change and to find unsaved entries by their old name.
                form.OldParam = new SlnParam();
                form.OldParam.GetDuplicate(igvNode.NodeData as SlnParam);

                // With Id 0 the dialog edits the node's own object in place instead of a separate
                // one.
                if (this.Id == 0)
                {
                    form.SelectedParam = igvNode.NodeData as SlnParam;
                    form.EditMode = EditModes.Update;                        
                }
                form.ShowDialog();
                if (form.IsValid)
                {
                    isDirty = true;

                    // A changed type means the node belongs in another group: it is removed here
                    // and re-added at the end of the method; ReCreateIndex renumbers the remaining
                    // siblings.
                    if (form.OldParam.TypeId != form.SelectedParam.TypeId)
                    {
                        var parentNode = igvNode.Parent;

                        parentNode.Nodes.RemoveAt(igvNode.Index);
                        parentNode.Nodes.ReCreateIndex();
                    }
                    else
                    {
                        igvNode.RefreshNode(form.SelectedParam);
                    }

                    // Saved entries (ID > 0) match by ID; unsaved ones match by the old name, so a
                    // new parameter renamed from "A" to "B" is found under "A".
                    var value = lstGlobalParameter.Find(data => 
                        {
                            var param = data as SlnParam;
                            if (param.ID > 0)
                            {
                                 return param.ID.CompareTo(form.SelectedParam.ID) == 0;
                            }

                            return param.Name.CompareTo(form.OldParam.Name) == 0;
                        }
                        ) as SlnParam;

                    // Copies the edited fields into the list entry, so Save sees the edit even
                    // when the dialog changed a different object.
                    if (value != null && form.SelectedParam != null)
                    {
                        value.Name = form.SelectedParam.Name;
                        value.Description = form.SelectedParam.Description;
                        value.DataType = form.SelectedParam.DataType;
                        value.ParameterType = form.SelectedParam.ParameterType;
                        value.TypeId = form.SelectedParam.TypeId;
                        value.ModelValue = form.SelectedParam.ModelValue;
                        value.GroupID = form.SelectedParam.GroupID;
                    }

                    if (form.OldParam.TypeId != form.SelectedParam.TypeId)
                    {
                        // Falls back to the dialog's object when no list entry matched.
                        igvGlobalParameters.AddNodeToGrid(value ?? form.SelectedParam);
                    }
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Group nodes cannot be deleted.
            if (igvNode != null && !igvNode.IsGroupNode)
            {
                var selectedParam = igvNode.NodeData as SlnParam;

                if (selectedParam != null)
                {
                    var parentNode = igvNode.Parent;

                    if (parentNode != null)
                    {
                        // The flag, not removal from the list, is what lets Save pass the deletion
                        // to UpdateGlobalParameters.
                        selectedParam.IsDeleted = true;

                        parentNode.Nodes.RemoveAt(igvNode.Index);
                        parentNode.Nodes.ReCreateIndex();

                        isDirty = true;

                        igvGlobalParameters.Refresh();

                        // Clears the selection so a second Delete cannot act on the removed node.
                        igvNode = null;
                    }

                }
            }
        }

        private void igvGlobalParameters_SelectionChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                if (igvGlobalParameters.SelectedRows.Count > 0)
                {
                    var selectedRow = igvGlobalParameters.SelectedRows[0];

                    igvNode = igvGlobalParameters.GetNodeForRow(selectedRow.Index);

                    if (igvNode != null)
                    {
                        // Selecting a group row disables Edit and Delete by clearing igvNode.
                        if (igvNode.IsGroupNode)
                        {
                            igvNode = null;
                            return;
                        }

                        if (!igvNode.IsGroupNode && igvNode.NodeData != null)
                        {
                            var selectedParam = igvNode.NodeData as SlnParam;
                            this.Id = selectedParam.ID;                           
                        }
                    }
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {                
                // Sends every entry, including those flagged IsDeleted; if this throws, the form
                // stays open and isDirty keeps its value.
                blParam.UpdateGlobalParameters(lstGlobalParameter);

                // Removed before Close, so selection changes raised while the form closes do not
                // reach the handler.
                this.DetachParameterGridEvents();

                isDirty = false;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Asks only when there are unsaved changes; choosing Cancel in the prompt keeps the
            // form open.
            if (isDirty)
            {
                if (MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();   
            }
        }

        private void DetachParameterGridEvents()
        {
            igvGlobalParameters.SelectionChanged -= igvGlobalParameters_SelectionChanged;
        }
    }
}
