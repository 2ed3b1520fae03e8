using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Insight.PresentationLayer.CustomControls
{
    /// <summary>
    /// Grid header control. It draws nothing beyond the base Control and declares the handler type
    /// for check state changes.
    /// </summary>
    public class HeaderCheckBox : Control
    {
        #region Fields and Constructor

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// To clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Boolean indicating whether managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only created by InitializeComponent, so the null check covers disposal
            // when that never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public HeaderCheckBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Overriden Methods

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        #endregion

        #region Delegate

        /// <summary>
        /// The handler receives the new checked state.
        /// </summary>
        public delegate void CheckBoxClickedHandler(Boolean state);

        #endregion
    }
}
