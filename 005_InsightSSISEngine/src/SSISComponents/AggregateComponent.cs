/*
 * Builds an SSIS Aggregate transformation inside a data flow pipeline, wires it to an upstream
 * component and configures one output column for each column named in AggregationType. Aggregate
 * creates and instantiates the component, attaches a path from the parent and refreshes its
 * metadata. It then adds a new output ahead of the default one and removes the default output at
 * the end. GetColumns turns the AggregationType string into column names and numeric codes through
 * GetAggregateType. Those codes choose each output column's data type, through
 * GetAggregateDataType, and set its AggregationType property. The properties must be set before
 * Aggregate is called, because it reads them while building.
 */
using System;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using System.Collections.Generic;
using wrapper = Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Insight.SSISEngine.Common;

namespace Insight.SSISEngine.SSISComponents
{
    public class AggregateComponent
    {
        #region Members
        /// <summary>
        /// These two hold the component built by the most recent Aggregate call; each call replaces
        /// them.
        /// </summary>
        IDTSComponentMetaData90 aggregateComponentMetaData = null;
        CManagedComponentWrapper aggregateComponentWrapper = null;
        int maximumThreads;
        int version;
        int pipelineVersion;
        int localeID;
        string name;
        string description;
        string columnName;
        bool validateExternalMetadata;
        bool usesDispositions;
        bool eliminateDuplicates;
        /// <summary>
        /// A column list in the form "column|type;column|type", parsed by GetColumns.
        /// </summary>
        string aggregationType;
        #endregion

        #region Private Methods
        /// <summary>
        /// Every entry needs a '|', or reading columnProperty[1] throws IndexOutOfRangeException;
        /// an empty entry, such as one after a trailing ';', has none. A repeated column name makes
        /// Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> columns = new Dictionary<string, int>();
            string[] columnsCollection = AggregationType.Split(';');

            foreach (string column in columnsCollection)
            {
                string[] columnProperty = column.Split('|');
                int Property = GetAggregateType(columnProperty[1]);
                columns.Add(columnProperty[0], Property);
            }

            return columns;
        }

        /// <summary>
        /// Compares the name exactly and case-sensitively with the SSISEngineConstants type names.
        /// A name that matches none of them keeps the initial group-by code.
        /// </summary>
        private int GetAggregateType(string AggregateTypeForColumn)
        {
            int intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeGroupBy;
            if (AggregateTypeForColumn == SSISEngineConstants.AggregateSum)
            {
                intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeSum;
            }
            else if (AggregateTypeForColumn == SSISEngineConstants.AggregateMin)
            {
                intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeMin;
            }
            else if (AggregateTypeForColumn == SSISEngineConstants.AggregateMax)
            {
                intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeMax;
            }
            else if (AggregateTypeForColumn == SSISEngineConstants.AggregateAvg)
            {
                intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeAvg;
            }
            else if (AggregateTypeForColumn == SSISEngineConstants.AggregateCount)
            {
                intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeCount;
            }
            else if (AggregateTypeForColumn == SSISEngineConstants.AggregateGroupBy)
            {
                intAggregateTypeForColumn = SSISEngineConstants.AggregateTypeGroupBy;
            }
            return intAggregateTypeForColumn;
        }
        #endregion

        #region Public Properties
        public int MaximumThreads
        {
            get { return maximumThreads; }
            set { maximumThreads = value; }
        }

        public int LocaleID
        {
            get { return localeID; }
            set { localeID = value; }
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public int PipelineVersion
        {
            get { return pipelineVersion; }
            set { pipelineVersion = value; }
        }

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

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public bool ValidateExternalMetadata
        {
            get { return validateExternalMetadata; }
            set { validateExternalMetadata = value; }
        }

        public bool UsesDispositions
        {
            get { return usesDispositions; }
            set { usesDispositions = value; }
        }

        public bool EliminateDuplicates
        {
            get { return eliminateDuplicates; }
            set { eliminateDuplicates = value; }
        }

        public string AggregationType
        {
            get { return aggregationType; }
            set { aggregationType = value; }
        }
        #endregion

        /// <summary>
        /// Order matters: the input must be attached before the virtual input can list upstream
        /// columns, and the metadata refresh runs only after the path exists. The returned metadata
        /// has the same type that the other builders take as their parent component.
        /// </summary>
        public IDTSComponentMetaData90 Aggregate(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string ClassId)
        {
             
            aggregateComponentMetaData = ((IDTSPipeline90)dataFlowTask).ComponentMetaDataCollection.New();
            aggregateComponentMetaData.ComponentClassID = ClassId;
            // The locale comes from the package, not from this object's LocaleID property.
            aggregateComponentMetaData.LocaleID = package.LocaleID;
            aggregateComponentMetaData.UsesDispositions = UsesDispositions;
            aggregateComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;
            aggregateComponentMetaData.Version = Version;
            aggregateComponentMetaData.PipelineVersion = PipelineVersion;
            aggregateComponentWrapper = aggregateComponentMetaData.Instantiate();

            ((IDTSDesigntimeComponent90)aggregateComponentWrapper).ProvideComponentProperties();
            aggregateComponentMetaData.Name = Name;

            aggregateComponentMetaData.OutputCollection[0].ErrorRowDisposition = DTSRowDisposition.RD_NotUsed;

            // The parent's name is checked case-sensitively. For example, a parent named
            // "Multicast 1" with three outputs feeds this input from output index 2; any other
            // parent feeds it from output 0.
            if ((parentComponent.Name.Contains("Multicast")) && (parentComponent.OutputCollection.Count > 1))
                ((IDTSPipeline90)dataFlowTask).PathCollection.New().AttachPathAndPropagateNotifications(parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], aggregateComponentMetaData.InputCollection[0]);
            else
                ((IDTSPipeline90)dataFlowTask).PathCollection.New().AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], aggregateComponentMetaData.InputCollection[0]);

            ((IDTSDesigntimeComponent90)aggregateComponentWrapper).AcquireConnections(null);

            ((IDTSDesigntimeComponent90)aggregateComponentWrapper).ReinitializeMetaData();
            ((IDTSDesigntimeComponent90)aggregateComponentWrapper).ReleaseConnections();

            // IP_BEFORE puts the new output ahead of the default one, so the new output takes
            // index 0 and the default moves to index 1. Index 1 is the output deleted at the end
            // of this method.
            IDTSOutput90 aggregateOutput = ((IDTSDesigntimeComponent90)aggregateComponentWrapper).InsertOutput(DTSInsertPlacement.IP_BEFORE, aggregateComponentMetaData.OutputCollection[0].ID);

            aggregateOutput.Name = "Aggregate Output";

            // The virtual input lists the columns the attached parent exposes, so it depends on
            // the path created above.
            IDTSVirtualInput90 virtualInput = aggregateComponentMetaData.InputCollection[0].GetVirtualInput();
            // This is the insert position for the next output column, so output columns follow the
            // upstream column order, not the order in AggregationType.
            int outputColumnCount = 0;

            Dictionary<string, int> columns = GetColumns();

            foreach (IDTSVirtualInputColumn90 columnDetails in virtualInput.VirtualInputColumnCollection)
            {
                // Upstream columns not named in AggregationType are skipped. Names in
                // AggregationType that match no upstream column are ignored without error.
                if (columns.ContainsKey(columnDetails.Name))
                {
                    //Set SourceInput UsageType
                    IDTSInputColumn90 inputColumn = ((IDTSDesigntimeComponent90)aggregateComponentWrapper).SetUsageType(aggregateComponentMetaData.InputCollection[0].ID, virtualInput, columnDetails.LineageID, DTSUsageType.UT_READONLY);

                    // Marking the column read-only creates the input column whose name, type and
                    // code page are read below, and the output column reuses that name.
                    IDTSOutputColumn90 outputColumn = ((IDTSDesigntimeComponent90)aggregateComponentWrapper).InsertOutputColumnAt(aggregateOutput.ID, outputColumnCount, inputColumn.Name, "OutputColumn1");

                    // A Min or Max column keeps the source column's type. Any other non-group-by
                    // column takes its type from GetAggregateDataType with code page 0. A group-by
                    // column ending in "Date" becomes a timestamp. A group-by column with code page 0
                    // keeps the source column's type. Any other group-by column becomes DT_STR with
                    // the source code page.
                    if (columns[inputColumn.Name] == SSISEngineConstants.AggregateTypeMin || columns[inputColumn.Name] == SSISEngineConstants.AggregateTypeMax)
                        outputColumn.SetDataTypeProperties(inputColumn.DataType, inputColumn.Length, inputColumn.Precision, inputColumn.Scale, inputColumn.CodePage);
                    else if (columns[inputColumn.Name] != SSISEngineConstants.AggregateTypeGroupBy)
                        outputColumn.SetDataTypeProperties(GetAggregateDataType(columns[inputColumn.Name]), 0, 0, 0, 0);
                    else if (columns[inputColumn.Name] != SSISEngineConstants.AggregateTypeCount && columnDetails.Name.EndsWith("Date"))
                        outputColumn.SetDataTypeProperties(wrapper.DataType.DT_DBTIMESTAMP, 0, 0, 0, inputColumn.CodePage);
                    else if (columns[inputColumn.Name] == SSISEngineConstants.AggregateTypeCount && columnDetails.Name.EndsWith("Date"))
                        outputColumn.SetDataTypeProperties(wrapper.DataType.DT_UI1, 0, 0, 0, inputColumn.CodePage);
                    else if(inputColumn.CodePage==0)
                        outputColumn.SetDataTypeProperties(inputColumn.DataType, inputColumn.Length, inputColumn.Precision, inputColumn.Scale, inputColumn.CodePage);
                    else
                        outputColumn.SetDataTypeProperties(GetAggregateDataType(columns[inputColumn.Name]), 0, 0, 0, inputColumn.CodePage);

                    ((IDTSDesigntimeComponent90)aggregateComponentWrapper).SetOutputColumnProperty(aggregateOutput.ID, outputColumn.ID, "AggregationType", Convert.ToUInt32(columns[inputColumn.Name]));
                    ((IDTSDesigntimeComponent90)aggregateComponentWrapper).SetOutputColumnProperty(aggregateOutput.ID, outputColumn.ID, "AggregationColumnId", columnDetails.LineageID);

                    // The count advances only for matched columns. With upstream columns A, B and
                    // C, where only A and C are listed, A goes to position 0 and C to position 1.
                    outputColumnCount += 1;
                }

            }
            // Delete the default output
            ((IDTSDesigntimeComponent90)aggregateComponentWrapper).DeleteOutput(aggregateComponentMetaData.OutputCollection[1].ID);
            // By this point the default output, at index 1 after the insertion, has been deleted,
            // and "Aggregate Output" carries the results.
            return aggregateComponentMetaData;
        }

        /// <summary>
        /// Output data type for each aggregation code. Count gives DT_UI8, Sum and Avg give DT_R8,
        /// group-by gives DT_STR, and Min, Max and any unlisted code give DT_UI1.
        /// </summary>
        public wrapper.DataType GetAggregateDataType(int AggregationType)
        {
            wrapper.DataType DataType = wrapper.DataType.DT_UI1;

            if (AggregationType == SSISEngineConstants.AggregateTypeSum)
                DataType = wrapper.DataType.DT_R8;
            else if (AggregationType == SSISEngineConstants.AggregateTypeAvg)
                DataType = wrapper.DataType.DT_R8;
            else if (AggregationType == SSISEngineConstants.AggregateTypeCount)
                DataType = wrapper.DataType.DT_UI8;
            else if (AggregationType == SSISEngineConstants.AggregateTypeGroupBy)
                DataType = wrapper.DataType.DT_STR;

            return DataType;
        }

    }
}
