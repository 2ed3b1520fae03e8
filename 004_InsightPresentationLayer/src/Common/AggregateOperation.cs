namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the aggregate operation types.
    /// </summary>
    public enum AggregateOperation
    {
        /// <summary>
        /// GroupBy is 0, so an unset AggregateOperation reads as GroupBy.
        /// </summary>
        GroupBy = 0,
        Count = 1,
        Sum = 2,
        Min = 3,
        Max = 4,
        Avg = 5
    };
}
