namespace Insight.PresentationLayer
{
    partial class uCtrlPrefixSuffix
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tplPrefixSuffix = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSuffixAll = new System.Windows.Forms.Button();
            this.btnPrefixAll = new System.Windows.Forms.Button();
            this.lblPrefixSuffix = new System.Windows.Forms.Label();
            this.txtPrefixSuffix = new System.Windows.Forms.TextBox();
            this.tplPrefixSuffix.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tplPrefixSuffix
            // 
            this.tplPrefixSuffix.ColumnCount = 1;
            this.tplPrefixSuffix.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tplPrefixSuffix.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tplPrefixSuffix.Controls.Add(this.lblPrefixSuffix, 0, 0);
            this.tplPrefixSuffix.Controls.Add(this.txtPrefixSuffix, 0, 1);
            this.tplPrefixSuffix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplPrefixSuffix.Location = new System.Drawing.Point(0, 0);
            this.tplPrefixSuffix.Name = "tplPrefixSuffix";
            this.tplPrefixSuffix.RowCount = 3;
            this.tplPrefixSuffix.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.51219F));
            this.tplPrefixSuffix.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.19512F));
            this.tplPrefixSuffix.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 67.76859F));
            this.tplPrefixSuffix.Size = new System.Drawing.Size(370, 82);
            this.tplPrefixSuffix.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.btnClear, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSuffixAll, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrefixAll, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 45);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(364, 34);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // btnClear
            // 
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClear.Location = new System.Drawing.Point(245, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(116, 28);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSuffixAll
            // 
            this.btnSuffixAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSuffixAll.Location = new System.Drawing.Point(124, 3);
            this.btnSuffixAll.Name = "btnSuffixAll";
            this.btnSuffixAll.Size = new System.Drawing.Size(115, 28);
            this.btnSuffixAll.TabIndex = 1;
            this.btnSuffixAll.Text = "Suffix All";
            this.btnSuffixAll.UseVisualStyleBackColor = true;
            this.btnSuffixAll.Click += new System.EventHandler(this.btnSuffixAll_Click);
            // 
            // btnPrefixAll
            // 
            this.btnPrefixAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPrefixAll.Location = new System.Drawing.Point(3, 3);
            this.btnPrefixAll.Name = "btnPrefixAll";
            this.btnPrefixAll.Size = new System.Drawing.Size(115, 28);
            this.btnPrefixAll.TabIndex = 0;
            this.btnPrefixAll.Text = "Prefix All";
            this.btnPrefixAll.UseVisualStyleBackColor = true;
            this.btnPrefixAll.Click += new System.EventHandler(this.btnPrefixAll_Click);
            // 
            // lblPrefixSuffix
            // 
            this.lblPrefixSuffix.AutoSize = true;
            this.lblPrefixSuffix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPrefixSuffix.Location = new System.Drawing.Point(3, 0);
            this.lblPrefixSuffix.Name = "lblPrefixSuffix";
            this.lblPrefixSuffix.Size = new System.Drawing.Size(364, 16);
            this.lblPrefixSuffix.TabIndex = 0;
            this.lblPrefixSuffix.Text = "Enter Prefix / Suffix Value :";
            // 
            // txtPrefixSuffix
            // 
            this.txtPrefixSuffix.Location = new System.Drawing.Point(3, 19);
            this.txtPrefixSuffix.Name = "txtPrefixSuffix";
            this.txtPrefixSuffix.Size = new System.Drawing.Size(364, 20);
            this.txtPrefixSuffix.TabIndex = 1;
            this.txtPrefixSuffix.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPrefixSuffix_KeyPress);
            // 
            // uCtrlPrefixSuffix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tplPrefixSuffix);
            this.Name = "uCtrlPrefixSuffix";
            this.Size = new System.Drawing.Size(370, 82);
            this.tplPrefixSuffix.ResumeLayout(false);
            this.tplPrefixSuffix.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tplPrefixSuffix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblPrefixSuffix;
        private System.Windows.Forms.TextBox txtPrefixSuffix;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSuffixAll;
        private System.Windows.Forms.Button btnPrefixAll;
    }
}
