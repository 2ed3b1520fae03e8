/*
 * Adds a Merge Join transform to an SSIS data flow and wires two upstream components into it.
 * Before connecting, MergeJoin trims each parent's first output down to the columns that are
 * selected or used in a join. It also renames every right-hand column by appending "_1" so the
 * names do not collide with the left side. It then attaches the left parent to input 0 and the
 * right parent to input 1, and marks the selected columns read-only. Finally it sets the join
 * properties from the string settings and reinitialises the component's metadata. IsDeleted and
 * IsJoinColumn parse the semicolon-separated LeftColumns, RightColumns and JoinColumn strings that
 * drive these decisions.
 */
namespace Insight.SSISEngine.SSISComponents
{
    #region USING STATEMENTS...
    using Insight.BusinessEntities;
    using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
    using Microsoft.SqlServer.Dts.Runtime;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Callers set the properties, then call MergeJoin once per join. The component created last
    /// stays in the instance fields.
    /// </summary>
    public class MergeJoinComponent
    {
        #region DECLARATION...
        
        /// <summary>
        /// These two fields are assigned in MergeJoin and overwritten on each call. They refer to
        /// the component built most recently.
        /// </summary>
        IDTSComponentMetaData90 mergeJoinComponentMetaData;
        CManagedComponentWrapper mergeJoinComponentWrapper;
        private int joinType;
        private int maxBuffersPerInput;
        private int numKeyColumns;
        private int version;
        private int pipelineVersion;
        private int localeID;
        private string name;
        private string description;
        private bool validateExternalMetadata;
        private bool usesDispositions;
        private bool treatNullsAsEqual;
        private string leftColumns;
        private string rightColumns;
        private string joinColumn;

        #endregion

        #region PROPERTIES
        
        /// <summary>
        /// A semicolon-separated list of selected left-side column names, for example "Id;Name".
        /// Matching is exact and case-sensitive.
        /// </summary>
        public string LeftColumns
        {
            get
            {
                return leftColumns;
            }
            set
            {
                leftColumns = value;
            }
        }
        /// <summary>
        /// A semicolon-separated list of selected right-side column names. MergeJoin appends "_1"
        /// to every right-side column before comparing, so these names must already carry that
        /// suffix, for example "Id_1;City_1".
        /// </summary>
        public string RightColumns
        {
            get
            {
                return rightColumns;
            }
            set
            {
                rightColumns = value;
            }
        }
        /// <summary>
        /// A semicolon-separated list of "left|right" pairs, for example "Id|Id_1;Date|Date_1".
        /// Every entry needs a '|' because IsJoinColumn reads the part after it.
        /// </summary>
        public string JoinColumn
        {
            get
            {
                return joinColumn;
            }
            set
            {
                joinColumn = value;
            }
        }
        public int JoinType
        {
            get
            {
                return joinType;
            }

            set
            {
                joinType = value;
            }
        }
        public int MaxBuffersPerInput
        {
            get
            {
                return maxBuffersPerInput;
            }

            set
            {
                maxBuffersPerInput = value;
            }
        }
        /// <summary>
        /// MergeJoin does not read this value. It sets NumKeyColumns from the number of JoinColumn
        /// entries instead.
        /// </summary>
        public int NumKeyColumns
        {
            get
            {
                return numKeyColumns;
            }

            set
            {
                numKeyColumns = value;
            }
        }
        public int Version
        {
            get
            {
                return version;
            }

            set
            {
                version = value;
            }
        }
        public int PipelineVersion
        {
            get
            {
                return pipelineVersion;
            }

            set
            {
                pipelineVersion = value;
            }
        }
        public int LocaleID
        {
            get
            {
                return localeID;
            }

            set
            {
                localeID = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }
        public bool ValidateExternalMetadata
        {
            get
            {
                return validateExternalMetadata;
            }

            set
            {
                validateExternalMetadata = value;
            }
        }
        public bool UsesDispositions
        {
            get
            {
                return usesDispositions;
            }

            set
            {
                usesDispositions = value;
            }
        }
        public bool TreatNullsAsEqual
        {
            get
            {
                return treatNullsAsEqual;
            }

            set
            {
                treatNullsAsEqual = value;
            }
        }

        #endregion


        
        #region METHOD - SSISComponents.MergeJoin()

        /// <summary>
        /// SSISComponents.MergeJoin
        /// </summary>
        /// <param name="package"></param>
        /// <param name="dataFlowTask"></param>
        /// <param name="parentComponent1"></param>
        /// <param name="parentComponent2"></param>
        /// <param name="ClassId"></param>
        /// <returns></returns>
        public IDTSComponentMetaData90 MergeJoin(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent1, IDTSComponentMetaData90 parentComponent2, string ClassId)
        {
            // Class ID, locale and version settings are applied before Instantiate, because the
            // wrapper it returns is bound to the class ID set here.
            mergeJoinComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            mergeJoinComponentMetaData.ComponentClassID = ClassId;
            mergeJoinComponentMetaData.LocaleID = package.LocaleID;
            mergeJoinComponentMetaData.UsesDispositions = UsesDispositions;
            mergeJoinComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;
            mergeJoinComponentMetaData.Version = Version;
            mergeJoinComponentMetaData.PipelineVersion = PipelineVersion;
            mergeJoinComponentWrapper = mergeJoinComponentMetaData.Instantiate();
            // ProvideComponentProperties creates the component's default inputs and custom
            // properties. The indexing of InputCollection[0] and [1] below depends on it having
            // run.
            mergeJoinComponentWrapper.ProvideComponentProperties();
            mergeJoinComponentMetaData.Name = Name;
            // Both inputs are set to not use external metadata and to have no side effects.
            mergeJoinComponentMetaData.InputCollection[0].ExternalMetadataColumnCollection.IsUsed = false;
            mergeJoinComponentMetaData.InputCollection[0].HasSideEffects = false;
            mergeJoinComponentMetaData.InputCollection[1].ExternalMetadataColumnCollection.IsUsed = false;
            mergeJoinComponentMetaData.InputCollection[1].HasSideEffects = false;

            // Columns to drop are gathered first and removed in a second loop, so the output
            // column collection is not changed while it is being enumerated.
            List<IDTSOutputColumn90> listLeftTableObj = new List<IDTSOutputColumn90>();

            foreach (IDTSOutputColumn90 obj in parentComponent1.OutputCollection[0].OutputColumnCollection)
            {
                // Check wheteher output column is deselected.
                // Check wheteher output column is join column.
                // If output column is deleted and is not join column remove from collection. 
                // Otherwise do not disturb outputcolumn.
                if (IsDeleted(obj.Name, LeftColumns) && !IsJoinColumn(obj.Name))
                {
                    listLeftTableObj.Add(obj);
                }
            }

            foreach (IDTSOutputColumn90 obj in listLeftTableObj)
            {
                parentComponent1.OutputCollection[0].OutputColumnCollection.RemoveObjectByID(obj.ID);
            }

            IDTSOutputColumnCollection90 leftTableCol = parentComponent1.OutputCollection[0].OutputColumnCollection;

            // Set ouput column name of right table.
            IDTSOutputColumnCollection90 rightTableCol = parentComponent2.OutputCollection[0].OutputColumnCollection;

            // Every right-side output column is renamed before filtering. For example, "Id"
            // becomes "Id_1", and from here on RightColumns and the right half of JoinColumn are
            // compared against the suffixed names. Running this again on the same parent would add
            // a second suffix.
            foreach (IDTSOutputColumn90 rhsObj in rightTableCol)
            {
                // Set name of output column "oldName+_1".
                rhsObj.Name = rhsObj.Name + "_1";
            }


            

            List<IDTSOutputColumn90> listRightTableObj = new List<IDTSOutputColumn90>();

            foreach (IDTSOutputColumn90 obj in parentComponent2.OutputCollection[0].OutputColumnCollection)
            {
                // Check wheteher output column is deselected.
                // Check wheteher output column is join column.
                // If output column is deleted and is not join column remove from collection.
                // Otherwise do not disturb outputcolumn.
                if (IsDeleted(obj.Name, RightColumns) && !IsJoinColumn(obj.Name))
                {
                    listRightTableObj.Add(obj);
                }
            }

            foreach (IDTSOutputColumn90 obj in listRightTableObj)
            {
                parentComponent2.OutputCollection[0].OutputColumnCollection.RemoveObjectByID(obj.ID);
            }

            // Create Paths "left" and "right".
            IDTSPath90 path = dataFlowTask.PathCollection.New();
            path.AttachPathAndPropagateNotifications(parentComponent1.OutputCollection[0], mergeJoinComponentMetaData.InputCollection[0]);
            
            IDTSPath90 path1 = dataFlowTask.PathCollection.New();
            path1.AttachPathAndPropagateNotifications(parentComponent2.OutputCollection[0], mergeJoinComponentMetaData.InputCollection[1]);

            // Set Input usage type.
            IDTSInput90 input = mergeJoinComponentMetaData.InputCollection[0];
            IDTSVirtualInput90 lInputVirtual = input.GetVirtualInput();
            foreach (IDTSVirtualInputColumn90 virCol in lInputVirtual.VirtualInputColumnCollection)
            {
                // Only columns listed in LeftColumns are marked read-only. A join column that is
                // not listed stays in the upstream output but is not used as an input column here.
                if (!IsDeleted(virCol.Name, LeftColumns))
                {
                    mergeJoinComponentWrapper.SetUsageType(input.ID, lInputVirtual, virCol.LineageID, DTSUsageType.UT_READONLY);
                }
            }

            IDTSInput90 input1 = mergeJoinComponentMetaData.InputCollection[1];
            IDTSVirtualInput90 RInputVirtual = input1.GetVirtualInput();
            foreach (IDTSVirtualInputColumn90 virCol in RInputVirtual.VirtualInputColumnCollection)
            {
                if (!IsDeleted(virCol.Name, RightColumns))
                {
                    mergeJoinComponentWrapper.SetUsageType(input1.ID, RInputVirtual, virCol.LineageID, DTSUsageType.UT_READONLY);
                }
            }
                


            // JoinType is passed through as-is, with no range check.
            mergeJoinComponentWrapper.SetComponentProperty("JoinType", JoinType);

            // The key count is the number of JoinColumn entries, or 1 when JoinColumn is null or
            // empty. Example: "Id|Id_1;Date|Date_1" gives 2.
            int joinColumnLength = 1;

            if (!string.IsNullOrEmpty(JoinColumn))
            {
                string[] column = JoinColumn.Split(';');
                joinColumnLength = column.Length;
            }

            mergeJoinComponentWrapper.SetComponentProperty("MaxBuffersPerInput", MaxBuffersPerInput);
            mergeJoinComponentWrapper.SetComponentProperty("NumKeyColumns",joinColumnLength);
            mergeJoinComponentWrapper.AcquireConnections(null);
            // ReinitializeMetaData rebuilds the component's output from the input usage types and
            // properties set above, so it must come after them. It is wrapped in acquire and
            // release calls with no connection.
            mergeJoinComponentWrapper.ReinitializeMetaData();
            mergeJoinComponentWrapper.ReleaseConnections();
            // The new component's metadata is returned so that the caller can attach further
            // components to its output.
            return mergeJoinComponentMetaData;
        }


        #region METHOD - SSISComponents.IsDuplicate(string,IDTSVirtualInput90)
        /// <summary>
        /// SSISComponents.IsDuplicate
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="iDTSVirtualInput90"></param>
        /// <returns></returns>
        public bool IsDuplicate(string columnName, IDTSVirtualInput90 iDTSVirtualInput90)
        {
            // Scans every virtual input column and returns true when any name equals columnName
            // exactly (case-sensitive). The loop does not stop at the first match, but the result
            // is the same.
            bool flag = false;
            foreach (IDTSVirtualInputColumn90 dTSVirtualInputColumn in iDTSVirtualInput90.VirtualInputColumnCollection)
            {
                if (dTSVirtualInputColumn.Name == columnName)
                {
                    flag = true;
                }
            }
            return flag;
        }

        #endregion


        #region METHOD - SSISComponents.UpdateOutputColumnsName(IDTSOutputColumnCollection90,string)
        /// <summary>
        /// Changes the Output Column Name
        /// </summary>
        /// <param name="rightTableColumns"></param>
        /// <param name="leftColumn"></param>
        private void UpdateOutputColumnsName(IDTSOutputColumnCollection90 rightTableColumns, string leftColumn)
        {
            // The break ends the loop after its first pass, so only the first column in the
            // collection gets the "_1" suffix. An empty collection is left unchanged.
            foreach (IDTSOutputColumn90 rhsObj in rightTableColumns)
            {
                rhsObj.Name = rhsObj.Name + "_1";
                break;
            }
        }


        #endregion

        #region METHOD - SSISComponents.IsDeleted(string,string)
        /// <summary>
        /// It compares output collection column name and selected column name 
        /// if both are same it retuns false.
        /// </summary>
        /// <param name="outputColName">Name of the column to be compared</param>
        /// <param name="columnList">List of the columns to be compared with</param>
        /// <returns></returns>
        private bool IsDeleted(string outputColName, string columnList)
        {
            // Returns true when outputColName is not among the ';'-separated entries of
            // columnList. Example: with "Id;Name", "Name" gives false and "City" gives true.
            // Because a found empty string also counts as not found, an empty column name always
            // reports true. columnList must not be null, or Split throws.
            bool flag = false;
            string[] arrayColumnTbl = columnList.Split(';');
            List<string> listColumnTbl = new List<string>();
            foreach (string column in arrayColumnTbl)
            {
                listColumnTbl.Add(column);
            }

            // Search column in the selected column list.
            string colNm = listColumnTbl.Find(str => str == outputColName);

            if (string.IsNullOrEmpty(colNm))
            {
                flag = true;
            }
            return flag;
        }

        #endregion

        #region METHOD - SSISComponents.IsJoinColumn(string)
        /// <summary>
        /// Checks weather coloumn collection compares it with 
        /// join column list if column name from collection exiss in 
        /// join column list then it retuns true.
        /// </summary>
        /// <param name="outputColName">Name of the column to be compared</param>
        /// <returns></returns>
        private bool IsJoinColumn(string outputColName)
        {
            // Builds one list from the left halves and one from the right halves of the JoinColumn
            // pairs, then returns true when outputColName appears in either list. Example: with
            // "Id|Id_1", both "Id" and "Id_1" give true and "Name" gives false. An entry without
            // '|' makes split[1] throw.
            bool flag = false;
            List<string> listLeftTableJoinCol = new List<string>();
            List<string> listRightTableJoinCol = new List<string>();
            string[] arrayJoinCol = JoinColumn.Split(';');
            foreach (string Tblcolumn in arrayJoinCol)
            {
                string[] split = Tblcolumn.Split('|');
                listLeftTableJoinCol.Add(split[0]);
                listRightTableJoinCol.Add(split[1]);
            }

            // Search column in left table join column collection. 
            string colLeft = listLeftTableJoinCol.Find(str => str == outputColName);

            // Search column in right table join column collection.
            string colRight = listRightTableJoinCol.Find(str => str == outputColName);
            
            if (!string.IsNullOrEmpty(colLeft) || !string.IsNullOrEmpty(colRight))
            {
                // Yes column from output list is a join column.
                flag = true;
            }
            return flag;
        }

        #endregion

        #endregion
    }

}
