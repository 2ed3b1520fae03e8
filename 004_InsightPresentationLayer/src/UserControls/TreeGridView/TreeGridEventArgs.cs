/*
 * Event argument types for the four expand and collapse notifications; none carries any data.
 */
using System;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    public class CollapsingEventArgs : EventArgs
    {
    }

    public class CollapsedEventArgs : EventArgs
    {
    }

    public class ExpandingEventArgs : EventArgs
    {
    }

    public class ExpandedEventArgs : EventArgs
    {
    }
}
