namespace Insight.SSISEngine.Properties
{
    using System.Resources;

    /// <summary>
    /// Strings of the engine, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Insight.SSISEngine.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The project file written with a script component's code.
        /// </summary>
        internal static string ProjectFile
        {
            get { return ResourceManager.GetString("ProjectFile"); }
        }
    }
}
