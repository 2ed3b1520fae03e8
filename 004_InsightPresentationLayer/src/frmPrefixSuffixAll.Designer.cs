namespace Insight.PresentationLayer
{
    partial class frmPrefixSuffixAll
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
            this.uCtrlPrefixSuffix1 = new Insight.PresentationLayer.uCtrlPrefixSuffix();
            this.SuspendLayout();
            // 
            // uCtrlPrefixSuffix1
            // 
            this.uCtrlPrefixSuffix1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uCtrlPrefixSuffix1.Name = "uCtrlPrefixSuffix1";
            this.uCtrlPrefixSuffix1.TabIndex = 0;
            // 
            // frmPrefixSuffixAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 82);
            this.Controls.Add(this.uCtrlPrefixSuffix1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrefixSuffixAll";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prefix / Suffix All";
            this.ResumeLayout(false);

        }

        #endregion

        private Insight.PresentationLayer.uCtrlPrefixSuffix uCtrlPrefixSuffix1;
    }
}
