using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.UserControls;

namespace Insight.PresentationLayer
{
    public partial class frmModelActionEdit
    {
        private System.ComponentModel.IContainer components = null;
        private UserControls.uCtrlGetSource objCtrlGetSrc;
        private UserControls.uCtrlSort objCtrlSort;
        private UserControls.uCtrlDestination objCtrlDestination;
        private UserControls.uCtrlFilter objCtrlFilter;
        private UserControls.uCtrlAggregate objCtrlAggregate;
        private UserControls.uCtrlJoin objCtrlJoin;
        private UserControls.uCtrlUnion objCtrlMerge;
        private UserControls.uCtrlUnionAll objCtrlMergeAll;
        private UserControls.uCtrlDerivedField objCtrlDerivedField;

        private bool isDirty;
        private bool isCancelled;
        public bool bIsColumnInfoUpdated;

        private int modelActionID;
        private Common.ActionType modelActionType;
        private Common.EditModes actionEditMode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmModelActionEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 481);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmModelActionEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmModelActionEdit_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmModelActionEdit_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmModelActionEdit_FormClosing);
            this.ResumeLayout(false);

        }
    }
}
