namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the Filter Clause types and its string values.
    /// </summary>
    public enum FilterClause
    {
        /// <summary>
        /// BLANK is 0, so an unset clause reads as BLANK, not AND.
        /// </summary>
        [StringValue("")]
        BLANK = 0,
        [StringValue("AND")]
        AND = 1,
        [StringValue("OR")]
        OR = 2
    };
}
