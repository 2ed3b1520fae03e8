namespace Insight.PresentationLayer.Common
{
    public static class CommonCode
    {
        /// <summary>
        /// Parameter type filter of GetActionParameters; the values are meta.ParamType IDs, 0 for all.
        /// </summary>
        public enum ParamGroupName
        {
            All = 0,
            TableName = 1
        };
    }
}
