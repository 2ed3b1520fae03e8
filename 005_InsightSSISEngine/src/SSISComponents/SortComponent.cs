/*
 * Adds a sort component to a data flow, attaches it to one upstream component and chooses the sort
 * key columns and their directions. Sort resets the position counter, creates and instantiates the
 * component, attaches the path and refreshes the metadata. It then selects every incoming column
 * and gives a sort key position to each one listed in ColumnName. GetColumns parses ColumnName
 * through GetSortOrder, which draws positions from the shared sortOrder counter, so positions
 * follow the order of the columns in ColumnName.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Insight.SSISEngine.SSISComponents
{

    public class SortComponent 
    {
        #region Private props
        private IDTSComponentMetaData90 sortComponentMetaData;
        private CManagedComponentWrapper sortComponentWrapper;
        /// <summary>
        /// Next sort key position to hand out; reset to 1 at the start of each Sort call and
        /// advanced by GetSortOrder.
        /// </summary>
        int sortOrder;
        #endregion
        #region Public Props
        public int MaximumThreads { get; set; }
        public int LocaleID { get; set; }
        public int Version { get; set; }
        public int PipelineVersion { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Entries separated by ';', each a column name with an optional "|flag" where 0 means
        /// ascending, 1 means descending and any other number means the column is not a sort key.
        /// </summary>
        public string ColumnName { get; set; }
        public bool ValidateExternalMetadata { get; set; }
        public bool UsesDispositions { get; set; }
        public string EliminateDuplicates { get; set; }
        #endregion

        /// <summary>
        /// Maps column name to sort key position; a null ColumnName gives an empty map, so no
        /// column becomes a key. A repeated name makes Dictionary.Add throw, and a non-numeric flag
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private Dictionary<string, int> GetColumns()
        {
            Dictionary<string, int> columns = new Dictionary<string, int>();

            if (this.ColumnName != null)
            {
                string[] strArray = this.ColumnName.Split(';');

                foreach (string strColumn in strArray)
                {
                    string[] str = strColumn.Split('|');

                    if (str.Length > 1)
                    {
                        int sort = GetSortOrder(Convert.ToInt32(str[1]));
                        columns.Add(str[0], sort);
                    }
                    else
                    {
                        // An entry without a flag is treated as ascending.
                        int sort = GetSortOrder(0);

                        columns.Add(str[0], sort);
                    }

                }
            }

            return columns;

        }

        /// <summary>
        /// Turns a flag into a signed position: 0 gives the current counter, 1 gives its negative,
        /// and anything else gives 0 without using up a position. For "A|0;B|1;C|2;D", A gets 1, B
        /// gets -2, C gets 0 and D gets 3.
        /// </summary>
        private int GetSortOrder(int sortOrderForColumn)
        {
            if (sortOrderForColumn == 0)
            {
                sortOrderForColumn = sortOrder;
                sortOrder++;
            }
            else if (sortOrderForColumn == 1)
            {
                sortOrderForColumn = -1 * sortOrder;
                sortOrder++;
            }
            else
            {
                sortOrderForColumn = 0;
            }

            return sortOrderForColumn;
        }

        public IDTSComponentMetaData90 Sort(Microsoft.SqlServer.Dts.Runtime.Package package,
                                            MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string ClassId)
        {
            // The reset must come before GetColumns runs, or positions would continue from the
            // previous call.
            sortOrder = 1;
            sortComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            sortComponentMetaData.ComponentClassID = ClassId;
            sortComponentMetaData.LocaleID = package.LocaleID;
            sortComponentMetaData.UsesDispositions = this.UsesDispositions;
            sortComponentMetaData.ValidateExternalMetadata = this.ValidateExternalMetadata;
            sortComponentMetaData.Version = this.Version;
            sortComponentMetaData.PipelineVersion = this.PipelineVersion;

            sortComponentWrapper = sortComponentMetaData.Instantiate();
            sortComponentWrapper.ProvideComponentProperties();
            sortComponentMetaData.Name = this.Name;

            // The error output is not used.
            sortComponentMetaData.OutputCollection[0].ErrorRowDisposition =
            Microsoft.SqlServer.Dts.Pipeline.Wrapper.DTSRowDisposition.RD_NotUsed;


      
            // A parent whose name contains "Multicast" and that has more than one output is read
            // from its last output; any other parent is read from output 0.
            if (parentComponent.Name.Contains("Multicast") && parentComponent.OutputCollection.Count > 1)
            {
                dataFlowTask.PathCollection.New().AttachPathAndPropagateNotifications(
                parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], sortComponentMetaData.InputCollection[0]);
            }
            else
            {
                dataFlowTask.PathCollection.New().AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0],
                sortComponentMetaData.InputCollection[0]);
            }

            //Acquiring connections
            sortComponentWrapper.AcquireConnections(null);

            //Update the metadata.
            sortComponentWrapper.ReinitializeMetaData();

            //Release connections
            sortComponentWrapper.ReleaseConnections();

            // The virtual input is read after the metadata refresh so that it lists the parent's
            // columns.
            IDTSVirtualInput90 virtualInput = sortComponentMetaData.InputCollection[0].GetVirtualInput();

            Dictionary<string, int> columns = GetColumns();

            foreach (IDTSVirtualInputColumn90 virtualInputColumn in virtualInput.VirtualInputColumnCollection)
            {
                IDTSInputColumn90 inputColumn = sortComponentWrapper.SetUsageType
                    (sortComponentMetaData.InputCollection[0].ID, virtualInput, virtualInputColumn.LineageID, DTSUsageType.UT_READONLY);

                // Every column is passed through read-only, but only listed columns get a
                // NewSortKeyPosition, whose sign sets the direction.
                if (columns.ContainsKey(inputColumn.Name))
                {
                    sortComponentWrapper.SetInputColumnProperty
                        (sortComponentMetaData.InputCollection[0].ID, inputColumn.ID, "NewSortKeyPosition", columns[inputColumn.Name]);

                }
            }

            return sortComponentMetaData;

        }
    }
}
