/*
 * Adds a union component to a data flow, attaches each upstream component to its own input and
 * lines up their columns into shared output columns. UnionAll attaches the parents in list order
 * and gathers each input with its virtual input into parallel lists. It then walks the column grid
 * in UnionColumn, where each ';'-separated row is one output column. Each '|'-separated entry in a
 * row names that column on the input at the same position. Columns of later inputs are mapped onto
 * the output column of the first input's column in the same row, and the metadata is refreshed
 * last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper; 
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Insight.SSISEngine.SSISComponents
{
    public class UnionAllComponent
    {
        #region Getters and Setters

     
        public string Name { get; set; }
        public string Description { get; set; }
        public bool ValidateExternalMetadata { get; set; }
        /// <summary>
        /// Grid of column names, e.g. for three parents
        /// "Id|CustId|&lt;NULL&gt;;Name|FullName|Title". Entry k of each row belongs to input k,
        /// and "&lt;NULL&gt;" or an empty entry means that input has no column for the row.
        /// </summary>
        public string UnionColumn { get; set; }
        public string ColumnName { get; set; }
        public int Version { get; set; }
        public int PipelineVersion { get; set; }
        public bool UsesDispositions{ get; set; }
        #endregion
        
        #region Private Props
        /// <summary>
        /// Metadata and design-time wrapper of the component built by the latest UnionAll call;
        /// both are replaced on every call.
        /// </summary>
        IDTSComponentMetaData90 mergeComponentMetaData;
        CManagedComponentWrapper mergeComponentWrapper;
        int countIndex;
        int checkMap = 1;
        #endregion

        public IDTSComponentMetaData90 UnionAll(Microsoft.SqlServer.Dts.Runtime.Package package,
                                                           MainPipe dataFlowTask, List<IDTSComponentMetaData90> parentComponentList, string ClassId)
        {

            mergeComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            mergeComponentMetaData.ComponentClassID =ClassId;
            mergeComponentMetaData.ValidateExternalMetadata = this.ValidateExternalMetadata;
            mergeComponentMetaData.LocaleID = package.LocaleID;
            mergeComponentMetaData.UsesDispositions = this.UsesDispositions;
            mergeComponentMetaData.ValidateExternalMetadata = this.ValidateExternalMetadata;
            mergeComponentMetaData.Version = this.Version;
            mergeComponentMetaData.PipelineVersion = this.PipelineVersion;
            
            mergeComponentWrapper = mergeComponentMetaData.Instantiate();
            mergeComponentWrapper.ProvideComponentProperties();

            mergeComponentMetaData.Name = this.Name;

            IDTSPath90 path = null;
            int index;

            // Input index equals the parent's position in parentComponentList. A parent named with
            // "Multicast" that has more than one output is read from its last output, as in
            // SortComponent.
            for (index = 0; index < parentComponentList.Count; index++)
            {
                path = dataFlowTask.PathCollection.New();

                if (parentComponentList[index].Name.Contains("Multicast") &&
                    parentComponentList[index].OutputCollection.Count > 1)
                {
                    path.AttachPathAndPropagateNotifications(
                                   parentComponentList[index].OutputCollection[parentComponentList[index].OutputCollection.Count - 1],
                                   mergeComponentMetaData.InputCollection[index]);

                }
                else
                {
                    path.AttachPathAndPropagateNotifications(
                                  parentComponentList[index].OutputCollection[0],
                                  mergeComponentMetaData.InputCollection[index]);
                }

                mergeComponentMetaData.InputCollection[index].ExternalMetadataColumnCollection.IsUsed = false;
                mergeComponentMetaData.InputCollection[index].HasSideEffects = false;
            }

            IDTSInput90 InputTable = null;
            IDTSVirtualInput90 VirtInputTable = null;

            List<IDTSInput90> input = new List<IDTSInput90>();
            List<IDTSVirtualInput90> virtualInput = new List<IDTSVirtualInput90>();

            // input and virtualInput are parallel lists indexed by input position, so entry k of a
            // grid row reads virtualInput[k] and selects on input[k].
            for (int indexVal = 0; indexVal < parentComponentList.Count; indexVal++)
            {
                InputTable = mergeComponentMetaData.InputCollection[indexVal];
                VirtInputTable = InputTable.GetVirtualInput();
                input.Add(InputTable);
                virtualInput.Add(VirtInputTable);
            }

            string[] mappedCols = this.UnionColumn.Split(';');

            string[] names = this.ColumnName.Split(';');

            // count and countToInputCol both hold the entry position within the current row, which
            // is also the input index. countInputCol holds the row index, which is used to pick
            // the first input's column for that row.
            int count = 0;

            int countToInputCol = 0;

            int countInputCol = 0;

            countIndex = 0;

            foreach (string mappedCol in mappedCols)
            {
                string[] cols = mappedCol.Split('|');

                foreach (string col in cols)
                {
                    // Skipped entries still advance both position counters below, so later entries
                    // in the row stay aligned with their inputs.
                    if (col != "<NULL>" && col != string.Empty)
                    {
                        IDTSVirtualInputColumn90 VirtInColumn =
                        virtualInput[count].VirtualInputColumnCollection.GetVirtualInputColumnByName(null, col);


                        IDTSInputColumn90 inputColumn =
                        mergeComponentWrapper.SetUsageType(input[countToInputCol].ID, virtualInput[count],
                                                           VirtInColumn.LineageID,
                                                           Microsoft.SqlServer.Dts.Pipeline.Wrapper.DTSUsageType.UT_READWRITE);

                        // The first input's own column has the same name as
                        // input[0].InputColumnCollection[countInputCol] and is left alone. A
                        // column from another input is pointed at that column's output lineage. In
                        // the example grid, CustId and FullName are mapped onto Id's and Name's
                        // output columns, and Title onto Name's.
                        if (VirtInColumn!=null &&
                            input[0].InputColumnCollection != null &&
                            input[0].InputColumnCollection.Count > 0 && 
                            input[0].InputColumnCollection[0].CustomPropertyCollection != null && 
                            input[0].InputColumnCollection[0].CustomPropertyCollection.Count > 0 &&
                            input[0].InputColumnCollection[countInputCol].Name != inputColumn.Name)
                        {
                            mergeComponentWrapper.SetInputColumnProperty(input[countToInputCol].ID,
                                                                         inputColumn.ID,
                                                                         "OutputColumnLineageID",
                                                                         input[0].InputColumnCollection[countInputCol].CustomPropertyCollection[0].Value);

                        }
                    }
                    count++;
                    countToInputCol++;
                }

                // Position counters restart for the next row, while countInputCol moves on to the
                // next output column.
                count = 0;

                countToInputCol = 0;

                countInputCol++;

            }
            // The metadata is refreshed only after every row has been processed, and the
            // configured metadata is returned.
            mergeComponentWrapper.AcquireConnections(null);
            mergeComponentWrapper.ReinitializeMetaData();
            mergeComponentWrapper.ReleaseConnections();
            return mergeComponentMetaData;
        }
   
        private string[] GetColumns(string[] mappedColumns, int count)
        {
            List<string> mappedCols = new List<string>();
            StringBuilder mappedColumn = null;
            string[] cols = new string[count];

            for (int counter = 0; counter < count; counter++)
            {
                mappedColumn = new StringBuilder();

                foreach (string mappedCol in mappedColumns)
                {

                    string[] strArray = mappedCol.Split('|');

                    if (mappedColumns.Length == checkMap)
                    {
                        mappedColumn.Append(strArray[countIndex]);
                    }
                    else
                    {
                        mappedColumn.Append(strArray[countIndex] + "|");
                    }

                    checkMap++;
                }
                cols.SetValue(mappedColumn.ToString(), counter);
                countIndex++;
                checkMap = 1;
                mappedColumn = null;
            }

            return cols;
        }

    }
}
