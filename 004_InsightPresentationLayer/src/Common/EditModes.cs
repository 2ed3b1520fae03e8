namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// This ENum holds the edit modes.
    /// </summary>
    public enum EditModes
    {
        /// <summary>
        /// Add is 0, so an unset EditModes value reads as Add.
        /// </summary>
        Add = 0,
        Update = 1,
        OnSelectChange = 2,
        /// <summary>
        /// Other names for Add used by some forms and controls.
        /// </summary>
        New = Add,
        Create = Add,
        Insert = Add
    };
}
