using System.Drawing;
using System.Windows.Forms;

namespace Insight.PresentationLayer
{
    /// <summary>
    /// Dialog that shows a model's properties; the caller adds the property grid.
    /// </summary>
    public class PropertyWindow : Form
    {
        public PropertyWindow()
        {
            this.Text = "Properties";
            this.ClientSize = new Size(350, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }
    }
}
