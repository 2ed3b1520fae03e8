/*
 * Adds a data-flow source component, created from classId, that reads through a given connection
 * manager. CreateOLEDBSource instantiates the component and sets AccessMode along with the command
 * or rowset property for that mode. It binds runtime connection 0 to the connection manager and
 * refreshes metadata from the connection. Except in mode 2, it then removes every output and
 * error-output column not listed in ColumnName. IsDeleted decides which columns to remove, and
 * GetExternalMetadataID finds an external metadata column id by name.
 */
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Insight.SSISEngine.SSISComponents
{
    public class SourceComponent
    {
        #region Class Level Variables
        private string name;
        private string description;
        private bool validateExternalMetadata;
        private string connectionManager;

        private int accessMode;
        private int commandTimeout;
        private string openRowset;
        private string openRowsetVariable;

        private string parameterMapping;
        private string sqlCommand;
        private string sqlCommandVariable;
        private string columnName;
        #endregion

        #region Check Deleted Column
        /// <summary>
        /// Returns true when outputColName is not among the ';'-separated entries of ColumnName,
        /// compared exactly and case-sensitively. With ColumnName "Id;Name", "Id" gives false and
        /// "Email" gives true.
        /// </summary>
        private bool IsDeleted(string outputColName)
        {
            bool deleted = false;
            string[] outputColArr = ColumnName.Split(new char[] { ';' });
            System.Collections.Generic.List<string> arr1 = new System.Collections.Generic.List<string>();

            foreach (string s in outputColArr)
            {
                arr1.Add(s);
            }

            string isExist = arr1.Find(delegate(string str) { return str == outputColName; });

            if (string.IsNullOrEmpty(isExist))
            {
                deleted = true;
            }


            return deleted;
        }
        #endregion

        #region Get External MetaDataID
        /// <summary>
        /// Returns the id of the first external metadata column whose name equals ColName exactly,
        /// or 0 when none matches.
        /// </summary>
        private int GetExternalMetadataID(string ColName, IDTSOutput90 dtsOutput90)
        {
            int exMetaDataID = 0;
            foreach (IDTSExternalMetadataColumn90 externalMetadataColumn in dtsOutput90.ExternalMetadataColumnCollection)
            {
                if (externalMetadataColumn.Name == ColName)
                {
                    exMetaDataID = externalMetadataColumn.ID;
                    break;
                }
            }
            return exMetaDataID;
        }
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

        public string ConnectionManager
        {
            get { return connectionManager; }
            set { connectionManager = value; }
        }

        public int AccessMode
        {
            get { return accessMode; }
            set { accessMode = value; }
        }

        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        public string OpenRowset
        {
            get { return openRowset; }
            set { openRowset = value; }
        }

        public string OpenRowsetVariable
        {
            get { return openRowsetVariable; }
            set { openRowsetVariable = value; }
        }

        public string ParameterMapping
        {
            get { return parameterMapping; }
            set { parameterMapping = value; }
        }

        public string SqlCommand
        {
            get { return sqlCommand; }
            set { sqlCommand = value; }
        }

        public string SqlCommandVariable
        {
            get { return sqlCommandVariable; }
            set { sqlCommandVariable = value; }
        }

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        #endregion

        #region CreateOLEDBSource
        /// <summary>
        /// Used to create OLEDBSource
        /// </summary>
        /// <param name="mainPipe">To Provide access to Data Flow Object</param>
        /// <param name="connectionManager">To Provide access to Connection Manager</param>
        /// <param name="classId">To Create Instance Of a Component</param>
        /// <returns>IDTSComponentMetaData90</returns>
        public IDTSComponentMetaData90 CreateOLEDBSource(MainPipe mainPipe, ConnectionManager connectionManager, string classId)
        {
            IDTSComponentMetaData90 dataFlowComponent = mainPipe.ComponentMetaDataCollection.New();
            dataFlowComponent.ComponentClassID = classId;
            CManagedComponentWrapper dataFlowInstance = dataFlowComponent.Instantiate();
            dataFlowInstance.ProvideComponentProperties();
            dataFlowComponent.Name = this.Name;
            // AccessMode 2 sets SqlCommand, 1 sets the OpenRowsetVariable property, and any other
            // value sets OpenRowset. The mode itself is always written.
            if (this.AccessMode == 2)
            {
                string sqlcommand = this.SqlCommand;
                dataFlowInstance.SetComponentProperty("AccessMode", this.AccessMode);
                dataFlowInstance.SetComponentProperty("SqlCommand", sqlcommand);
            }
            else if (this.AccessMode == 1)
            {
                dataFlowInstance.SetComponentProperty("AccessMode", this.AccessMode);
                dataFlowInstance.SetComponentProperty("OpenRowsetVariable", this.OpenRowset);
            }
            else
            {
                dataFlowInstance.SetComponentProperty("AccessMode", this.AccessMode);
                dataFlowInstance.SetComponentProperty("OpenRowset", this.OpenRowset);
            }
            // The connection is bound before AcquireConnections so that ReinitializeMetaData can
            // read the column list from the source. ToConnectionManager90 turns the runtime
            // ConnectionManager into the form the pipeline metadata expects.
            dataFlowComponent.RuntimeConnectionCollection[0].ConnectionManagerID = connectionManager.ID;
            dataFlowComponent.RuntimeConnectionCollection[0].ConnectionManager = DtsConvert.ToConnectionManager90(connectionManager);
            dataFlowInstance.AcquireConnections(null);
            dataFlowInstance.ReinitializeMetaData();
            dataFlowInstance.ReleaseConnections();

            // In mode 2 the query itself decides the columns, so no pruning is done.
            if (this.AccessMode != 2)
            {
                string[] arrColumns = ColumnName.Split(new char[] { ';' });
                IDTSOutput90 output = dataFlowComponent.OutputCollection[0];
                // Output 1 is the error output, which mirrors the source columns.
                IDTSOutput90 errOutput = dataFlowComponent.OutputCollection[1];

                // Columns to drop are collected first and removed in separate loops, so neither
                // collection changes while it is being enumerated.
                System.Collections.Generic.List<IDTSOutputColumn90> colList = new System.Collections.Generic.List<IDTSOutputColumn90>();
                System.Collections.Generic.List<IDTSOutputColumn90> errColList = new System.Collections.Generic.List<IDTSOutputColumn90>();

                foreach (IDTSOutputColumn90 col in output.OutputColumnCollection)
                {
                    if (IsDeleted(col.Name))
                    {
                        colList.Add(col);
                    }
                }
                foreach (IDTSOutputColumn90 errCol in errOutput.OutputColumnCollection)
                {
                    // ErrorCode and ErrorColumn are never source columns, so they stay on the
                    // error output even though ColumnName does not list them.
                    if (IsDeleted(errCol.Name) && errCol.Name != "ErrorCode" && errCol.Name != "ErrorColumn")
                    {
                        errColList.Add(errCol);
                    }
                }
                foreach (IDTSOutputColumn90 col in colList)
                {
                    output.OutputColumnCollection.RemoveObjectByID(col.ID);
                }
                foreach (IDTSOutputColumn90 errCol in errColList)
                {
                    errOutput.OutputColumnCollection.RemoveObjectByID(errCol.ID);
                }
            }
            return dataFlowComponent;
        }
        #endregion
    }
}
