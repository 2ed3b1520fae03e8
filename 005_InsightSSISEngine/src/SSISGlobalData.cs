/*
 * Holds constants for package work: file extensions for packages and their configuration files,
 * the path to configuration nodes, join side labels, the Execute SQL task moniker, variable
 * attribute names, and parameter type names with the User namespace.
 */
namespace Insight.SSISEngine
{
    public static class SSISGlobalData
    {
        /// <summary>
        /// Both extensions are written without a leading dot.
        /// </summary>
        public const string PackageExtension = "dtsx";
        public const string PackageConfigExtension = "dtsconfig";
        public const string ConfigNode = "DTSConfiguration/Configuration";
        public const string VariablePath="Path";

        public const string JoinTableLeft = "Left";
        public const string JoinTableRight = "Right";
        public const string ExecuteSQLTaskClassId = "STOCK:SQLTask";

        public const string VariableName = "Name";
        public const string VariableValue = "Value";

        public const string ParamTypeInt = "int";
        public const string ParamTypeDatetime = "datetime";
        public const string ParamTypeDecimal = "decimal";
        public const string ParamNamespace = "User";
    }
}
