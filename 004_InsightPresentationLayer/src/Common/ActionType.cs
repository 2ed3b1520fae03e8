namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the action types.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Explicit numbers keep each value fixed even if members are reordered.
        /// </summary>
        GetSource = 0,
        Sort = 1,
        Destination = 2,
        Filter = 3,
        Aggregate = 4,
        Join = 5,
        Union = 6,
        UnionAll = 7,
        DerivedField = 8
    };
}
