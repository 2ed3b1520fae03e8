using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    /// <summary>
    /// Delegate for the Collapsing event
    /// </summary>
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);

    /// <summary>
    /// Delegate for the Collapsed event
    /// </summary>
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);

    /// <summary>
    /// Delegate for the Expanding event
    /// </summary>
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);

    /// <summary>
    /// Delegate for the Expanded event
    /// </summary>
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);
}
