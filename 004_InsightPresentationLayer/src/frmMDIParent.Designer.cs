using Insight.PresentationLayer.CustomControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Insight.PresentationLayer.Common;
using Insight.BusinessLayer;
using Insight.BusinessEntities;

namespace Insight.PresentationLayer
{
    partial class frmMDIParent : Form
    {
        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newWindoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.SplitContainer contentSplitContainer;
        private System.Windows.Forms.ContextMenuStrip solutionContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newSolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editSolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem copySolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshSolutionToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip projectContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem copyProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshProjectToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip modelContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem copyModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewModelToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton newSolutionToolStripButton;
        private System.Windows.Forms.ToolStripButton newProjectToolStripButton;
        private System.Windows.Forms.ToolStripButton newModelToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton viewModelToolStripButton;
        private System.Windows.Forms.ToolStripButton refreshToolStripButton;
        private System.Windows.Forms.ToolStripButton propertiesToolStripButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusBarStrip;
        private System.Windows.Forms.TabControl solutionTabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStripMenuItem sSISEngineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newSolutionProjectToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem newProjectModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton toolStripBtnCompile;
        private System.Windows.Forms.ToolStripButton toolStripBtnBuild;
        private System.Windows.Forms.ToolStripButton toolStripBtnExecute;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem groupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addActionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem navigationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem globalParametersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newInsightDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newConnectionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openInsightDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openConnectionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem globalSettingsToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlActionList;
        private System.Windows.Forms.Button btnAddDerivedColumn;
        private System.Windows.Forms.Button btnAddUnionAll;
        private System.Windows.Forms.Button btnAddUnion;
        private System.Windows.Forms.Button btnAddJoin;
        private System.Windows.Forms.Button btnAddAggregate;
        private System.Windows.Forms.Button btnAddFilter;
        private System.Windows.Forms.Button btnAddDestination;
        private System.Windows.Forms.Button btnAddSort;
        private System.Windows.Forms.Button btnAddGetSource;
        private System.Windows.Forms.Label lblActionList;
        private System.Windows.Forms.ToolStripMenuItem scenarioDirectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem scenarioDirectorToolStripMenuItem1;

        #endregion Controls

        #region Private Methods
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Initialize Component

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMDIParent));
            this.modelContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.copyModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.newProjectModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.copyProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.scenarioDirectorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.solutionContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newSolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.newSolutionProjectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.copySolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshSolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newInsightDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newConnectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openInsightDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openConnectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addActionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.globalParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.globalSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scenarioDirectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newWindoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sSISEngineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.contentSplitContainer = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlActionList = new System.Windows.Forms.Panel();
            this.btnAddDerivedColumn = new System.Windows.Forms.Button();
            this.btnAddUnionAll = new System.Windows.Forms.Button();
            this.btnAddUnion = new System.Windows.Forms.Button();
            this.btnAddJoin = new System.Windows.Forms.Button();
            this.btnAddAggregate = new System.Windows.Forms.Button();
            this.btnAddFilter = new System.Windows.Forms.Button();
            this.btnAddDestination = new System.Windows.Forms.Button();
            this.btnAddSort = new System.Windows.Forms.Button();
            this.btnAddGetSource = new System.Windows.Forms.Button();
            this.lblActionList = new System.Windows.Forms.Label();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.newSolutionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newModelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.viewModelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.propertiesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnCompile = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnBuild = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnExecute = new System.Windows.Forms.ToolStripButton();
            this.solutionTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusBarStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.modelContextMenuStrip.SuspendLayout();
            this.projectContextMenuStrip.SuspendLayout();
            this.solutionContextMenuStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contentSplitContainer.Panel1.SuspendLayout();
            this.contentSplitContainer.Panel2.SuspendLayout();
            this.contentSplitContainer.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlActionList.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.solutionTabControl.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // modelContextMenuStrip
            // 
            this.modelContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newModelToolStripMenuItem,
            this.editModelToolStripMenuItem,
            this.deleteModelToolStripMenuItem,
            this.toolStripSeparator11,
            this.copyModelToolStripMenuItem,
            this.refreshModelToolStripMenuItem,
            this.viewModelToolStripMenuItem});
            this.modelContextMenuStrip.Name = "modelContextMenuStrip";
            resources.ApplyResources(this.modelContextMenuStrip, "modelContextMenuStrip");
            // 
            // newModelToolStripMenuItem
            // 
            this.newModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_add;
            this.newModelToolStripMenuItem.Name = "newModelToolStripMenuItem";
            resources.ApplyResources(this.newModelToolStripMenuItem, "newModelToolStripMenuItem");
            this.newModelToolStripMenuItem.Click += new System.EventHandler(this.newModelToolStripMenuItem_Click);
            // 
            // editModelToolStripMenuItem
            // 
            this.editModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_edit;
            this.editModelToolStripMenuItem.Name = "editModelToolStripMenuItem";
            resources.ApplyResources(this.editModelToolStripMenuItem, "editModelToolStripMenuItem");
            this.editModelToolStripMenuItem.Click += new System.EventHandler(this.editModelToolStripMenuItem_Click);
            // 
            // deleteModelToolStripMenuItem
            // 
            this.deleteModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_del;
            this.deleteModelToolStripMenuItem.Name = "deleteModelToolStripMenuItem";
            resources.ApplyResources(this.deleteModelToolStripMenuItem, "deleteModelToolStripMenuItem");
            this.deleteModelToolStripMenuItem.Click += new System.EventHandler(this.deleteModelToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // copyModelToolStripMenuItem
            // 
            this.copyModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_copy;
            this.copyModelToolStripMenuItem.Name = "copyModelToolStripMenuItem";
            resources.ApplyResources(this.copyModelToolStripMenuItem, "copyModelToolStripMenuItem");
            this.copyModelToolStripMenuItem.Click += new System.EventHandler(this.copyModelToolStripMenuItem_Click);
            // 
            // refreshModelToolStripMenuItem
            // 
            this.refreshModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_refresh;
            this.refreshModelToolStripMenuItem.Name = "refreshModelToolStripMenuItem";
            resources.ApplyResources(this.refreshModelToolStripMenuItem, "refreshModelToolStripMenuItem");
            this.refreshModelToolStripMenuItem.Click += new System.EventHandler(this.refreshModelToolStripMenuItem_Click);
            // 
            // viewModelToolStripMenuItem
            // 
            this.viewModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_view;
            this.viewModelToolStripMenuItem.Name = "viewModelToolStripMenuItem";
            resources.ApplyResources(this.viewModelToolStripMenuItem, "viewModelToolStripMenuItem");
            this.viewModelToolStripMenuItem.Click += new System.EventHandler(this.viewModelToolStripMenuItem_Click);
            // 
            // projectContextMenuStrip
            // 
            this.projectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripMenuItem,
            this.editProjectToolStripMenuItem,
            this.deleteProjectToolStripMenuItem,
            this.toolStripSeparator10,
            this.newProjectModelToolStripMenuItem,
            this.toolStripSeparator14,
            this.copyProjectToolStripMenuItem,
            this.refreshProjectToolStripMenuItem,
            this.toolStripSeparator15,
            this.scenarioDirectorToolStripMenuItem1});
            this.projectContextMenuStrip.Name = "projectContextMenuStrip";
            resources.ApplyResources(this.projectContextMenuStrip, "projectContextMenuStrip");
            // 
            // newProjectToolStripMenuItem
            // 
            this.newProjectToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.project_add;
            this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            resources.ApplyResources(this.newProjectToolStripMenuItem, "newProjectToolStripMenuItem");
            this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
            // 
            // editProjectToolStripMenuItem
            // 
            this.editProjectToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.project_edit;
            this.editProjectToolStripMenuItem.Name = "editProjectToolStripMenuItem";
            resources.ApplyResources(this.editProjectToolStripMenuItem, "editProjectToolStripMenuItem");
            this.editProjectToolStripMenuItem.Click += new System.EventHandler(this.editProjectToolStripMenuItem_Click);
            // 
            // deleteProjectToolStripMenuItem
            // 
            this.deleteProjectToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.project_del;
            this.deleteProjectToolStripMenuItem.Name = "deleteProjectToolStripMenuItem";
            resources.ApplyResources(this.deleteProjectToolStripMenuItem, "deleteProjectToolStripMenuItem");
            this.deleteProjectToolStripMenuItem.Click += new System.EventHandler(this.deleteProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // newProjectModelToolStripMenuItem
            // 
            this.newProjectModelToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Model_add;
            this.newProjectModelToolStripMenuItem.Name = "newProjectModelToolStripMenuItem";
            resources.ApplyResources(this.newProjectModelToolStripMenuItem, "newProjectModelToolStripMenuItem");
            this.newProjectModelToolStripMenuItem.Click += new System.EventHandler(this.newProjectModelToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // copyProjectToolStripMenuItem
            // 
            this.copyProjectToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.project_copy;
            this.copyProjectToolStripMenuItem.Name = "copyProjectToolStripMenuItem";
            resources.ApplyResources(this.copyProjectToolStripMenuItem, "copyProjectToolStripMenuItem");
            this.copyProjectToolStripMenuItem.Click += new System.EventHandler(this.copyProjectToolStripMenuItem_Click);
            // 
            // refreshProjectToolStripMenuItem
            // 
            this.refreshProjectToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.project_refresh;
            this.refreshProjectToolStripMenuItem.Name = "refreshProjectToolStripMenuItem";
            resources.ApplyResources(this.refreshProjectToolStripMenuItem, "refreshProjectToolStripMenuItem");
            this.refreshProjectToolStripMenuItem.Click += new System.EventHandler(this.refreshProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // scenarioDirectorToolStripMenuItem1
            // 
            this.scenarioDirectorToolStripMenuItem1.Image = global::Insight.PresentationLayer.Properties.Resources.settings;
            this.scenarioDirectorToolStripMenuItem1.Name = "scenarioDirectorToolStripMenuItem1";
            resources.ApplyResources(this.scenarioDirectorToolStripMenuItem1, "scenarioDirectorToolStripMenuItem1");
            this.scenarioDirectorToolStripMenuItem1.Click += new System.EventHandler(this.scenarioDirectorToolStripMenuItem1_Click);
            // 
            // solutionContextMenuStrip
            // 
            this.solutionContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newSolutionToolStripMenuItem,
            this.editSolutionToolStripMenuItem,
            this.deleteSolutionToolStripMenuItem,
            this.toolStripSeparator9,
            this.newSolutionProjectToolStripMenuItem1,
            this.toolStripSeparator13,
            this.copySolutionToolStripMenuItem,
            this.refreshSolutionToolStripMenuItem});
            this.solutionContextMenuStrip.Name = "solutionContextMenuStrip";
            resources.ApplyResources(this.solutionContextMenuStrip, "solutionContextMenuStrip");
            // 
            // newSolutionToolStripMenuItem
            // 
            this.newSolutionToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.solution_add;
            this.newSolutionToolStripMenuItem.Name = "newSolutionToolStripMenuItem";
            resources.ApplyResources(this.newSolutionToolStripMenuItem, "newSolutionToolStripMenuItem");
            this.newSolutionToolStripMenuItem.Click += new System.EventHandler(this.newSolutionToolStripMenuItem_Click);
            // 
            // editSolutionToolStripMenuItem
            // 
            this.editSolutionToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.solution_edit;
            this.editSolutionToolStripMenuItem.Name = "editSolutionToolStripMenuItem";
            resources.ApplyResources(this.editSolutionToolStripMenuItem, "editSolutionToolStripMenuItem");
            this.editSolutionToolStripMenuItem.Click += new System.EventHandler(this.editSolutionToolStripMenuItem_Click);
            // 
            // deleteSolutionToolStripMenuItem
            // 
            this.deleteSolutionToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.solution_del;
            this.deleteSolutionToolStripMenuItem.Name = "deleteSolutionToolStripMenuItem";
            resources.ApplyResources(this.deleteSolutionToolStripMenuItem, "deleteSolutionToolStripMenuItem");
            this.deleteSolutionToolStripMenuItem.Click += new System.EventHandler(this.deleteSolutionToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // newSolutionProjectToolStripMenuItem1
            // 
            this.newSolutionProjectToolStripMenuItem1.Image = global::Insight.PresentationLayer.Properties.Resources.project_add;
            this.newSolutionProjectToolStripMenuItem1.Name = "newSolutionProjectToolStripMenuItem1";
            resources.ApplyResources(this.newSolutionProjectToolStripMenuItem1, "newSolutionProjectToolStripMenuItem1");
            this.newSolutionProjectToolStripMenuItem1.Click += new System.EventHandler(this.newSolutionProjectToolStripMenuItem1_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // copySolutionToolStripMenuItem
            // 
            this.copySolutionToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.solution_copy;
            this.copySolutionToolStripMenuItem.Name = "copySolutionToolStripMenuItem";
            resources.ApplyResources(this.copySolutionToolStripMenuItem, "copySolutionToolStripMenuItem");
            this.copySolutionToolStripMenuItem.Click += new System.EventHandler(this.copySolutionToolStripMenuItem_Click);
            // 
            // refreshSolutionToolStripMenuItem
            // 
            this.refreshSolutionToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.solution_refresh;
            this.refreshSolutionToolStripMenuItem.Name = "refreshSolutionToolStripMenuItem";
            resources.ApplyResources(this.refreshSolutionToolStripMenuItem, "refreshSolutionToolStripMenuItem");
            this.refreshSolutionToolStripMenuItem.Click += new System.EventHandler(this.refreshSolutionToolStripMenuItem_Click);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.windowsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.sSISEngineToolStripMenuItem});
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newInsightDatabaseToolStripMenuItem,
            this.newConnectionsToolStripMenuItem});
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            // 
            // newInsightDatabaseToolStripMenuItem
            // 
            this.newInsightDatabaseToolStripMenuItem.Name = "newInsightDatabaseToolStripMenuItem";
            resources.ApplyResources(this.newInsightDatabaseToolStripMenuItem, "newInsightDatabaseToolStripMenuItem");
            this.newInsightDatabaseToolStripMenuItem.Click += new System.EventHandler(this.newInsightDatabaseToolStripMenuItem_Click);
            // 
            // newConnectionsToolStripMenuItem
            // 
            this.newConnectionsToolStripMenuItem.Name = "newConnectionsToolStripMenuItem";
            resources.ApplyResources(this.newConnectionsToolStripMenuItem, "newConnectionsToolStripMenuItem");
            this.newConnectionsToolStripMenuItem.Click += new System.EventHandler(this.newConnectionsToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openInsightDatabaseToolStripMenuItem,
            this.openConnectionsToolStripMenuItem});
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            // 
            // openInsightDatabaseToolStripMenuItem
            // 
            this.openInsightDatabaseToolStripMenuItem.Name = "openInsightDatabaseToolStripMenuItem";
            resources.ApplyResources(this.openInsightDatabaseToolStripMenuItem, "openInsightDatabaseToolStripMenuItem");
            this.openInsightDatabaseToolStripMenuItem.Click += new System.EventHandler(this.openInsightDatabaseToolStripMenuItem_Click);
            // 
            // openConnectionsToolStripMenuItem
            // 
            this.openConnectionsToolStripMenuItem.Name = "openConnectionsToolStripMenuItem";
            resources.ApplyResources(this.openConnectionsToolStripMenuItem, "openConnectionsToolStripMenuItem");
            this.openConnectionsToolStripMenuItem.Click += new System.EventHandler(this.openConnectionsToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            // 
            // printToolStripMenuItem
            // 
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            // 
            // printPreviewToolStripMenuItem
            // 
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            // 
            // printSetupToolStripMenuItem
            // 
            this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
            resources.ApplyResources(this.printSetupToolStripMenuItem, "printSetupToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::Insight.PresentationLayer.Properties.Resources.Application_Exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.deleteToolStripMenuItem,
            this.editToolStripMenuItem1,
            this.groupToolStripMenuItem,
            this.addActionToolStripMenuItem,
            this.navigationToolStripMenuItem,
            this.globalParametersToolStripMenuItem,
            this.globalSettingsToolStripMenuItem,
            this.scenarioDirectorToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            resources.ApplyResources(this.copyToolStripMenuItem1, "copyToolStripMenuItem1");
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            resources.ApplyResources(this.pasteToolStripMenuItem1, "pasteToolStripMenuItem1");
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            resources.ApplyResources(this.editToolStripMenuItem1, "editToolStripMenuItem1");
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // groupToolStripMenuItem
            // 
            this.groupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createGroupToolStripMenuItem});
            this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            resources.ApplyResources(this.groupToolStripMenuItem, "groupToolStripMenuItem");
            // 
            // createGroupToolStripMenuItem
            // 
            this.createGroupToolStripMenuItem.Name = "createGroupToolStripMenuItem";
            resources.ApplyResources(this.createGroupToolStripMenuItem, "createGroupToolStripMenuItem");
            this.createGroupToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // addActionToolStripMenuItem
            // 
            this.addActionToolStripMenuItem.Name = "addActionToolStripMenuItem";
            resources.ApplyResources(this.addActionToolStripMenuItem, "addActionToolStripMenuItem");
            // 
            // navigationToolStripMenuItem
            // 
            this.navigationToolStripMenuItem.Name = "navigationToolStripMenuItem";
            resources.ApplyResources(this.navigationToolStripMenuItem, "navigationToolStripMenuItem");
            // 
            // globalParametersToolStripMenuItem
            // 
            this.globalParametersToolStripMenuItem.Name = "globalParametersToolStripMenuItem";
            resources.ApplyResources(this.globalParametersToolStripMenuItem, "globalParametersToolStripMenuItem");
            this.globalParametersToolStripMenuItem.Click += new System.EventHandler(this.globalParametersToolStripMenuItem_Click);
            // 
            // globalSettingsToolStripMenuItem
            // 
            this.globalSettingsToolStripMenuItem.Name = "globalSettingsToolStripMenuItem";
            resources.ApplyResources(this.globalSettingsToolStripMenuItem, "globalSettingsToolStripMenuItem");
            this.globalSettingsToolStripMenuItem.Click += new System.EventHandler(this.globalSettingsToolStripMenuItem_Click);
            // 
            // scenarioDirectorToolStripMenuItem
            // 
            this.scenarioDirectorToolStripMenuItem.Name = "scenarioDirectorToolStripMenuItem";
            resources.ApplyResources(this.scenarioDirectorToolStripMenuItem, "scenarioDirectorToolStripMenuItem");
            this.scenarioDirectorToolStripMenuItem.Click += new System.EventHandler(this.scenarioDirectorToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarToolStripMenuItem,
            this.statusBarToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // toolbarToolStripMenuItem
            // 
            this.toolbarToolStripMenuItem.Checked = true;
            this.toolbarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolbarToolStripMenuItem.Name = "toolbarToolStripMenuItem";
            resources.ApplyResources(this.toolbarToolStripMenuItem, "toolbarToolStripMenuItem");
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            resources.ApplyResources(this.statusBarToolStripMenuItem, "statusBarToolStripMenuItem");
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            // 
            // windowsToolStripMenuItem
            // 
            this.windowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWindoToolStripMenuItem});
            this.windowsToolStripMenuItem.Name = "windowsToolStripMenuItem";
            resources.ApplyResources(this.windowsToolStripMenuItem, "windowsToolStripMenuItem");
            // 
            // newWindoToolStripMenuItem
            // 
            this.newWindoToolStripMenuItem.Name = "newWindoToolStripMenuItem";
            resources.ApplyResources(this.newWindoToolStripMenuItem, "newWindoToolStripMenuItem");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.indexToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.toolStripSeparator6,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
            // 
            // indexToolStripMenuItem
            // 
            resources.ApplyResources(this.indexToolStripMenuItem, "indexToolStripMenuItem");
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            resources.ApplyResources(this.searchToolStripMenuItem, "searchToolStripMenuItem");
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // sSISEngineToolStripMenuItem
            // 
            resources.ApplyResources(this.sSISEngineToolStripMenuItem, "sSISEngineToolStripMenuItem");
            this.sSISEngineToolStripMenuItem.Name = "sSISEngineToolStripMenuItem";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // undoToolStripMenuItem
            // 
            resources.ApplyResources(this.undoToolStripMenuItem, "undoToolStripMenuItem");
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            resources.ApplyResources(this.redoToolStripMenuItem, "redoToolStripMenuItem");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // cutToolStripMenuItem
            // 
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            // 
            // pasteToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripSeparator7,
            this.toolStripButton4,
            this.toolStripButton5,
            this.toolStripSeparator8,
            this.toolStripButton6});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
            this.toolStripButton6.Name = "toolStripButton6";
            // 
            // contentSplitContainer
            // 
            this.contentSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.contentSplitContainer, "contentSplitContainer");
            this.contentSplitContainer.Name = "contentSplitContainer";
            // 
            // contentSplitContainer.Panel1
            // 
            this.contentSplitContainer.Panel1.Controls.Add(this.splitContainer1);
            this.contentSplitContainer.Panel1.Controls.Add(this.toolStrip2);
            // 
            // contentSplitContainer.Panel2
            // 
            this.contentSplitContainer.Panel2.Controls.Add(this.solutionTabControl);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlActionList);
            // 
            // pnlActionList
            // 
            this.pnlActionList.Controls.Add(this.btnAddDerivedColumn);
            this.pnlActionList.Controls.Add(this.btnAddUnionAll);
            this.pnlActionList.Controls.Add(this.btnAddUnion);
            this.pnlActionList.Controls.Add(this.btnAddJoin);
            this.pnlActionList.Controls.Add(this.btnAddAggregate);
            this.pnlActionList.Controls.Add(this.btnAddFilter);
            this.pnlActionList.Controls.Add(this.btnAddDestination);
            this.pnlActionList.Controls.Add(this.btnAddSort);
            this.pnlActionList.Controls.Add(this.btnAddGetSource);
            this.pnlActionList.Controls.Add(this.lblActionList);
            resources.ApplyResources(this.pnlActionList, "pnlActionList");
            this.pnlActionList.Name = "pnlActionList";
            // 
            // btnAddDerivedColumn
            // 
            this.btnAddDerivedColumn.AllowDrop = true;
            this.btnAddDerivedColumn.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddDerivedColumn.Image = global::Insight.PresentationLayer.Properties.Resources.Derived_Expression;
            resources.ApplyResources(this.btnAddDerivedColumn, "btnAddDerivedColumn");
            this.btnAddDerivedColumn.Name = "btnAddDerivedColumn";
            this.toolTip1.SetToolTip(this.btnAddDerivedColumn, resources.GetString("btnAddDerivedColumn.ToolTip"));
            this.btnAddDerivedColumn.UseVisualStyleBackColor = false;
            this.btnAddDerivedColumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddDerivedColumn_MouseDown);
            // 
            // btnAddUnionAll
            // 
            this.btnAddUnionAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddUnionAll.Image = global::Insight.PresentationLayer.Properties.Resources.Union_ALL;
            resources.ApplyResources(this.btnAddUnionAll, "btnAddUnionAll");
            this.btnAddUnionAll.Name = "btnAddUnionAll";
            this.toolTip1.SetToolTip(this.btnAddUnionAll, resources.GetString("btnAddUnionAll.ToolTip"));
            this.btnAddUnionAll.UseVisualStyleBackColor = false;
            this.btnAddUnionAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUnionAll_MouseDown);
            // 
            // btnAddUnion
            // 
            this.btnAddUnion.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddUnion.Image = global::Insight.PresentationLayer.Properties.Resources.Merge_Union;
            resources.ApplyResources(this.btnAddUnion, "btnAddUnion");
            this.btnAddUnion.Name = "btnAddUnion";
            this.toolTip1.SetToolTip(this.btnAddUnion, resources.GetString("btnAddUnion.ToolTip"));
            this.btnAddUnion.UseVisualStyleBackColor = false;
            this.btnAddUnion.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddUnion_MouseDown);
            // 
            // btnAddJoin
            // 
            this.btnAddJoin.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddJoin.Image = global::Insight.PresentationLayer.Properties.Resources.Merge_Join;
            resources.ApplyResources(this.btnAddJoin, "btnAddJoin");
            this.btnAddJoin.Name = "btnAddJoin";
            this.toolTip1.SetToolTip(this.btnAddJoin, resources.GetString("btnAddJoin.ToolTip"));
            this.btnAddJoin.UseVisualStyleBackColor = false;
            this.btnAddJoin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddJoin_MouseDown);
            // 
            // btnAddAggregate
            // 
            this.btnAddAggregate.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddAggregate.Image = global::Insight.PresentationLayer.Properties.Resources.Aggregate;
            resources.ApplyResources(this.btnAddAggregate, "btnAddAggregate");
            this.btnAddAggregate.Name = "btnAddAggregate";
            this.toolTip1.SetToolTip(this.btnAddAggregate, resources.GetString("btnAddAggregate.ToolTip"));
            this.btnAddAggregate.UseVisualStyleBackColor = false;
            this.btnAddAggregate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddAggregate_MouseDown);
            // 
            // btnAddFilter
            // 
            this.btnAddFilter.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddFilter.Image = global::Insight.PresentationLayer.Properties.Resources.Filter;
            resources.ApplyResources(this.btnAddFilter, "btnAddFilter");
            this.btnAddFilter.Name = "btnAddFilter";
            this.toolTip1.SetToolTip(this.btnAddFilter, resources.GetString("btnAddFilter.ToolTip"));
            this.btnAddFilter.UseVisualStyleBackColor = false;
            this.btnAddFilter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddFilter_MouseDown);
            // 
            // btnAddDestination
            // 
            this.btnAddDestination.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddDestination.Image = global::Insight.PresentationLayer.Properties.Resources.OLEDB_Destination;
            resources.ApplyResources(this.btnAddDestination, "btnAddDestination");
            this.btnAddDestination.Name = "btnAddDestination";
            this.toolTip1.SetToolTip(this.btnAddDestination, resources.GetString("btnAddDestination.ToolTip"));
            this.btnAddDestination.UseVisualStyleBackColor = false;
            this.btnAddDestination.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddDestination_MouseDown);
            // 
            // btnAddSort
            // 
            this.btnAddSort.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddSort.Image = global::Insight.PresentationLayer.Properties.Resources.Sort;
            resources.ApplyResources(this.btnAddSort, "btnAddSort");
            this.btnAddSort.Name = "btnAddSort";
            this.toolTip1.SetToolTip(this.btnAddSort, resources.GetString("btnAddSort.ToolTip"));
            this.btnAddSort.UseVisualStyleBackColor = false;
            this.btnAddSort.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddSort_MouseDown);
            // 
            // btnAddGetSource
            // 
            this.btnAddGetSource.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddGetSource.Image = global::Insight.PresentationLayer.Properties.Resources.OLEDB_Data_Source;
            resources.ApplyResources(this.btnAddGetSource, "btnAddGetSource");
            this.btnAddGetSource.Name = "btnAddGetSource";
            this.toolTip1.SetToolTip(this.btnAddGetSource, resources.GetString("btnAddGetSource.ToolTip"));
            this.btnAddGetSource.UseVisualStyleBackColor = false;
            this.btnAddGetSource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAddGetSource_MouseDown);
            // 
            // lblActionList
            // 
            resources.ApplyResources(this.lblActionList, "lblActionList");
            this.lblActionList.Name = "lblActionList";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newSolutionToolStripButton,
            this.newProjectToolStripButton,
            this.newModelToolStripButton,
            this.toolStripSeparator12,
            this.viewModelToolStripButton,
            this.refreshToolStripButton,
            this.propertiesToolStripButton,
            this.toolStripBtnCompile,
            this.toolStripBtnBuild,
            this.toolStripBtnExecute});
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.Name = "toolStrip2";
            // 
            // newSolutionToolStripButton
            // 
            this.newSolutionToolStripButton.Image = global::Insight.PresentationLayer.Properties.Resources.solution_add;
            this.newSolutionToolStripButton.Name = "newSolutionToolStripButton";
            resources.ApplyResources(this.newSolutionToolStripButton, "newSolutionToolStripButton");
            this.newSolutionToolStripButton.Click += new System.EventHandler(this.newSolutionToolStripButton_Click);
            // 
            // newProjectToolStripButton
            // 
            this.newProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newProjectToolStripButton.Image = global::Insight.PresentationLayer.Properties.Resources.project_add;
            resources.ApplyResources(this.newProjectToolStripButton, "newProjectToolStripButton");
            this.newProjectToolStripButton.Name = "newProjectToolStripButton";
            this.newProjectToolStripButton.Click += new System.EventHandler(this.newProjectToolStripButton_Click);
            // 
            // newModelToolStripButton
            // 
            this.newModelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newModelToolStripButton.Image = global::Insight.PresentationLayer.Properties.Resources.Model_add;
            resources.ApplyResources(this.newModelToolStripButton, "newModelToolStripButton");
            this.newModelToolStripButton.Name = "newModelToolStripButton";
            this.newModelToolStripButton.Click += new System.EventHandler(this.newModelToolStripButton_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // viewModelToolStripButton
            // 
            this.viewModelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.viewModelToolStripButton, "viewModelToolStripButton");
            this.viewModelToolStripButton.Image = global::Insight.PresentationLayer.Properties.Resources.Model_view;
            this.viewModelToolStripButton.Name = "viewModelToolStripButton";
            this.viewModelToolStripButton.Click += new System.EventHandler(this.viewModelToolStripButton_Click);
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = global::Insight.PresentationLayer.Properties.Resources.refresh_windows;
            resources.ApplyResources(this.refreshToolStripButton, "refreshToolStripButton");
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
            // 
            // propertiesToolStripButton
            // 
            this.propertiesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.propertiesToolStripButton, "propertiesToolStripButton");
            this.propertiesToolStripButton.Name = "propertiesToolStripButton";
            this.propertiesToolStripButton.Click += new System.EventHandler(this.propertiesToolStripButton_Click);
            // 
            // toolStripBtnCompile
            // 
            this.toolStripBtnCompile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripBtnCompile, "toolStripBtnCompile");
            this.toolStripBtnCompile.Image = global::Insight.PresentationLayer.Properties.Resources.Compile;
            this.toolStripBtnCompile.Name = "toolStripBtnCompile";
            this.toolStripBtnCompile.Click += new System.EventHandler(this.toolStripBtnCompile_Click);
            // 
            // toolStripBtnBuild
            // 
            this.toolStripBtnBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripBtnBuild, "toolStripBtnBuild");
            this.toolStripBtnBuild.Image = global::Insight.PresentationLayer.Properties.Resources.Build;
            this.toolStripBtnBuild.Name = "toolStripBtnBuild";
            this.toolStripBtnBuild.Click += new System.EventHandler(this.toolStripBtnBuild_Click);
            // 
            // toolStripBtnExecute
            // 
            this.toolStripBtnExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripBtnExecute, "toolStripBtnExecute");
            this.toolStripBtnExecute.Image = global::Insight.PresentationLayer.Properties.Resources.Execute;
            this.toolStripBtnExecute.Name = "toolStripBtnExecute";
            this.toolStripBtnExecute.Click += new System.EventHandler(this.toolStripBtnExecute_Click);
            // 
            // solutionTabControl
            // 
            this.solutionTabControl.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.solutionTabControl, "solutionTabControl");
            this.solutionTabControl.Name = "solutionTabControl";
            this.solutionTabControl.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarStrip});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusBarStrip
            // 
            this.statusBarStrip.Name = "statusBarStrip";
            resources.ApplyResources(this.statusBarStrip, "statusBarStrip");
            // 
            // frmMDIParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentSplitContainer);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "frmMDIParent";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMDIParent_Load);
            this.modelContextMenuStrip.ResumeLayout(false);
            this.projectContextMenuStrip.ResumeLayout(false);
            this.solutionContextMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contentSplitContainer.Panel1.ResumeLayout(false);
            this.contentSplitContainer.Panel1.PerformLayout();
            this.contentSplitContainer.Panel2.ResumeLayout(false);
            this.contentSplitContainer.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pnlActionList.ResumeLayout(false);
            this.pnlActionList.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.solutionTabControl.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Initialize Component

        /// <summary>
        /// Prepares the mdi parent form for access to the MDI method
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Apps && solutionTabControl.ContainsFocus)
            {
                ShowTreeGridContextMenu();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Method for handling the treegrid context menus
        /// </summary>
        private void ShowTreeGridContextMenu()
        {
            if (solutionTabControl.SelectedTab != null)
            {
                TabPage selectedTab = solutionTabControl.SelectedTab;

                CustomTabControl ctrlProjTab = selectedTab.Controls[0] as CustomTabControl;
                if (ctrlProjTab != null)
                {
                    if (ctrlProjTab.SelectedTab != null)
                    {
                        CustomTabPage ctrlModelTab = ctrlProjTab.SelectedTab as CustomTabPage;
                        if (ctrlModelTab != null)
                        {
                            ctrlModelTab.ShowTreeGridContextMenu();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hide unused menu items
        /// </summary>
        private void HideUnUsedMenuItems()
        {
            saveToolStripMenuItem.Visible = false;
            saveAsToolStripMenuItem.Visible = false;
            printToolStripMenuItem.Visible = false;
            printPreviewToolStripMenuItem.Visible = false;
            printSetupToolStripMenuItem.Visible = false;
            viewToolStripMenuItem.Visible = false;
            toolbarToolStripMenuItem.Visible = false;
            statusBarToolStripMenuItem.Visible = false;
            toolsToolStripMenuItem.Visible = false;
            windowsToolStripMenuItem.Visible = false;
            contentsToolStripMenuItem.Visible = false;
            indexToolStripMenuItem.Visible = false;
            searchToolStripMenuItem.Visible = false;
            toolStrip1.Visible = false;
        }

        #region Tree View

        /// <summary>
        /// Load solution tree
        /// </summary>
        private void LoadSolutionTree()
        {
            try
            {
                solnTree = new SolutionTreeView();

                solnTree.MouseClick += new MouseEventHandler(solnTree_MouseClick);
                solnTree.AfterExpand += new TreeViewEventHandler(solnTree_AfterExpand);
                solnTree.AfterSelect += new TreeViewEventHandler(solnTree_AfterSelect);
                solnTree.DoubleClick += new EventHandler(solnTree_DoubleClick);

                solnTree.Dock = DockStyle.Top;
                solnTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
                imageList1.Images.Add(Properties.Resources.solution1);
                imageList1.Images.Add(Properties.Resources.project1);
                imageList1.Images.Add(Properties.Resources.Model1);
                solnTree.ImageList = imageList1;
                solnTree.Location = new System.Drawing.Point(0, 56);
                solnTree.Name = "solnTree";
                solnTree.Dock = DockStyle.Fill;
                solnTree.TabIndex = 1;

                splitContainer1.Panel1.Controls.Clear();
                splitContainer1.Panel1.Controls.Add(solnTree);

                BuildTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Select solution tree node - Manage tool bar item & shortcut menu items
        /// </summary>
        /// <param name="node">TreeNode</param>
        private void SelectedSolutionTreeNode(TreeNode node)
        {
            try
            {
                SolutionTreeNode selectedNode = node as SolutionTreeNode;

                switch (selectedNode.GroupName)
                {
                    case "Root":
                        this.newProjectToolStripButton.Enabled = false;
                        this.viewModelToolStripButton.Enabled = false;
                        this.newModelToolStripButton.Enabled = false;
                        this.toolStripBtnBuild.Enabled = false;
                        this.toolStripBtnCompile.Enabled = false;
                        this.toolStripBtnExecute.Enabled = false;
                        this.editSolutionToolStripMenuItem.Enabled = false;
                        this.newSolutionProjectToolStripMenuItem1.Enabled = false;
                        this.copySolutionToolStripMenuItem.Enabled = false;
                        this.deleteSolutionToolStripMenuItem.Enabled = false;
                        this.refreshToolStripButton.Enabled = true;
                        break;
                    case "Solution":
                        this.newProjectToolStripButton.Enabled = true;
                        this.viewModelToolStripButton.Enabled = false;
                        this.newModelToolStripButton.Enabled = false;
                        this.toolStripBtnBuild.Enabled = false;
                        this.toolStripBtnCompile.Enabled = false;
                        this.toolStripBtnExecute.Enabled = false;
                        this.editSolutionToolStripMenuItem.Enabled = true;
                        this.newSolutionProjectToolStripMenuItem1.Enabled = true;
                        this.copySolutionToolStripMenuItem.Enabled = true;
                        this.deleteSolutionToolStripMenuItem.Enabled = true;
                        this.refreshToolStripButton.Enabled = true;
                        break;
                    case "Project":
                        this.newProjectToolStripButton.Enabled = false;
                        this.viewModelToolStripButton.Enabled = false;
                        this.newModelToolStripButton.Enabled = true;
                        this.toolStripBtnBuild.Enabled = false;
                        this.toolStripBtnCompile.Enabled = false;
                        this.toolStripBtnExecute.Enabled = false;
                        this.refreshToolStripButton.Enabled = true;
                        break;
                    case "Model":
                        this.newProjectToolStripButton.Enabled = false;
                        this.newModelToolStripButton.Enabled = false;
                        this.viewModelToolStripButton.Enabled = true;
                        this.toolStripBtnBuild.Enabled = true;
                        this.toolStripBtnCompile.Enabled = true;
                        this.toolStripBtnExecute.Enabled = true;
                        this.refreshToolStripButton.Enabled = false;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds intial structure of the solution tree view
        /// </summary>
        private void BuildTree()
        {
            try
            {
                dsSolutions = objBLSolutions.GetSolutions();

                LoadProjects();
                dsSolutions.DataSetName = "Solution";

                rootNode = new SolutionTreeNode();
                rootNode.Text = "Root";
                rootNode.Tag = "Root";
                rootNode.ContextMenuStrip = this.solutionContextMenuStrip;
                rootNode.ImageIndex = 0;
                rootNode.SelectedImageIndex = 0;
                rootNode.GroupName = "Root";
                solnTree.Nodes.Add(rootNode);

                solnTree.LoadTree(dsSolutions, solutionContextMenuStrip, rootNode, 0, 0);
                solnTree.SelectedNode = rootNode;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Expand selected node
        /// </summary>
        /// <param name="node">TtreeNode</param>
        private void ExpandSolutionTreeNode(TreeNode node)
        {
            try
            {
                SolutionTreeNode selectedNode = node as SolutionTreeNode;

                switch (selectedNode.GroupName)
                {
                    case "Solution":
                        if (selectedNode.HasChildren)
                        {
                            solnTree.LoadTree(dsProjects, projectContextMenuStrip, selectedNode, 1, 1);
                        }

                        break;
                    case "Project":
                        if (selectedNode.HasChildren)
                        {
                            solnTree.LoadTree(dsModels, modelContextMenuStrip, selectedNode, 2, 2);
                        }

                        break;
                    case "Model":
                        if (selectedNode.HasChildren)
                        {
                            node.Nodes.Clear();
                        }

                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Solution

        /// <summary>
        /// Add Solution
        /// </summary>
        private void AddSolution()
        {
            try
            {
                frmSolution addSolution = new frmSolution(EditModes.Add, null);
                addSolution.ShowDialog();

                if (addSolution.IsValid)
                {
                    objBLSolutions = new BLSolutions(GlobalVariables.InsightConnString);
                    SlnSolution sln = objBLSolutions.GetSelectedSolution(addSolution.SelectedSolution.SolutionID);

                    SolutionTreeNode selct = solnTree.SelectedNode as SolutionTreeNode;

                    SolutionTreeNode trnd = null;

                    if (selct.GroupName.Equals("Solution"))
                    {
                        trnd = solnTree.SelectedNode.Parent as SolutionTreeNode;
                    }
                    else if (selct.GroupName.Equals("Root"))
                    {
                        trnd = rootNode;
                    }

                    if (trnd != null)
                    {
                        SolutionTreeNode treeNode = this.solnTree.AddNode(sln, this.solutionContextMenuStrip, trnd, 0, 0);
                        solnTree.SelectedNode = treeNode;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Delete Solution
        /// </summary>
        private void DeleteSolution()
        {
            SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;

            if (selecetdNode.Text == "Root")
            {
                return;
            }

            int solutionId = Convert.ToInt32(selecetdNode.Tag);

            if (MessageBox.Show("Delete Solution ?", Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.RemoveTab();
                objBLSolutions.DeleteSolution(solutionId, null, GlobalVariables.User);
                SolutionTreeNode parentNode = selecetdNode.Parent as SolutionTreeNode;
                solnTree.DeleteNode(selecetdNode, parentNode);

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

        /// <summary>
        /// Edit Solution
        /// </summary>
        private void EditSolution()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int? solutionId = Convert.ToInt32(selecetdNode.Tag);

                if (solutionId != null)
                {
                    frmSolution updateSolution = new frmSolution(EditModes.Update, solutionId);
                    updateSolution.ShowDialog();
                    SlnSolution sln = objBLSolutions.GetSelectedSolution((int)solutionId);
                    selecetdNode.Text = sln.SolutionName;
                    selecetdNode.Tag = sln.SolutionID;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Project

        /// <summary>
        /// Add Project
        /// </summary>
        private void AddProject()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                SolutionTreeNode trnd = null;

                if (selecetdNode.GroupName.Equals("Project"))
                {
                    trnd = solnTree.SelectedNode.Parent as SolutionTreeNode;
                }
                else if (selecetdNode.GroupName.Equals("Solution"))
                {
                    trnd = solnTree.SelectedNode as SolutionTreeNode;
                }

                frmProject addProject = new frmProject(EditModes.Add, Convert.ToInt32(trnd.Tag), 0);
                addProject.ShowDialog();

                if (addProject.IsValid)
                {
                    objBLProjects = new BLProjects(GlobalVariables.InsightConnString);
                    SlnProject proj = objBLProjects.GetSelectedProject(addProject.SelectedProject.ProjectID);

                    if (trnd != null)
                    {
                        SolutionTreeNode treeNode = this.solnTree.AddNode(proj, this.projectContextMenuStrip, trnd, 1, 1);
                        solnTree.SelectedNode = treeNode;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Edit Project
        /// </summary>
        private void EditProject()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int? projID = Convert.ToInt32(selecetdNode.Tag);
                frmProject updateProject = new frmProject(EditModes.Update, Convert.ToInt32(selecetdNode.Parent.Tag), projID);
                updateProject.ShowDialog();
                SlnProject proj = objBLProjects.GetSelectedProject((int)projID);
                selecetdNode.Text = proj.ProjectName;
                selecetdNode.Tag = proj.ProjectID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Model

        /// <summary>
        /// Add Model
        /// </summary>
        private void AddModel()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                SolutionTreeNode trnd = null;

                if (selecetdNode.GroupName.Equals("Model"))
                {
                    trnd = solnTree.SelectedNode.Parent as SolutionTreeNode;
                }
                else if (selecetdNode.GroupName.Equals("Project"))
                {
                    trnd = solnTree.SelectedNode as SolutionTreeNode;
                }

                frmModel addModel = new frmModel(EditModes.Add, Convert.ToInt32(trnd.Tag), null);
                addModel.ShowDialog();

                if (addModel.IsValid)
                {
                    objBLModels = new BLModels(GlobalVariables.InsightConnString);
                    SlnModel model = objBLModels.GetSelectedModel(addModel.SelectedModel.ModelID);

                    if (trnd != null)
                    {
                        SolutionTreeNode treeNode = this.solnTree.AddNode(model, this.modelContextMenuStrip, trnd, 2, 2);
                        solnTree.SelectedNode = treeNode;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Edit Model
        /// </summary>
        private void EditModel()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int? modelID = Convert.ToInt32(selecetdNode.Tag);
                frmModel updateModel = new frmModel(EditModes.Update, Convert.ToInt32(selecetdNode.Parent.Tag), modelID);
                updateModel.ShowDialog();
                SlnModel model = objBLModels.GetSelectedModel((int)modelID);
                selecetdNode.Text = model.ModelName;
                selecetdNode.Tag = model.ModelID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// View Model
        /// </summary>
        private void ViewModel()
        {
            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                SolutionTreeNode parentNode = solnTree.SelectedNode.Parent as SolutionTreeNode;
                this.solutionTabControl.TabPages.Remove(tabPage1);
                SolutionTreeNode solutionNode = parentNode.Parent as SolutionTreeNode;

                string solutionName = string.Empty;
                
                if (solutionNode != null)
                {
                    solutionName = solutionNode.Text;
                }

                switch (selecetdNode.GroupName)
                {
                    case "Model":
                        CustomTabControl ctrlProjectTab = null;

                        TabPage ctrlSolutionTab = this.solutionTabControl.TabPages[solutionName + 
                            "_" + parentNode.Text];

                        if (ctrlSolutionTab == null)
                        {
                            ctrlSolutionTab = new TabPage();

                            if (solutionName != string.Empty)
                            {
                                ctrlSolutionTab.Name = solutionName + "_" + parentNode.Text;
                                ctrlSolutionTab.Text = solutionName + "\\" + parentNode.Text;
                            }

                            this.solutionTabControl.TabPages.Add(ctrlSolutionTab);
                        }
                        else
                        {
                            ctrlProjectTab = ctrlSolutionTab.Controls[parentNode.Text] as CustomTabControl;
                        }

                        CustomTabPage ctrlModelTab = null;

                        if (ctrlProjectTab == null)
                        {
                            ctrlProjectTab = new CustomTabControl("Project", parentNode.Text, this);

                            ctrlModelTab = new CustomTabPage(selecetdNode.GroupName, Convert.ToInt32(selecetdNode.Tag), selecetdNode.Text, this);

                            if (parentNode != null)
                            {
                                ctrlModelTab.ProjectID = Convert.ToInt32(parentNode.Tag);

                                if (parentNode.Parent != null)
                                {
                                    SolutionTreeNode solutionTreenode = parentNode.Parent as SolutionTreeNode;

                                    if (solutionTreenode != null)
                                    {
                                        ctrlModelTab.SolutionID = Convert.ToInt32(solutionTreenode.Tag);
                                    }
                                }
                            }

                            bool actionsListed = ctrlModelTab.ListModelActions(Convert.ToInt32(selecetdNode.Tag));
                            ctrlModelTab.ValidateModelActions();

                            if (!actionsListed)
                            {
                                return;
                            }

                            ctrlProjectTab.Dock = DockStyle.Fill;
                            ctrlProjectTab.TabPages.Add(ctrlModelTab);
                            this.AcceptButton = ctrlModelTab.btnAddGetSource;
                        }
                        else
                        {
                            ctrlModelTab = ctrlProjectTab.TabPages[
                                "ctp" + selecetdNode.GroupName + selecetdNode.Tag]
                                as CustomTabPage;

                            if (ctrlModelTab == null)
                            {
                                ctrlModelTab = new CustomTabPage(
                                    selecetdNode.GroupName,
                                    Convert.ToInt32(selecetdNode.Tag),
                                    selecetdNode.Text, 
                                    this);

                                if (parentNode != null)
                                {
                                    ctrlModelTab.ProjectID = Convert.ToInt32(parentNode.Tag);

                                    if (parentNode.Parent != null)
                                    {
                                        SolutionTreeNode solutionTreenode = parentNode.Parent as SolutionTreeNode;

                                        if (solutionTreenode != null)
                                        {
                                            ctrlModelTab.SolutionID = Convert.ToInt32(solutionTreenode.Tag);
                                        }
                                    }
                                }

                                ctrlModelTab.ListModelActions(Convert.ToInt32(selecetdNode.Tag));
                                ctrlModelTab.ValidateModelActions();
                                ctrlProjectTab.Dock = DockStyle.Fill;
                                ctrlProjectTab.TabPages.Add(ctrlModelTab);
                                this.AcceptButton = ctrlModelTab.btnAddGetSource;
                            }

                            ctrlProjectTab.SelectedTab = ctrlModelTab;
                        }

                        ctrlSolutionTab.Text = solutionName + "\\" + parentNode.Text;
                        ctrlSolutionTab.Controls.Add(ctrlProjectTab);
                        ctrlProjectTab.SelectedTab = ctrlModelTab;
                        solutionTabControl.SelectedTab = ctrlSolutionTab;

                        this.RefreshActionList(ctrlModelTab.IsCurrentModelEmpty());
                        this.solutionTabControl.Visible = true;
                        break;
                    default:
                        break;
                }

                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Refresh Solution
        /// </summary>
        private void RefreshSolution()
        {
            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                if (selecetdNode.GroupName != "Root")
                {
                    TreeNode parentNode = solnTree.SelectedNode.Parent;
                    this.LoadProjects(Convert.ToInt32(selecetdNode.Tag));
                    selecetdNode.Nodes.Clear();
                    solnTree.LoadTree(dsProjects, projectContextMenuStrip, selecetdNode, 1, 1);
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    bool expanded = selecetdNode.IsExpanded;
                    this.LoadSolutionTree();

                    if (expanded)
                    {
                        rootNode.Expand();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refresh project
        /// </summary>
        private void RefreshProject()
        {
            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                TreeNode parentNode = solnTree.SelectedNode.Parent;
                this.LoadModels(Convert.ToInt32(selecetdNode.Tag));
                selecetdNode.Nodes.Clear();
                solnTree.LoadTree(dsModels, modelContextMenuStrip, selecetdNode, 2, 2);
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads solution projects into dsProjects dataset
        /// </summary>
        private void LoadProjects()
        {
            try
            {
                if (dsSolutions != null && dsSolutions.Tables.Count > 0)
                {
                    DataTable dtSolution = dsSolutions.Tables[0];

                    dsProjects = new DataSet("Project");

                    foreach (DataRow drSolutionProjects in dtSolution.Rows)
                    {
                        objBLProjects = new BLProjects(GlobalVariables.InsightConnString);
                        dsProjects.Merge(objBLSolutions.GetSolutionProjects((int)drSolutionProjects["SolutionID"]));
                    }

                    LoadModels();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads projectid based projects to the dsProjects dataset
        /// </summary>
        /// <param name="solutionId">Solution ID</param>
        private void LoadProjects(int solutionId)
        {
            try
            {
                dsProjects = new DataSet("Project");
                dsProjects.Merge(objBLSolutions.GetSolutionProjects(solutionId));
                LoadModels();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads project models to the dsModels dataset
        /// </summary>
        private void LoadModels()
        {
            try
            {
                if (dsProjects != null && dsProjects.Tables.Count > 0)
                {
                    DataTable dtProject = dsProjects.Tables[0];

                    dsModels = new DataSet("Model");

                    foreach (DataRow drProjectModels in dtProject.Rows)
                    {
                        new BLModels(GlobalVariables.InsightConnString);
                        dsModels.Merge(objBLProjects.GetProjectModels((int)drProjectModels["ProjectID"]));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads projectid based models to the dsModels dataset
        /// </summary>
        /// <param name="projectId">Project ID</param>
        private void LoadModels(int projectId)
        {
            try
            {
                dsModels = new DataSet("Model");
                dsModels.Merge(objBLProjects.GetProjectModels(projectId));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Copy Model
        /// </summary>
        private void CopyModel()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int modelId = Convert.ToInt32(selecetdNode.Tag);
                int projectId = Convert.ToInt32(selecetdNode.Parent.Tag);

                if (MessageBox.Show(Properties.Resources.ModelCopyConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);

                    int? newModelId = objBLModels.CopyModel(projectId, modelId, GlobalVariables.User);

                    if (newModelId != null)
                    {
                        SlnModel model = objBLModels.GetSelectedModel((int)newModelId);
                        SolutionTreeNode parent = solnTree.SelectedNode.Parent as SolutionTreeNode;
                        SolutionTreeNode treeNode = this.solnTree.AddNode(model, this.modelContextMenuStrip, parent, 2, 2);
                        solnTree.SelectedNode = treeNode;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copy project
        /// </summary>
        private void CopyProject()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int projectId = Convert.ToInt32(selecetdNode.Tag);
                int solutionId = Convert.ToInt32(selecetdNode.Parent.Tag);

                if (MessageBox.Show(Properties.Resources.ProjectCopyConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    BLProjects objBLProjects = new BLProjects(GlobalVariables.InsightConnString);
 
                    int? newProjectId = objBLProjects.CopyProject(solutionId, projectId, GlobalVariables.User);

                    if (newProjectId != null)
                    {
                        SlnProject proj = objBLProjects.GetSelectedProject((int)newProjectId);
                        SolutionTreeNode parent = solnTree.SelectedNode.Parent as SolutionTreeNode;
                        SolutionTreeNode treeNode = this.solnTree.AddNode(proj, this.projectContextMenuStrip, parent, 1, 1);
                        solnTree.SelectedNode = treeNode;
                        treeNode.HasChildren = true;
                        treeNode.Collapse();

                        if (selecetdNode.HasChildren)
                        {
                            this.LoadModels(Convert.ToInt32(newProjectId));
                            solnTree.LoadTree(dsModels, modelContextMenuStrip, treeNode, 2, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copy Solution
        /// </summary>
        private void CopySolution()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int solutionId = Convert.ToInt32(selecetdNode.Tag);

                if (MessageBox.Show(Properties.Resources.SolutionCopyConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    BLSolutions objBLSolutions = new BLSolutions(GlobalVariables.InsightConnString);
                    int? newSolutionId = objBLSolutions.CopySolution(solutionId, GlobalVariables.User);

                    if (newSolutionId != null)
                    {
                        SlnSolution sln = objBLSolutions.GetSelectedSolution((int)newSolutionId);
                        SolutionTreeNode parent = solnTree.SelectedNode.Parent as SolutionTreeNode;
                        SolutionTreeNode treeNode = this.solnTree.AddNode(sln, this.solutionContextMenuStrip, parent, 0, 0);
                        solnTree.SelectedNode = treeNode;
                        treeNode.HasChildren = true;
                        treeNode.Collapse();

                        if (selecetdNode.HasChildren)
                        {
                            this.LoadProjects(Convert.ToInt32(newSolutionId));
                            solnTree.LoadTree(dsProjects, projectContextMenuStrip, treeNode, 1, 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Delete Model

        /// <summary>
        /// Delete Model
        /// </summary>
        private void DeleteModel()
        {
            try
            {
                SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
                int modelId = Convert.ToInt32(selecetdNode.Tag);
                SolutionTreeNode selecetdParentNode = solnTree.SelectedNode.Parent as SolutionTreeNode;
                string solutionName = string.Empty;
                SolutionTreeNode rootNode = null;

                if (selecetdParentNode != null)
                {
                    rootNode = selecetdParentNode.Parent as SolutionTreeNode;
 
                    if (rootNode != null)
                    {
                        solutionName = rootNode.Text;
                    }
                }

                if (MessageBox.Show(Properties.Resources.ModelDeleteConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    TabPage ctrlSoutionTab = this.solutionTabControl.TabPages[solutionName + "_" + selecetdParentNode.Text];
                    CustomTabControl ctrlProTab = ctrlSoutionTab != null ? ctrlSoutionTab.Controls[selecetdParentNode.Text] as CustomTabControl : null;
                    CustomTabPage ctrlModelTab = null;

                    if (ctrlProTab == null)
                    {
                        ctrlProTab = new CustomTabControl("Project", selecetdParentNode.Text, this);
                        ctrlModelTab = ctrlProTab.TabPages["ctp" + selecetdNode.GroupName + selecetdNode.Tag] as CustomTabPage;
                        
                        if (ctrlModelTab != null)
                        {
                            ctrlProTab.TabPages.Remove(ctrlModelTab);
                        }
                    }

                    BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                    objBLModels.DeleteModel(modelId, null, GlobalVariables.User);
                    solnTree.DeleteNode(selecetdNode, selecetdParentNode);

                    if (selecetdParentNode.Nodes.Count > 0)
                    {
                        solnTree.SelectedNode = selecetdParentNode.FirstNode;
                    }
                    else
                    {
                        solnTree.SelectedNode = selecetdParentNode;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes deleted model from the UI
        /// </summary>
        private void RemoveTab()
        {
            SolutionTreeNode selecetdNode = solnTree.SelectedNode as SolutionTreeNode;
            string solutionName = string.Empty;
            SolutionTreeNode deletedNodeParentNode = null;
            SolutionTreeNode deletedNodeRootNode = null;
            
            if (selecetdNode.GroupName == "Model")
            {
                deletedNodeParentNode = solnTree.SelectedNode.Parent as SolutionTreeNode;
                deletedNodeRootNode = deletedNodeParentNode.Parent as SolutionTreeNode;
 
                if (deletedNodeRootNode != null)
                {
                    solutionName = deletedNodeRootNode.Text;
                }

                TabPage ctrlTabSln = this.solutionTabControl.TabPages[solutionName + "_" + deletedNodeParentNode.Text];

                if (ctrlTabSln != null)
                {
                    CustomTabControl ctrlTabPrj = ctrlTabSln.Controls[deletedNodeParentNode.Text] as CustomTabControl;

                    if (ctrlTabPrj != null)
                    {
                        CustomTabPage ctrlTabMdl = ctrlTabPrj.TabPages["ctp" + selecetdNode.GroupName + selecetdNode.Tag] as CustomTabPage;

                        if (ctrlTabMdl != null)
                        {
                            ctrlTabPrj.TabPages.Remove(ctrlTabMdl);
                        }

                        if (ctrlTabPrj.TabPages.Count == 0)
                        {
                            this.solutionTabControl.Visible = false;
                        }
                    }
                }
            }
            else if (selecetdNode.GroupName == "Project")
            {
                deletedNodeParentNode = selecetdNode.Parent as SolutionTreeNode;
 
                if (deletedNodeParentNode != null)
                {
                    solutionName = deletedNodeParentNode.Text;
                }

                TabPage ctrlTabSln = this.solutionTabControl.TabPages[solutionName + "_" + selecetdNode.Text];
                
                if (ctrlTabSln != null)
                {
                    ctrlTabSln.Controls.Clear();
                    this.solutionTabControl.TabPages.Remove(ctrlTabSln);
                }
            }
            else if (selecetdNode.GroupName == "Solution")
            {
                solutionName = selecetdNode.Text;
                List<TabPage> tabCollection = new List<TabPage>();

                foreach (TabPage tabSolution in this.solutionTabControl.TabPages)
                {
                    if (tabSolution.Name.StartsWith(solutionName + "_"))
                    {
                        tabCollection.Add(tabSolution);
                    }
                }

                foreach (TabPage tabSolution in tabCollection)
                {
                    tabSolution.Controls.Clear();
                    this.solutionTabControl.TabPages.Remove(tabSolution);
                }
            }
        }

        #endregion
        #endregion
    }
}
