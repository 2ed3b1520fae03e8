/*
 * Holds, in one place, the string and integer constants for building SSIS packages: keys for
 * connection settings, display names and class IDs of OLE DB components, display names of
 * transformations, operator and expression function names for conditional splits, and aggregate
 * operations given both as names and as integer codes.
 */
namespace Insight.SSISEngine.Common
{
    public static class SSISEngineConstants
    {
        public const string InsightConnString = "InsightDbConnectionString";
        public const string ConnectionString = "ConnectionString";
        public const string ConnectionName = "Name";
        public const string ServerName = "ServerName";

        /// <summary>
        /// Display names differ from class IDs: the OLE DB source and destination each have a
        /// readable name and a separate versioned class ID string.
        /// </summary>
        public const string OLEDBConnection = "OLE DB";
        public const string OLEDBSource = "OLE DB Source";
        public const string OLEDBComponentClassID = "DTSAdapter.OLEDBSource.1";
        public const string OLEDBDestinationClassID = "DTSAdapter.OLEDBDestination.1";
        public const string OpenRowset = "OpenRowset";
        public const string AccessMode = "AccessMode";
        public const string OLEDBDestination = "OLE DB Destination";
        public const string DataFlow = "Data Flow Task";
        public const string Package = "Package";

        public const string Sort = "Sort";
        public const int SortOrder = 1;
        public const string Filter = "Conditional Split";

        /// <summary>
        /// Comparison operators are worded labels with spaces and mixed case, while the two
        /// connectives are upper case, so any string compared against these must match that
        /// spelling.
        /// </summary>
        public const string OperatorEqual = "Equal To"; 
        public const string OperatorNotEqual = "Not Equal To";
        public const string OperatorLessThan = "Less Than";
        public const string OperatorGreaterthan = "Greater Than";
        public const string OperatorLike = "Like";
        public const string OperatorAnd = "AND";
        public const string OperatorOr = "OR";
        public const string OperatorISNULL = "Is Null";
        public const string OperatorISNOTNULL = "Is Not Null";



        /// <summary>
        /// Function names appear in upper case, as written inside SSIS expressions.
        /// </summary>
        public const string FunctionIsNull = "ISNULL";
        public const string FunctionTrim = "TRIM";
        public const string FunctionFindString = "FINDSTRING";

        

        public const string Aggregate = "Aggregate";
        /// <summary>
        /// Each integer code pairs with the name of the same operation below (Sum 4, Min 6, Max 7,
        /// Avg 5, Count 1, Groupby 0), so a change to one set must be matched in the other.
        /// </summary>
        public const int AggregateTypeSum = 4;
        public const int AggregateTypeMin = 6;
        public const int AggregateTypeMax = 7;
        public const int AggregateTypeAvg = 5;
        public const int AggregateTypeCount = 1;
        public const int AggregateTypeGroupBy = 0;
        public const string AggregateSum = "Sum";
        public const string AggregateMin = "Min";
        public const string AggregateMax = "Max";
        public const string AggregateAvg = "Avg";
        public const string AggregateCount = "Count";
        public const string AggregateGroupBy = "Groupby";



        public const string RowCount = "Row Count";

        public const string MergeJoin = "Merge Join";
        public const string Merge = "Merge";
        public const string UnionAll = "Union All";

        public const string DerivedColumn = "Derived Column";
        /// <summary>
        /// These two values say whether a derived column replaces an existing column or is created
        /// as a new one.
        /// </summary>
        public const string DerviedColumnReplace = "Replace";
        public const string DerviedColumnCreateNew = "Create";
        public const string Multicast = "Multicast";

        public const string ScriptComponent = "Script Component";

    }
}
