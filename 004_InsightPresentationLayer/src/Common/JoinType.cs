namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds types of Join in Insight.
    /// </summary>
    public enum JoinType
    {
        /// <summary>
        /// Values run against declaration order: FullOuterJoin, not InnerJoin, is 0 and the
        /// default.
        /// </summary>
        [StringValue("Inner Join")]
        InnerJoin = 2,
        [StringValue("Left Outer Join")]
        LeftOuterJoin = 1,
        [StringValue("Full Outer Join")]
        FullOuterJoin = 0
    }
}
