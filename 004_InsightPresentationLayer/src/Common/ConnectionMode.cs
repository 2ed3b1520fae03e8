namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the connection modes.
    /// </summary>
    public enum ConnectionMode
    {
        /// <summary>
        /// InsightDB is 0, so an unset ConnectionMode reads as InsightDB.
        /// </summary>
        InsightDB = 0,
        OtherDB = 1
    };
}
