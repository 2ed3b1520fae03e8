/*
 * Paints text cells of tree grid rows and handles clicks on their expand box. For a row that is an
 * InsightTreeGridNode, the text is pushed right by the node's level, and a group node gets an
 * 8-pixel box in the space left of its text. A left click on that box expands or collapses the
 * node, which adds or removes its child rows. Cells in ordinary rows behave like plain text box
 * cells.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    /// <summary>
    /// Text cell indented by its node's level; a group node shows a +/- box that expands or
    /// collapses it when clicked.
    /// </summary>
    public class InsightGridCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Pixels of indent per level; GlyphBounds uses the same step.
        /// </summary>
        private const int indent = 16;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            InsightTreeGridNode node = OwningRow as InsightTreeGridNode;
            if (node == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            Padding padding = cellStyle.Padding;
            // Widens left padding before the base draws text, e.g. level 2 adds 32 pixels.
            cellStyle.Padding = new Padding(padding.Left + node.Level * indent, padding.Top, padding.Right, padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (node.IsGroupNode)
            {
                // GlyphBounds is cell-relative, so it is shifted by the cell's location for
                // drawing.
                Rectangle box = GlyphBounds(node, cellBounds.Height);
                box.Offset(cellBounds.Location);
                graphics.DrawRectangle(Pens.Gray, box);
                // The horizontal bar is always drawn; the vertical bar only while collapsed,
                // giving plus when collapsed and minus when expanded.
                graphics.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!node.IsExpanded)
                    graphics.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            InsightTreeGridNode node = OwningRow as InsightTreeGridNode;
            if (node != null && node.IsGroupNode && e.Button == MouseButtons.Left)
            {
                // Hit area is the glyph grown 2 pixels per side, 12 by 12, against the
                // cell-relative mouse position.
                Rectangle box = GlyphBounds(node, OwningRow.Height);
                box.Inflate(2, 2);
                if (box.Contains(e.X, e.Y))
                {
                    if (node.IsExpanded)
                        node.Collapse();
                    else
                        node.Expand();
                    return;
                }
            }
            base.OnMouseDown(e);
        }

        private static Rectangle GlyphBounds(InsightTreeGridNode node, int height)
        {
            // Level 1, height 22 gives a box at x 4, y 7, ending at x 12, inside the indent before
            // text starts at 16.
            return new Rectangle((node.Level - 1) * indent + 4, (height - 8) / 2, 8, 8);
        }
    }
}
