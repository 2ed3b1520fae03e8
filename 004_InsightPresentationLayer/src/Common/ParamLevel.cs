namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the levels at which parameters are defined.
    /// </summary>
    public enum ParamLevel
    {
        /// <summary>
        /// Numbering matches SettingsLevel member for member, Global 0 through Model 3.
        /// </summary>
        Global = 0,
        Solution = 1,
        Project = 2,
        Model = 3
    };
}
