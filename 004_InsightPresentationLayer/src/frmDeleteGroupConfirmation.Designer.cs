namespace Insight.PresentationLayer
{
    partial class frmDeleteGroupConfirmation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.radioGroupOnly = new System.Windows.Forms.RadioButton();
            this.radioGroupAndActions = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnNo);
            this.groupBox1.Controls.Add(this.btnYes);
            this.groupBox1.Controls.Add(this.radioGroupOnly);
            this.groupBox1.Controls.Add(this.radioGroupAndActions);
            this.groupBox1.Location = new System.Drawing.Point(0, -6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 124);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(377, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Are you sure you want to delete the group?";
            // 
            // btnNo
            // 
            this.btnNo.Location = new System.Drawing.Point(182, 95);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(72, 23);
            this.btnNo.TabIndex = 5;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(97, 95);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(72, 23);
            this.btnYes.TabIndex = 4;
            this.btnYes.Text = "Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // radioGroupOnly
            // 
            this.radioGroupOnly.AutoSize = true;
            this.radioGroupOnly.Location = new System.Drawing.Point(99, 42);
            this.radioGroupOnly.Name = "radioGroupOnly";
            this.radioGroupOnly.Size = new System.Drawing.Size(81, 17);
            this.radioGroupOnly.TabIndex = 2;
            this.radioGroupOnly.TabStop = true;
            this.radioGroupOnly.Text = "Only group.";
            this.radioGroupOnly.UseVisualStyleBackColor = true;
            // 
            // radioGroupAndActions
            // 
            this.radioGroupAndActions.AutoSize = true;
            this.radioGroupAndActions.Location = new System.Drawing.Point(99, 65);
            this.radioGroupAndActions.Name = "radioGroupAndActions";
            this.radioGroupAndActions.Size = new System.Drawing.Size(168, 17);
            this.radioGroupAndActions.TabIndex = 3;
            this.radioGroupAndActions.TabStop = true;
            this.radioGroupAndActions.Text = "Group along with its actions";
            this.radioGroupAndActions.UseVisualStyleBackColor = true;
            // 
            // frmDeleteGroupConfirmation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 118);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeleteGroupConfirmation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Group Delete";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.RadioButton radioGroupOnly;
        private System.Windows.Forms.RadioButton radioGroupAndActions;
    }
}
