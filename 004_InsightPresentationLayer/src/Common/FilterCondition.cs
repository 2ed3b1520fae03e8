namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the Filter Condition types and its string values.
    /// </summary>
    public enum FilterCondition
    {
       /// <summary>
       /// Attribute text differs from member names, e.g. "Equal To" against EqualTo. Enum.Parse on
       /// the text fails, so matching must go through the attribute.
       /// </summary>
       [StringValue("Equal To")]
       EqualTo = 0,
       [StringValue("Greater Than")]
       GreaterThan = 1,
       [StringValue("Less Than")]
       LessThan = 2,
       [StringValue("Not Equal To")]
       NotEqualTo = 3,
       [StringValue("Like")]
       Like = 4,
       [StringValue("Is Null")]
       IsNull = 5,
       [StringValue("Is Not Null")]
       IsNotNull = 6,
       [StringValue("RegularExpression")]
       RegularExpression = 7
    };
}
