using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;

namespace Insight.PresentationLayer.CustomControls
{
    public class SolutionTreeView : System.Windows.Forms.TreeView
    {
        #region Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public SolutionTreeView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion

        /// <summary>
        /// Clear and loads tree with the specified data
        /// </summary>
        /// <param name="dsNodes">Dataset containing data to be loaded in the tree</param>
        public void LoadTree(DataSet dsNodes, ContextMenuStrip contextMenuStrip, TreeNode node, int imageIndex, int selectedImageIndex)
        {
            string nodeName = dsNodes.DataSetName;
            // The DataSet name selects the column prefix, so a set named "Project" must have
            // ProjectName, ProjectID and IsDeleted columns; the array keeps one slot per row, so
            // deleted rows leave null gaps.
            SolutionTreeNode[] arr = new SolutionTreeNode[dsNodes.Tables[0].Rows.Count];

            for (int index = 0; index < dsNodes.Tables[0].Rows.Count; index++)
            {
                DataRow dr = dsNodes.Tables[0].Rows[index];

                //Check whether the node is deleted or not
                if ((int)dr["IsDeleted"] == 0)
                {
                    // Slots stay aligned with row indexes: with rows 0 and 2 live and row 1
                    // deleted, arr holds node, null, node before the nulls are removed.
                    arr[index] = new SolutionTreeNode();
                    arr[index].Text = dr[nodeName + "Name"].ToString();
                    arr[index].Tag = dr[nodeName + "ID"];
                    arr[index].ContextMenuStrip = contextMenuStrip;
                    arr[index].ImageIndex = imageIndex;
                    arr[index].SelectedImageIndex = selectedImageIndex;
                    arr[index].GroupName = nodeName;

                    //Check whether level node contains child levels. If so add artificial node to enable expandible functionality
                    switch (nodeName)
                    {
                        case "Solution":
                            // Each count column must hold an int; a null or differently typed
                            // value makes the cast throw.
                            arr[index].HasChildren = ((int)dr["ProjectsCount"] > 0 ? true : false);
                            break;
                        case "Project":
                            arr[index].HasChildren = ((int)dr["ModelsCount"] > 0 ? true : false);
                            break;
                        case "Model":
                            arr[index].HasChildren = ((int)dr["ActionsCount"] > 0 ? true : false);
                            break;

                    }

                    // In the case of 'Model' expandbility will be enabled later(Load operation is bit costly)
                    if (arr[index].HasChildren && nodeName != "Model")
                    {
                        // An empty placeholder child only makes the '+' sign appear; whoever
                        // expands the node must replace it with real children.
                        arr[index].Nodes.Add(new SolutionTreeNode());
                    }
                }
            }

            //Get the target node, which needs to be cleaned up and aset fresh(clean up nodes)
            TreeNodeCollection targetCollection;
            // A null node means the whole tree is reloaded; otherwise only that node's children
            // are replaced.
            if (node == null)
            {
                // Clearing first means a repeated load replaces the children rather than adding
                // duplicates.
                this.BeginUpdate();//In order to reduce repainting effect on the Tree control
                this.Nodes.Clear();
                targetCollection = this.Nodes;
                this.EndUpdate();
            }
            else
            {
                this.BeginUpdate();
                node.Nodes.Clear();
                targetCollection = node.Nodes;
                this.EndUpdate();
            }

            //Remove null elements from the array(due to deleted records - if any)
            List<SolutionTreeNode> finalList = new List<SolutionTreeNode>(arr);
            // Drops the slots left empty by deleted rows, so AddRange never receives null nodes.
            finalList.RemoveAll(delegate(SolutionTreeNode info) { return info == null; });


            // Nodes are added in the row order of the table.
            targetCollection.AddRange(finalList.ToArray());

        }
        /// <summary>
        /// New Node will be added to its parent node
        /// </summary>
        /// <param name="objNewNode">New object created</param>
        /// <param name="parentNode">Target parent node</param>
        /// <returns>Newly added tree node</returns>
        public SolutionTreeNode AddNode(object objNewNode, ContextMenuStrip contextMenuStrip, SolutionTreeNode parentNode, int imageIndex, int selectedImageIndex)
        {
            SolutionTreeNode node = new SolutionTreeNode();
            // Anything that is neither a solution nor a project is taken as a model; any other
            // type gives null from the cast, and reading its name throws.
            if (objNewNode is BusinessEntities.SlnSolution)
            {
                BusinessEntities.SlnSolution newNode = objNewNode as BusinessEntities.SlnSolution;
                node.Text = newNode.SolutionName;
                node.Tag = newNode.SolutionID;
                node.ContextMenuStrip = contextMenuStrip;
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = selectedImageIndex;
                node.GroupName = "Solution";
            }
            else if (objNewNode is BusinessEntities.SlnProject)
            {
                BusinessEntities.SlnProject newNode = objNewNode as BusinessEntities.SlnProject;
                node.Text = newNode.ProjectName;
                node.Tag = newNode.ProjectID;
                node.ContextMenuStrip = contextMenuStrip;
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = selectedImageIndex;
                node.GroupName = "Project";
            }
            else
            {
                BusinessEntities.SlnModel newNode = objNewNode as BusinessEntities.SlnModel;
                node.Text = newNode.ModelName;
                node.Tag = newNode.ModelID;
                node.ContextMenuStrip = contextMenuStrip;
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = selectedImageIndex;
                node.GroupName = "Model";
            }
            // A new node gets no placeholder child, so it shows no '+' sign until it is loaded
            // again.
            parentNode.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Removes the node from the tree
        /// </summary>
        /// <param name="selectedNode">Target node object to be removed</param>
        /// <param name="parentNode">Parant node of the target node</param>
        public void DeleteNode(SolutionTreeNode selectedNode, SolutionTreeNode parentNode)
        {
            // Removing a node that is not in parentNode's collection does nothing.
            parentNode.Nodes.Remove(selectedNode);
        }


    }
}
