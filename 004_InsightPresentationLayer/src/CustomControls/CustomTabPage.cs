/*
 * Hosts the editor for one model's actions: a tree grid of steps (source, sort, filter, aggregate,
 * derived column, union, join, destination) nested in groups, with a preview pane below it. User
 * commands come from the context menu, the toolbar, the MDI form's edit menu, double-clicks and
 * drag-and-drop. Each one writes its change through BLModelActions, BLModels or BLGroups, then
 * either edits the tree in place or reloads everything through ListModelActions and
 * BindTreeGridView. Most then renumber steps with ReGenerateActionOrder, which reads the shared
 * nRowOrder counter, so every caller resets it to 1 first. Copy and paste share lstCopiedActions
 * and sbCopiedActionIDs, and bIsLoading keeps width changes made by code from being saved.
 */
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;
using Insight.PresentationLayer.UserControls;
using Insight.PresentationLayer.UserControls.TreeGridView;
using Insight.PresentationLayer.Validations;
using Insight.SSISEngine;
using Insight.SSISEngine.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Insight.PresentationLayer.CustomControls
{
    /// <summary>
    /// A TabPage whose controls are built in code by LoadTabPage rather than by a designer: a
    /// 30-pixel tool strip row above a horizontal split container, with the action grid in the top
    /// panel and preview tabs created on demand in the bottom panel.
    /// </summary>
    public class CustomTabPage : TabPage
    {
        #region Data Members
        /// <summary>
        /// Both business objects are created from the global connection string when the tab is
        /// constructed and live as long as the tab; every database read and write below goes
        /// through them, BLGroups, BLScenario or BuildScenario.
        /// </summary>
        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        /// <summary>
        /// Combined with the id into the control Name as "ctp" + category + id, which is set in the
        /// constructor and again on every ListModelActions reload.
        /// </summary>
        private string category;                        // Category defines what kind of tab it is
        private int id;                                 // Id is ModelID of the model getting displayed in the tab
        private string header;                          //Header for the tab
        /// <summary>
        /// Step counter shared by the recursive ReGenerateActionOrder: each call writes the current
        /// value into a row and increments it, so each caller must set it to 1 before starting at
        /// the root. ListModelActions declares its own local of the same name, which does not touch
        /// this field.
        /// </summary>
        int nRowOrder = 1; 
        /// <summary>
        /// Filled by ListModelActions from the database and bound in that order by
        /// BindTreeGridView, which casts every item to SlnModelAction. Add, paste and drop append
        /// new actions here so the list matches the grid until the next reload replaces it.
        /// </summary>
        List<TreeGridBaseData> lstSLNModelAction;            // List of Actions
        /// <summary>
        /// Replaced on every ListModelActions call; AddGroup appends the new group, and
        /// BindTreeGridView and FindGroupHierarchy read each entry's IsAddedToGrid flag to decide
        /// which groups still need a node.
        /// </summary>
        List<SlnModelActionGroup> lstModelActionGroup;    // List of Groups
        /// <summary>
        /// Starts true so that column resizes raised while LoadTabPage builds the grid are not
        /// saved; LoadTabPage clears it in its finally block, and SetModelActionUIWidths raises it
        /// again while it applies stored widths.
        /// </summary>
        bool bIsLoading = true;
        /// <summary>
        /// ValidationChanged sets this to false when a background validation error is mapped to a
        /// row; nothing in this class sets it back to true, so only the public setter can clear it.
        /// </summary>
        bool bIsModelValid = true;
        frmMDIParent frmMDIParentRef;
        /// <summary>
        /// Area around the mouse-down point, sized by SystemInformation.DragSize; a left-button
        /// move outside it starts a drag. Rectangle.Empty means the press was not on a row, so no
        /// drag starts.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Grid row index under the press; -1 when the press missed every row. DragDrop compares it
        /// with the drop row to reject no-op moves.
        /// </summary>
        private int rowIndexFromMouseDown;
        private int rowIndexOfItemUnderMouseToDrop;
        /// <summary>
        /// Updated on every DragOver with the row under the cursor; DragDrop computes its own hit
        /// test and does not read this field.
        /// </summary>
        private DataGridView.HitTestInfo hitTest;
        private ToolTip toolTip;
        private TableLayoutPanel tlpActions;
        private SplitContainer spActions;
        private TabControl tcActionPreview;
        private InsightGridView treeGridViewActions;
        private TableLayoutPanel tlpButtons;
        public Button btnAddGetSource;
        private Button btnAddSort;
        private Button btnAddDestination;
        private Button btnAddFilter;
        private Button btnAddAggregate;
        private Button btnAddJoin;
        private Button btnAddUnion;
        private Button btnUpdateAction;
        private Button btnDeleteAction;
        private Button btnCreatePackage;
        private Button btnClose;
        private Button btnClearPreview;
        private DataGridViewTextBoxColumn stepColumn;
        private DataGridViewTextBoxColumn descriptionColumn;
        private DataGridViewTextBoxColumn ActionTypeColumn;
        private DataGridViewTextBoxColumn LogicColumn;
        private DataGridViewTextBoxColumn InputsColumn;
        private DataGridViewTextBoxColumn DestinationsColumn;
        private InsightGridColumn nameColumn;
        /// <summary>
        /// Number of groups whose names match "Group_" followed by an integer (see
        /// IsDefaultGroupName). ListModelActions recounts it from zero and AddGroup increments it;
        /// its value is passed to frmActionGroup when a group is created or edited.
        /// </summary>
        private int nDefaultGroupNameCount;
        private ContextMenu ctxMenu;
        ModelActionsValidation objValidateAction;
        /// <summary>
        /// These names serve twice: as column header texts and as keys matched against
        /// SlnSetting.Name when widths are loaded and saved. The Inputs key is only a settings key,
        /// since the Inputs column's header is the literal "Source".
        /// </summary>
        const string StepNumber = "Step Number";
        const string ActionName = "Name";
        const string ActionDescription = "Description";
        const string ActoinType = "Action Type";
        const string ActionLogic = "Logic";
        const string Inputs = "Inputs";
        const string Destination = "Destinations"; 
        private DataGridViewTextBoxColumn OutputValidationLogicColumn;
        /// <summary>
        /// Nodes picked by CopySelectedActions, in grid order. It holds either consecutive actions
        /// or a single group, never both. Paste is offered only while it is non-empty, and a
        /// successful paste clears it.
        /// </summary>
        private List<InsightTreeGridNode> lstCopiedActions;
        /// <summary>
        /// Comma-and-space list of the copied ModelActionIDs, for example "12, 13, 14".
        /// CopySelectedActions creates a new builder each time and adds IDs only for actions, so an
        /// empty builder after a copy means a group was copied. PasteCopiedActions uses that to
        /// choose its branch.
        /// </summary>
        private StringBuilder sbCopiedActionIDs;
        private ToolStrip toolStrip;
        private ToolStripButton tsbEdit;
        private ToolStripButton tsbDelete;
        private ToolStripButton tsbClearPreview;
        private ToolStripButton tsbClose;
        /// <summary>
        /// Width settings loaded by SetModelActionUIWidths. Their ModelTwoPart text holds a column
        /// width; UpdateModelActionUIWidths edits and saves these same objects and does nothing
        /// while this is null.
        /// </summary>
        List<TreeGridBaseData> treeGridBaseDataList;
        /// <summary>
        /// One-shot flag set by DeleteAction: the next ListModelActions renumbers each action's
        /// ModelActionOrder from 1 in load order, then clears the flag.
        /// </summary>
        private bool IsDeleteRefresh = false;
        /// <summary>
        /// Row that ListModelActions selects again after rebuilding the grid; btnUpdateAction_Click
        /// sets it to the edited row so the selection survives the reload, then resets it to 0.
        /// </summary>
        private int PrevSelectedRowIndex = 0;
        bool bIsColumnInfoUpdated = false;
        /// <summary>
        /// Project and solution IDs are passed with the model ID to GetSettings when column widths
        /// are loaded.
        /// </summary>
        int iProjectID;
        int iSolutionID;
        private IContainer components;
        #endregion

        #region Constructor

        /// <summary>
        /// The order matters: LoadTabPage creates treeGridViewActions and the other controls, so
        /// SetTreeGridViewContextMenu, which attaches the menu to that grid, must run after it. The
        /// Name is built from the parameters before the properties are assigned, and the grid holds
        /// no rows until ListModelActions is called.
        /// </summary>
        public CustomTabPage(string category, int id, string header, frmMDIParent frmParent)
        {
            // Sets the wait cursor for the control build; the constructor never restores it, and
            // the next ListModelActions call sets Cursors.Default when it finishes.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            frmMDIParentRef = frmParent;
            this.Name = "ctp" + category + id.ToString();
            Category = category;
            ID = id;
            // Assigning through the property also sets the tab's visible Text.
            Header = header;
            // LoadTabPage also starts background validation of the model's stored actions, which
            // reports errors through ValidationChanged.
            LoadTabPage();
            SetTreeGridViewContextMenu();
            objValidateAction = new ModelActionsValidation();
            lstCopiedActions = new List<InsightTreeGridNode>();
        }
        #endregion

        #region Property Defininition

        /// <summary>
        /// Set by btnUpdateAction_Click from the edit dialog, and only after a GetSource action is
        /// edited without cancelling.
        /// </summary>
        public bool IsColumnInfoUpdated
        {
            get { return bIsColumnInfoUpdated; }
            set { bIsColumnInfoUpdated = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Keeps the backing field and the TabPage caption in step; assigning the field directly
        /// would leave the caption unchanged.
        /// </summary>
        public string Header
        {
            get { return header; }
            set 
            { 
                header = value;
                this.Text = header;
            }
        }

        /// <summary>
        /// Read with SolutionID by SetModelActionUIWidths when it asks BLModels.GetSettings for
        /// this model's stored column widths.
        /// </summary>
        public int ProjectID
        {
            get { return iProjectID; }
            set { iProjectID = value; }

        }

        public int SolutionID
        {
            get { return iSolutionID; }
            set { iSolutionID = value; }
        }

        public bool IsModelValid
        {
            get { return bIsModelValid; }
            set { bIsModelValid = value; }
        }


        /// <summary>
        /// Creates the grid's context menu with eight top-level items in this fixed order: Copy,
        /// Paste, Delete, Edit, Group, Add Action, Navigation, Preview. ctxMenu_Popup enables them
        /// by index 0 to 7, so inserting or reordering items shifts those indices. Leaf clicks go
        /// to mnuItem_Click, which dispatches on the item text. Add Action and Preview children
        /// have their own handlers, and Navigation's children are rebuilt on each popup.
        /// </summary>
        private void SetTreeGridViewContextMenu()
        {
            MenuItem mnuChild = null;
            this.ctxMenu = new ContextMenu();
            // The Popup handler sets each item's Enabled state from the current selection every
            // time the menu opens.
            this.ctxMenu.Popup += new EventHandler(ctxMenu_Popup);

            MenuItem mnuItem = null;
            mnuItem = new MenuItem("Copy");
            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            mnuItem = new MenuItem("Paste");
            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            mnuItem = new MenuItem("Delete");
            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            mnuItem = new MenuItem("Edit");
            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            // The parent "Group" item also gets the click handler, but its text matches no case in
            // HandleMenuClick, so only the "Create Group" child does anything.
            mnuItem = new MenuItem("Group");

            mnuChild = new MenuItem("Create Group");
            mnuChild.Click += new EventHandler(mnuItem_Click);
            mnuItem.MenuItems.Add(mnuChild);

            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            // Children are built once here as "Add Above" and "Add Below", each listing eight
            // action types; their texts are the exact strings that AddActionToTreeGridView and
            // SelectandShowActionPopup switch on.
            mnuItem = new MenuItem("Add Action");
            mnuItem.Popup += new EventHandler(mnuItem_Popup);
            CreateSubMenusForAddActionMenu(mnuItem);
            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            // Left empty here; CreateNavigationSubMenu fills it for the selected action each time
            // the menu pops up.
            mnuItem = new MenuItem("Navigation");
            this.ctxMenu.MenuItems.Add(mnuItem);
            mnuItem.Click += new EventHandler(mnuItem_Click);

            mnuItem = new MenuItem("Preview");
            // The Name lets ctxMenu_Popup and the MouseDown handler find this item with
            // MenuItems["Preview"] instead of by position.
            mnuItem.Name = "Preview";
            mnuItem.Popup += new EventHandler(mnuItem_Popup);
            CreateSubMenusForPreviewMenu(mnuItem);
            this.ctxMenu.MenuItems.Add(mnuItem);
         
            treeGridViewActions.ContextMenu = ctxMenu;
        }

        private void mnuItem_Popup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the Add Above and Add Below submenus for either a context-menu MenuItem or the
        /// MDI form's ToolStripMenuItem. The branch is picked by comparing the exact runtime type
        /// name, so a subclass of either type matches neither branch and gets no children. Each
        /// submenu lists the same eight action types, wired to the above or below handler.
        /// </summary>
        private void CreateSubMenusForAddActionMenu(object objMenu)
        {
            if (objMenu.GetType().ToString() == "System.Windows.Forms.MenuItem")
            {
                // MenuItem branch: built once from SetTreeGridViewContextMenu, so it adds items
                // without clearing first.
                MenuItem mnuItemChild = null;
                MenuItem mnuItemAdd = (MenuItem)objMenu;

                MenuItem mnuItemAboveGenericMenu = new MenuItem("Add Above");
                mnuItemAdd.MenuItems.Add(mnuItemAboveGenericMenu);

                MenuItem mnuItemBelowGenericMenu = new MenuItem("Add Below");
                mnuItemAdd.MenuItems.Add(mnuItemBelowGenericMenu);

                mnuItemChild = new MenuItem("GetSource - OLE DB");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Sort");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Filter");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Aggregate");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Derived Column");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Union");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Join");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Model Destination");
                mnuItemChild.Click += new EventHandler(ActionMenuItemAbove_Click);
                mnuItemAboveGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("GetSource - OLE DB");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Sort");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Filter");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Aggregate");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Derived Column");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Union");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Join");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);

                mnuItemChild = new MenuItem("Model Destination");
                mnuItemChild.Click += new EventHandler(ActionMenuItemBelow_Click);
                mnuItemBelowGenericMenu.MenuItems.Add(mnuItemChild);
            }
            else if (objMenu.GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
            {
                // ToolStrip branch: EnableDisableToolStrilMenu calls this each time the edit menu
                // is prepared, so existing items are cleared first to avoid adding them again.
                ToolStripMenuItem mnuItemChild = null;
                ToolStripMenuItem mnuItemAdd = (ToolStripMenuItem)objMenu;
                mnuItemAdd.DropDownItems.Clear();

                ToolStripMenuItem mnuItemAboveGenericMenu = new ToolStripMenuItem("Add Above");
                mnuItemAdd.DropDownItems.Add(mnuItemAboveGenericMenu);

                ToolStripMenuItem mnuItemBelowGenericMenu = new ToolStripMenuItem("Add Below");
                mnuItemAdd.DropDownItems.Add(mnuItemBelowGenericMenu);

                mnuItemChild = new ToolStripMenuItem("GetSource - OLE DB");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Sort");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Filter");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Aggregate");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Derived Column");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Union");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Join");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Model Destination");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemAbove_Click);
                mnuItemAboveGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("GetSource - OLE DB");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Sort");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Filter");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Aggregate");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Derived Column");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Union");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Join");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);

                mnuItemChild = new ToolStripMenuItem("Model Destination");
                mnuItemChild.Click += new EventHandler(ActionToolStripMenuItemBelow_Click);
                mnuItemBelowGenericMenu.DropDownItems.Add(mnuItemChild);
            }
        }
        /// <summary>
        /// The three captions must match the cases in HandlePreviewMenuClick, which turns them into
        /// preview options 1, 2 and 3.
        /// </summary>
        private void CreateSubMenusForPreviewMenu(MenuItem previewMenu)
        {
            MenuItem mnuItemChild = new MenuItem("Starting from Source");
            mnuItemChild.Click += new EventHandler(HandlePreviewMenuCommand);
            previewMenu.MenuItems.Add(mnuItemChild);

            mnuItemChild = new MenuItem("Recent Modified Action");
            mnuItemChild.Click += new EventHandler(HandlePreviewMenuCommand);
            previewMenu.MenuItems.Add(mnuItemChild);

            mnuItemChild = new MenuItem("Selected Action Only");
            mnuItemChild.Click += new EventHandler(HandlePreviewMenuCommand);
            previewMenu.MenuItems.Add(mnuItemChild);
        }

        /// <summary>
        /// The menu item's caption is the command; HandleMenuClick ignores any caption it does not
        /// know.
        /// </summary>
        private void HandlePreviewMenuCommand(object sender, EventArgs e)
        {
            string strText = ((MenuItem)sender).Text;
            HandlePreviewMenuClick(strText);
        }

        /// <summary>
        /// The four handlers below differ only in the sender type (MenuItem or ToolStripMenuItem)
        /// and in whether the new action goes above (true) or below (false) the current row.
        /// </summary>
        private void ActionMenuItemAbove_Click(object sender, EventArgs e)
        {
            AddActionToTreeGridView(((MenuItem)sender).Text, true);
        }

        private void ActionMenuItemBelow_Click(object sender, EventArgs e)
        {
            AddActionToTreeGridView(((MenuItem)sender).Text, false);
        }

        private void ActionToolStripMenuItemAbove_Click(object sender, EventArgs e)
        {
            AddActionToTreeGridView(((ToolStripMenuItem)sender).Text, true);
        }

        private void ActionToolStripMenuItemBelow_Click(object sender, EventArgs e)
        {
            AddActionToTreeGridView(((ToolStripMenuItem)sender).Text, false);
        }

        /// <summary>
        /// Adds one action next to the current row. It works out where to insert and which existing
        /// action feeds the new one, and opens the edit dialog, which saves the action and returns
        /// its ID. It then builds a grid node for it, inserts it, links the source in the database
        /// and renumbers. Finally ListModelActions rebuilds the whole tree from the database, so
        /// the inserted node is replaced by a freshly loaded one.
        /// </summary>
        private void AddActionToTreeGridView(string strActionType, bool blnAddAbove)
        {
            InsightTreeGridNode nodeCurrent = null;
            InsightTreeGridNode parentNode = null;
            int insertIndex = 0;
            int iModelActionID = 0;
            int addedActionID;
            string strSourceName;
            int nodeIndex;
            InsightTreeGridNode nTemp;
            SlnModelAction objSLNModelActionInsert;
            SlnModelAction objSLNModelAction;

            if (treeGridViewActions.CurrentRow != null)
            {
                // Only the current row (the one with the focus cell) decides the insertion point;
                // other selected rows are ignored.
                nodeCurrent = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                parentNode = nodeCurrent.Parent;

                if (blnAddAbove)
                {
                    // Both branches give the current node's own Index, so an action added above
                    // takes the current node's position and pushes it one place down. Below uses
                    // Index + 1; for example, current node at Index 2 in its group gives an insert
                    // at 3.
                    if (nodeCurrent.Index == 0)
                        insertIndex = 0;
                    else
                        insertIndex = nodeCurrent.Index;
                }
                else
                    insertIndex = nodeCurrent.Index + 1;

                strSourceName = string.Empty;

                // When the current row is a group, no source name is found and the dialog opens
                // with an empty source.
                if (!nodeCurrent.IsGroupNode)
                {
                    if (blnAddAbove) // Add Action Above
                    {
                        // Adding above looks at the previous grid row, which may belong to another
                        // group or be a group header. Only a non-group row that is not a Model
                        // Destination becomes the source, and its ModelActionID is kept for the
                        // hierarchy link.
                        nodeIndex = nodeCurrent.RowIndex;
                        if (nodeIndex > 0)
                        {
                            nodeIndex = nodeIndex - 1;
                            nTemp = treeGridViewActions.GetNodeForRow(treeGridViewActions.Rows[nodeIndex]);
                            if (!nTemp.IsGroupNode)
                            {
                                objSLNModelActionInsert = (SlnModelAction)nTemp.NodeData;
                                if (objSLNModelActionInsert.ActionName != "Model Destination")
                                {
                                    strSourceName = objSLNModelActionInsert.ModelActionName;
                                    iModelActionID = objSLNModelActionInsert.ModelActionID;
                                }
                            }
                        }
                    }
                    else // Add Action Below
                    {
                        // Adding below makes the current action the source, unless it is a Model
                        // Destination, which cannot feed another step.
                        objSLNModelAction = (SlnModelAction)nodeCurrent.NodeData;
                        if (objSLNModelAction.ActionName != "Model Destination")
                        {
                            strSourceName = objSLNModelAction.ModelActionName;
                            iModelActionID = objSLNModelAction.ModelActionID;
                        }

                    }
                }
                // The menu says "Union", but the dialog is opened for "Union All", so this path
                // always creates ActionType.UnionAll.
                if (strActionType == "Union")
                    strActionType = "Union All"; 
            
                addedActionID = SelectandShowActionPopup(strActionType, EditModes.Add, ID, 0, strSourceName);
            }
            else
            {
                // With no current row (an empty grid), the action goes first under the root with a
                // null source name.
                parentNode = treeGridViewActions.RootNode;
                insertIndex = 0;
                addedActionID = SelectandShowActionPopup(strActionType, EditModes.Add, ID, 0, null);
            }
            #region New added Action
            // Zero means no action was created: the dialog returned no ID, the action type was not
            // recognised, or opening the dialog failed.
            if (addedActionID == 0)
                return;

            int nColumnCount = treeGridViewActions.Columns.Count;
            object[] values = new object[nColumnCount];
            // The saved action is read back from the database rather than taken from the dialog,
            // so the node shows the stored values; its logic text and its source and destination
            // lists are then built for display.
            SlnModelAction modelAction = objBLModelActions.GetSelectedModelAction(addedActionID);
            ActionLogic objActionLogic = new ActionLogic(addedActionID, modelAction.ActionID, modelAction.ActionName);
            modelAction.ActionLogic = objActionLogic.BuildActionLogic();

            SetSourceAndDestinationProperty(modelAction);

            InsightTreeGridNode newActionNode = new InsightTreeGridNode();
            newActionNode.NodeData = modelAction;
            newActionNode.Tag = modelAction.GetValueAtColumn(1); //For validating model
            // GetValueAtColumn is 1-based while grid columns are 0-based, so cell i gets column
            // value i + 1. The column order set in LoadTabPage (name, step, description, type,
            // logic, source, destinations, output validation) must match.
            for (int i = 0; i < nColumnCount; i++)
            {
                values[i] = modelAction.GetValueAtColumn(i + 1);
            }

            newActionNode.CreateCells(treeGridViewActions, values);

            parentNode.Nodes.Insert(insertIndex, newActionNode);
            // ReCreateIndex renumbers sibling Index values after the insert; later Index-based
            // inserts and removals rely on it.
            parentNode.Nodes.ReCreateIndex();

            modelAction.IsAddedToGrid = true;

            // Records the new action as a child of the action found as its source; skipped when no
            // source was found (ID 0), for example when the neighbour is a group or a Model
            // Destination.
            if (iModelActionID != 0)
                objBLModelActions.UpdateModelActionChildHierarchy(modelAction.ModelActionID, iModelActionID);
          
            // Renumbers from the root before the reload so the new order is written to the
            // database; ListModelActions then rebuilds the tree from that saved order.
            nRowOrder = 1;
            this.ReGenerateActionOrder(treeGridViewActions.RootNode);
            lstSLNModelAction.Add((SlnModelAction)newActionNode.NodeData);
            ListModelActions(ID);
            #endregion
        }
        #endregion

        #region Context Menu
        
        /// <summary>
        /// Sets each context-menu item's Enabled state by index (0 Copy, 1 Paste, 2 Delete, 3 Edit,
        /// 4 Group, 5 Add Action, 6 Navigation, 7 Preview). With no selection all eight are off.
        /// With any selection Copy, Delete, Group and Add Action come on. With several rows Paste,
        /// Edit, Navigation and Preview go off. With one row, Paste follows the copy buffer,
        /// Preview is off for a Model Destination, and Navigation is rebuilt.
        /// </summary>
        private void ctxMenu_Popup(object sender, EventArgs e)
        {
            if (treeGridViewActions.SelectedRows.Count == 0)
            {
                ctxMenu.MenuItems[0].Enabled = false;
                ctxMenu.MenuItems[1].Enabled = false;
                ctxMenu.MenuItems[2].Enabled = false;
                ctxMenu.MenuItems[3].Enabled = false;
                ctxMenu.MenuItems[4].Enabled = false;
                ctxMenu.MenuItems[5].Enabled = false;
                ctxMenu.MenuItems[6].Enabled = false;
                ctxMenu.MenuItems[7].Enabled = false;
            }
            else
            {
                // Paste, Edit, Navigation and Preview are not touched here; the count checks below
                // set them, or they keep the state from the last popup.
                ctxMenu.MenuItems[0].Enabled = true;
                ctxMenu.MenuItems[2].Enabled = true;
                ctxMenu.MenuItems[4].Enabled = true;
                ctxMenu.MenuItems[5].Enabled = true;
            }
            if (treeGridViewActions.SelectedRows.Count > 1)
            {
                ctxMenu.MenuItems[1].Enabled = false;
                ctxMenu.MenuItems[3].Enabled = false;
                ctxMenu.MenuItems[6].Enabled = false;
                ctxMenu.MenuItems[7].Enabled = false;
            }
            else if (treeGridViewActions.SelectedRows.Count == 1)
            {
                if (lstCopiedActions.Count > 0)
                    ctxMenu.MenuItems[1].Enabled = true;
                else
                    ctxMenu.MenuItems[1].Enabled = false;

                // Uses the current row, which is normally the single selected row at this point.
                InsightTreeGridNode nodeCurrent = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                SlnModelAction modelAction = (SlnModelAction)nodeCurrent.NodeData;
                 
                // If the node carries no SlnModelAction, Preview keeps whatever state it had from
                // the last popup.
                if (modelAction != null)
                {
                    if (modelAction.ActionName == "Model Destination")
                        ctxMenu.MenuItems["Preview"].Enabled = false;
                    else
                        ctxMenu.MenuItems["Preview"].Enabled = true;
                }
                ctxMenu.MenuItems[2].Enabled = true;
                ctxMenu.MenuItems[3].Enabled = true;
                // Navigation is rebuilt on every popup because an action's sources and
                // destinations may have changed since the last one.
                if (!nodeCurrent.IsGroupNode)
                {
                    CreateNavigationSubMenu(ctxMenu.MenuItems[6], (SlnModelAction)nodeCurrent.NodeData);
                    ctxMenu.MenuItems[6].Enabled = true;
                }
                else
                    ctxMenu.MenuItems[6].Enabled = false;

            }

        }

        /// <summary>
        /// Rebuilds the Navigation submenu: one "(Source) name" item per input and one "(Model
        /// Destination) name" item per destination, with a dashed line between the two lists.
        /// Sources and destinations are read again from the database first, so the list is current.
        /// Clicking an item selects that action's row.
        /// </summary>
        void CreateNavigationSubMenu(MenuItem mnuItem, SlnModelAction objSLNModelAction)
        {
            MenuItem mnuItemChild = null;
            
                string strSeparator = "----------------------------------------------------------------------------------";
                MenuItem mnuItemSeparator = null;
                int nTitleLength = 0;

                mnuItem.MenuItems.Clear();
                SetSourceAndDestinationProperty(objSLNModelAction);
                
                // ActionInputs is a comma-and-space list such as "Orders, Customers"; splitting on
                // ',' and trimming gives the bare names, and empty pieces are skipped.
                if (objSLNModelAction.ActionInputs != null && objSLNModelAction.ActionInputs != string.Empty)
                {
                    string[] arrInputs = objSLNModelAction.ActionInputs.Split(',');
                    if (arrInputs.Length > 0)
                    {
                        foreach (string strSource in arrInputs)
                        {
                            if (strSource.Trim().Length > 0)
                            {
                                mnuItemChild = new MenuItem("(Source) " + strSource.Trim());
                                mnuItemChild.Click += new EventHandler(NavigationSubMenu_Click);
                                mnuItem.MenuItems.Add(mnuItemChild);
                                // Holds the caption length of the last source item added, which
                                // sizes the separator below.
                                nTitleLength = mnuItemChild.Text.Length;
                            }
                        }
                    }
                }
                if (objSLNModelAction.ActionDestinations != null && objSLNModelAction.ActionDestinations != string.Empty)
                {
                    string[] arrDestinations = objSLNModelAction.ActionDestinations.Split(',');
                    if (arrDestinations.Length > 0)
                    {
                        // The separator is added only when at least one source item was added, so
                        // a destination-only list has no divider.
                        if (mnuItem.MenuItems.Count > 0)
                        {
                            // Dash count is the last source caption length plus 10, capped at 50
                            // once that length passes 40. For example "(Source) Orders" has 15
                            // characters, giving 25 dashes. The dash string has 82 characters, so
                            // Substring never runs past its end.
                            nTitleLength = nTitleLength > 40 ? 50 : nTitleLength + 10;
                            // The separator is an ordinary MenuItem with no click handler, so
                            // clicking it does nothing.
                            mnuItemSeparator = new MenuItem(strSeparator.Substring(0, nTitleLength));
                            mnuItem.MenuItems.Add(mnuItemSeparator);
                        }

                        foreach (string strDestination in arrDestinations)
                        {
                            if (strDestination.Trim().Length > 0)
                            {
                                mnuItemChild = new MenuItem("(Model Destination) " + strDestination.Trim());
                                mnuItemChild.Click += new EventHandler(NavigationSubMenu_Click);
                                mnuItem.MenuItems.Add(mnuItemChild);
                            }
                        }
                    }
                }
            
        }
        /// <summary>
        /// Navigates to the action named in the clicked item. The text after the last ')' is taken,
        /// skipping that character and the following space. For example, in "(Model Destination)
        /// Sales" the ')' is at index 18, so Substring(20) gives "Sales". The row is then found by
        /// name, shown and selected.
        /// </summary>
        private void NavigationSubMenu_Click(object sender, EventArgs e)
        {
            InsightTreeGridNode nodeTobeFound = null;
            string strModelActionName = string.Empty;
            string strMenuText = ((MenuItem)sender).Text;
            int nIndex = strMenuText.LastIndexOf(')');
            strModelActionName = strMenuText.Substring(nIndex + 2);
            // Name lookup returns the first match in depth-first grid order, so with duplicate
            // action names the first one is selected.
            nodeTobeFound = FindGridNodeByModelActionName(treeGridViewActions.RootNode, strModelActionName);
            if (nodeTobeFound != null)
            {
                // Collapsed ancestors are expanded first because a hidden node has no usable grid
                // row for the selection and current-cell assignment below.
                if (!nodeTobeFound.Parent.IsExpanded)
                {
                    treeGridViewActions.ExpandTreeGridNodeHierarchy(nodeTobeFound);
                }
                treeGridViewActions.ClearSelection();
                nodeTobeFound.Selected = true;
                // Setting CurrentCell moves the focus and scrolls the row into view; column 0 is
                // the tree name column.
                this.treeGridViewActions.CurrentCell = treeGridViewActions[0, nodeTobeFound.RowIndex];
            }
        }

        /// <summary>
        /// Depth-first search for the action node with the given ModelActionID, starting at the
        /// root or at a group and visiting children in display order. Returns null when the start
        /// node is an action or nothing matches. Group children are searched recursively, and the
        /// first match stops the search.
        /// </summary>
        InsightTreeGridNode FindGridNodeByModelActionID(InsightTreeGridNode BaseNode, int iModelActionID)
        {
            InsightTreeGridNode NodeTobeReturned = null;
            SlnModelAction objSLNModelAction;
            if (!BaseNode.IsRoot && !BaseNode.IsGroupNode)
            {
                return null;
            }

            foreach (InsightTreeGridNode Node in BaseNode.Nodes)
            {
                if (Node.IsGroupNode)
                {
                    NodeTobeReturned = FindGridNodeByModelActionID(Node, iModelActionID);
                    if (NodeTobeReturned == null)
                        continue;
                    else
                        break;
                }
                else
                {
                    objSLNModelAction = (SlnModelAction)Node.NodeData;
                    if (objSLNModelAction.ModelActionID == iModelActionID)
                    {
                        NodeTobeReturned = Node;
                        break;
                    }
                }
            }
            return NodeTobeReturned;
        }


        /// <summary>
        /// Same depth-first walk as the ID search but matches ModelActionName exactly
        /// (case-sensitive); with duplicate names the first in display order wins.
        /// </summary>
        InsightTreeGridNode FindGridNodeByModelActionName(InsightTreeGridNode BaseNode, string strModelActionName)
        {
            InsightTreeGridNode NodeTobeReturned = null;

            if (!BaseNode.IsRoot && !BaseNode.IsGroupNode)
            {
                return null;
            }

            foreach (InsightTreeGridNode Node in BaseNode.Nodes)
            {
                if (Node.IsGroupNode)
                {
                    NodeTobeReturned = FindGridNodeByModelActionName(Node, strModelActionName);
                    if (NodeTobeReturned == null)
                        continue;
                    else
                        break;
                }
                else
                {
                    SlnModelAction objSLNModelAction = (SlnModelAction)Node.NodeData;
                    if (objSLNModelAction.ModelActionName == strModelActionName)
                    {
                        NodeTobeReturned = Node;
                        break;
                    }
                }

            }
            return NodeTobeReturned;
        }

        /// <summary>
        /// Every top-level and group-menu click passes through here; the item caption selects the
        /// command.
        /// </summary>
        private void mnuItem_Click(object sender, EventArgs e)
        {
            
            string strMenuText = ((MenuItem)sender).Text;
            HandleMenuClick(strMenuText);
            
            // After a copy, Paste is turned on at once if anything was captured; the next popup
            // recomputes it anyway.
            if (strMenuText == "Copy")
                if(lstCopiedActions.Count > 0)
                    ctxMenu.MenuItems[1].Enabled = true;
        }

        /// <summary>
        /// Opens the context menu over the current row's first cell, 5 pixels in from its left edge
        /// and halfway down its height. Nothing happens when there is no current row.
        /// </summary>
        public void ShowTreeGridContextMenu()
        {
            if (treeGridViewActions.CurrentRow != null)
            {
                int index = treeGridViewActions.CurrentRow.RowIndex;
                Rectangle rect = treeGridViewActions.GetCellDisplayRectangle(0, index, true);
                Point meunLocation = new Point(rect.X + 5, rect.Y + (rect.Height / 2));
                treeGridViewActions.ContextMenu.Show(treeGridViewActions, meunLocation);
            }
        }

        /// <summary>
        /// Single dispatcher for the Edit, Create Group, Copy, Paste and Delete captions, used by
        /// the context menu and by HandleMenuClickOnMDIForm; any other text is ignored.
        /// </summary>
        private void HandleMenuClick(string strMenuText)
        {
            
            switch (strMenuText)
            {
                case "Edit":
                    btnUpdateAction_Click(null, null);
                    break;

                case "Create Group":
                    AddGroup();
                    break;

                case "Copy":
                    CopySelectedActions();
                    break;

                case "Paste":
                    PasteCopiedActions();
                    break;
                 case "Delete":
                    DeleteAction();
                    break;           
            }
            
        }

        /// <summary>
        /// Maps the three preview captions to AddNewTab's options: 1 = starting from source, 2 =
        /// recent modified action, 3 = selected action only.
        /// </summary>
        private void HandlePreviewMenuClick(string menuText)
        {
            switch (menuText)
            {
                case "Starting from Source":
                    AddNewTab(1);
                    break;
                case "Recent Modified Action":
                    AddNewTab(2);
                    break;
                case "Selected Action Only":
                    AddNewTab(3);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Checks by tab caption; AddNewTab gives each preview tab the same Name and Text (the
        /// action name), so this check and the later lookup by Name agree.
        /// </summary>
        private bool CheckIfPreviewOpened(TabControl tabControl, string tabPage)
        {
            foreach (TabPage item in tabControl.TabPages)
            {
                if (item.Text == tabPage)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Marks the row's action as previewed so CellPainting draws the preview icon in its row
        /// header. The immediate DrawImage goes to a Graphics from CreateGraphics, which WinForms
        /// does not keep, so the next repaint shows CellPainting's preview image instead.
        /// </summary>
        private void SetPreviewFlag (int rowIndex)
        {
            Image previewBitmap = Resources.Build;
            // A negative index (no row) is ignored, as is a row whose node carries no
            // SlnModelAction.
            if (rowIndex >= 0)
            {
                SlnModelAction modelAction = treeGridViewActions.GetNodeForRow(rowIndex).NodeData as SlnModelAction;
                if (modelAction != null)
                {
                    modelAction.IsPreviewed = true;
                    Graphics e = this.CreateGraphics();
                    e.DrawImage(previewBitmap, treeGridViewActions.Rows[rowIndex].HeaderCell.ContentBounds);
                }
            }
        }
        /// <summary>
        /// Shows a data preview for the current action in the lower pane. The preview TabControl is
        /// created when the pane is empty, which is also the case after ClearPreview. The preview
        /// package is rebuilt when BLModelActions reports changed actions, and always for option 1.
        /// Then the action's preview tab is created or reloaded. Group rows and Model Destination
        /// actions produce no preview.
        /// </summary>
        private void AddNewTab(int previewOption)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // ClearPreview removes the whole TabControl from Panel2, so an empty panel means
                // the control must be created again and the collapsed panel shown.
                if (spActions.Panel2.Controls.Count == 0)
                {
                    spActions.Panel2Collapsed = false;
                    this.tcActionPreview = new TabControl();
                    this.tcActionPreview.Dock = DockStyle.Fill;
                    spActions.Panel2.Controls.Add(this.tcActionPreview);
                }
                SlnModelAction objSlnModelAction = null;

                if (treeGridViewActions.CurrentRow != null)
                {
                    int index = treeGridViewActions.CurrentRow.RowIndex;
                    InsightTreeGridNode nodeCurrent = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                    if (!nodeCurrent.IsGroupNode)
                    {
                        objSlnModelAction = (SlnModelAction)nodeCurrent.NodeData;
                        if (objSlnModelAction.ActionName != "Model Destination")
                        {
                            // Asks the database whether actions changed since the last preview for
                            // this option; the result decides whether the package must be rebuilt.
                            bool previewNeedsRebuild = objBLModelActions.IsActionsUpdated(objSlnModelAction.ModelID, objSlnModelAction.ModelActionID, previewOption);                            
                            TabPage tbPreview = null;
                            uCtrlPreview uPreview = null;

                            // Option 1 always rebuilds. The package is created with an empty file
                            // name and the execute flag set, and this path passes true and the
                            // preview option as the last two arguments, where CreatePackage below
                            // passes false and 0.
                            if (previewNeedsRebuild || previewOption == 1)
                            {
                                objBLModelActions.BuildPreviewHierarchy(objSlnModelAction, previewOption);
                                SlnModel model = objBLModels.GetSelectedModel(objSlnModelAction.ModelID);

                                BuildScenario scenario = new BuildScenario();
                                scenario.CreatePackage(model.ModelID, model.ModelName, String.Empty, true, GlobalVariables.InsightConnString, true, previewOption);
                            }
                            // One preview tab per action name: a new tab holds a uCtrlPreview
                            // sized to fill it, while an existing tab has its control reloaded, so
                            // repeated previews reuse the tab.
                            if (!CheckIfPreviewOpened(tcActionPreview, objSlnModelAction.ModelActionName))
                            {
                                tbPreview = new TabPage(objSlnModelAction.ModelActionName);
                                tbPreview.Name = objSlnModelAction.ModelActionName;
                                uPreview = new uCtrlPreview(objSlnModelAction);
                                uPreview.Name = objSlnModelAction.ModelActionName;
                                uPreview.Dock = DockStyle.Fill;

                                tbPreview.Controls.Add(uPreview);
                                tcActionPreview.SelectedTab = tbPreview;
                                tcActionPreview.TabPages.Add(tbPreview);
                                tsbClearPreview.Enabled = true;
                                SetPreviewFlag(treeGridViewActions.CurrentRow.RowIndex);
                            }
                            else
                            {
                                tbPreview = tcActionPreview.TabPages[objSlnModelAction.ModelActionName];
                                uPreview = tbPreview.Controls[objSlnModelAction.ModelActionName] as uCtrlPreview;
                                uPreview.ReloadPreview();
                                tsbClearPreview.Enabled = true;
                                SetPreviewFlag(treeGridViewActions.CurrentRow.RowIndex);
                                // Used only to bring the preview window in focus. This simple expression does nothing but serves the purpose!!
                                tcActionPreview.SelectedTab = tbPreview;
                            }
                         
                        }
                    }
                }
                // The default cursor is restored only on the success path; after an exception the
                // wait cursor stays until something else resets it.
                Cursor.Current = Cursors.Default;
            }
            catch (COMException cEx)
            {
                MessageBox.Show(cEx.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Drops every preview tab at once by clearing Panel2 and collapses the pane. Actions keep
        /// IsPreviewed = true, so their header icons stay.
        /// </summary>
        private void ClearPreview()
        {
            spActions.Panel2.Controls.Clear();
            spActions.Panel2Collapsed = true;
            tsbClearPreview.Enabled = false;
        }

        /// <summary>
        /// Converts an action type caption to ActionType, defaulting to GetSource for unknown text.
        /// The same mapping appears in btnUpdateAction_Click and SelectandShowActionPopup, so a new
        /// action type must be added to all three.
        /// </summary>
        private ActionType FindActionType(string strActionName)
        {
            ActionType iActionType = ActionType.GetSource;
            switch (strActionName)
            {
                case "GetSource - OLE DB":
                    iActionType = ActionType.GetSource;
                    break;

                case "Sort":
                    iActionType = ActionType.Sort;
                    break;

                case "Model Destination":
                    iActionType = ActionType.Destination;
                    break;

                case "Filter":
                    iActionType = ActionType.Filter;
                    break;

                case "Aggregate":
                    iActionType = ActionType.Aggregate;
                    break;

                case "Join":
                    iActionType = ActionType.Join;
                    break;

                case "Union":
                    iActionType = ActionType.Union;
                    break;
                 case "Union All":
                    iActionType = ActionType.UnionAll;
                    break;
                case "Derived Column":
                    iActionType = ActionType.DerivedField;
                    break;
            }
            return iActionType;
        }

        /// <summary>
        /// Deletes every selected row. An action first needs a Yes, asked per action until one
        /// deletion succeeds; after that the rest go without asking. An action that
        /// CanDeleteThisModelAction refuses uses the answer from frmActionDeleteConfirmation, shown
        /// once and reused. For groups frmDeleteGroupConfirmation is also shown once. Any No stops
        /// the loop, and after a change the tree is reloaded, renumbered and validated.
        /// </summary>
        private void DeleteAction()
        {
            frmActionDeleteConfirmation frmDeleteAction = null;
            frmDeleteGroupConfirmation frmDeleteGroup = null;
            DialogResult dialogResult = DialogResult.None;

            InsightTreeGridNode objTreeGridViewNode = null;
            DialogResult dlgGroupResult = DialogResult.None;

            bool isDataUpdated = false;

            if (treeGridViewActions.CurrentRow != null)
            {
                foreach (DataGridViewRow currentRow in treeGridViewActions.SelectedRows)
                {
                    objTreeGridViewNode = treeGridViewActions.GetNodeForRow((DataGridViewRow)currentRow);
                    if (!objTreeGridViewNode.IsGroupNode)
                    {
                        SlnModelAction modelAction = null; 
                        if (objTreeGridViewNode.NodeData != null)
                        {
                            try
                            {
                                modelAction = (SlnModelAction)objTreeGridViewNode.NodeData;

                                // Once isDataUpdated is true the short-circuit skips the message
                                // box, so only the first successful deletion needs confirmation.
                                if (isDataUpdated || MessageBox.Show(Resources.ModelActionDeleteConfirmation, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // Only an action this check allows is deleted outright and
                                    // also removed from the tree at once; the other paths rely on
                                    // the reload at the end to update the grid.
                                    if (objBLModelActions.CanDeleteThisModelAction(modelAction.ModelActionID))
                                    {
                                        objBLModelActions.DeleteModelAction(modelAction.ModelActionID);

                                        InsightTreeGridNode nodeParent = objTreeGridViewNode.Parent;
                                        nodeParent.Nodes.RemoveAt(objTreeGridViewNode.Index);
                                        nodeParent.Nodes.ReCreateIndex();
                                        isDataUpdated = true;
                                    }
                                    else
                                    {
                                        // The options dialog opens only for the first refused
                                        // action; its DeleteOption and result apply to every later
                                        // refused action in the same selection.
                                        if (frmDeleteAction == null)
                                        {
                                            frmDeleteAction = new frmActionDeleteConfirmation();
                                            frmDeleteAction.StartPosition = FormStartPosition.CenterParent;
                                            dialogResult = frmDeleteAction.ShowDialog();
                                        }

                                        if (dialogResult == DialogResult.Yes)
                                        {
                                            // Option 1 deletes only this action
                                            // (DeleteParentModelActionOnly); any other option
                                            // calls DeleteModelActionWithHierarchy.
                                            if (frmDeleteAction.DeleteOption == 1)
                                                objBLModelActions.DeleteParentModelActionOnly(modelAction.ModelActionID);
                                            else
                                                objBLModelActions.DeleteModelActionWithHierarchy(modelAction.ModelActionID);
                                            isDataUpdated = true;
                                        }
                                        else
                                            break;
                                    }
                                }
                                else
                                    break;
                            }
                            catch (Exception ex)
                            {
                                // An error on one action is shown and the loop goes on to the next
                                // selected row.
                                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else // Delete Group
                    {
                        // Group deletion asks once; option 1 calls DeleteGroup and any other
                        // option calls DeleteGroupWithActions. Group nodes are not removed from
                        // the tree here; the reload does that.
                        if (frmDeleteGroup == null)
                        {
                            frmDeleteGroup = new frmDeleteGroupConfirmation();
                            frmDeleteGroup.StartPosition = FormStartPosition.CenterParent;
                            dlgGroupResult = frmDeleteGroup.ShowDialog(this);
                        }
                        int nGroupID = objTreeGridViewNode.Group.GroupID;

                        try
                        {
                            if (dlgGroupResult == DialogResult.Yes)
                            {
                                BLGroups objBLGroup = new BLGroups(GlobalVariables.InsightConnString);
                                if (frmDeleteGroup.DeleteOption == 1)
                                {
                                    objBLGroup.DeleteGroup(nGroupID);
                                }
                                else
                                {
                                    objBLGroup.DeleteGroupWithActions(nGroupID);
                                }
                                isDataUpdated = true;
                            }
                            else
                                break;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                if (isDataUpdated)
                {
                    // Tells ListModelActions to renumber ModelActionOrder in load order, closing
                    // the gaps the deletions left, before ReGenerateActionOrder renumbers by tree
                    // position.
                    IsDeleteRefresh = true;
                    this.ListModelActions(ID);
                    nRowOrder = 1;
                    this.ReGenerateActionOrder(treeGridViewActions.RootNode);
                    this.ValidateModelActions();
                }
            }
        }

        /// <summary>
        /// Deletes one given node after a Yes. An action that CanDeleteThisModelAction refuses is
        /// left in place with no options dialog, yet the tree is still reloaded, renumbered and
        /// validated. DeselectAll runs in every case, even after an error.
        /// </summary>
        private void DeleteSingleAction(InsightTreeGridNode nodeToDelete)
        {
            SlnModelAction modelAction = null;
            if (nodeToDelete.NodeData != null)
            {
                try
                {
                    modelAction = (SlnModelAction)nodeToDelete.NodeData;
                    if (MessageBox.Show(Resources.ModelActionDeleteConfirmation, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (objBLModelActions.CanDeleteThisModelAction(modelAction.ModelActionID))
                        {
                            objBLModelActions.DeleteModelAction(modelAction.ModelActionID);

                            InsightTreeGridNode nodeParent = nodeToDelete.Parent;
                            nodeParent.Nodes.RemoveAt(nodeToDelete.Index);
                            nodeParent.Nodes.ReCreateIndex();
                        }
                        this.ListModelActions(ID);
                        nRowOrder = 1;
                        this.ReGenerateActionOrder(treeGridViewActions.RootNode);
                        this.ValidateModelActions();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally { DeselectAll(); }
            }
        }

        /// <summary>
        /// Pastes what CopySelectedActions captured after the current row. For actions, each copy
        /// is created in the database relative to the previous pasted one, inserted after it, and
        /// optionally opened for editing; the chain is then linked to the target. For a copied
        /// group, BLGroups.CopyGroup runs against the current action and the grid is reloaded. The
        /// copy list is cleared afterwards, so each copy can be pasted once.
        /// </summary>
        private void PasteCopiedActions()
        {
            InsightTreeGridNode currentNode = null;
            InsightTreeGridNode newInsertionNode = null;
            SlnModelAction objAction = null;
            SlnModelAction objCopiedAction = null;
            int actionID = 0;
            int copiedActionID = 0;
            int newActionId = 0;
            int fromModelActionID = 0;
            string strSourceName = string.Empty;
            StringBuilder sbNewCopiedActionIDs = new StringBuilder();
            SlnModelAction objNewCopiedAction = null;
            try
            {
                if (treeGridViewActions.CurrentRow != null)
                {
                    currentNode = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                    // A non-empty ID list means actions were copied; an empty one means the copy
                    // captured a single group, which the else branch handles.
                    if (sbCopiedActionIDs.Length > 0)
                    {
                        // The hierarchy table for the copied IDs decides below which pasted copies
                        // open in the edit dialog, and whether the chain is relinked when exactly
                        // one row comes back.
                        DataSet dsHierarchy = objBLModelActions.GetModelActionHierarchyForPaste(sbCopiedActionIDs.ToString());
                        DataTable dtHierarchy = null;
                        if (dsHierarchy != null && dsHierarchy.Tables.Count > 0)
                            dtHierarchy = dsHierarchy.Tables[0];

                        newInsertionNode = currentNode;

                        // Actions can only be pasted onto an action row; with a group as the
                        // current row nothing happens and the copy list is kept.
                        if (!newInsertionNode.IsGroupNode)
                        {

                            foreach (InsightTreeGridNode objNode in lstCopiedActions)
                            {
                                if (!objNode.IsGroupNode)
                                {
                                    if (newInsertionNode.NodeData != null)
                                    {
                                        // newInsertionNode moves to each new copy, so every copy
                                        // gets the previous copy (at first the target) as its
                                        // predecessor. For example, copying A, B, C onto X calls
                                        // CopyModelAction for (A, X), (B, A') and (C, B'), giving
                                        // X, A', B', C'.
                                        objAction = (SlnModelAction)newInsertionNode.NodeData;
                                        actionID = objAction.ModelActionID;
                                        // A Model Destination cannot be a source, so strSourceName
                                        // keeps its previous value (empty at first) when the
                                        // predecessor is one.
                                        if (objAction.ActionName != "Model Destination")
                                        {
                                            strSourceName = objAction.ModelActionName;
                                        }
                                    }

                                    if (objNode.NodeData != null)
                                    {
                                        objCopiedAction = (SlnModelAction)objNode.NodeData;
                                        copiedActionID = objCopiedAction.ModelActionID;
                                    }
                                    if (actionID > 0 && copiedActionID > 0)
                                    {
                                        // Passes all original IDs and the new IDs made so far, so
                                        // the copy can be related to the rest of the pasted set; a
                                        // result of 0 or less skips this item.
                                        newActionId = objBLModelActions.CopyModelAction(copiedActionID, actionID, sbCopiedActionIDs.ToString(), sbNewCopiedActionIDs.ToString());
                                        if (newActionId > 0)
                                        {
                                            objNewCopiedAction = objBLModelActions.GetSelectedModelAction(newActionId);
                                            if (objNewCopiedAction != null)
                                            {
                                                if (sbNewCopiedActionIDs.Length > 0)
                                                    sbNewCopiedActionIDs.Append(", ");
                                                sbNewCopiedActionIDs.Append(newActionId.ToString());
                                                // Type ID, type name and logic text are copied from
                                                // the in-memory original onto the loaded copy before
                                                // its grid cells are built from it.
                                                objNewCopiedAction.ActionID = objCopiedAction.ActionID;
                                                objNewCopiedAction.ActionName = objCopiedAction.ActionName;
                                                objNewCopiedAction.ActionLogic = objCopiedAction.ActionLogic;

                                                InsightTreeGridNode oNewNode = new InsightTreeGridNode();
                                                int nCount = treeGridViewActions.Columns.Count;
                                                object[] values = new object[nCount];
                                                oNewNode.NodeData = objNewCopiedAction;
                                                oNewNode.Tag = objNewCopiedAction.GetValueAtColumn(1);//For validating model
                                                for (int nCol = 0; nCol < nCount; nCol++)
                                                {
                                                    values[nCol] = objNewCopiedAction.GetValueAtColumn(nCol + 1);
                                                }

                                                oNewNode.CreateCells(treeGridViewActions, values);
                                                // Inserted right after the predecessor in the
                                                // predecessor's parent, so the whole pasted run
                                                // stays together in one group.
                                                newInsertionNode.Parent.Nodes.Insert(newInsertionNode.Index + 1, oNewNode);
                                                newInsertionNode.Parent.Nodes.ReCreateIndex();

                                                objNewCopiedAction.IsAddedToGrid = true;

                                                lstSLNModelAction.Add((SlnModelAction)oNewNode.NodeData);
                                                ActionType iActionType = FindActionType(objNewCopiedAction.ActionName);

                                                if (dtHierarchy != null)
                                                {
                                                    // When the copied action appears in the hierarchy
                                                    // table, the new copy opens in the edit dialog in
                                                    // Update mode with the predecessor as its source, so
                                                    // the user can adjust its settings.
                                                    DataRow[] resultRows = dtHierarchy.Select("ModelActionID = " + copiedActionID);
                                                    if (resultRows.Length > 0)
                                                    {
                                                        frmModelActionEdit objActionEdit = new frmModelActionEdit(EditModes.Update, newActionId, objNewCopiedAction.ModelID, iActionType, strSourceName);
                                                        objActionEdit.ShowDialog(this);
                                                    }
                                                }
                                                SetSourceAndDestinationProperty(objNewCopiedAction);
                                                // Cells 5 and 6 are the Source and Destinations
                                                // columns; they are refreshed after the dialog
                                                // because editing may have changed the links.
                                                oNewNode.Cells[5].Value = objNewCopiedAction.ActionInputs;
                                                oNewNode.Cells[6].Value = objNewCopiedAction.ActionDestinations;

                                                newInsertionNode = oNewNode;
                                            }
                                        }
                                    }
                                }
                            }
                            // A single pasted action is linked as a child of the target action
                            // unless it is a Model Destination.
                            if (lstCopiedActions.Count == 1)
                            {
                                if (currentNode.NodeData != null)
                                {
                                    objAction = (SlnModelAction)currentNode.NodeData;
                                    actionID = objAction.ModelActionID;
                                    if (objNewCopiedAction.ActionName != "Model Destination")
                                    {
                                        objBLModelActions.UpdateModelActionChildHierarchy(newActionId, actionID);
                                    }
                                }
                            }
                            else if (dtHierarchy != null && dtHierarchy.Rows.Count == 1 && currentNode.NodeData != null)
                            {
                                objAction = (SlnModelAction)currentNode.NodeData;
                                actionID = objAction.ModelActionID;
                                if (sbNewCopiedActionIDs.Length > 0 && sbNewCopiedActionIDs.ToString().Contains(","))
                                {
                                    fromModelActionID = Convert.ToInt32(sbNewCopiedActionIDs.ToString().Substring(0, sbNewCopiedActionIDs.ToString().IndexOf(",")));
                                    if (objNewCopiedAction.ActionName != "Model Destination")
                                    {
                                        objBLModelActions.UpdateModelActionChildHierarchyOnCopyPaste(fromModelActionID, actionID, newActionId);
                                    }
                                }
                            }
                            nRowOrder = 1;
                            this.ReGenerateActionOrder(treeGridViewActions.RootNode);
                            this.ValidateModelActions();
                            lstCopiedActions.Clear();
                        }
                    }
                    else
                    {
                        // Group paste: each copied group is copied to the current action with
                        // BLGroups.CopyGroup, followed by a full reload. A group ID of 0 ends the
                        // method at once, before the copy list is cleared.
                        foreach (InsightTreeGridNode objNode in lstCopiedActions)
                        {
                            if (objNode.IsGroupNode && currentNode.NodeData != null)
                            {
                                objAction = (SlnModelAction)currentNode.NodeData;
                                actionID = objAction.ModelActionID;

                                int nGroupIDToCopy = objNode.Group.GroupID;
                                if (nGroupIDToCopy == 0)
                                    return;

                                BLGroups objBLGroup = new BLGroups(GlobalVariables.InsightConnString);
                                objBLGroup.CopyGroup(nGroupIDToCopy, actionID);
                                this.ListModelActions(ID);
                            }
                        }
                        lstCopiedActions.Clear();
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }

        }

        /// <summary>
        /// Captures the selected rows for Paste. Rows are scanned in display order rather than
        /// SelectedRows order, so step numbers (cell 1) can be checked for a consecutive run: steps
        /// 3, 4, 5 pass, but 3, 5 shows a message and empties the buffer. A group can be copied
        /// only when it is the one selected row. IDs go into the comma list only for actions.
        /// </summary>
        private void CopySelectedActions()
        {
            int nPreviousActionOrder = 0;
            int nCurrentActionOrder = 1;
            lstCopiedActions.Clear();
            // A fresh builder each time means an empty one after a group copy; PasteCopiedActions
            // reads that as "group".
            sbCopiedActionIDs = new StringBuilder();

            if (treeGridViewActions.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow currentRow in treeGridViewActions.Rows)
                {
                    if (currentRow.Selected)
                    {
                        InsightTreeGridNode nodeCurrent = treeGridViewActions.GetNodeForRow(currentRow);
                        if (!nodeCurrent.IsGroupNode)
                        {
                            nCurrentActionOrder = Convert.ToInt32(currentRow.Cells[1].Value.ToString());
                            // The first action is accepted whatever its step; each later one must
                            // be exactly one step above the previous accepted action.
                            if (nCurrentActionOrder == nPreviousActionOrder + 1 || lstCopiedActions.Count == 0)
                            {
                                if (!nodeCurrent.IsGroupNode && nodeCurrent.NodeData != null)
                                {
                                    SlnModelAction objModelAction = (SlnModelAction)nodeCurrent.NodeData;
                                    if (sbCopiedActionIDs.Length > 0)
                                        sbCopiedActionIDs.Append(", ");
                                    sbCopiedActionIDs.Append(objModelAction.ModelActionID.ToString());
                                }
                                lstCopiedActions.Add(treeGridViewActions.GetNodeForRow(currentRow));
                            }
                            else
                            {
                                MessageBox.Show("Please Select the Actions in Sequence.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                lstCopiedActions.Clear();
                                break;
                            }
                            nPreviousActionOrder = nCurrentActionOrder;
                        }
                        else
                        {
                            // A group combined with any other selected row clears everything,
                            // because one paste cannot mix a group with actions.
                            if (treeGridViewActions.SelectedRows.Count == 1)
                            {
                                
                                lstCopiedActions.Add(nodeCurrent);
                            }
                            else
                            {
                                MessageBox.Show("Cannot copy Group with Actions. Please select only a Group or only Action(s).", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                lstCopiedActions.Clear();
                                break;
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a group at the current row's position and moves every selected row into it.
        /// frmActionGroup saves the new group (Add mode, group ID -1); the stored group is read
        /// back, attached to the current node's parent group (0 at the root) and inserted before
        /// the current node. Each selected node is then re-parented in the database and cloned
        /// under the new group node. The tree is edited in place with no reload or renumbering.
        /// </summary>
        private void AddGroup()
        {
            if (treeGridViewActions.CurrentRow != null)
            {
                InsightTreeGridNode objTreeGridNode = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);

                if (objTreeGridNode != null)
                {
                    int nModelID;
                    InsightTreeGridNode treeGridNodeGroup;

                    if (!objTreeGridNode.IsGroupNode)
                    {
                        SlnModelAction objSLNModelAction = (SlnModelAction)objTreeGridNode.NodeData;
                        // The model ID comes from the current row, whether it is an action or a
                        // group.
                        nModelID = objSLNModelAction.ModelID;
                    }
                    else
                    {
                        SlnModelActionGroup objSlnModelActionGroup = objTreeGridNode.Group;
                        nModelID = objSlnModelActionGroup.ModelID;
                    }

                    frmActionGroup frmActionGroup = new frmActionGroup(this.nDefaultGroupNameCount, -1, EditModes.Add, nModelID);
                    frmActionGroup.ShowDialog();
                    if (frmActionGroup.IsValid)
                    {
                        List<InsightTreeGridNode> lstSelectedNodes = new List<InsightTreeGridNode>();
                        InsightTreeGridNode treeGridNodeParentGroup;
                        InsightTreeGridNode treeGridNodeChildGroup;
                        SlnModelActionGroup objGroupInDB;
                        SlnModelAction objAction;
                        SlnModelActionGroup objGroupChild;

                        BLGroups objBLGroups = new BLGroups(GlobalVariables.InsightConnString);
                        objGroupInDB = objBLGroups.GetSelectedGroup(frmActionGroup.GroupID);
                        // Keeps the default-name counter in step so the next new group can be
                        // offered the next free "Group_n" name.
                        if (IsDefaultGroupName(objGroupInDB.GroupName))
                        {
                            this.nDefaultGroupNameCount = this.nDefaultGroupNameCount + 1;
                        }

                        if (objTreeGridNode.Parent != null)
                        {
                            if (objTreeGridNode.Parent.IsGroupNode)
                            {
                                // A group at the top level is stored with parent 0; inside another
                                // group it gets that group's ID. If the parent does not report
                                // IsGroupNode, the ParentGroupID read back from the database is
                                // used unchanged.
                                if (objTreeGridNode.Parent.IsRoot)
                                    objGroupInDB.ParentGroupID = 0;
                                else
                                    objGroupInDB.ParentGroupID = objTreeGridNode.Parent.Group.GroupID;
                            }
                        }

                        objBLGroups.UpdateGroupHierarchy(objGroupInDB.GroupID, objGroupInDB.ParentGroupID);

                        this.lstModelActionGroup.Add(objGroupInDB);

                        treeGridNodeParentGroup = new InsightTreeGridNode();
                        treeGridNodeParentGroup.Group = objGroupInDB;
                        treeGridNodeParentGroup.DefaultCellStyle.Font = new Font(treeGridViewActions.DefaultCellStyle.Font, FontStyle.Bold);
                        treeGridNodeParentGroup.CreateCells(treeGridViewActions, new object[] { objGroupInDB.GroupName });
                        treeGridNodeParentGroup.SetLevel(objTreeGridNode.Level);
                        objTreeGridNode.Parent.Nodes.Insert(objTreeGridNode.Index, treeGridNodeParentGroup);
                        objTreeGridNode.Parent.Nodes.ReCreateIndex();

                        objGroupInDB.IsAddedToGrid = true;

                        // Selected nodes are collected before any are moved, because moving nodes
                        // changes the grid's rows while they are being enumerated.
                        foreach (DataGridViewRow dgvCurrentRow in treeGridViewActions.Rows)
                        {
                            if (dgvCurrentRow.Selected)
                            {
                                lstSelectedNodes.Add(treeGridViewActions.GetNodeForRow(dgvCurrentRow));
                            }
                        }

                        foreach (InsightTreeGridNode selectedNode in lstSelectedNodes)
                        {
                            treeGridNodeGroup = selectedNode.Parent;
                            // Each selected node is re-parented in the database first: groups with
                            // UpdateGroupHierarchy, actions with UpdateGroupActionHierarchy.
                            if (selectedNode.IsGroupNode)
                            {
                                objGroupChild = selectedNode.Group;
                                objBLGroups.UpdateGroupHierarchy(objGroupChild.GroupID, objGroupInDB.GroupID);
                            }
                            else
                            {
                                objAction = (SlnModelAction)selectedNode.NodeData;
                                objBLGroups.UpdateGroupActionHierarchy(objAction.ModelActionID, objGroupInDB.GroupID);
                            }

                            // The node is cloned into the new group one level deeper and the
                            // original removed from its old parent; both sibling lists are then
                            // re-indexed. Selected nodes can come from different parents.
                            treeGridNodeChildGroup = (InsightTreeGridNode)selectedNode.Clone();
                            treeGridNodeChildGroup.SetLevel(treeGridNodeParentGroup.Level + 1);
                            treeGridNodeParentGroup.Nodes.Add(treeGridNodeChildGroup);

                            treeGridNodeGroup.Nodes.Remove(selectedNode);
                            objTreeGridNode.Nodes.ReCreateIndex();
                            treeGridNodeGroup.Nodes.ReCreateIndex();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds every control in code: the tool strip and split container inside a two-row table,
        /// then the eight grid columns, tool strip buttons and a hidden button bar. It hooks the
        /// grid's mouse, drag and paint events, then starts background validation of the model's
        /// stored actions. It does not load rows into the grid; ListModelActions does that. Any
        /// exception is shown in a message box, and bIsLoading is cleared in every case.
        /// </summary>
        private void LoadTabPage()
        {
            try
            {
                this.toolTip = new ToolTip();
                this.tlpActions = new TableLayoutPanel();
                this.spActions = new SplitContainer();

                this.spActions.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.spActions.Dock = DockStyle.Fill;
                this.spActions.Panel1Collapsed = false;
                // The preview pane stays collapsed until AddNewTab first shows a preview.
                this.spActions.Panel2Collapsed = true;
                this.spActions.BorderStyle = BorderStyle.None;

                this.treeGridViewActions = new InsightGridView();
                this.toolStrip = new ToolStrip();
                this.tsbEdit = new ToolStripButton();
                this.tsbDelete = new ToolStripButton();
                this.tsbClearPreview = new ToolStripButton();
                this.tsbClose = new ToolStripButton();

                // A control has one parent at a time, so adding toolStrip to tlpActions below
                // moves it out of Panel1; the grid stays in Panel1.
                this.spActions.Panel1.Controls.Add(this.toolStrip);
                this.spActions.Panel1.Controls.Add(this.treeGridViewActions);

                this.nameColumn = new InsightGridColumn();
                this.stepColumn = new DataGridViewTextBoxColumn();
                this.descriptionColumn = new DataGridViewTextBoxColumn();
                this.ActionTypeColumn = new DataGridViewTextBoxColumn();
                this.LogicColumn = new DataGridViewTextBoxColumn();
                this.InputsColumn = new DataGridViewTextBoxColumn();
                this.DestinationsColumn = new DataGridViewTextBoxColumn();
                this.OutputValidationLogicColumn = new DataGridViewTextBoxColumn();

                DataGridViewCellStyle stepColumnStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle logicColumnStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle inputColumnStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle destinationColumnStyle = new DataGridViewCellStyle();

                this.tlpButtons = new TableLayoutPanel();
                this.btnAddGetSource = new Button();
                this.btnAddSort = new Button();
                this.btnAddDestination = new Button();
                this.btnAddFilter = new Button();
                this.btnAddAggregate = new Button();
                this.btnAddJoin = new Button();
                this.btnAddUnion = new Button();
                this.btnUpdateAction = new Button();
                this.btnDeleteAction = new Button();


                // The grid accepts drops both from its own rows (Move, reordering) and from text
                // data naming an action type (Copy, which creates a new action).
                this.treeGridViewActions.AllowDrop = true;
                this.treeGridViewActions.DragDrop += new DragEventHandler(treeGridViewActions_DragDrop);
                this.treeGridViewActions.DragEnter += new DragEventHandler(treeGridViewActions_DragEnter);
                this.treeGridViewActions.DragOver += new DragEventHandler(treeGridViewActions_DragOver);
                this.treeGridViewActions.MouseMove += new MouseEventHandler(treeGridViewActions_MouseMove);
                this.treeGridViewActions.MouseDown += new MouseEventHandler(treeGridViewActions_MouseDown);
                this.treeGridViewActions.CellDoubleClick += new DataGridViewCellEventHandler(treeGridViewActions_CellDoubleClick);
                this.treeGridViewActions.ColumnWidthChanged += new DataGridViewColumnEventHandler(treeGridViewActions_ColumnWidthChanged);
                this.treeGridViewActions.CellPainting += new DataGridViewCellPaintingEventHandler(treeGridViewActions_CellPainting);
                this.treeGridViewActions.SelectionChanged += new EventHandler(treeGridViewActions_SelectionChanged);
                // The per-type add buttons are hidden; actions are added through the menus and
                // drag-and-drop.
                this.btnAddGetSource.Visible = false;
                this.btnAddSort.Visible = false;
                this.btnAddDestination.Visible = false;
                this.btnAddFilter.Visible = false;
                this.btnAddAggregate.Visible = false;
                this.btnAddJoin.Visible = false;
                this.btnAddUnion.Visible = false;

                this.btnCreatePackage = new Button();
                this.btnClose = new Button();
                this.btnClearPreview = new Button();
                // Clear Preview stays disabled until a preview tab is opened.
                this.tsbClearPreview.Enabled = false;
                this.btnClearPreview.Text = "Clear Preview";

                #region DGV Action
                this.tlpActions.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.treeGridViewActions)).BeginInit();
                this.tlpButtons.SuspendLayout();
                this.SuspendLayout();

                this.tlpActions.ColumnCount = 1;
                this.tlpActions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                this.tlpActions.Controls.Add(this.toolStrip, 0, 0);
                this.tlpActions.Controls.Add(this.spActions, 0, 1);
                this.tlpActions.Dock = DockStyle.Fill;
                this.tlpActions.Name = "tlpActions";
                this.tlpActions.RowCount = 2;

                // Row 0 is a fixed 30-pixel strip for the toolbar; row 1 takes the rest for the
                // grid and preview.
                this.tlpActions.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
                this.tlpActions.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.tlpActions.TabIndex = 0;

                #endregion

                #region Call StyleDGV and initialize DGVColumns
                this.treeGridViewActions.AllowDrop = true;
                this.treeGridViewActions.AllowUserToAddRows = false;
                this.treeGridViewActions.AllowUserToDeleteRows = false;
                // Rows grow to fit wrapped text in the description, logic, source and destination
                // columns.
                this.treeGridViewActions.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
                // This order fixes the cell indices used throughout the class: 0 name (tree
                // column), 1 step number, 2 description, 3 action type, 4 logic, 5 source, 6
                // destinations, 7 output validation logic.
                this.treeGridViewActions.Columns.AddRange(new DataGridViewColumn[] { nameColumn, stepColumn, descriptionColumn, ActionTypeColumn, LogicColumn, InputsColumn, DestinationsColumn, OutputValidationLogicColumn});
                this.treeGridViewActions.Dock = DockStyle.Fill;
                // The grid is display-only; values change only from code, for example step numbers
                // and the Source and Destinations cells.
                this.treeGridViewActions.EditMode = DataGridViewEditMode.EditProgrammatically;
                this.treeGridViewActions.ReadOnly = true;
                this.treeGridViewActions.Location = new Point(1, 1);
                this.treeGridViewActions.Name = "treeGridViewActions";
                this.treeGridViewActions.TabIndex = 2;

                this.toolStrip.BackColor = Color.Transparent;
                 this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.tsbEdit, this.tsbDelete, this.tsbClearPreview, this.tsbClose});
                this.toolStrip.Location = new Point(1, 1);
                this.toolStrip.Name = "toolStrip";
                this.toolStrip.Size = new System.Drawing.Size(630, 35);
                this.toolStrip.Dock = DockStyle.Fill;
                this.toolStrip.ImageScalingSize = new System.Drawing.Size(28, 30);
                this.toolStrip.TabIndex = 1;

                this.tsbEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.tsbEdit.Image = global::Insight.PresentationLayer.Properties.Resources.Edit;
                this.tsbEdit.ImageTransparentColor = Color.Magenta;
                this.tsbEdit.ImageAlign = ContentAlignment.MiddleCenter;
                this.tsbEdit.Name = "tsbEdit";
                this.tsbEdit.Size = new System.Drawing.Size(23, 27);
                this.tsbEdit.Text = "Edit";
                // Toolbar Edit and Delete reuse the hidden buttons' click handlers;
                // SelectionChanged enables them only while a row is selected.
                this.tsbEdit.Click += new EventHandler(btnUpdateAction_Click);

                this.tsbDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.tsbDelete.Image = global::Insight.PresentationLayer.Properties.Resources.Delete;
                this.tsbDelete.ImageTransparentColor = Color.Magenta;
                this.tsbDelete.Name = "tsbDelete";
                this.tsbDelete.Size = new System.Drawing.Size(23, 27);
                this.tsbDelete.Text = "Delete";
                this.tsbDelete.Click += new EventHandler(btnDeleteAction_Click);

                this.tsbClearPreview.DisplayStyle = ToolStripItemDisplayStyle.Text;
                this.tsbClearPreview.ImageTransparentColor = Color.Magenta;
                this.tsbClearPreview.Name = "tsbClearPreview";
                this.tsbClearPreview.Size = new System.Drawing.Size(23, 27);
                this.tsbClearPreview.Text = "Clear Preview";
                this.tsbClearPreview.Click += new EventHandler(btnClearPreview_Click);

                this.tsbClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.tsbClose.Image = global::Insight.PresentationLayer.Properties.Resources.Close;
                this.tsbClose.ImageTransparentColor = Color.Magenta;
                this.tsbClose.Name = "tsbClose";
                this.tsbClose.Size = new System.Drawing.Size(23, 27);
                this.tsbClose.Dock =  DockStyle.Right;
                this.tsbClose.Text = "Close";
                this.tsbClose.Click += new EventHandler(btnClose_Click);

                // 
                // nameColumn
                // 
                this.nameColumn.DefaultNodeImage = null;
                this.nameColumn.FillWeight = 121.8274F;
                this.nameColumn.HeaderText = ActionName;
                this.nameColumn.Name = "nameColumn";
                this.nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                // 
                // stepColumn
                // 
                this.stepColumn.FillWeight = 121.8274F;
                this.stepColumn.HeaderText = StepNumber;
                this.stepColumn.Name = "stepColumn";
                this.stepColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                // 
                // descriptionColumn
                // 
                this.descriptionColumn.DefaultCellStyle = stepColumnStyle;
                // The style object named for the step column is the one given to the description
                // column, so description text wraps and step numbers do not.
                stepColumnStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.descriptionColumn.FillWeight = 121.8274F;
                this.descriptionColumn.HeaderText = ActionDescription;
                this.descriptionColumn.Name = "descriptionColumn";
                this.descriptionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                // 
                // Action Type
                // 
                this.ActionTypeColumn.HeaderText = ActoinType;
                this.ActionTypeColumn.FillWeight = 121.8274F;
                this.ActionTypeColumn.Name = "ActionTypeColumn";
                this.ActionTypeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                // 
                // Logic
                // 
                this.LogicColumn.DefaultCellStyle = logicColumnStyle;
                logicColumnStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.LogicColumn.FillWeight = 121.8274F;
                this.LogicColumn.HeaderText = ActionLogic;
                this.LogicColumn.Name = "LogicColumn";
                this.LogicColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                // 
                // Inputs
                // 
                this.InputsColumn.DefaultCellStyle = inputColumnStyle;
                inputColumnStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.InputsColumn.FillWeight = 121.8274F;
                // The header reads "Source" while the settings key for this column is the Inputs
                // constant ("Inputs").
                this.InputsColumn.HeaderText = "Source";
                this.InputsColumn.Name = "InputsColumn";
                this.InputsColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                // 
                // Destinations
                // 
                this.DestinationsColumn.DefaultCellStyle = destinationColumnStyle;
                destinationColumnStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.DestinationsColumn.FillWeight = 121.8274F;
                this.DestinationsColumn.HeaderText = Destination;
                this.DestinationsColumn.Name = "DestinationsColumn";
                this.DestinationsColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                this.OutputValidationLogicColumn.FillWeight = 121.8274F;
                this.OutputValidationLogicColumn.HeaderText = "Output Validation Logic";
                this.OutputValidationLogicColumn.Name = "OutputValidationLogicColumn";
                this.OutputValidationLogicColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                #endregion
                this.tlpButtons.ColumnCount = 12;
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tlpButtons.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 68F));
               
               
                this.tlpButtons.Controls.Add(this.btnAddGetSource, 0, 1);
                this.tlpButtons.Controls.Add(this.btnAddSort, 1, 1);
                this.tlpButtons.Controls.Add(this.btnAddDestination, 2, 1);
                this.tlpButtons.Controls.Add(this.btnAddFilter, 3, 1);
                this.tlpButtons.Controls.Add(this.btnAddAggregate, 4, 1);
                this.tlpButtons.Controls.Add(this.btnAddJoin, 5, 1);
                this.tlpButtons.Controls.Add(this.btnAddUnion, 6, 1);
                this.tlpButtons.Controls.Add(this.btnClearPreview, 6, 1);
                this.tlpButtons.Controls.Add(this.btnUpdateAction, 7, 1);
                this.tlpButtons.Controls.Add(this.btnDeleteAction, 8, 1);
                this.tlpButtons.Controls.Add(this.btnCreatePackage, 10, 1);
                this.tlpButtons.Controls.Add(this.btnClose, 11, 1);
                this.tlpButtons.Dock = DockStyle.Fill;
                this.tlpButtons.Name = "tlpButtons";
                this.tlpButtons.RowCount = 3;
                this.tlpButtons.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
                this.tlpButtons.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.tlpButtons.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
                this.tlpButtons.TabIndex = 1;
               
                #region tlpButton Layout Here
                // 
                // btnAddGetSource
                // 
                this.btnAddGetSource.Dock = DockStyle.Fill;
                this.btnAddGetSource.Name = "btnAddGetSource";
                this.btnAddGetSource.TabIndex = 0;
                this.btnAddGetSource.Text = "Add Source";
                this.btnAddGetSource.UseVisualStyleBackColor = true;
                this.btnAddGetSource.Click += new EventHandler(btnAddGetSource_Click);
                // Each button's TabIndex is assigned twice and the second value is the one kept.
                this.btnAddGetSource.TabIndex = 1;
                // 
                // btnAddSort
                // 
                this.btnAddSort.Dock = DockStyle.Fill;
                this.btnAddSort.Name = "btnAddSort";
                this.btnAddSort.TabIndex = 0;
                this.btnAddSort.Text = "Add Sort";
                this.btnAddSort.UseVisualStyleBackColor = true;
                this.btnAddSort.Click += new EventHandler(btnAddSort_Click);
                this.btnAddSort.TabIndex = 2;
                // 
                // btnAddDestination
                // 
                this.btnAddDestination.Dock = DockStyle.Fill;
                this.btnAddDestination.Name = "btnAddDestination";
                this.btnAddDestination.TabIndex = 0;
                this.btnAddDestination.Text = "Add Destination";
                this.btnAddDestination.UseVisualStyleBackColor = true;
                this.btnAddDestination.Click += new EventHandler(btnAddDestination_Click);
                this.btnAddDestination.TabIndex = 3;
                // 
                // btnAddFilter
                // 
                this.btnAddFilter.Dock = DockStyle.Fill;
                this.btnAddFilter.Name = "btnAddFilter";
                this.btnAddFilter.TabIndex = 0;
                this.btnAddFilter.Text = "Add Filter";
                this.btnAddFilter.UseVisualStyleBackColor = true;
                this.btnAddFilter.Click += new EventHandler(btnAddFilter_Click);
                this.btnAddFilter.TabIndex = 3;
                // 
                // btnAddAggregate
                // 
                this.btnAddAggregate.Dock = DockStyle.Fill;
                this.btnAddAggregate.Name = "btnAddAggregate";
                this.btnAddAggregate.TabIndex = 0;
                this.btnAddAggregate.Text = "Add Aggregate";
                this.btnAddAggregate.UseVisualStyleBackColor = true;
                this.btnAddAggregate.Click += new EventHandler(btnAddAggregate_Click);
                this.btnAddAggregate.TabIndex = 3;
                // 
                // btnAddJoin
                // 
                this.btnAddJoin.Dock = DockStyle.Fill;
                this.btnAddJoin.Name = "btnAddJoin";
                this.btnAddJoin.TabIndex = 0;
                this.btnAddJoin.Text = "Add Join";
                this.btnAddJoin.UseVisualStyleBackColor = true;
                this.btnAddJoin.Click += new EventHandler(btnAddJoin_Click);
                this.btnAddJoin.TabIndex = 3;
                // 
                // btnAddUnion
                // 
                this.btnAddUnion.Dock = DockStyle.Fill;
                this.btnAddUnion.Name = "btnAddUnion";
                this.btnAddUnion.TabIndex = 0;
                this.btnAddUnion.Text = "Add Union";
                this.btnAddUnion.UseVisualStyleBackColor = true;
                this.btnAddUnion.Click += new EventHandler(btnAddUnion_Click);
                this.btnAddUnion.TabIndex = 3;
                // 
                // btnUpdateAction
                // 
                this.btnUpdateAction.Dock = DockStyle.Fill;
                this.btnUpdateAction.Name = "btnUpdateAction";
                this.btnUpdateAction.TabIndex = 1;
                this.btnUpdateAction.UseVisualStyleBackColor = true;
                this.btnUpdateAction.Click += new EventHandler(btnUpdateAction_Click);
                this.btnUpdateAction.TabIndex = 5;
                this.btnUpdateAction.Image = Resources.Edit;
                this.btnUpdateAction.ImageAlign = ContentAlignment.TopCenter;
                this.toolTip.SetToolTip(btnUpdateAction, "Edit");
                // 
                // btnClearPreview
                // 
                this.btnClearPreview.Dock = DockStyle.Fill;
                this.btnClearPreview.Name = "btnClearPreview";
                this.btnClearPreview.TabIndex = 4;
                this.btnClearPreview.UseVisualStyleBackColor = true;
                this.btnClearPreview.Click += new EventHandler(btnClearPreview_Click);
                this.toolTip.SetToolTip(btnClearPreview, "Clear Preview");
                // 
                // btnDeleteAction
                // 
                this.btnDeleteAction.Dock = DockStyle.Fill;
                this.btnDeleteAction.Name = "btnDeleteAction";
                this.btnDeleteAction.TabIndex = 2;
                this.btnDeleteAction.UseVisualStyleBackColor = true;
                this.btnDeleteAction.Click += new EventHandler(btnDeleteAction_Click);
                this.btnDeleteAction.TabIndex = 6;
                this.btnDeleteAction.Image = global::Insight.PresentationLayer.Properties.Resources.Delete;
                this.toolTip.SetToolTip(btnDeleteAction, "Delete");
                // 
                // btnCreatePackage
                // 
                this.btnCreatePackage.Dock = DockStyle.Left;
                this.btnCreatePackage.Name = "btnCreatePackage";
                this.btnCreatePackage.UseVisualStyleBackColor = true;
                this.btnCreatePackage.TabIndex = 8;
                this.btnCreatePackage.Click += new EventHandler(btnExecute_Click);
                this.btnCreatePackage.Image = Resources.Save;
                this.toolTip.SetToolTip(btnCreatePackage, "Create Package");
                // The Create Package button is hidden; the public CreatePackage method is the way
                // to build packages.
                this.btnCreatePackage.Visible = false;

                this.btnClose.Dock = DockStyle.Right;
                this.btnClose.TabIndex = 5;
                this.btnClose.UseVisualStyleBackColor = true;
                this.btnClose.Click += new EventHandler(btnClose_Click);
                this.btnClose.TabIndex = 9;
                this.btnClose.Image = Resources.Close;
                this.toolTip.SetToolTip(btnClose, "Close");
                #endregion

                // 
                // CustomTabPage
                // 
                this.Controls.Add(this.tlpActions);
                this.Name = "CustomTabPage";

                this.tlpActions.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.treeGridViewActions)).EndInit();
                this.tlpButtons.ResumeLayout(false);
                this.ResumeLayout(false);

                // GetModelActions also returns the action count in the output parameter; only the
                // returned DataSet is used.
                int? nNoOfActions = null;

                DataSet dsModelActions = objBLModels.GetModelActions(ID, out nNoOfActions);
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    DataTable dtModelActions = dsModelActions.Tables[0];
                    if (dtModelActions != null && dtModelActions.Rows.Count > 0)
                    {
                        // Validation runs only when the model has at least one stored action.
                        // Progress reports are delivered to ValidationChanged, which colours
                        // failing rows red.
                        BackgroundValidation objBackgroundValidation = new BackgroundValidation(dtModelActions);
                        // This function is called to update the UI based on the Valiation Progress
                        objBackgroundValidation.AddValidatingHandler(this.ValidationChanged);
                        objBackgroundValidation.StartValidation();

                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            // Indicate the tab page is done loading.
            finally { bIsLoading = false; }
        }

        #region Form Events
        /// <summary>
        /// Toolbar Edit and Delete follow whether any row is selected.
        /// </summary>
        private void treeGridViewActions_SelectionChanged(object sender, EventArgs e)
        {
            if (treeGridViewActions.SelectedRows.Count>0)
            {
                
                    tsbEdit.Enabled = true;
                    tsbDelete.Enabled = true;
                
            }
            else
            {
                tsbEdit.Enabled = false;
                tsbDelete.Enabled = false;

            }
        }
        private void btnClearPreview_Click(object sender, EventArgs e)
        {
            ClearPreview();
        }

        /// <summary>
        /// Replaces the row header of each previewed action with a 26×20 preview icon. Only header
        /// cells (column -1) of real rows are handled. For a header at X 0 and width 41, x = 41 / 2
        /// − 13 = 7. A 30-pixel-high row gives y offset (30 − 20) / 2 = 5, and rows 21 pixels high
        /// or less get offset 0. Handled = true stops the default header painting for these rows.
        /// </summary>
        private void treeGridViewActions_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Image previewBitmap = Resources.preview;

            if (e.RowIndex >= 0 && e.ColumnIndex == -1)
            {
                SlnModelAction modelAction = treeGridViewActions.GetNodeForRow(e.RowIndex).NodeData as SlnModelAction;
                if (modelAction != null && modelAction.IsPreviewed == true)
                {
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.Background);
                    int x = (e.CellBounds.X + e.CellBounds.Width) / 2 - 13;
                    // Clamped so a narrow header never gives a negative draw position.
                    if (x < 0)
                        x = 0;
                    int y = e.CellBounds.Y + (e.CellBounds.Height > 21 ? (e.CellBounds.Height - 20) / 2 : 0);
                    e.Graphics.DrawImage(previewBitmap, x, y, 26, 20);
                    e.Handled = true;
                }
            } 
        }

        /// <summary>
        /// Every user resize saves all widths into the model's settings; bIsLoading suppresses this
        /// while widths are set from code, which would otherwise trigger a save for each column.
        /// </summary>
        private void treeGridViewActions_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!bIsLoading)
            {
                UpdateModelActionUIWidths();
            }
        }

        private void treeGridViewActions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                btnUpdateAction_Click(sender, e);
            }
        }

        /// <summary>
        /// Records where a possible drag starts: the row under the cursor and a drag-size box
        /// centred on it. A press outside any row empties the box so no drag can start. A
        /// right-click on a row also sets Preview's state from the current row and opens the
        /// context menu at the cursor.
        /// </summary>
        private void treeGridViewActions_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the index of the item the mouse is below.
            rowIndexFromMouseDown = treeGridViewActions.HitTest(e.X, e.Y).RowIndex;
            DataGridView.HitTestInfo hitTest = treeGridViewActions.HitTest(e.X, e.Y);

            if (hitTest.RowIndex != -1)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
            {
                dragBoxFromMouseDown = Rectangle.Empty;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (treeGridViewActions.Rows.Count > 0)
                {
                    if (hitTest.RowIndex >= 0)
                    {
                        // The Preview check reads the current row, not necessarily the
                        // right-clicked row.
                        InsightTreeGridNode nodeCurrent = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                        SlnModelAction modelAction = (SlnModelAction)nodeCurrent.NodeData;
                        if (modelAction != null)
                        {
                            ContextMenu ctxMenu = treeGridViewActions.ContextMenu;
                            if (modelAction.ActionName == "Model Destination")
                                ctxMenu.MenuItems["Preview"].Enabled = false;
                            else
                                ctxMenu.MenuItems["Preview"].Enabled = true;
                        }
                        treeGridViewActions.ContextMenu.Show(treeGridViewActions, new System.Drawing.Point(e.X, e.Y));
                    }
                }
            }
        }

        /// <summary>
        /// A left-button move that leaves the drag box starts a Move drag carrying the pressed row.
        /// </summary>
        private void treeGridViewActions_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (dragBoxFromMouseDown != Rectangle.Empty &&
                    !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {

                    // Proceed with the drag and drop, passing in the list item.
                    treeGridViewActions.DoDragDrop(
                    treeGridViewActions.Rows[rowIndexFromMouseDown],
                    DragDropEffects.Move);
                }
            }
        }

        private void treeGridViewActions_DragLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the row under the cursor while dragging; the drop effect is left as DragEnter set
        /// it.
        /// </summary>
        private void treeGridViewActions_DragOver(object sender, DragEventArgs e)
        {
            Point screenPoint = new Point(e.X, e.Y);
            Point dgvPoint = treeGridViewActions.PointToClient(screenPoint);
            hitTest = treeGridViewActions.HitTest(dgvPoint.X, dgvPoint.Y);
        }

        /// <summary>
        /// Text data (an action type name) means a new action is being dropped, so the effect is
        /// Copy; anything else, such as a row dragged inside the grid, is a Move.
        /// </summary>
        private void treeGridViewActions_DragEnter(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Finishes a drag. Copy means text data naming an action type: the add dialog opens with a
        /// source worked out from the drop target, and the saved action is inserted after the
        /// target and linked to it and to its group. Move reorders nodes: within one parent, into
        /// another parent, or for a group at the end of the target's parent. Orders are then
        /// renumbered and the group link saved where applicable. A new action is selected, the grid
        /// reloaded and the model validated.
        /// </summary>
        private void treeGridViewActions_DragDrop(object sender, DragEventArgs e)
        {
            int actionID = 0;
            InsightTreeGridNode nodeClickedOn = null;
            InsightTreeGridNode parentNodeOfClickedOn = null;
            BLGroups objBLGroup = new BLGroups(GlobalVariables.InsightConnString);
            try
            {
                    treeGridViewActions.HitTest(e.X, e.Y);
                    // Drop coordinates arrive in screen space and must be converted to grid client
                    // coordinates before hit testing.
                    Point point = treeGridViewActions.PointToClient(new Point(e.X, e.Y));
                    rowIndexOfItemUnderMouseToDrop = treeGridViewActions.HitTest(point.X, point.Y).RowIndex;

                    //If the drag operation was a move then remove and insert the row.
                    bool returnFlag = false;

                    // A drop on no row when the drag began on row 0 is allowed to continue; a Move
                    // dropped back on its own row, or a Move onto no row, is abandoned.
                    if (rowIndexOfItemUnderMouseToDrop == -1 && rowIndexFromMouseDown == 0)
                    {
                        returnFlag = false;
                    }
                    // if we are dragging from the same row then return;
                    else if (rowIndexOfItemUnderMouseToDrop == rowIndexFromMouseDown)
                    {
                        if (e.Effect == DragDropEffects.Move)
                            returnFlag = true;
                    }
                    //if the drop point is not valid then go back
                    else if (rowIndexOfItemUnderMouseToDrop < 0 && e.Effect == DragDropEffects.Move)
                    {
                        returnFlag = true;
                    }
                    if (returnFlag)
                    {
                        return;
                    }

                    rowIndexOfItemUnderMouseToDrop = treeGridViewActions.HitTest(point.X, point.Y).RowIndex;

                    if(rowIndexOfItemUnderMouseToDrop >= 0)
                    {
                        nodeClickedOn = treeGridViewActions.GetNodeForRow(rowIndexOfItemUnderMouseToDrop);
                        parentNodeOfClickedOn = nodeClickedOn.Parent;
                    }

                    //if row id is equal to data row then copy (This check is performed because we cannot drag on a th row)
                    if (e.Effect == DragDropEffects.Copy)
                    {
                        string strActionName = e.Data.GetData(DataFormats.Text).ToString();

                        int rowCount;
                        string strSourceName;
                        
                        // Dropping below the last row, or on a node with Index -1, appends the
                        // action. Its source is the last row's name unless that row is a group or
                        // a Model Destination; an empty grid gives a null source.
                        if (rowIndexOfItemUnderMouseToDrop == -1 || nodeClickedOn.Index == -1)
                        {
                            rowCount = treeGridViewActions.Rows.Count;
                            strSourceName = string.Empty;
                            if (rowCount == 0)
                            {
                                actionID = SelectandShowActionPopup(strActionName, EditModes.Add, ID, 0, null);
                            }
                            else
                            {
                                strSourceName = treeGridViewActions[0,rowCount - 1].Value.ToString() ;
                                if (treeGridViewActions.GetNodeForRow(rowCount - 1).IsGroupNode || treeGridViewActions["ActionTypeColumn", rowCount - 1].Value.ToString() == "Model Destination")
                                    strSourceName = string.Empty;

                                actionID = SelectandShowActionPopup(strActionName, EditModes.Add, ID, 0, strSourceName);
                            }
                        }
                        else
                        {
                            strSourceName = string.Empty;
                            // Dropped on a row: that action becomes the source unless the row is a
                            // group or a Model Destination, in which case the source is empty.
                            if (!nodeClickedOn.IsGroupNode)
                                strSourceName = nodeClickedOn.Cells[0].Value.ToString();
                            if (nodeClickedOn.IsGroupNode || treeGridViewActions["ActionTypeColumn", rowIndexOfItemUnderMouseToDrop].Value.ToString() == "Model Destination")
                                strSourceName = string.Empty;
                            actionID = SelectandShowActionPopup(strActionName, EditModes.Add, ID, 0, strSourceName);
                        }
                        

                        // Zero means the dialog created nothing, so nothing is added.
                        if (actionID == 0)
                            return;

                        int nColumnCount = treeGridViewActions.Columns.Count;
                        object[] values = new object[nColumnCount];
                        SlnModelAction modelAction = objBLModelActions.GetSelectedModelAction(actionID);
                        ActionLogic objActionLogic = new ActionLogic(actionID, modelAction.ActionID, modelAction.ActionName);
                        modelAction.ActionLogic = objActionLogic.BuildActionLogic();
                        InsightTreeGridNode newActionNode = new InsightTreeGridNode();
                        newActionNode.NodeData = modelAction;
                        newActionNode.Tag = modelAction.GetValueAtColumn(1);//For validating model
                        for (int i = 0; i < nColumnCount; i++)
                        {
                            values[i] = modelAction.GetValueAtColumn(i + 1);
                        }

                        newActionNode.CreateCells(treeGridViewActions, values);

                        // Appended at the root's end when dropped below all rows; otherwise
                        // inserted right after the row it was dropped on.
                        if (rowIndexOfItemUnderMouseToDrop == -1)
                        {
                            InsightTreeGridNode nodeParent = treeGridViewActions.RootNode;
                            nodeParent.Nodes.Add(newActionNode);
                            nodeParent.Nodes.ReCreateIndex();
                        }
                        else
                        {
                            parentNodeOfClickedOn.Nodes.Insert(nodeClickedOn.Index + 1, newActionNode);
                            parentNodeOfClickedOn.Nodes.ReCreateIndex();
                            int iActionID = 0;
                            int iGroupID = 0;
                            // Dropped on an action: the new action becomes its child unless the
                            // new one is a Model Destination, and it joins that action's group.
                            // Dropped on a group row: the node goes after the group row in the
                            // grid, but the database puts the action inside that group.
                            if (!nodeClickedOn.IsGroupNode)
                            {
                                if (nodeClickedOn.NodeData != null)
                                {
                                    iActionID = ((SlnModelAction)nodeClickedOn.NodeData).ModelActionID;
                                    if (modelAction.ActionName != "Model Destination")
                                    {
                                        objBLModelActions.UpdateModelActionChildHierarchy(actionID, iActionID);
                                    }
                                }
                                if (parentNodeOfClickedOn.IsGroupNode)
                                    iGroupID = parentNodeOfClickedOn.Group.GroupID;
                            }
                            else
                            {
                                iGroupID = nodeClickedOn.Group.GroupID;
                            }
                            if (iGroupID != 0)
                                objBLGroup.UpdateGroupActionHierarchy(actionID, iGroupID);
                        }
                       

                        // Source and destination cells are filled after the links above are saved,
                        // so they show the new relationships.
                        SetSourceAndDestinationProperty(modelAction);

                        newActionNode.Cells[5].Value = modelAction.ActionInputs;
                        newActionNode.Cells[6].Value = modelAction.ActionDestinations;
                        modelAction.IsAddedToGrid = true;

                        nRowOrder = 1;
                        this.ReGenerateActionOrder(treeGridViewActions.RootNode);
                        lstSLNModelAction.Add((SlnModelAction)newActionNode.NodeData);

                        if (treeGridViewActions.Rows.Count > 0)
                        {
                            this.EnableControls(true);
                        }
                    }


                    //if drag and drop, and not copy,  do the following
                    if (e.Effect == DragDropEffects.Move)
                    {
                        // The dragged node is read from the drag data; a group being dragged is
                        // handled first and never saved to the database here.
                        InsightTreeGridNode currentNode = e.Data.GetData(typeof(InsightTreeGridNode)) as InsightTreeGridNode;
                        point = treeGridViewActions.PointToClient(new Point(e.X, e.Y));
                        try
                        {
                            int currentIndex = currentNode.Index;
                            int insertedIndex = nodeClickedOn.Index;
                            InsightTreeGridNode currentParent = currentNode.Parent;
                            // A group may not be dropped on another group row; otherwise its clone
                            // goes to the end of the target's parent at the target's level and the
                            // original is removed, from the grid's top level when its level is 1.
                            if (currentNode.IsGroupNode && parentNodeOfClickedOn != null)
                            {
                                InsightTreeGridNode objClonedGroup = (InsightTreeGridNode)currentNode.Clone();
                                if (nodeClickedOn.IsGroupNode)
                                    return;

                                objClonedGroup.SetLevel(nodeClickedOn.Level);
                                parentNodeOfClickedOn.Nodes.Insert(parentNodeOfClickedOn.Nodes.Count, objClonedGroup);
                                parentNodeOfClickedOn.Nodes.ReCreateIndex();
                                if (currentNode.Level == 1)
                                {
                                    treeGridViewActions.Nodes.Remove(currentNode);
                                    treeGridViewActions.Nodes.ReCreateIndex();
                                }
                                else
                                {
                                    currentParent.Nodes.Remove(currentNode);
                                    currentParent.Nodes.ReCreateIndex();
                                }
                                return;
                            }

                            // Same parent: the clone is inserted first and the original removed
                            // after. Dragging down (source 1 onto 3) inserts at 4 and removes at
                            // 1, leaving the item at index 3 after the target. Dragging up (source
                            // 3 onto 1) inserts at 1 and removes at 4, leaving it before the
                            // target.
                            if (parentNodeOfClickedOn != null && parentNodeOfClickedOn.Equals(currentParent))
                            {
                                InsightTreeGridNode clonedAction = (InsightTreeGridNode)currentNode.Clone();
                                if (insertedIndex < currentIndex)
                                    currentIndex++;
                                else
                                    insertedIndex++;
                                parentNodeOfClickedOn.Nodes.Insert(insertedIndex, clonedAction);
                                parentNodeOfClickedOn.Nodes.RemoveAt(currentIndex);
                                parentNodeOfClickedOn.Nodes.ReCreateIndex();
                                // Only group membership and step order are saved for a moved
                                // action; its source and destination links are unchanged.
                                parentNodeOfClickedOn.Nodes.ReCreateIndex();
                            }
                            else
                            {
                                // Moving into another parent is refused when dropped on a group
                                // row; otherwise the clone is inserted before the target at the
                                // target's level and the original removed from its old parent.
                                if (nodeClickedOn.IsGroupNode && currentParent != null)
                                    return;
                                else if (currentParent != null && parentNodeOfClickedOn != null)
                                {
                                    InsightTreeGridNode clonedAction = (InsightTreeGridNode)currentNode.Clone();
                                    clonedAction.SetLevel(parentNodeOfClickedOn.Level + 1);
                                    parentNodeOfClickedOn.Nodes.Insert(insertedIndex, clonedAction);
                                    currentParent.Nodes.RemoveAt(currentIndex);
                                    currentParent.Nodes.ReCreateIndex();
                                    parentNodeOfClickedOn.Nodes.ReCreateIndex();

                       
                                    // Collapsing and expanding the old parent group refreshes its
                                    // visible rows after a child left it.
                                    if (!currentParent.IsRoot)
                                    {
                                        currentParent.Collapse();
                                        currentParent.Expand();
                                    }
                                    if (!clonedAction.IsGroupNode)
                                    {
                                        SlnModelAction modelAction = (SlnModelAction)clonedAction.NodeData;
                                        // The moved action's group becomes the target's parent
                                        // group, or, at the top level, the group ID stored on the
                                        // target action.
                                        if (parentNodeOfClickedOn.IsGroupNode)
                                            objBLGroup.UpdateGroupActionHierarchy(modelAction.ModelActionID, parentNodeOfClickedOn.Group.GroupID);
                                        else
                                            objBLGroup.UpdateGroupActionHierarchy(modelAction.ModelActionID, nodeClickedOn.NodeData.GroupID);
                                    }
                                }
                            }
                            // Renumbering writes only the step orders that changed to the
                            // database.
                            nRowOrder = 1;
                            this.ReGenerateActionOrder(treeGridViewActions.RootNode);
                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message); }

                        this.treeGridViewActions.Refresh();
                    }

                    // actionID is non-zero only after a Copy drop, so this block selects the last
                    // row, reloads the tree and validates after a new action was added.
                    if (actionID > 0)
                    {
                        if (rowIndexOfItemUnderMouseToDrop >= 0 && e.Effect == DragDropEffects.Move)
                        {
                            if (rowIndexOfItemUnderMouseToDrop < lstSLNModelAction.Count - 1 && rowIndexFromMouseDown > rowIndexOfItemUnderMouseToDrop)
                            {
                                treeGridViewActions.Rows[rowIndexOfItemUnderMouseToDrop + 1].Selected = true;
                                treeGridViewActions.CurrentCell = treeGridViewActions[0, rowIndexOfItemUnderMouseToDrop + 1];
                            }
                            else
                            {
                                treeGridViewActions.Rows[rowIndexOfItemUnderMouseToDrop].Selected = true;
                                treeGridViewActions.CurrentCell = treeGridViewActions[0, rowIndexOfItemUnderMouseToDrop];
                            }
                        }
                        else if (e.Effect == DragDropEffects.Copy) // when we add a new node, select that node
                        {
                            int iRowCount = treeGridViewActions.Rows.Count;
                            if (iRowCount > 0)
                            {
                                treeGridViewActions.Rows[iRowCount - 1].Selected = true;
                                treeGridViewActions.CurrentCell = treeGridViewActions[0, iRowCount - 1];
                            }
                            this.ListModelActions(ID);
                        }

                        objValidateAction.ValidateModelActions(ID, treeGridViewActions);
                    }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }

        }

        /// <summary>
        /// Saves the model as an SSIS package: a save dialog proposes "&lt;ModelName&gt;.dtsx",
        /// BLScenario.BuildScenario runs for the model, then BuildScenario.CreatePackage writes to
        /// the chosen path with the execute flag passed through and the preview arguments false and
        /// 0. Cancelling does nothing. Package errors show the failing action and a message;
        /// exceptions of other types are not caught here and reach the caller.
        /// </summary>
        public bool CreatePackage(bool bIsExecute)
        {
            BuildScenario objBS = null;
            bool packageCreated = false;
            try
            {
                BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                SlnModel objSLNModel = objBLModels.GetSelectedModel(ID);
                SaveFileDialog objSaveFileDialog = new SaveFileDialog();
                objSaveFileDialog.FileName = objSLNModel.ModelName + ".dtsx";
                DialogResult result = objSaveFileDialog.ShowDialog();

                if (DialogResult.Cancel != result)
                {
                    BLScenario objBLScenario = new BLScenario(GlobalVariables.InsightConnString);
                    objBLScenario.BuildScenario(ID);
                    objBS = new BuildScenario();
                    objBS.CreatePackage(ID, objSLNModel.ModelName, objSaveFileDialog.FileName, bIsExecute, GlobalVariables.InsightConnString, false, 0);
                    if (bIsExecute)
                    {
                        MessageBox.Show(Resources.PackageExecutionSuccessful, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resources.PackageCreationSuccessful, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

            }
            catch (CustomCOMException cEx)
            {
                // The COM error code is turned into a symbolic name by the BuildScenario instance
                // that raised it.
                MessageBox.Show("Error in Action :-  " + cEx.ActionName + "\n" +
                    "Error Message :-  " + objBS.GetSymbolicName(cEx.ErrorCode), Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (SqlException ee)
            {
                MessageBox.Show(ee.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (CustomException cEx)
            {
                MessageBox.Show("Error in Action :-  " + cEx.ActionName + "\n" +
                    "Error Message :-  " + cEx.ErrorMessage, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return packageCreated;

        }
        #endregion

        #region Button Events
        /// <summary>
        /// The hidden Create Package button saves the package without executing it.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            CreatePackage(false);
        }

        /// <summary>
        /// Each hidden add button opens the edit dialog in Add mode for one fixed action type with
        /// no source, then reloads and resets the selection whether or not the dialog saved
        /// anything.
        /// </summary>
        private void btnAddFilter_Click(object sender, EventArgs e)
        {
            try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.Filter);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        #endregion
        #region Call Button Events
        /// <summary>
        /// Closes this tab after an OK. Current column widths go into the model's settings; if that
        /// returns false, they are saved to application settings instead. When the last tab of the
        /// parent CustomTabControl closes, the TabPage holding that control is removed from its own
        /// TabControl and the MDI form refreshes its action list with false. If the parent is not a
        /// CustomTabControl, nothing closes.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            TabPage currentTabPage;
            try
            {
                if (MessageBox.Show(Resources.CloseConfirmation, "Close Model", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    CustomTabControl currentTabControl = this.Parent as CustomTabControl;
                    if (currentTabControl != null)
                    {
                        //Update treeGridViewActions width and save settings here
                        if (!UpdateModelActionUIWidths())
                        {
                            Properties.Settings.Default.ActionNameColumnWidth = nameColumn.Width;
                            Properties.Settings.Default.ActionStepColumnWidth = stepColumn.Width;
                            Properties.Settings.Default.ActionDescriptionColumnWidth = descriptionColumn.Width;
                            Properties.Settings.Default.ActionTypeColumnWidth = ActionTypeColumn.Width;
                            Properties.Settings.Default.ActionLogicColumnWidth = LogicColumn.Width;
                            Properties.Settings.Default.ActionSourcesColumnWidth = InputsColumn.Width;
                            Properties.Settings.Default.ActionDestinationColumnWidth = DestinationsColumn.Width;
                            Properties.Settings.Default.ActionOutputValidationColumnWidth = OutputValidationLogicColumn.Width;
                            Properties.Settings.Default.Save();
                            
                        }


                        currentTabControl.TabPages.Remove(this);
                        if (currentTabControl.TabPages.Count <= 0 && frmMDIParentRef != null)
                        {
                            currentTabPage = currentTabControl.Parent as TabPage;
                            if (currentTabPage != null)
                            {
                                TabControl InsightTabControl = currentTabPage.Parent as TabControl;
                                if (InsightTabControl != null)
                                {
                                    InsightTabControl.TabPages.Remove(currentTabPage);
                                }
                            }
                            frmMDIParentRef.RefreshActionList(false);
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }

        }

        /// <summary>
        /// Edits the current row; the toolbar Edit button, the Edit menu command and double-clicks
        /// all come here. An action whose type name is not recognised opens nothing. After a
        /// non-cancelled action edit the grid is reloaded, renumbered, the edited action selected
        /// again by ID and the model validated. Groups open frmActionGroup in Update mode; a No
        /// result reloads the grid, otherwise the name and description are updated in memory.
        /// </summary>
        private void btnUpdateAction_Click(object sender, EventArgs e)
        {
            try
            {
                InsightTreeGridNode objTreeGridViewNode = null;
                SlnModelAction modelAction = null;
                if (treeGridViewActions.CurrentRow != null)
                {
                    int currentIndex = treeGridViewActions.CurrentRow.RowIndex;
                    objTreeGridViewNode = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                    if (!objTreeGridViewNode.IsGroupNode)
                    {
                        modelAction = (SlnModelAction)objTreeGridViewNode.NodeData;
                        ActionType iActionType = ActionType.GetSource;
                        if (modelAction != null)
                        {
                            // ActionName is trimmed before matching, unlike the other two type
                            // mappings in this class.
                            switch (modelAction.ActionName.Trim())
                            {
                                case "GetSource - OLE DB":
                                    iActionType = ActionType.GetSource;
                                    break;

                                case "Sort":
                                    iActionType = ActionType.Sort;
                                    break;

                                case "Model Destination":
                                    iActionType = ActionType.Destination;
                                    break;

                                case "Filter":
                                    iActionType = ActionType.Filter;
                                    break;

                                case "Aggregate":
                                    iActionType = ActionType.Aggregate;
                                    break;

                                case "Join":
                                    iActionType = ActionType.Join;
                                    break;

                                case "Union":
                                    iActionType = ActionType.Union;
                                    break;
                                case "Union All":
                                    iActionType = ActionType.UnionAll;
                                    break;
                                case "Derived Column":
                                    iActionType = ActionType.DerivedField;
                                    break;

                                default:
                                    return;
                            }
                            int nModelActionId = modelAction.ModelActionID;
                            frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Update, modelAction.ModelActionID, ID, iActionType);
                            frmActionEdit.ShowDialog(this);
                            // Remembered so ListModelActions selects this row again after the
                            // reload; it is reset to 0 once the reload has finished.
                            PrevSelectedRowIndex = treeGridViewActions.CurrentRow.RowIndex;
                            if (!frmActionEdit.IsCancelled)
                            {
                                this.ListModelActions(ID);
                                nRowOrder = 1;
                                this.ReGenerateActionOrder(treeGridViewActions.RootNode);
                                // Finding the node by ID again is needed because the reload
                                // replaced every node and row index.
                                InsightTreeGridNode nodeToFigureOutRowIndex = this.FindGridNodeByModelActionID(treeGridViewActions.RootNode, nModelActionId);
                                if (nodeToFigureOutRowIndex != null)
                                {
                                    treeGridViewActions.ExpandTreeGridNodeHierarchy(nodeToFigureOutRowIndex);

                                    treeGridViewActions.Rows[nodeToFigureOutRowIndex.RowIndex].Selected = true;
                                    treeGridViewActions.CurrentCell = treeGridViewActions[0, nodeToFigureOutRowIndex.RowIndex];


                                }
                                this.ValidateModelActions();
                                PrevSelectedRowIndex = 0;
                                // Only a GetSource edit copies the dialog's column-info flag into
                                // IsColumnInfoUpdated.
                                if (modelAction.ActionName.Trim() == "GetSource - OLE DB")
                                    IsColumnInfoUpdated = frmActionEdit.IsColumnInfoUpdated;
                            }
                        }
                    }
                    else // Update Group
                    {
                        if (objTreeGridViewNode.Group == null)
                            return;

                        SlnModelActionGroup objSlnModelActionGroup = objTreeGridViewNode.Group;
                        frmActionGroup frmActionGroup = new frmActionGroup(this.nDefaultGroupNameCount, objSlnModelActionGroup.GroupID, EditModes.Update, ID);
                        DialogResult dlgResult = frmActionGroup.ShowDialog(this);
                        // No from the group dialog triggers a full reload, reset of the selection
                        // and validation.
                        if (dlgResult == DialogResult.No)
                        {
                            this.ListModelActions(ID);
                            this.DeselectAll();
                            this.ValidateModelActions();
                        }
                        else
                        {
                            // An empty name or an unchanged name leaves the node's caption as it
                            // is; the description is always copied.
                            if (frmActionGroup.GroupName != string.Empty && objSlnModelActionGroup.GroupName != frmActionGroup.GroupName)
                            {
                                objSlnModelActionGroup.GroupName = frmActionGroup.GroupName;
                                objTreeGridViewNode.Cells[0].Value = objSlnModelActionGroup.GroupName;
                            }
                            objSlnModelActionGroup.GroupDescription = frmActionGroup.GroupDescription;
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }

        }

       

        /// <summary>
        /// Delete is ignored when there is no current row.
        /// </summary>
        private void btnDeleteAction_Click(object sender, EventArgs e)
        {
            if (treeGridViewActions.CurrentRow != null)
            {
                DeleteAction();
            }
        }

        private void btnAddDestination_Click(object sender, EventArgs e)
        {
            try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.Destination);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void btnAddSort_Click(object sender, EventArgs e)
        {
            try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.Sort);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void btnAddGetSource_Click(object sender, EventArgs e)
        {
               try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.GetSource);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void btnAddAggregate_Click(object sender, EventArgs e)
        {
            try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.Aggregate);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void btnAddJoin_Click(object sender, EventArgs e)
        {
            try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.Join);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void btnAddUnion_Click(object sender, EventArgs e)
        {
            try
            {
                frmModelActionEdit frmActionEdit = new frmModelActionEdit(EditModes.Add, 0, id, ActionType.Union);
                frmActionEdit.ShowDialog();
                this.ListModelActions(ID);
                this.DeselectAll();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void dgvActions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                btnUpdateAction_Click(sender, e);
            }
        }

#endregion
        #region Common Methods

        /// <summary>
        /// Opens the action dialog for a type caption and returns the ModelActionID the dialog
        /// holds once closed; callers treat 0 as "nothing created". An empty caption, an unknown
        /// caption or a mode other than Add or Update opens nothing and returns 0. Add mode passes
        /// 0 as the action ID and centres the dialog on screen.
        /// </summary>
        private int SelectandShowActionPopup(string strAction, EditModes iMode, int iModelID,int iModelActionID, string strSourceName)
        {
            frmModelActionEdit frmModelActionEdit = null;
            if (strAction.Length > 0)
            {
                int retValue = 0;

                ActionType iActionType = ActionType.GetSource;
                try
                {
                    switch (strAction)
                    {
                        case "GetSource - OLE DB":
                            iActionType = ActionType.GetSource;
                            break;

                        case "Aggregate":
                            iActionType = ActionType.Aggregate;
                            break;

                        case "Sort":
                            iActionType = ActionType.Sort;
                            break;

                        case "Model Destination":
                            iActionType = ActionType.Destination;
                            break;

                        case "Join":
                            iActionType = ActionType.Join;
                            break;

                        case "Union":
                            iActionType = ActionType.Union;
                            break;

                        case "Filter":
                            iActionType = ActionType.Filter;
                            break;
                        case "Union All":
                            iActionType = ActionType.UnionAll;
                            break;
                        case "Derived Column":
                            iActionType = ActionType.DerivedField;
                            break;

                        default:
                            // -1 marks an unknown caption, so no dialog is created and the method
                            // returns 0.
                            retValue = -1;
                            break;

                    }
                    if (retValue != -1)
                    {
                        if (iMode == EditModes.Add)
                        {
                            frmModelActionEdit = new frmModelActionEdit(iMode, 0, iModelID, iActionType,strSourceName);
                            frmModelActionEdit.StartPosition = FormStartPosition.CenterScreen;
                            frmModelActionEdit.ShowDialog(this);
                        }
                        else if (iMode == EditModes.Update)
                        {
                            frmModelActionEdit = new frmModelActionEdit(iMode, iModelActionID, iModelID, iActionType, strSourceName);
                            frmModelActionEdit.ShowDialog(this);
                        }
                    }
                }
                catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }

            }
            // If the dialog was constructed but ShowDialog then threw, the error is shown and the
            // ID the form held is still returned.
            if (frmModelActionEdit != null)
                return frmModelActionEdit.ModelActionID;
            else
                return 0;
        }

        /// <summary>
        /// Looks up an action's type name by ModelActionID in the first table of the given DataSet.
        /// Returns an empty string when the DataSet, table or match is missing, or when a row's ID
        /// cannot be converted, after showing the error.
        /// </summary>
        private string GetActionType(int iModelActionID, DataSet dsModelActions)
        {
           

            try
            {
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    DataTable dt = dsModelActions.Tables[0];
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (Convert.ToInt32(dr["ModelActionID"].ToString()) == iModelActionID)
                            {
                                return dr["ActionName"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return string.Empty;
        }

        /// <summary>
        /// Tool-strip version of CreateNavigationSubMenu with the same captions and the same
        /// separator sizing. It does not reload sources and destinations from the database, so it
        /// shows the values last stored on the action object, for example by ListModelActions or
        /// the context-menu popup.
        /// </summary>
        void CreateNavigationSubMenuforToolStrip(ToolStripMenuItem mnuItem, SlnModelAction objSLNModelAction)
        {
            ToolStripMenuItem mnuItemChild = null;
            
                string strSeparator = "----------------------------------------------------------------------------------";
                ToolStripMenuItem mnuItemSeparator = null;
                int nTitleLength = 0;

                mnuItem.DropDownItems.Clear();
                
                if (objSLNModelAction.ActionInputs != null && objSLNModelAction.ActionInputs != string.Empty)
                {
                    string[] arrInputs = objSLNModelAction.ActionInputs.Split(',');
                    if (arrInputs.Length > 0)
                    {
                        foreach (string strSource in arrInputs)
                        {
                            if (strSource.Trim().Length > 0)
                            {
                                mnuItemChild = new ToolStripMenuItem("(Source) " + strSource.Trim());
                                mnuItemChild.Click += new EventHandler(NavigationSubMenuToolStrip_Click);
                                mnuItem.DropDownItems.Add(mnuItemChild);
                                nTitleLength = mnuItemChild.Text.Length;
                            }
                        }
                    }
                }
                if (objSLNModelAction.ActionDestinations != null && objSLNModelAction.ActionDestinations != string.Empty)
                {
                    string[] arrDestinations = objSLNModelAction.ActionDestinations.Split(',');
                    if (arrDestinations.Length > 0)
                    {
                        if (mnuItem.DropDownItems.Count > 0)
                        {
                            nTitleLength = nTitleLength > 40 ? 50 : nTitleLength + 10;
                            // Here the separator is a ToolStripMenuItem with no click handler, so
                            // clicking it does nothing.
                            mnuItemSeparator = new ToolStripMenuItem(strSeparator.Substring(0, nTitleLength));
                            mnuItem.DropDownItems.Add(mnuItemSeparator);
                        }

                        foreach (string strDestination in arrDestinations)
                        {
                            if (strDestination.Trim().Length > 0)
                            {
                                mnuItemChild = new ToolStripMenuItem("(Model Destination) " + strDestination.Trim());
                                mnuItemChild.Click += new EventHandler(NavigationSubMenuToolStrip_Click);
                                mnuItem.DropDownItems.Add(mnuItemChild);
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// True only for "Group_" followed by text that int.TryParse accepts. "Group_3" and
        /// "Group_-2" pass; "Group_" fails the length check and "Group_x" fails parsing. The prefix
        /// test is case-sensitive.
        /// </summary>
        private bool IsDefaultGroupName(string strGroupName)
        {
            bool isValid = false;

            if (!strGroupName.StartsWith("Group_") || strGroupName.Length < 7)
                return false;

            string substr = strGroupName.Substring(6);
            int num;
            
            if (int.TryParse(substr, out num))
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Fills the action's ActionInputs and ActionDestinations from its stored hierarchy rows.
        /// Rows with HierarchyType "1" become inputs and "2" destinations, joined as "A, B"; other
        /// types are ignored. A list is assigned only when at least one row of that type exists, so
        /// an action with none keeps the value it already had.
        /// </summary>
        private void SetSourceAndDestinationProperty(SlnModelAction objSLNModelAction)
        {
            DataSet dsCurrentActionHierarchy = objBLModelActions.GetModelActionSourceAndDestination(objSLNModelAction.ModelID, objSLNModelAction.ModelActionID);
            if (dsCurrentActionHierarchy != null && dsCurrentActionHierarchy.Tables.Count > 0)
            {
                DataTable dtCurrentActionHierarchy = dsCurrentActionHierarchy.Tables[0];
                StringBuilder sbInputs = new StringBuilder();
                StringBuilder sbDestinations = new StringBuilder();
                if (dtCurrentActionHierarchy != null && dtCurrentActionHierarchy.Rows.Count > 0)
                {
                    foreach (DataRow tempRow in dtCurrentActionHierarchy.Rows)
                    {
                        if (tempRow["HierarchyType"].ToString() == "1")
                        {
                            if (sbInputs.Length > 0)
                                sbInputs.Append(", ");
                            sbInputs.Append(tempRow["ModelActionName"].ToString());
                        }
                        if (tempRow["HierarchyType"].ToString() == "2")
                        {
                            if (sbDestinations.Length > 0)
                                sbDestinations.Append(", ");
                            sbDestinations.Append(tempRow["ModelActionName"].ToString());
                        }
                    }
                    if (sbDestinations.Length > 0)
                        objSLNModelAction.ActionDestinations = sbDestinations.ToString();
                    if (sbInputs.Length > 0)
                        objSLNModelAction.ActionInputs = sbInputs.ToString();
                    
                }

            }
        }

        /// <summary>
        /// Collects the chain of groups from the topmost group not yet on the grid down to
        /// nGroupID, parents before children. For example, group 7 inside 5 inside the root,
        /// neither bound, gives [5, 7]. The walk stops at group ID 0, at a group already on the
        /// grid, or at an ID not in lstModelActionGroup, so AddGroupsToTreeGridView can always find
        /// each group's parent already bound.
        /// </summary>
        private void FindGroupHierarchy(int nGroupID, List<SlnModelActionGroup> lstGroupHeirarchy)
        {
            SlnModelActionGroup objGroup = null;
            foreach (SlnModelActionGroup temp in lstModelActionGroup)
            {
                if (temp.GroupID == nGroupID && temp.IsAddedToGrid == false)
                {
                    objGroup = temp;
                    break;
                }
            }
            if (objGroup != null)
            {
                if (!objGroup.IsAddedToGrid && objGroup.GroupID!=0)
                {
                    FindGroupHierarchy(objGroup.ParentGroupID, lstGroupHeirarchy);
                    
                    lstGroupHeirarchy.Add(objGroup);
                }
            }

        }

        /// <summary>
        /// Creates bold grid nodes for the missing ancestor chain of nGroupID, each under its
        /// parent's node. nvCol maps a GroupID string to that group's index in lstAlreadyAdded, and
        /// both grow by one entry together, so nvCol.Count before adding is the new node's index.
        /// For example, after the root ("0" → 0), group 5 is stored as "5" → 1.
        /// </summary>
        private void AddGroupsToTreeGridView(int nGroupID, List<InsightTreeGridNode> lstAlreadyAdded, System.Collections.Specialized.NameValueCollection nvCol)
        {
            int nPosition = 0;
            InsightTreeGridNode treeGridNodeParentGroup = null;
            InsightTreeGridNode treeGridNodeChildGroup = null;
            List<SlnModelActionGroup> lstGroupHeirarchy = new List<SlnModelActionGroup>();

            FindGroupHierarchy(nGroupID, lstGroupHeirarchy);
            foreach (SlnModelActionGroup objModelGroup in lstGroupHeirarchy)
            {
                // A parent missing from nvCol gives null, and Convert.ToInt32 of a null string is
                // 0, so the group is attached to the root node.
                nPosition = Convert.ToInt32(nvCol.Get(objModelGroup.ParentGroupID.ToString()));
                treeGridNodeParentGroup = lstAlreadyAdded[nPosition];
                treeGridNodeChildGroup = new InsightTreeGridNode();
                treeGridNodeChildGroup.Group = objModelGroup as SlnModelActionGroup;
                treeGridNodeChildGroup.DefaultCellStyle.Font = new Font(treeGridViewActions.DefaultCellStyle.Font, FontStyle.Bold);
                treeGridNodeChildGroup.CreateCells(treeGridViewActions, new object[] { objModelGroup.GroupName });
                treeGridNodeParentGroup.Nodes.Add(treeGridNodeChildGroup);

                objModelGroup.IsAddedToGrid = true;

                lstAlreadyAdded.Add(treeGridNodeChildGroup);
                nvCol.Add(objModelGroup.GroupID.ToString(), nvCol.Count.ToString());

            }

        }

        /// <summary>
        /// Records the IDs of expanded groups, going down only into expanded groups; an expanded
        /// group inside a collapsed one is not recorded.
        /// </summary>
        void GetExpandedGroups(List<int> lstGroupIDs, InsightTreeGridNode BaseNode)
        {
            foreach (InsightTreeGridNode Node in BaseNode.Nodes)
            {
                if (Node.IsGroupNode && Node.IsExpanded)
                {
                    lstGroupIDs.Add(Node.Group.GroupID);
                    GetExpandedGroups(lstGroupIDs, Node);
                }
            }
        }

        /// <summary>
        /// Sets the MDI form's edit menu the same way ctxMenu_Popup sets the context menu. It
        /// expects at least seven drop-down items in context-menu order without Preview: 0 Copy, 1
        /// Paste, 2 Delete, 3 Edit, 4 Group, 5 Add Action, 6 Navigation. The Add Action submenu is
        /// rebuilt on every call. With no selection the first seven items are disabled. With
        /// several rows Edit and Navigation are off, and with one row Navigation is rebuilt for an
        /// action.
        /// </summary>
        public void EnableDisableToolStrilMenu(ToolStripMenuItem editToolStripMenuItem)
        {
            ToolStripMenuItem addActionmenuItem;
            if (editToolStripMenuItem != null && editToolStripMenuItem.DropDownItems.Count >= 7 && editToolStripMenuItem.DropDownItems[5] != null)
            {
                // Rebuilt every time because the tool-strip branch of
                // CreateSubMenusForAddActionMenu clears and recreates its children.
                CreateSubMenusForAddActionMenu(editToolStripMenuItem.DropDownItems[5]);
            }
            
            addActionmenuItem = (ToolStripMenuItem)editToolStripMenuItem.DropDownItems[5];
            if (treeGridViewActions.SelectedRows.Count == 0)
            {
                editToolStripMenuItem.DropDownItems[0].Enabled = false;
                editToolStripMenuItem.DropDownItems[1].Enabled = false;
                editToolStripMenuItem.DropDownItems[2].Enabled = false;
                editToolStripMenuItem.DropDownItems[3].Enabled = false;
                editToolStripMenuItem.DropDownItems[4].Enabled = false;
                editToolStripMenuItem.DropDownItems[5].Enabled = false;
                editToolStripMenuItem.DropDownItems[6].Enabled = false;
                return;
            }
            else
            {
                editToolStripMenuItem.DropDownItems[0].Enabled = true;
                editToolStripMenuItem.DropDownItems[2].Enabled = true;
                editToolStripMenuItem.DropDownItems[4].Enabled = true;
                editToolStripMenuItem.DropDownItems[5].Enabled = true;
            }
            ToolStripMenuItem menuItem;
            int nTotalNodes;
            if (treeGridViewActions.Rows.Count == 0)
            {
                int iDropDownIndex=0;
                foreach (ToolStripItem item in editToolStripMenuItem.DropDownItems)
                {
                    if(iDropDownIndex<7)
                         item.Enabled = false;
                    iDropDownIndex++;
                }

                if (addActionmenuItem.DropDownItems.Count > 1)
                {
                    editToolStripMenuItem.DropDownItems[5].Enabled = true;
                    addActionmenuItem.DropDownItems[0].Enabled = true;
                    menuItem = (ToolStripMenuItem)addActionmenuItem.DropDownItems[0];
                    nTotalNodes = menuItem.DropDownItems.Count;
                    for (int i = 1; i < nTotalNodes; i++)
                    {
                        menuItem.DropDownItems[i].Enabled = false;
                    }

                    addActionmenuItem.DropDownItems[1].Enabled = false;
                }
            }
            else
            {
                editToolStripMenuItem.DropDownItems[0].Enabled = true;
                editToolStripMenuItem.DropDownItems[2].Enabled = true;
                editToolStripMenuItem.DropDownItems[4].Enabled = true;
                editToolStripMenuItem.DropDownItems[5].Enabled = true;

                if (lstCopiedActions.Count>0)
                    editToolStripMenuItem.DropDownItems[1].Enabled = true;
                else
                    editToolStripMenuItem.DropDownItems[1].Enabled = false;

                // Turns on Add Above and Add Below, and every Add Above child from index 1 on; the
                // first Add Above child and the Add Below children keep their current state.
                if (addActionmenuItem.DropDownItems.Count > 1)
                {
                  
                    addActionmenuItem.DropDownItems[0].Enabled = true;
                    menuItem = (ToolStripMenuItem)addActionmenuItem.DropDownItems[0];
                    nTotalNodes = menuItem.DropDownItems.Count;
                    for (int i = 1; i < nTotalNodes; i++)
                    {
                        menuItem.DropDownItems[i].Enabled = true;
                    }
                    addActionmenuItem.DropDownItems[1].Enabled = true;
                }
                if (treeGridViewActions.SelectedRows.Count > 1)
                {
                    
                    editToolStripMenuItem.DropDownItems[3].Enabled = false;
                    editToolStripMenuItem.DropDownItems[6].Enabled = false;
                    return;
                }
                InsightTreeGridNode nodeCurrent = treeGridViewActions.GetNodeForRow(treeGridViewActions.CurrentRow);
                editToolStripMenuItem.DropDownItems[3].Enabled = true;
                if (!nodeCurrent.IsGroupNode)
                {
                    CreateNavigationSubMenuforToolStrip((ToolStripMenuItem)editToolStripMenuItem.DropDownItems[6], (SlnModelAction)nodeCurrent.NodeData);
                    editToolStripMenuItem.DropDownItems[6].Enabled = true;
                }
                else
                    editToolStripMenuItem.DropDownItems[6].Enabled = false;

            }
        }

        /// <summary>
        /// Tool-strip version of NavigationSubMenu_Click with the same caption parsing: the name
        /// starts two characters after the last ')'.
        /// </summary>
        private void NavigationSubMenuToolStrip_Click(object sender, EventArgs e)
        {
            InsightTreeGridNode nodeTobeFound = null;
            string strModelActionName = string.Empty;
            string strMenuText = ((ToolStripMenuItem)sender).Text;
            int nIndex = strMenuText.LastIndexOf(')');
            strModelActionName = strMenuText.Substring(nIndex + 2);
            nodeTobeFound = FindGridNodeByModelActionName(treeGridViewActions.RootNode, strModelActionName);
            if (nodeTobeFound != null)
            {
                if (!nodeTobeFound.Parent.IsExpanded)
                {
                    treeGridViewActions.ExpandTreeGridNodeHierarchy(nodeTobeFound);
                }
                treeGridViewActions.ClearSelection();
                nodeTobeFound.Selected = true;
                this.treeGridViewActions.CurrentCell = treeGridViewActions[0, nodeTobeFound.RowIndex];
            }
        }

        /// <summary>
        /// Lets the MDI form run the same Edit, Create Group, Copy, Paste and Delete commands as
        /// the context menu.
        /// </summary>
        public void HandleMenuClickOnMDIForm(string strCommand)
        {
            HandleMenuClick(strCommand);
        }

        /// <summary>
        /// Returns true when the loaded action list holds at least one action, and false when it is
        /// empty or has not been loaded.
        /// </summary>
        public bool IsCurrentModelEmpty()
        {
            if (lstSLNModelAction != null)
            {
                if (lstSLNModelAction.Count > 0)
                    return true;
                else
                   return false;
            }
            return false;
        }
 
        /// <summary>
        /// Reloads the whole tab from the database and rebuilds the tree. It records which groups
        /// are expanded, loads actions (building logic text and sources/destinations for each) and
        /// groups, then binds the tree with those groups expanded again. It selects
        /// PrevSelectedRowIndex again and applies column widths from the model's settings, or from
        /// application settings when that fails. It always returns true.
        /// </summary>
        public bool ListModelActions(int iModelID)
        {
            Cursor.Current = Cursors.WaitCursor;

            nDefaultGroupNameCount = 0;
            

            SlnModelAction objSLNModelAction=null;
            int nRowOrder = 1;
            List<int> lstGroupIDs = new List<int>();

            //Store the expanded groups so that you can restore the state after the new data is loaded
            if (treeGridViewActions.Nodes.Count > 0)
            {
                // Expanded group IDs are collected before Clear so the rebuilt tree can show the
                // same groups open.
                GetExpandedGroups(lstGroupIDs, treeGridViewActions.RootNode);
            }

            treeGridViewActions.Nodes.Clear();

            // Actions are loaded for the tab's ID property.
            lstSLNModelAction = objBLModels.GetModelActionsList(ID);
            if (lstSLNModelAction != null && lstSLNModelAction.Count > 0)
            {
                this.EnableControls(true);
                foreach (TreeGridBaseData temp in lstSLNModelAction)
                {
                    objSLNModelAction =(SlnModelAction)temp;

                    int nModelActionID = objSLNModelAction.ModelActionID;
                    string strActionTypeName = objSLNModelAction.ActionName;
                    int nActionTypeID = objSLNModelAction.ActionID;

                    ActionLogic objActionLogic = new ActionLogic(nModelActionID, nActionTypeID, strActionTypeName);
                    // The logic text is rebuilt for every action on every reload, and
                    // SetSourceAndDestinationProperty queries the database once per action.
                    objSLNModelAction.ActionLogic = objActionLogic.BuildActionLogic();

                    // Only right after a delete are orders rewritten 1, 2, 3 in load order,
                    // closing the gaps; ReGenerateActionOrder later saves any that differ from
                    // tree order.
                    if (IsDeleteRefresh)
                        objSLNModelAction.ModelActionOrder = nRowOrder;

                    nRowOrder = nRowOrder + 1;
                    //Filling in source and destination
                    SetSourceAndDestinationProperty(objSLNModelAction);

                }
                if (IsDeleteRefresh)
                {
                    IsDeleteRefresh = false;
                }
            }
            else
            {
                // With no actions the controls are disabled, but the group block below enables
                // them again if the model has any groups.
                this.EnableControls(false);
            }

            lstModelActionGroup = objBLModels.GetModelGroupsList(ID);
            if (lstModelActionGroup != null && lstModelActionGroup.Count > 0)
            {
                this.EnableControls(true);
                foreach (SlnModelActionGroup objGroup in lstModelActionGroup)
                {

                    // Recounted from zero on every reload so the next default group name matches
                    // the groups that now exist.
                    if (IsDefaultGroupName(objGroup.GroupName))
                    {
                        this.nDefaultGroupNameCount = this.nDefaultGroupNameCount + 1;
                    }
                }

            }

            this.Name = "ctp" + category + id.ToString();
            this.BindTreeGridView(lstGroupIDs);

            // BindTreeGridView cleared the selection; this selects the remembered row again when
            // it still exists, row 0 by default.
            if (treeGridViewActions.Rows.Count > PrevSelectedRowIndex)
            {
                treeGridViewActions.Rows[PrevSelectedRowIndex].Selected = true;
            }

            // Widths come from the model's stored settings; if loading them throws, the
            // application-wide defaults from Settings are applied instead.
            if (!SetModelActionUIWidths())
            {
                nameColumn.Width = Properties.Settings.Default.ActionNameColumnWidth;
                stepColumn.Width = Properties.Settings.Default.ActionStepColumnWidth;
                descriptionColumn.Width = Properties.Settings.Default.ActionDescriptionColumnWidth;
                ActionTypeColumn.Width = Properties.Settings.Default.ActionTypeColumnWidth;
                LogicColumn.Width = Properties.Settings.Default.ActionLogicColumnWidth;
                InputsColumn.Width = Properties.Settings.Default.ActionSourcesColumnWidth;
                DestinationsColumn.Width = Properties.Settings.Default.ActionDestinationColumnWidth;
                OutputValidationLogicColumn.Width = Properties.Settings.Default.ActionOutputValidationColumnWidth;
            }

            treeGridViewActions.Refresh();

            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Builds the tree from lstSLNModelAction and lstModelActionGroup. The root gets a
        /// synthetic group with ID 0, and each action goes under its group, whose missing ancestors
        /// are created first. Groups with no actions are added in one pass if their parent is
        /// already bound. All groups are then collapsed and the ones listed in lstExpandedGroupIDs
        /// expanded again. Actions are appended in list order, so that order becomes the order
        /// within each group.
        /// </summary>
        public void BindTreeGridView(List<int> lstExpandedGroupIDs)
        {
            List<InsightTreeGridNode> lstBoundNodes = new List<InsightTreeGridNode>();
            System.Collections.Specialized.NameValueCollection nvCol = new System.Collections.Specialized.NameValueCollection();
            int nThisGroupID = 0;
            int nCounter = 0;
            int nPosition = 0;
            int nColumnCount = treeGridViewActions.Columns.Count;
           
            object[] values = new object[nColumnCount];

            InsightTreeGridNode parentNode = null;
            InsightTreeGridNode treeNode = null;

            foreach (SlnModelAction modelAction in lstSLNModelAction)
            {
                // The root is registered on the first action only, so a model with no actions
                // registers nothing, and the group pass below then finds no parent and shows no
                // groups.
                if (nCounter == 0 && treeGridViewActions.RootNode != null)
                {
                    SlnModelActionGroup objRootNode = new SlnModelActionGroup();
                    objRootNode.IsAddedToGrid = true;
                    objRootNode.GroupID = 0;
                    objRootNode.GroupName = "Root-Node";
                    treeGridViewActions.RootNode.Group = objRootNode;
                    lstBoundNodes.Add(treeGridViewActions.RootNode);
                    nvCol.Add("0", "0");
                }

                nThisGroupID = modelAction.GroupID;
                // A group ID missing from nvCol means its nodes do not exist yet, so its ancestor
                // chain is built before the action is added.
                if(nvCol.Get(nThisGroupID.ToString()) == null)
                {
                    this.AddGroupsToTreeGridView(nThisGroupID, lstBoundNodes, nvCol);
                }
                nPosition = Convert.ToInt32(nvCol.Get(nThisGroupID.ToString()));
                parentNode = lstBoundNodes[nPosition];
                treeNode = new InsightTreeGridNode();
                treeNode.NodeData = modelAction;
                treeNode.Tag = modelAction.GetValueAtColumn(1); //For Validating the Model
                //Loop through the cells here
                for (int i = 0; i < nColumnCount; i++)
                {
                    values[i] = modelAction.GetValueAtColumn(i + 1);
                }

                treeNode.CreateCells(treeGridViewActions, values);
                // The parent's hierarchy is expanded before the child is added, and expanded again
                // after if needed, so each new node gets a visible grid row.
                treeGridViewActions.ExpandTreeGridNodeHierarchy( parentNode);
                parentNode.Nodes.Add(treeNode);
                modelAction.IsAddedToGrid = true;

                if (parentNode.IsGroupNode && !parentNode.IsExpanded)
                {
                    parentNode.Expand();
                }

                nCounter = nCounter + 1;
            }

            // Clears any selection that adding rows produced; ListModelActions then selects its
            // remembered row.
            foreach(DataGridViewRow row in treeGridViewActions.Rows)
            {
                treeGridViewActions.Rows[row.Index].Selected = false;
            }
            //Now after the group hierarchy is populated with the actions, now we need to add groups without any actions
            InsightTreeGridNode newGroupNode = null;
            // A single pass: an action-less group is placed only if its parent is already bound at
            // that point in the list, so a chain of empty groups listed child-first is not fully
            // shown.
            foreach (SlnModelActionGroup group in lstModelActionGroup)
            {
                if (!group.IsAddedToGrid)
                {
                    if (nvCol.Get(group.ParentGroupID.ToString())!=null)
                    {
                        nPosition = Convert.ToInt32(nvCol.Get(group.ParentGroupID.ToString()));
                        parentNode = lstBoundNodes[nPosition];
                        newGroupNode = new InsightTreeGridNode();
                        newGroupNode.Group = group;
                        newGroupNode.DefaultCellStyle.Font = new Font(treeGridViewActions.DefaultCellStyle.Font, FontStyle.Bold);
                        newGroupNode.CreateCells(treeGridViewActions, new object[] { group.GroupName });
                        parentNode.Nodes.Add(newGroupNode);
                        group.IsAddedToGrid = true;
                        lstBoundNodes.Add(newGroupNode);
                        nvCol.Add(group.GroupID.ToString(), nvCol.Count.ToString());
                    }
                }
            }

            // Top-level groups are collapsed so that only the remembered groups end up open.
            foreach (InsightTreeGridNode temp in treeGridViewActions.Nodes)
            {
                if (temp.IsGroupNode && temp.IsExpanded)
                {
                    temp.Collapse();
                }
            }

            foreach (InsightTreeGridNode temp in lstBoundNodes)
            {
                if (lstExpandedGroupIDs.Contains(temp.Group.GroupID))
                {
                    treeGridViewActions.ExpandTreeGridNodeHierarchy(temp);
                }
            }

        }
        /// <summary>
        /// Clears every row's selection and then selects row 0 when the grid has rows, so a
        /// non-empty grid keeps one row selected.
        /// </summary>
        public void DeselectAll()
        {
            try
            {
                if (treeGridViewActions.Rows != null && treeGridViewActions.Rows.Count > 0)
                {
                    foreach (DataGridViewRow row in treeGridViewActions.Rows)
                    {
                        treeGridViewActions.Rows[row.Index].Selected = false;
                    }
                    treeGridViewActions.Rows[0].Selected = true;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Turns the hidden action buttons on or off and passes the same flag to the MDI form's
        /// RefreshActionList.
        /// </summary>
        private void EnableControls(bool flag)
        {
            btnAddSort.Enabled = flag;
            btnAddDestination.Enabled = flag;
            btnAddFilter.Enabled = flag;
            btnAddAggregate.Enabled = flag;
            btnAddJoin.Enabled = flag;
            btnAddUnion.Enabled = flag;
            btnDeleteAction.Enabled = flag;
            btnUpdateAction.Enabled = flag;
            btnCreatePackage.Enabled = flag;
            if (frmMDIParentRef != null)
            {
                frmMDIParentRef.RefreshActionList(flag);
            }
        }

        /// <summary>
        /// Numbers actions depth-first in display order starting from nRowOrder, writing each
        /// number into cell 1. Only an action whose stored ModelActionOrder differs is updated in
        /// memory and through ResetModelActionOrder. For example, root children A, group G {B, C},
        /// D give A=1, B=2, C=3, D=4. Callers must set nRowOrder to 1 first. An error is shown and
        /// numbering stops there.
        /// </summary>
        private void ReGenerateActionOrder(InsightTreeGridNode Node)
        {
            try
            {
                // This block numbers the start node itself only when called on an action; from the
                // root or a group, only its children are numbered.
                if (!Node.IsGroupNode)
                {
                    if (Node.NodeData != null)
                    {
                        Node.Cells[1].Value = nRowOrder.ToString();
                        SlnModelAction modelAction = (SlnModelAction)Node.NodeData;
                        if (modelAction.ModelActionOrder != nRowOrder)
                        {
                            modelAction.ModelActionOrder = nRowOrder;
                            objBLModelActions.ResetModelActionOrder(modelAction.ModelActionID, nRowOrder);
                        }
                        nRowOrder = nRowOrder + 1;
                    }
                }

                foreach (InsightTreeGridNode nChild in Node.Nodes)
                {
                    if (nChild.IsGroupNode)
                    {
                        ReGenerateActionOrder(nChild);
                    }
                    else
                    {
                        if (nChild.NodeData != null)
                        {
                            nChild.Cells[1].Value = nRowOrder.ToString();
                            SlnModelAction modelAction = (SlnModelAction)nChild.NodeData;
                            if (modelAction.ModelActionOrder != nRowOrder)
                            {
                                modelAction.ModelActionOrder = nRowOrder;
                                objBLModelActions.ResetModelActionOrder(modelAction.ModelActionID, nRowOrder);
                            }
                            nRowOrder = nRowOrder + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies stored widths for the model, project and solution to seven columns, matched by
        /// setting name; the output validation column has no setting here. An empty ModelTwoPart
        /// gives 50, and text that int.TryParse rejects gives 0. bIsLoading is raised meanwhile so
        /// the width changes are not saved back. Returns false only when an exception occurred.
        /// </summary>
        private bool SetModelActionUIWidths()
        {
            int nWidth;
            try
            {
                bIsLoading = true;
                treeGridBaseDataList = objBLModels.GetSettings(this.ID, this.ProjectID, this.SolutionID);

                foreach (SlnSetting objSetting in treeGridBaseDataList)
                {
                    nWidth = 50;
                    if (!string.IsNullOrEmpty(objSetting.ModelTwoPart))
                    {
                        int.TryParse(objSetting.ModelTwoPart, out nWidth);
                    }

                    if (objSetting.Name == ActionName)
                    {
                        nameColumn.Width = nWidth;
                    }
                    if (objSetting.Name == StepNumber)
                    {
                        stepColumn.Width = nWidth;
                    }
                    if (objSetting.Name == ActionDescription)
                    {
                        descriptionColumn.Width = nWidth;
                    }
                    if (objSetting.Name == ActoinType)
                    {
                        ActionTypeColumn.Width = nWidth;
                    }
                    if (objSetting.Name == ActionLogic)
                    {
                        LogicColumn.Width = nWidth;
                    }
                    if (objSetting.Name == Inputs)
                    {
                        InputsColumn.Width = nWidth;
                    }
                    if (objSetting.Name == Destination)
                    {
                        DestinationsColumn.Width = nWidth;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                bIsLoading = false;
            }
            return true;
        }

        /// <summary>
        /// Copies the current widths of the same seven columns into the loaded setting objects as
        /// text and saves those that matched with UpdateModel. Returns false when settings were
        /// never loaded or saving threw, which makes btnClose_Click fall back to application
        /// settings; it returns true even when no setting matched.
        /// </summary>
        private bool UpdateModelActionUIWidths()
        {
            if (treeGridBaseDataList == null)
            {
                return false;
            }

            List<TreeGridBaseData> lstSlnSetting = new List<TreeGridBaseData>();
            bool isValueModified;
          
            try
            {

                SlnModel objModel;

                foreach (SlnSetting objGl in treeGridBaseDataList)
                {
                    isValueModified = false;
                    if (objGl.Name == ActionName)
                    {
                        objGl.ModelTwoPart = nameColumn.Width.ToString();
                        isValueModified = true;
                    }
                    if (objGl.Name == StepNumber)
                    {
                        objGl.ModelTwoPart = stepColumn.Width.ToString();
                        isValueModified = true;
                    }
                    if (objGl.Name == ActionDescription)
                    {
                        objGl.ModelTwoPart = descriptionColumn.Width.ToString();
                        isValueModified = true;
                    }
                    if (objGl.Name == ActoinType)
                    {
                        objGl.ModelTwoPart = ActionTypeColumn.Width.ToString();
                        isValueModified = true;
                    }
                    if (objGl.Name == ActionLogic)
                    {
                        objGl.ModelTwoPart = LogicColumn.Width.ToString();
                        isValueModified = true;
                    }
                    if (objGl.Name == Inputs)
                    {
                        objGl.ModelTwoPart = InputsColumn.Width.ToString();
                        isValueModified = true;
                    }
                    if (objGl.Name == Destination)
                    {
                        objGl.ModelTwoPart = DestinationsColumn.Width.ToString();
                        isValueModified = true;
                    }
                   
                    if (isValueModified)
                    {
                        lstSlnSetting.Add(objGl);
                        
                    }
                }
                objModel = new SlnModel();

                objModel = objBLModels.GetSelectedModel(ID);
                if (lstSlnSetting.Count > 0)
                {
                    objBLModels.UpdateModel(objModel, null, lstSlnSetting);
                }
   
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Delegates to ModelActionsValidation with this model's ID and the grid, and returns its
        /// result.
        /// </summary>
        public bool ValidateModelActions()
        {
            return objValidateAction.ValidateModelActions(ID, treeGridViewActions);
        }

        /// <summary>
        /// Progress callback from the background validation started in LoadTabPage. Only an
        /// ActionErrorInfo user state is handled: its action's row is found by ID, its group is
        /// expanded if collapsed, the row is coloured red and the model is marked invalid. Other
        /// states and actions not in the tree are ignored, and nothing here clears the red colour.
        /// </summary>
        public void ValidationChanged(object sender, ProgressChangedEventArgs e)
        {
            ActionErrorInfo row = e.UserState as ActionErrorInfo;

            if (row != null)
            {
                InsightTreeGridNode nodeToFigureOutRowIndex = null;
                int rowIndex = -1;
                nodeToFigureOutRowIndex = this.FindGridNodeByModelActionID(treeGridViewActions.RootNode, row.ModelActionID);
                if (nodeToFigureOutRowIndex != null)
                {
                    if (!nodeToFigureOutRowIndex.Parent.IsExpanded)
                    {
                        treeGridViewActions.ExpandTreeGridNodeHierarchy(nodeToFigureOutRowIndex);
                    }

                    rowIndex = nodeToFigureOutRowIndex.RowIndex;
                    if (rowIndex != -1)
                    {
                        this.bIsModelValid = false;
                        treeGridViewActions.Rows[rowIndex].DefaultCellStyle.BackColor = Color.Red;
                    
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base TabPage
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
