using System.Windows.Forms;
using System.Drawing;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    /// <summary>
    /// InsightGridColumn class which hols InsightGridCell as cell template
    /// Can set an image to be displayed at the left hand of the text in the cell
    /// like icons on treeview node
    /// </summary>
    public class InsightGridColumn : DataGridViewTextBoxColumn
    {
        internal Image _defaultNodeImage;

        /// <summary>
        /// Constructor
        /// </summary>
        public InsightGridColumn()
        {
            //Set the template to be InsightGridCell
            this.CellTemplate = new InsightGridCell();
        }

        #region OverridenMethods
        /// <summary>
        /// Overriden Clone method to maintain image property
        /// </summary>
        /// <returns>An exact copy of InsightGridColumn object</returns>
        public override object Clone()
        {
            // base.Clone copies only the standard column properties, so the node image must be
            // carried over here or clones lose it.
            InsightGridColumn clone = (InsightGridColumn)base.Clone();
            // Both columns share the same Image instance; it is not duplicated.
            clone._defaultNodeImage = this._defaultNodeImage;
            return clone;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property defines the default image to be displayed
        /// at the left hand of text in a cell
        /// </summary>
        public Image DefaultNodeImage
        {
            get
            {
                return this._defaultNodeImage;
            }
            set
            {
                this._defaultNodeImage = value;
            }
        }
        #endregion
    }
}
