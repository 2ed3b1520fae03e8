namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the levels at which settings are defined.
    /// </summary>
    public enum SettingsLevel
    {
        /// <summary>
        /// Numbering matches ParamLevel member for member, Global 0 through Model 3.
        /// </summary>
        Global = 0,
        Solution = 1,
        Project = 2,
        Model = 3
    };

    /// <summary>
    /// This ENum holds the sorting order types and its constant indices.
    /// </summary>
    public enum SortOrderType
    {
        /// <summary>
        /// ASC is 0, so an unset sort order reads as ascending.
        /// </summary>
        ASC = 0,
        DESC = 1
    };
}
