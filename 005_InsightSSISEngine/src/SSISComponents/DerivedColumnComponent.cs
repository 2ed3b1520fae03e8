/*
 * Adds a Derived Column transformation to an SSIS data flow and configures its columns from the
 * packed Expression string. DerivedColumn creates the component from a class id and links its
 * input to the parent component's output. It marks every upstream column read-only and then parses
 * Expression one entry at a time. An entry either rewrites an existing input column, which becomes
 * read-write and gets Expression and FriendlyExpression, or adds a new output column typed through
 * GetDataType and GetCodePage. Set Name, ValidateExternalMetadata and Expression before calling
 * DerivedColumn. DerivedColumnInfo holds one parsed entry.
 */
using System;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Insight.SSISEngine.SSISComponents
{
    public class DerivedColumnComponent
    {
        #region Class Level Variables
        /// <summary>
        /// Metadata and design-time wrapper of the component that DerivedColumn last built; each
        /// call overwrites them.
        /// </summary>
        private IDTSComponentMetaData90 derivedColumnComponentMetaData;
        private CManagedComponentWrapper derivedColumnComponentWrapper;
        private string name;
        private string description;
        private bool validateExternalMetadata;

        private Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType dataType;
        private int length;
        private int precision;
        private int scale;
        private string expression;
        private string friendlyExpression;
        #endregion

        #region Object Properties
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool ValidateExternalMetadata
        {
            get { return validateExternalMetadata; }
            set { validateExternalMetadata = value; }
        }

        public Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Packed column list read by DerivedColumn. Entries are separated by "[##]" and fields
        /// within an entry by '|'. Field 1 is "True" or "False" for a new column, 3 is the column
        /// name, 4 the type name, 5 the length, 6 the precision, 8 the scale and 9 the expression;
        /// fields 0, 2 and 7 are not read.
        /// </summary>
        public string Expression
        {
            get { return expression; }
            set { expression = value; }
        }

        public string FriendlyExpression
        {
            get { return friendlyExpression; }
            set { friendlyExpression = value; }
        }
        #endregion

        #region DerivedColumn
        /// <param name="package">To Provide access to Package Object</param>
        /// <param name="dataFlowTask">To Provide access to Data Flow Object</param>
        /// <param name="parentComponent">To Set Parent Component</param>
        /// <param name="ClassId">To Create Instance Of a Component</param>
        /// <returns>IDTSComponentMetaData90</returns>
        public IDTSComponentMetaData90 DerivedColumn(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string ClassId)
        {
            // The wrapper's ProvideComponentProperties sets up the default input, output and
            // custom properties. Name is assigned only after that call.
            this.derivedColumnComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            this.derivedColumnComponentMetaData.ComponentClassID = ClassId;
            this.derivedColumnComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;
            this.derivedColumnComponentMetaData.LocaleID = package.LocaleID;
            this.derivedColumnComponentWrapper = derivedColumnComponentMetaData.Instantiate();
            this.derivedColumnComponentWrapper.ProvideComponentProperties();
            this.derivedColumnComponentMetaData.Name = Name;

            // Output-level dispositions are left unused. Each new column later sets its own error
            // and truncation handling.
            this.derivedColumnComponentMetaData.OutputCollection[0].TruncationRowDisposition = DTSRowDisposition.RD_NotUsed;
            this.derivedColumnComponentMetaData.OutputCollection[0].ErrorRowDisposition = DTSRowDisposition.RD_NotUsed;

            IDTSPath90 pathC = dataFlowTask.PathCollection.New();
            // If the parent's name contains "Multicast" and it has more than one output, the path
            // starts from its last output. Otherwise it starts from output 0, so the parent must
            // have at least one output.
            if (parentComponent.Name.Contains("Multicast") && parentComponent.OutputCollection.Count > 1)
            {
                pathC.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], this.derivedColumnComponentMetaData.InputCollection[0]);
            }
            else
            {
                pathC.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], this.derivedColumnComponentMetaData.InputCollection[0]);
            }
            IDTSInput90 input = this.derivedColumnComponentMetaData.InputCollection[0];

            IDTSVirtualInput90 vInput = input.GetVirtualInput();
            IDTSCustomProperty90 property = null;
            //* Virtual input column with read only usage type*//
            foreach (IDTSVirtualInputColumn90 VirtualInputColumn in vInput.VirtualInputColumnCollection)
            {
                derivedColumnComponentWrapper.SetUsageType(input.ID, vInput, VirtualInputColumn.LineageID, DTSUsageType.UT_READONLY);
            }
            // Entries are separated by the whole "[##]" string, so '[', '#' and ']' may appear
            // inside an expression.
            string[] derivedColumns = this.Expression.Split(new string[] { "[##]" }, StringSplitOptions.RemoveEmptyEntries);

            DerivedColumnInfo derivedColumnInfo = null;
            string[] derivedColumnProperties;
            foreach (string arrColumn in derivedColumns)
            {
                derivedColumnInfo = new DerivedColumnInfo();
                // Example: "x|False|y|Amount||||||[Amount] * 2" gives Name "Amount", IsNewColumn
                // "False" and expression "[Amount] * 2". An entry with fewer than ten fields
                // throws IndexOutOfRangeException. Field 9 ends at the next '|', so an expression
                // containing '|' is cut at that point.
                derivedColumnProperties = arrColumn.Split('|');
                derivedColumnInfo.Name = derivedColumnProperties[3];
                derivedColumnInfo.ExpressionDetail = derivedColumnProperties[9];
                derivedColumnInfo.IsNewColumn = derivedColumnProperties[1];
                // An entry with an empty expression is skipped, and no column is created or
                // changed.
                if (derivedColumnInfo.ExpressionDetail != null && derivedColumnInfo.ExpressionDetail != string.Empty)
                {
                    if (derivedColumnInfo.IsNewColumn == "True")
                    {
                        derivedColumnInfo.DataType = derivedColumnProperties[4];

                        // An empty field becomes 0, so "" gives 0 and "50" gives 50. Non-numeric
                        // text throws a FormatException. Scale is read from field 8; field 7 is
                        // skipped.
                        derivedColumnInfo.Length = Convert.ToInt32((derivedColumnProperties[5] == "") ? "0" : derivedColumnProperties[5]);
                        derivedColumnInfo.Precision = Convert.ToInt32((derivedColumnProperties[6] == "") ? "0" : derivedColumnProperties[6]);
                        derivedColumnInfo.Scale = Convert.ToInt32((derivedColumnProperties[8] == "") ? "0" : derivedColumnProperties[8]);
                    }
                    // The tests are exact and case-sensitive. A value such as "true" matches
                    // neither branch, and the entry is ignored.
                    if (derivedColumnInfo.IsNewColumn == "False")
                    {
                        // The name must match an upstream column. The null argument leaves the
                        // upstream component name unspecified in the lookup.
                        IDTSVirtualInputColumn90 virtualInputCol = vInput.VirtualInputColumnCollection.GetVirtualInputColumnByName(null, derivedColumnInfo.Name);
                        derivedColumnComponentWrapper.SetUsageType(input.ID, vInput, virtualInputCol.LineageID, DTSUsageType.UT_READWRITE);
                        IDTSInputColumn90 derivedColInput = this.derivedColumnComponentMetaData.InputCollection[0].InputColumnCollection.GetInputColumnByName(null, derivedColumnInfo.Name);
                        if (derivedColInput != null)
                        {
                            // A read-write input column already carries the Expression and
                            // FriendlyExpression custom properties, so they are fetched by name,
                            // not created. Both get the same text.
                            property = derivedColInput.CustomPropertyCollection["Expression"];
                            property.Name = "Expression";
                            property.Value = derivedColumnInfo.ExpressionDetail;

                            property = derivedColInput.CustomPropertyCollection["FriendlyExpression"];
                            property.Name = "FriendlyExpression";
                            property.Value = derivedColumnInfo.ExpressionDetail;
                        }
                    }
                    else if (derivedColumnInfo.IsNewColumn == "True")
                    {
                        // A new output column has no custom properties, so both are created below.
                        // ExternalMetadataColumnID 0 links it to no external column.
                        IDTSOutputColumn90 derivedColumn = this.derivedColumnComponentMetaData.OutputCollection[0].OutputColumnCollection.New();
                        derivedColumn.Name = derivedColumnInfo.Name;
                        // Example: type "varchar" with length 50 gives DT_STR, length 50, code
                        // page 1252. Type "int" gives DT_I4 with code page 0.
                        derivedColumn.SetDataTypeProperties(GetDataType(derivedColumnInfo.DataType), derivedColumnInfo.Length, derivedColumnInfo.Precision, derivedColumnInfo.Scale, GetCodePage(derivedColumnInfo.DataType));
                        derivedColumn.ExternalMetadataColumnID = 0;
                        // Evaluation or truncation failures on this column are ignored instead of
                        // failing the component.
                        derivedColumn.ErrorRowDisposition = DTSRowDisposition.RD_IgnoreFailure;
                        derivedColumn.TruncationRowDisposition = DTSRowDisposition.RD_IgnoreFailure;

                        property = derivedColumn.CustomPropertyCollection.New();
                        property.Name = "Expression";
                        property.Value = derivedColumnInfo.ExpressionDetail;

                        property = derivedColumn.CustomPropertyCollection.New();
                        property.Name = "FriendlyExpression";
                        property.Value = derivedColumnInfo.ExpressionDetail;
                    }
                }
            }

            // Metadata is refreshed only after all columns are defined. The null argument passes
            // no transaction, because the component uses no connection.
            this.derivedColumnComponentWrapper.AcquireConnections(null);
            this.derivedColumnComponentWrapper.ReinitializeMetaData();
            this.derivedColumnComponentWrapper.ReleaseConnections();
            return this.derivedColumnComponentMetaData;
        }
        /// <summary>
        /// Maps four exact, case-sensitive names: "int", "varchar", "dateTime" with a capital T,
        /// and "decimal". Any other string, including "datetime", falls back to DT_BYREF_UI1.
        /// </summary>
        Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType GetDataType(string dataType)
        {
            Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType SsisDataType = Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType.DT_BYREF_UI1;
            if (dataType == "int")
            {
                SsisDataType = Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType.DT_I4;
            }
            else if (dataType == "varchar")
            {
                SsisDataType = Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType.DT_STR;
            }
            else if (dataType == "dateTime")
            {
                SsisDataType = Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType.DT_DBTIMESTAMP;
            }
            else if (dataType == "decimal")
            {
                SsisDataType = Microsoft.SqlServer.Dts.Runtime.Wrapper.DataType.DT_DECIMAL;
            }
            return SsisDataType;
        }
        /// <summary>
        /// Only "varchar", which maps to DT_STR, gets code page 1252. Every other type gets 0.
        /// </summary>
        int GetCodePage(string dataType)
        {
            int CodePage = 0;
            if (dataType == "varchar")
            {
                CodePage = 1252;
            }
            return CodePage;
        }
        #endregion
    }
    /// <summary>
    /// One parsed Expression entry. IsNewColumn stays as the text "True" or "False", and DataType,
    /// Length, Precision and Scale are filled only for new columns.
    /// </summary>
    public class DerivedColumnInfo
    {
        private string name;
        private string expressionDetail;
        private string dataType;
        private string isNewColumn;
        private int length;
        private int precision;
        private int scale;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ExpressionDetail
        {
            get { return expressionDetail; }
            set { expressionDetail = value; }
        }

        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public string IsNewColumn
        {
            get { return isNewColumn; }
            set { isNewColumn = value; }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }
    }
}
