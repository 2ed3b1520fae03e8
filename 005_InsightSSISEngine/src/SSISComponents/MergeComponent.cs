/*
 * Adds a component of the class given by ClassId to a data flow, feeds it from the first output of
 * two upstream components and maps their columns onto each other. Merge runs the whole sequence in
 * order. It creates and instantiates the component, attaches both paths and marks the first mapped
 * pair as the sort key on each upstream output. It then selects every column of the first input,
 * selects and maps the paired columns of the second input, and finally refreshes the metadata.
 * FindInputColumn resolves a lineage ID back to a selected column of the first input during the
 * mapping step.
 */
using System;

using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Insight.SSISEngine.SSISComponents
{
    public class MergeComponent
    {
        #region Private props
      
        /// <summary>
        /// Metadata and design-time wrapper of the component built by the latest Merge call; both
        /// are replaced on every call.
        /// </summary>
        IDTSComponentMetaData90 mergeComponentMetaData;
        CManagedComponentWrapper mergeComponentWrapper;

        #endregion
        #region Public Props
        public string ColumnName { get; set; }
        public int MaxBuffersPerInput { get; set; }
        public int NumKeyColumns { get; set; }
        public int Version { get; set; }
        public int PipelineVersion { get; set; }
        public int LocaleID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool ValidateExternalMetadata { get; set; }
        public bool UsesDispositions { get; set; }
        public bool TreatNullsAsEqual { get; set; }
        #endregion

        /// <summary>
        /// Pairs of column names separated by ';', each written as "first|second" with the first
        /// input's column on the left. "&lt;NULL&gt;" on either side means that input has no column
        /// for the pair, e.g. "Id|CustId;Name|&lt;NULL&gt;".
        /// </summary>
        public string UnionColumn { get; set; }

        public IDTSComponentMetaData90 Merge(Microsoft.SqlServer.Dts.Runtime.Package package, MainPipe dataFlowTask,
                                             IDTSComponentMetaData90 parentComponent1,
                                             IDTSComponentMetaData90 parentComponent2, string ClassId)
        {
            // The new component is added to the pipeline's own collection, so it becomes part of
            // the data flow as soon as it is created.
            mergeComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            mergeComponentMetaData.ComponentClassID = ClassId;
            mergeComponentMetaData.LocaleID = package.LocaleID;
            mergeComponentMetaData.UsesDispositions = this.UsesDispositions;
            mergeComponentMetaData.ValidateExternalMetadata = this.ValidateExternalMetadata;
            mergeComponentMetaData.Version = this.Version;
            mergeComponentMetaData.PipelineVersion = this.PipelineVersion;

            // ProvideComponentProperties sets up the default inputs that the lines below index as
            // 0 and 1, so it must run before they are touched.
            mergeComponentWrapper = mergeComponentMetaData.Instantiate();
            mergeComponentWrapper.ProvideComponentProperties();
            mergeComponentMetaData.Name = this.Name;

            #region Input 0 and Input 1 for Merge

            mergeComponentMetaData.InputCollection[0].ExternalMetadataColumnCollection.IsUsed = false;
            mergeComponentMetaData.InputCollection[0].HasSideEffects = false;


            mergeComponentMetaData.InputCollection[1].ExternalMetadataColumnCollection.IsUsed = false;
            mergeComponentMetaData.InputCollection[1].HasSideEffects = false;

            // parentComponent1 feeds input 0 and parentComponent2 feeds input 1, each from its
            // first output. Attaching with notification propagation is what makes the parents'
            // columns appear in the virtual inputs read below.
            IDTSPath90 path = dataFlowTask.PathCollection.New();
            path.AttachPathAndPropagateNotifications(parentComponent1.OutputCollection[0],
                                                     mergeComponentMetaData.InputCollection[0]);

            IDTSPath90 path1 = dataFlowTask.PathCollection.New();
            path1.AttachPathAndPropagateNotifications(parentComponent2.OutputCollection[0],
                                                      mergeComponentMetaData.InputCollection[1]);

            #endregion

            string[] mappedCols = null;

            // Mapping happens only when both UnionColumn and ColumnName are non-empty;
            // ColumnName's content is never read, it only acts as a switch. Otherwise mappedCols
            // stays null and no sorting or mapping is done.
            if (!string.IsNullOrEmpty(this.UnionColumn) && !string.IsNullOrEmpty(this.ColumnName))
            {
                // Split the columns
                mappedCols = this.UnionColumn.Split(';');
            }

            if (mappedCols != null)
            {
                // Only the first pair becomes the sort key. With "Id|CustId;Name|FullName",
                // parentComponent1's Id and parentComponent2's CustId each get SortKeyPosition 1
                // and both outputs are flagged as sorted.
                string[] cols = mappedCols[0].Split('|');
                string col1 = cols[0];
                string col2 = cols[1];

                foreach (IDTSOutputColumn90 outCol in parentComponent1.OutputCollection[0].OutputColumnCollection)
                {
                    if (outCol.Name == col1)
                    {
                        parentComponent1.OutputCollection[0].IsSorted = true;
                        parentComponent1.OutputCollection[0].OutputColumnCollection[col1].SortKeyPosition = 1;
                    }
                }

                foreach (IDTSOutputColumn90 outCol in parentComponent2.OutputCollection[0].OutputColumnCollection)
                {
                    if (outCol.Name == col2)
                    {
                        parentComponent2.OutputCollection[0].IsSorted = true;
                        parentComponent2.OutputCollection[0].OutputColumnCollection[col2].SortKeyPosition = 1;
                    }
                }
            }


            #region Input 1
            // Every column of the first input is selected read-only, so its columns define the
            // merged output; FindInputColumn later searches this selected set.
            IDTSInput90 input1 = mergeComponentMetaData.InputCollection[0];
            IDTSVirtualInput90 virtualInput = input1.GetVirtualInput();

            foreach (IDTSVirtualInputColumn90 virColumn in virtualInput.VirtualInputColumnCollection)
            {
                mergeComponentWrapper.SetUsageType(input1.ID, virtualInput, virColumn.LineageID,
                                                   DTSUsageType.UT_READONLY);
            }
            #endregion

            #region Input 2
            // No columns of the second input are selected here; only those named on the right of a
            // pair are selected, in the loop below.
            IDTSInput90 input2 = mergeComponentMetaData.InputCollection[1];
            IDTSVirtualInput90 virtualInput2 = input2.GetVirtualInput();

            #endregion

            string name1 = string.Empty;
            string name2 = string.Empty;
            IDTSVirtualInputColumn90 virInColumn;
            IDTSVirtualInputColumn90 virInColumn1;
            IDTSInputColumn90 inputColumn;

            #region Datatype compare

            if (!string.IsNullOrEmpty(this.UnionColumn) && !string.IsNullOrEmpty(this.ColumnName))
            {
                foreach (string mappedCol in mappedCols)
                {
                    string[] strArray = mappedCol.Split('|');

                    if (strArray != null && strArray.Length > 0)
                    {
                        name1 = strArray[0];
                        name2 = strArray[1];
                    }

                    virInColumn = null;
                    virInColumn1 = null;
                    inputColumn = null;

                    // A left side of "<NULL>" leaves virInColumn null, so the pair fails the
                    // mapping test further down.
                    if (name1 != "<NULL>")
                    {

                        virInColumn =
                        virtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByName(null, name1);
                    }

                    // Selecting the right-hand column read-write returns the input column whose
                    // output mapping is set below; "<NULL>" leaves it unselected.
                    if (name2 != "<NULL>")
                    {

                        virInColumn1 =
                        virtualInput2.VirtualInputColumnCollection.GetVirtualInputColumnByName(null, name2);

                        inputColumn =
                        mergeComponentWrapper.SetUsageType(input2.ID, virtualInput2, virInColumn1.LineageID,
                                                           DTSUsageType.UT_READWRITE);
                    }

                    // The second input's column is mapped onto the output of the first input's
                    // column named in the same pair, and only when the data types match. Pairs
                    // with mismatched types are left unmapped.
                    if (virInColumn != null && virInColumn1 != null &&
                         virInColumn.DataType == virInColumn1.DataType && inputColumn != null
                         && input1.InputColumnCollection != null &&
                         input1.InputColumnCollection.Count > 0 &&
                         input1.InputColumnCollection[0].CustomPropertyCollection != null &&
                         input1.InputColumnCollection[0].CustomPropertyCollection.Count > 0)
                    {
                        // The value written is the first custom property of the first-input column
                        // with the same lineage ID, so the second input's column feeds that
                        // column's output. For "Name|FullName" with both typed as strings,
                        // FullName flows into Name's output column.
                        mergeComponentWrapper.SetInputColumnProperty(input2.ID, inputColumn.ID,
                                                                     "OutputColumnLineageID",
                                                                     FindInputColumn(input1, virInColumn.LineageID).
                                                                     CustomPropertyCollection[0].Value);
                    }
                }
            }
            #endregion
            // The metadata is reinitialized only after all columns are selected and mapped,
            // between acquiring and releasing connections. The configured metadata is then handed
            // back to the caller.
            mergeComponentWrapper.AcquireConnections(null);
            mergeComponentWrapper.ReinitializeMetaData();
            mergeComponentWrapper.ReleaseConnections();

            return mergeComponentMetaData;
        }

        /// <summary>
        /// Linear search over the input's selected columns; returns null when no column carries the
        /// given lineage ID.
        /// </summary>
        private static IDTSInputColumn90 FindInputColumn(IDTSInput90 input, int lineageID)
        {
            foreach (IDTSInputColumn90 col in input.InputColumnCollection)
            {
                if (col.LineageID == lineageID)
                {
                    return col;
                }
            }
            return null;
        }
    }
}
