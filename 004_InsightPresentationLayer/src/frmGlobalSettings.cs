/*
 * A Windows Forms dialog for editing global settings through the embedded settings-and-parameters
 * control, fixed to global level in update mode. Save first has the control check the connection
 * string, then passes the control's tree grid data list to BLGlobalSettings using the global
 * Insight connection string, and then detaches the control's events and closes. Cancel asks for
 * confirmation only when the control reports unsaved changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;
using Insight.PresentationLayer.UserControls;

namespace Insight.PresentationLayer
{
    public class frmGlobalSettings : Form
    {
        private IContainer components;
        private uCtrlSettingsAndParameters uCtrlSettingsAndParameters1;
        private Button btnSave;
        private Button btnCancel;
        private Panel panel1;

        public frmGlobalSettings()
        {

            // When running inside the devenv process, the constructor returns before
            // InitializeComponent, so the child controls stay null.
            if (DesignMode)
                return;

            InitializeComponent();
            uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Global;
            uCtrlSettingsAndParameters1.EditMode = EditModes.Update;
        }

        public bool DesignMode
        {
            get { return (Process.GetCurrentProcess().ProcessName == "devenv"); }
        }

        private void InitializeComponent()
        {
            btnSave = new Button();
            btnCancel = new Button();
            panel1 = new Panel();
            uCtrlSettingsAndParameters1 = new uCtrlSettingsAndParameters();
            panel1.SuspendLayout();
            SuspendLayout();

            // btnSave
            btnSave.Location = new Point(63, 5);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 27);
            btnSave.TabIndex = 1;
            btnSave.Text = "&Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;

            // btnCancel
            btnCancel.Location = new Point(159, 5);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 27);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;

            // panel1
            panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            panel1.Controls.Add(btnSave);
            panel1.Controls.Add(btnCancel);
            panel1.Location = new Point(508, 580);
            panel1.Name = "panel1";
            panel1.Size = new Size(246, 36);
            panel1.TabIndex = 3;

            // uCtrlSettingsAndParameters1
            uCtrlSettingsAndParameters1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            uCtrlSettingsAndParameters1.AttachedTo = null;
            uCtrlSettingsAndParameters1.Id = 0;
            uCtrlSettingsAndParameters1.IsDirty = false;
            uCtrlSettingsAndParameters1.IsLoading = true;
            uCtrlSettingsAndParameters1.Level = ParamLevel.Global;
            uCtrlSettingsAndParameters1.Location = new Point(3, 2);
            uCtrlSettingsAndParameters1.ModelID = 0;
            uCtrlSettingsAndParameters1.Name = "uCtrlSettingsAndParameters1";
            uCtrlSettingsAndParameters1.ProjectID = 0;
            uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Global;
            uCtrlSettingsAndParameters1.Size = new Size(741, 577);
            uCtrlSettingsAndParameters1.SolutionID = 0;
            uCtrlSettingsAndParameters1.TabIndex = 0;
            uCtrlSettingsAndParameters1.Load += uCtrlSettingsAndParameters1_Load;

            // frmGlobalSettings
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(755, 618);
            Controls.Add(panel1);
            Controls.Add(uCtrlSettingsAndParameters1);
            Name = "frmGlobalSettings";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Global Settings";
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

            // If the check fails, nothing is saved and the dialog stays open.
            var validateConnectionString = uCtrlSettingsAndParameters1.IsValidConnectionString(
                uCtrlSettingsAndParameters1.SettingsLevel);

            if (validateConnectionString)
            {
                var objGlobalSettings = new BLGlobalSettings(GlobalVariables.InsightConnString);
                objGlobalSettings.SaveGlobalSettings(uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                uCtrlSettingsAndParameters1.DeAttachedEvents();
                uCtrlSettingsAndParameters1.TreeGridBaseDataList = null;
                uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

            try
            {
                if (uCtrlSettingsAndParameters1.IsDirty)
                {
                    var DRes = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption
                        , MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                    if (DRes == DialogResult.OK)
                    {
                        uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                        Close();
                    }

                    // Cancel in the confirmation box leaves the dialog open with its edits intact.
                    if (DRes == DialogResult.Cancel)
                        return;
                }
                else
                {
                    uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                    Close();
                }

            }
            catch (Exception exp)
            {
                // Any exception during cancel is shown to the user, and the dialog stays open.
                MessageBox.Show(exp.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
            }
        }

        private void uCtrlSettingsAndParameters1_Load(object sender, EventArgs e)
        {

        }
    }
}
