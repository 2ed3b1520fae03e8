/*
 * A tab control that carries a category string and, whenever a tab is selected, tells the owning
 * MDI parent form whether that page's current model is empty so the form can refresh its action
 * list. The parent reference is supplied at construction, and selection has no further effect when
 * it is null.
 */
using System.Windows.Forms;

namespace Insight.PresentationLayer.CustomControls
{
    public class CustomTabControl : TabControl
    {

        #region "Member Variables"

        private string category;
        private frmMDIParent frmMDIParentRef;
        #endregion

        #region "Constructors"
        public CustomTabControl(string strCategory, frmMDIParent frmParentRef)
        {
            InitializeComponent();
            this.Category = strCategory;
            this.frmMDIParentRef = frmParentRef;
            // This constructor gives every control the same fixed name, while the other
            // constructor takes the name from its header argument.
            this.Name = "Project 1";
            this.Selected += CustomTabControl_Selected;
        }

        public CustomTabControl(string strCategory, string strHeader, frmMDIParent frmParentRef)
        {
            InitializeComponent();
            this.Category = strCategory;
            this.Name = strHeader;
            this.frmMDIParentRef = frmParentRef;
            // Both constructors subscribe to Selected, so the parent's action list is refreshed
            // when a tab is selected.
            this.Selected += CustomTabControl_Selected;
            
        }
        #endregion

        #region "Events"

        private void CustomTabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (frmMDIParentRef != null)
            {
                // The direct cast throws for any page that is not a CustomTabPage, so the null
                // check below only covers a null page.
                CustomTabPage cstTabPage = (CustomTabPage)e.TabPage;
                if (cstTabPage != null)
                {
                    frmMDIParentRef.RefreshActionList(cstTabPage.IsCurrentModelEmpty());
                }
            }
        }
        #endregion


        #region "Properties"

        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        #endregion

        #region "User-Defined Delegates"
        public delegate bool PreRemoveTab(int indx);
        #endregion

        #region " Windows Form Designer generated code "

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Only disposes the designer container when called with disposing true, then always defers
        /// to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
