using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Insight.PresentationLayer.Common;

namespace Insight.PresentationLayer
{
    partial class frmExpBuilder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtColumnName = new System.Windows.Forms.TextBox();
            this.txtColumnType = new System.Windows.Forms.TextBox();
            this.rbtnBuiltIn = new System.Windows.Forms.RadioButton();
            this.rbtnCustom = new System.Windows.Forms.RadioButton();
            this.txtExpView = new System.Windows.Forms.RichTextBox();
            this.lbExp = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.grpExp = new System.Windows.Forms.GroupBox();
            this.tblPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grpExp.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Column Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(126, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Type";
            // 
            // txtColumnName
            // 
            this.txtColumnName.Enabled = false;
            this.txtColumnName.Location = new System.Drawing.Point(15, 22);
            this.txtColumnName.Name = "txtColumnName";
            this.txtColumnName.ReadOnly = true;
            this.txtColumnName.Size = new System.Drawing.Size(90, 20);
            this.txtColumnName.TabIndex = 3;
            this.txtColumnName.Validating += new System.ComponentModel.CancelEventHandler(this.txtColumnName_Validating);
            // 
            // txtColumnType
            // 
            this.txtColumnType.Enabled = false;
            this.txtColumnType.Location = new System.Drawing.Point(129, 22);
            this.txtColumnType.Name = "txtColumnType";
            this.txtColumnType.ReadOnly = true;
            this.txtColumnType.Size = new System.Drawing.Size(70, 20);
            this.txtColumnType.TabIndex = 4;
            // 
            // rbtnBuiltIn
            // 
            this.rbtnBuiltIn.AutoSize = true;
            this.rbtnBuiltIn.Location = new System.Drawing.Point(47, 15);
            this.rbtnBuiltIn.Name = "rbtnBuiltIn";
            this.rbtnBuiltIn.Size = new System.Drawing.Size(57, 17);
            this.rbtnBuiltIn.TabIndex = 0;
            this.rbtnBuiltIn.Text = "Built In";
            this.rbtnBuiltIn.UseVisualStyleBackColor = true;
            this.rbtnBuiltIn.CheckedChanged += new System.EventHandler(this.rbtnBuiltIn_CheckedChanged);
            // 
            // rbtnCustom
            // 
            this.rbtnCustom.AutoSize = true;
            this.rbtnCustom.Location = new System.Drawing.Point(112, 15);
            this.rbtnCustom.Name = "rbtnCustom";
            this.rbtnCustom.Size = new System.Drawing.Size(60, 17);
            this.rbtnCustom.TabIndex = 1;
            this.rbtnCustom.Text = "Custom";
            this.rbtnCustom.UseVisualStyleBackColor = true;
            this.rbtnCustom.CheckedChanged += new System.EventHandler(this.rbtnCustom_CheckedChanged);
            // 
            // txtExpView
            // 
            this.txtExpView.Location = new System.Drawing.Point(15, 190);
            this.txtExpView.Name = "txtExpView";
            this.txtExpView.Size = new System.Drawing.Size(418, 93);
            this.txtExpView.TabIndex = 4;
            this.txtExpView.Text = "";
            // 
            // lbExp
            // 
            this.lbExp.AutoSize = true;
            this.lbExp.Location = new System.Drawing.Point(14, 174);
            this.lbExp.Name = "lbExp";
            this.lbExp.Size = new System.Drawing.Size(64, 13);
            this.lbExp.TabIndex = 8;
            this.lbExp.Text = "Expression :";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(277, 289);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(358, 289);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(652, 165);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 27);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grpExp
            // 
            this.grpExp.Controls.Add(this.tblPanel);
            this.grpExp.Location = new System.Drawing.Point(16, 104);
            this.grpExp.Name = "grpExp";
            this.grpExp.Size = new System.Drawing.Size(711, 55);
            this.grpExp.TabIndex = 13;
            this.grpExp.TabStop = false;
            this.grpExp.Text = "Enter Details";
            // 
            // tblPanel
            // 
            this.tblPanel.AutoScroll = true;
            this.tblPanel.AutoSize = true;
            this.tblPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblPanel.ColumnCount = 7;
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.05263F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.78947F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.78947F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.78947F));
            this.tblPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPanel.Location = new System.Drawing.Point(3, 16);
            this.tblPanel.Name = "tblPanel";
            this.tblPanel.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.tblPanel.RowCount = 1;
            this.tblPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tblPanel.Size = new System.Drawing.Size(705, 36);
            this.tblPanel.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnBuiltIn);
            this.groupBox1.Controls.Add(this.rbtnCustom);
            this.groupBox1.Location = new System.Drawing.Point(17, 58);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(208, 38);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mode";
            // 
            // frmExpBuilder
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(732, 324);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpExp);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lbExp);
            this.Controls.Add(this.txtExpView);
            this.Controls.Add(this.txtColumnType);
            this.Controls.Add(this.txtColumnName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmExpBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Build Expression";
            this.Load += new System.EventHandler(this.frmExpBuilder_Load);
            this.grpExp.ResumeLayout(false);
            this.grpExp.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public string strEditExp = string.Empty;
        public bool bUpdateExpr = false;
        public bool bIsBuiltInMode = false;
        string strCurrFnName = string.Empty;
        public string strExpression = string.Empty;
        public string strNullExp = string.Empty;
        public Insight.PresentationLayer.UserControls.uCtrlDerivedField uCtrlRef = null;
        public Insight.BusinessEntities.SlnActionExpression objSlnExpr = new BusinessEntities.SlnActionExpression();
        public bool isDirty = false;
        public bool bIsNewColumn = false;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtColumnName;
        private System.Windows.Forms.TextBox txtColumnType;
        private System.Windows.Forms.RadioButton rbtnBuiltIn;
        private System.Windows.Forms.RadioButton rbtnCustom;
        private System.Windows.Forms.RichTextBox txtExpView;
        private System.Windows.Forms.Label lbExp;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.GroupBox grpExp;
        private System.Windows.Forms.TableLayoutPanel tblPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Collections.Generic.List<ExpressionRow> exprList =
                                      new System.Collections.Generic.List<ExpressionRow>();
        private System.Data.DataTable dtFuncMeta = new System.Data.DataTable();
        private string strColName = string.Empty;
        private string strColType = string.Empty;
        private System.Collections.Generic.List<FunctionInfo> lstFuncInfo = new System.Collections.Generic.List<FunctionInfo>();
        private System.Collections.Generic.List<string> lstFuncNames = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> lstColNames = new System.Collections.Generic.List<string>();
        private ExpressionHelper expHlp;
        private System.Collections.Generic.Dictionary<string, string> dicDataTypes = new System.Collections.Generic.Dictionary<string, string>();
        private int iModelActionID;
        private BusinessEntities.SlnModelActionColumnInfo objSlnColInfo;
    }
}
