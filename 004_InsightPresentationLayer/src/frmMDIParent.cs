/*
 * Drives the main window: it builds a tree of solutions, projects and models from the business
 * layer, opens models into nested tabs, and routes toolbar, menu and drag actions to the model tab
 * currently shown. The constructor must run InitializeComponent before LoadSolutionTree, because
 * the tree is placed in splitContainer1 and uses imageList1 and the context menus that it creates.
 * Tree events reload the DataSets for the node being expanded, enable or disable buttons by node
 * group, and remember the clicked solution, project and model names for the scenario director.
 * Compile, Build and Execute each find the active model through GetSelectedTabPage, validate it,
 * and then report the result or create a package.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;

namespace Insight.PresentationLayer
{
    public partial class frmMDIParent : Form
    {
        #region Private Variable

        /// <summary>
        /// Created and wired by LoadSolutionTree; a refresh of the Root node replaces it with a new
        /// instance.
        /// </summary>
        private SolutionTreeView solnTree;
        /// <summary>
        /// Filled by BuildTree with every solution, then read by LoadProjects to fetch each
        /// solution's projects.
        /// </summary>
        private DataSet dsSolutions;
        /// <summary>
        /// Overwritten by each LoadProjects call, so it holds only the most recently loaded set of
        /// projects that LoadTree reads on expand.
        /// </summary>
        private DataSet dsProjects;
        /// <summary>
        /// Overwritten by each LoadModels call; like dsProjects, it holds only the most recently
        /// loaded level.
        /// </summary>
        private DataSet dsModels;
        /// <summary>
        /// The "Root" node added by BuildTree; AddSolution attaches new solutions under it, and
        /// RefreshSolution re-expands it after a rebuild.
        /// </summary>
        private SolutionTreeNode rootNode;
        /// <summary>
        /// These are built when the field initializers run, so GlobalVariables.InsightConnString
        /// must already be set before this form is constructed; several methods later replace these
        /// instances with new ones.
        /// </summary>
        private BLSolutions objBLSolutions = new BLSolutions(GlobalVariables.InsightConnString);
        private BLProjects objBLProjects = new BLProjects(GlobalVariables.InsightConnString);
        private BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
        /// <summary>
        /// Handed to the Insight database connection lists as FilePath; nothing in this class
        /// assigns it after initialisation.
        /// </summary>
        private string strConfigPath = string.Empty;
        #endregion

        #region Public Properties

        /// <summary>
        /// Variable to denote currently selected project
        /// </summary>
        private string strSelectedProject = string.Empty;

        /// <summary>
        /// Variable to denote currently selected model
        /// </summary>
        private string strSelectedModel = string.Empty;

        /// <summary>
        /// Variable to denote currently selected solution
        /// </summary>
        private string strSelectedSolution = string.Empty;

        #endregion

        #region Public Methods

        /// <summary>
        /// MDI Parent
        /// </summary>
        public frmMDIParent()
        {
            // Must come first: LoadSolutionTree adds the tree to splitContainer1 and fills
            // imageList1, both of which are created here.
            InitializeComponent();

            this.Text = Properties.Resources.InsightMessageCaption;

            // Any database error here is caught and shown in a message box inside
            // LoadSolutionTree, so construction still completes with an empty or partial tree.
            LoadSolutionTree();
        }

        /// <summary>
        /// Enables or disables the action list and model tool bar buttons
        /// </summary>
        /// <param name="bFlag">Enabled state</param>
        public void RefreshActionList(bool bFlag)
        {
            // ViewModel passes the result of IsCurrentModelEmpty for bFlag. btnAddGetSource is not
            // in this list, so it keeps its state whatever bFlag is.
            btnAddAggregate.Enabled = bFlag;
            btnAddDestination.Enabled = bFlag;
            btnAddFilter.Enabled = bFlag;
            btnAddJoin.Enabled = bFlag;
            btnAddSort.Enabled = bFlag;
            btnAddUnion.Enabled = bFlag;
            btnAddDerivedColumn.Enabled = bFlag;
            btnAddUnionAll.Enabled = bFlag;
            toolStripBtnBuild.Enabled = bFlag;
            toolStripBtnCompile.Enabled = bFlag;
            toolStripBtnExecute.Enabled = bFlag;
        }

        /// <summary>
        /// Gets the currently selected model tab page
        /// </summary>
        /// <returns>Selected model tab page or null</returns>
        public CustomTabPage GetSelectedTabPage()
        {
            try
            {
                TabPage selectedTab = null;
                CustomTabControl ctrlProjTab = null;

                // Walks the nesting that ViewModel builds: a solution tab, whose first control is
                // a CustomTabControl for the project, whose selected page is the model's
                // CustomTabPage. A miss at any level returns null; callers treat null as "no model
                // open".
                if (solutionTabControl.SelectedTab != null)
                {
                    selectedTab = solutionTabControl.SelectedTab;

                    // Guards Controls[0] against an empty tab, which would otherwise throw an
                    // index error.
                    if (selectedTab.Controls.Count > 0)
                    {
                        ctrlProjTab = selectedTab.Controls[0] as CustomTabControl;

                        if (ctrlProjTab != null && ctrlProjTab.SelectedTab != null)
                        {
                            CustomTabPage ctrlModelTab = ctrlProjTab.SelectedTab as CustomTabPage;

                            if (ctrlModelTab != null)
                            {
                                return ctrlModelTab;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown and not rethrown, so callers get null and simply do
                // nothing.
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        #endregion

        #region Event Handlers

        private void frmMDIParent_Load(object sender, EventArgs e)
        {
            // Runs after construction, so the menu items and toolbar are hidden before the form is
            // first shown.
            HideUnUsedMenuItems();
        }

        private void newSolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddSolution();
        }

        private void deleteSolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSolution();
        }

        private void editSolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSolution();
        }

        private void copySolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopySolution();
        }

        private void refreshSolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshSolution();
        }

        private void newSolutionToolStripButton_Click(object sender, EventArgs e)
        {
            AddSolution();
        }

        private void newSolutionProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AddProject();
        }

        private void solnTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Enables or disables toolbar buttons and solution menu items according to the node's
            // GroupName.
            SelectedSolutionTreeNode(e.Node);
        }

        /// <summary>
        /// Selects the clicked node and remembers the selected solution, project and model names
        /// </summary>
        private void solnTree_MouseClick(object sender, MouseEventArgs e)
        {
            // Selects the node under the cursor so that a right-click context menu acts on the
            // clicked node. Over empty space GetNodeAt gives null, and all three remembered names
            // stay empty.
            solnTree.SelectedNode = solnTree.GetNodeAt(e.X, e.Y);
            SolutionTreeNode selectedNode = solnTree.SelectedNode as SolutionTreeNode;
            // All three names are reset first so that earlier values are cleared. For example,
            // clicking project P under solution S leaves model empty, project P and solution S.
            strSelectedModel = string.Empty;
            strSelectedProject = string.Empty;
            strSelectedSolution = string.Empty;

            if (selectedNode != null)
            {
                switch (selectedNode.GroupName)
                {
                    case "Solution":
                        strSelectedSolution = selectedNode.Text;
                        break;
                    case "Project":
                        strSelectedProject = selectedNode.Text;
                        // A Project node's parent is taken to be its Solution node; the Model case
                        // goes one level further up to its grandparent.
                        SolutionTreeNode solutionNode = selectedNode.Parent as SolutionTreeNode;
                        strSelectedSolution = solutionNode.Text;
                        break;
                    case "Model":
                        strSelectedModel = selectedNode.Text;
                        SolutionTreeNode projectNode = selectedNode.Parent as SolutionTreeNode;
                        strSelectedProject = projectNode.Text;
                        SolutionTreeNode modelSolutionNode = projectNode.Parent as SolutionTreeNode;
                        strSelectedSolution = modelSolutionNode.Text;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the children of the expanded node
        /// </summary>
        private void solnTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Children are fetched from the database again on every expand rather than cached.
            // HasChildren decides whether there is anything to load.
            SolutionTreeNode expandedNode = e.Node as SolutionTreeNode;

            switch (expandedNode.GroupName)
            {
                case "Solution":
                    if (expandedNode.HasChildren)
                    {
                        // LoadProjects(int) replaces dsProjects with this solution's projects and
                        // also refills dsModels for them; the image index 1 given to LoadTree is
                        // the project icon added to imageList1.
                        LoadProjects(Convert.ToInt32(expandedNode.Tag));
                        solnTree.LoadTree(dsProjects, projectContextMenuStrip, expandedNode, 1, 1);
                    }

                    break;
                case "Project":
                    if (expandedNode.HasChildren)
                    {
                        LoadModels(Convert.ToInt32(expandedNode.Tag));
                        solnTree.LoadTree(dsModels, modelContextMenuStrip, expandedNode, 2, 2);
                    }

                    break;
                case "Model":
                    if (expandedNode.HasChildren)
                    {
                        // Model nodes are leaves, so any children they hold are removed.
                        e.Node.Nodes.Clear();
                    }

                    break;
                default:
                    break;
            }
        }

        private void solnTree_DoubleClick(object sender, EventArgs e)
        {
            // ViewModel opens a tab only for a Model node; for any other group its switch falls
            // through and nothing opens.
            ViewModel();
        }

        private void newModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddModel();
        }

        private void editModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditModel();
        }

        /// <summary>
        /// Deletes the selected model
        /// </summary>
        private void deleteModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tag is converted before the prompt, so a node whose Tag is not numeric fails here
            // even if the user would cancel.
            SolutionTreeNode selectedNode = solnTree.SelectedNode as SolutionTreeNode;
            int modelId = Convert.ToInt32(selectedNode.Tag);

            if (MessageBox.Show(Properties.Resources.ModelDeleteConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // RemoveTab locates the model's tab from solnTree.SelectedNode, so it must run
                // before DeleteNode removes that node and changes the selection.
                this.RemoveTab();
                objBLModels.DeleteModel(modelId, null, GlobalVariables.User);
                SolutionTreeNode parentNode = selectedNode.Parent as SolutionTreeNode;
                solnTree.DeleteNode(selectedNode, parentNode);

                // Selection moves to the first remaining sibling, or to the parent project when
                // none are left.
                if (parentNode.Nodes.Count > 0)
                {
                    solnTree.SelectedNode = parentNode.FirstNode;
                }
                else
                {
                    solnTree.SelectedNode = parentNode;
                }
            }
        }

        private void viewModelToolStripButton_Click(object sender, EventArgs e)
        {
            ViewModel();
        }

        private void viewModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewModel();
        }

        private void copyModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyModel();
        }

        private void refreshModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ViewModel selects the model's tab if it is already open and builds it only when it
            // is missing.
            ViewModel();
        }

        private void newModelToolStripButton_Click(object sender, EventArgs e)
        {
            AddModel();
        }

        private void newProjectModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddModel();
        }

        /// <summary>
        /// Refreshes the selected solution or project
        /// </summary>
        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            // Project nodes reload their models; Root and Solution nodes go through
            // RefreshSolution, where Root rebuilds the whole tree; Model nodes do nothing.
            SolutionTreeNode selectedNode = solnTree.SelectedNode as SolutionTreeNode;

            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.GroupName == "Project")
            {
                RefreshProject();
                return;
            }

            if (selectedNode.GroupName != "Model")
            {
                RefreshSolution();
            }
        }

        private void refreshProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshProject();
        }

        /// <summary>
        /// Shows the properties of the selected model
        /// </summary>
        private void propertiesToolStripButton_Click(object sender, EventArgs e)
        {
            // The grid is created with the "Model" group, so this is meant for a selected Model
            // node.
            PropertyWindow propertyWindow = new PropertyWindow();
            PropertyGridControl propertyGrid = new PropertyGridControl("Model");

            try
            {
                // The (int) cast needs Tag to hold a boxed int. On the Root node, whose Tag is the
                // string "Root", it throws, and the catch below shows the message.
                objBLModels.GetSelectedModel((int)solnTree.SelectedNode.Tag);
                DataSet dsModelProperties = objBLModels.GetModelProperties((int)solnTree.SelectedNode.Tag, null);
                propertyGrid.SetProperties(dsModelProperties, false);
                propertyGrid.Dock = DockStyle.Fill;
                propertyWindow.Controls.Add(propertyGrid);
                // Shown modally; the property window owns the grid added above.
                propertyWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnAddGetSource_MouseDown(object sender, MouseEventArgs e)
        {
            // Each action button starts a copy drag whose only payload is this text, so whatever
            // handles the drop receives just this string. Changing it changes what the drop target
            // receives.
            this.DoDragDrop("GetSource - OLE DB", DragDropEffects.Copy);
        }

        private void btnAddSort_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Sort", DragDropEffects.Copy);
        }

        private void btnAddDestination_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Model Destination", DragDropEffects.Copy);
        }

        private void btnAddFilter_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Filter", DragDropEffects.Copy);
        }

        private void btnAddAggregate_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Aggregate", DragDropEffects.Copy);
        }

        private void btnAddJoin_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Join", DragDropEffects.Copy);
        }

        private void btnUnionAll_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Union All", DragDropEffects.Copy);
        }

        private void btnAddUnion_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Union", DragDropEffects.Copy);
        }

        private void btnAddDerivedColumn_MouseDown(object sender, MouseEventArgs e)
        {
            this.DoDragDrop("Derived Column", DragDropEffects.Copy);
        }

        /// <summary>
        /// Validates the current model
        /// </summary>
        private void toolStripBtnCompile_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // GetSelectedTabPage returns null when no model tab is open, and the handler then
            // stops.
            CustomTabPage selectedTabPage = GetSelectedTabPage();

            if (selectedTabPage == null)
            {
                return;
            }

            bool isValid = selectedTabPage.ValidateModelActions();

            // A passing validation marks the model valid. So the outcome follows isValid: for
            // example, isValid true with IsModelValid false becomes true and shows the compiled
            // message, while isValid false always shows the failure message.
            if (isValid && !selectedTabPage.IsModelValid)
            {
                selectedTabPage.IsModelValid = true;
            }

            if (isValid && selectedTabPage.IsModelValid)
            {
                MessageBox.Show(Properties.Resources.ModelCompiledMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(Properties.Resources.ModelCompileFailedMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Validates the current model and builds its package
        /// </summary>
        private void toolStripBtnBuild_Click(object sender, EventArgs e)
        {
            CustomTabPage selectedTabPage = GetSelectedTabPage();

            if (selectedTabPage == null)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            bool isValid = selectedTabPage.ValidateModelActions();

            if (isValid && !selectedTabPage.IsModelValid)
            {
                selectedTabPage.IsModelValid = true;
            }

            if (isValid && selectedTabPage.IsModelValid)
            {
                // Build passes false and Execute passes true; that argument is the only difference
                // between the two handlers' success paths.
                selectedTabPage.CreatePackage(false);
            }
            else
            {
                MessageBox.Show(Properties.Resources.ModelCompileFailedMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Validates the current model, builds its package and runs it
        /// </summary>
        private void toolStripBtnExecute_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CustomTabPage selectedTabPage = GetSelectedTabPage();

            if (selectedTabPage == null)
            {
                // The wait cursor was already set above, so it is reset before the early return.
                Cursor.Current = Cursors.Default;
                return;
            }

            bool isValid = selectedTabPage.ValidateModelActions();

            if (isValid && !selectedTabPage.IsModelValid)
            {
                selectedTabPage.IsModelValid = true;
            }

            if (isValid && selectedTabPage.IsModelValid)
            {
                selectedTabPage.CreatePackage(true);
            }
            else
            {
                MessageBox.Show(Properties.Resources.ModelCompileFailedMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows the client and database versions
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                BLConfig objBLConfig = new BLConfig(GlobalVariables.InsightConnString);
                string clientVersion = "2.3.0.1";
                // The database version is read through BLConfig under the key "DBVersion"; a read
                // failure goes to the catch and no About box is shown.
                string databaseVersion = objBLConfig.GetConfigValue("DBVersion");
                MessageBox.Show("\n\nApplication : Insight\n\nClient Version : " + clientVersion + "\n\nDatabase Version : " + databaseVersion + "\t\t\n\n", "About Insight", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddProject();
        }

        private void newProjectToolStripButton_Click(object sender, EventArgs e)
        {
            AddProject();
        }

        private void editProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditProject();
        }

        /// <summary>
        /// Deletes the selected project
        /// </summary>
        private void deleteProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SolutionTreeNode selectedNode = solnTree.SelectedNode as SolutionTreeNode;
            int projectId = Convert.ToInt32(selectedNode.Tag);

            if (MessageBox.Show("Do you want to delete the Project?", Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // RemoveTab closes the tab named "<solution>_<project>" while the project node is
                // still selected, and it must run before the node is removed.
                this.RemoveTab();
                objBLProjects.DeleteProject(projectId, false, GlobalVariables.User);
                SolutionTreeNode parentNode = selectedNode.Parent as SolutionTreeNode;
                solnTree.DeleteNode(selectedNode, parentNode);

                if (parentNode.Nodes.Count > 0)
                {
                    solnTree.SelectedNode = parentNode.FirstNode;
                }
                else
                {
                    solnTree.SelectedNode = parentNode;
                }
            }
        }

        private void copyProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyProject();
        }

        /// <summary>
        /// Enables the edit menu items that apply to the current model
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // When a model tab is active, that tab decides which Edit items are enabled.
            if (solutionTabControl.SelectedTab != null)
            {
                TabPage selectedTab = solutionTabControl.SelectedTab;

                if (selectedTab.Controls.Count > 0)
                {
                    CustomTabControl ctrlProjTab = selectedTab.Controls[0] as CustomTabControl;

                    if (ctrlProjTab != null && ctrlProjTab.SelectedTab != null)
                    {
                        CustomTabPage ctrlModelTab = ctrlProjTab.SelectedTab as CustomTabPage;

                        if (ctrlModelTab != null)
                        {
                            ctrlModelTab.EnableDisableToolStrilMenu(editToolStripMenuItem);
                            return;
                        }
                    }
                }
            }

            // With no model open, the first seven drop-down items (copy, paste, delete, edit,
            // group, add action, navigation) are disabled. Global parameters, global settings and
            // the scenario director keep their state, and reordering the menu changes which items
            // this count covers.
            int itemIndex = 0;

            foreach (ToolStripItem menuItem in editToolStripMenuItem.DropDownItems)
            {
                if (itemIndex < 7)
                {
                    menuItem.Enabled = false;
                }

                itemIndex++;
            }
        }

        /// <summary>
        /// Passes the edit menu command to the current model
        /// </summary>
        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The copy, paste, delete, edit and create group items all share this handler. Their
            // displayed text tells the model tab which command to run, so changing a resource
            // string changes the command it receives.
            string menuText = ((ToolStripMenuItem)sender).Text;
            CustomTabPage selectedTabPage = GetSelectedTabPage();

            if (selectedTabPage != null)
            {
                selectedTabPage.HandleMenuClickOnMDIForm(menuText);
            }
        }

        private void globalParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmGlobalParameters globalParameters = new frmGlobalParameters();
            globalParameters.ShowDialog();
        }

        private void globalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmGlobalSettings globalSettings = new frmGlobalSettings();
            globalSettings.ShowDialog();
        }

        /// <summary>
        /// Adds a new application database connection
        /// </summary>
        private void newInsightDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list form is created but not shown; the details dialog receives a reference to
            // it, and the new connection is added through the list only if the dialog was not
            // cancelled.
            frmConnectionList connectionList = new frmConnectionList(ConnectionMode.InsightDB);
            connectionList.Text = "Connection List (Insight Database)";
            connectionList.FilePath = strConfigPath;
            frmConnectionDetails connectionDetails = new frmConnectionDetails();
            connectionDetails.FrmConnectionListRef = connectionList;
            connectionDetails.ConEditMode = EditModes.Add;
            connectionDetails.Text = "New Insight Database";
            connectionDetails.ConnectionMode = ConnectionMode.InsightDB;
            connectionDetails.ShowDialog();

            if (!connectionDetails.IsCancelled)
            {
                connectionList.AddNewInsightDBConnection(connectionDetails.Connection);
            }
        }

        /// <summary>
        /// Adds a new source / destination connection
        /// </summary>
        private void newConnectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the Insight database case, but in OtherDB mode with no FilePath, and it
            // uses AddConnection.
            frmConnectionList connectionList = new frmConnectionList(ConnectionMode.OtherDB);
            connectionList.Text = "Connection List (Source / Destination Database)";
            frmConnectionDetails connectionDetails = new frmConnectionDetails();
            connectionDetails.FrmConnectionListRef = connectionList;
            connectionDetails.ConEditMode = EditModes.Add;
            connectionDetails.ConnectionMode = ConnectionMode.OtherDB;
            connectionDetails.Text = "New Connection";
            connectionDetails.ShowDialog();

            if (!connectionDetails.IsCancelled)
            {
                connectionList.AddConnection(connectionDetails.Connection);
            }
        }

        private void openInsightDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the list modally in InsightDB mode with the same FilePath used when adding.
            frmConnectionList connectionList = new frmConnectionList(ConnectionMode.InsightDB);
            connectionList.FilePath = strConfigPath;
            connectionList.Text = "Connection List (Insight Database)";
            connectionList.ShowDialog();
        }

        private void openConnectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmConnectionList connectionList = new frmConnectionList(ConnectionMode.OtherDB);
            connectionList.Text = "Connection List (Source / Destination Database)";
            connectionList.ShowDialog();
        }

        private void scenarioDirectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The names come from the last mouse click in the tree. Only solnTree_MouseClick sets
            // them, so a node chosen with the keyboard is not reflected here.
            frmScenarioDirector scenarioDirector = new frmScenarioDirector();
            scenarioDirector.SelectedModel = strSelectedModel;
            scenarioDirector.SelectedProject = strSelectedProject;
            scenarioDirector.SelectedSolution = strSelectedSolution;
            scenarioDirector.ShowDialog();
        }

        private void scenarioDirectorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same as the Edit menu entry, reached from the project context menu.
            frmScenarioDirector scenarioDirector = new frmScenarioDirector();
            scenarioDirector.SelectedModel = strSelectedModel;
            scenarioDirector.SelectedProject = strSelectedProject;
            scenarioDirector.SelectedSolution = strSelectedSolution;
            scenarioDirector.ShowDialog();
        }

        #endregion
    }
}
