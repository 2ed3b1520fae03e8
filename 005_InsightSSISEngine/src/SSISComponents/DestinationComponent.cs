/*
 * Builds a destination component of the class given by classId and points it through a connection
 * manager at the table, or table-name variable, held in OpenRowset. CreateOLEDBDestination
 * instantiates the component, sets the access mode, binds the runtime connection and refreshes
 * metadata. It then links the component to the upstream output and maps the column pairs from
 * MappedColumns. Each named upstream column becomes a read-only input column tied to the external
 * column with the destination name. When TruncateTable is "Yes", or the component name contains
 * "Log", a record of the target is added to the ExecuteSQLScriptList reached through
 * BuildScenario.
 */
using System;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Insight.SSISEngine.Common;

namespace Insight.SSISEngine.SSISComponents
{
    public class DestinationComponent
    {
        #region Members
        string name;
        string description;
        bool validateExternalMetadata;
        /// <summary>
        /// This string field is hidden inside CreateOLEDBDestination by a ConnectionManager
        /// parameter with the same name, so the method never reads the field.
        /// </summary>
        string connectionManager;
        /// <summary>
        /// 0 selects a table named directly; any other value selects a variable that holds the
        /// name.
        /// </summary>
        int accessMode;
        int commandTimeout;
        string openRowset;
        bool fastLoadKeepIdentity;
        bool fastLoadKeepNulls;
        int fastLoadMaxInsertCommitSize;
        string fastLoadOptions;
        string openRowsetVariable;
        string sqlCommand;
        /// <summary>
        /// Pairs in the form "source|destination;source|destination".
        /// </summary>
        string mappedColumns;
        /// <summary>
        /// Only the exact, case-sensitive value "Yes" counts.
        /// </summary>
        string truncateTable;
        #endregion

        #region Public Properties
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

        public bool FastLoadKeepIdentity
        {
            get { return fastLoadKeepIdentity; }
            set { fastLoadKeepIdentity = value; }
        }

        public bool FastLoadKeepNulls
        {
            get { return fastLoadKeepNulls; }
            set { fastLoadKeepNulls = value; }
        }

        public int FastLoadMaxInsertCommitSize
        {
            get { return fastLoadMaxInsertCommitSize; }
            set { fastLoadMaxInsertCommitSize = value; }
        }

        public string FastLoadOptions
        {
            get { return fastLoadOptions; }
            set { fastLoadOptions = value; }
        }

        public string OpenRowsetVariable
        {
            get { return openRowsetVariable; }
            set { openRowsetVariable = value; }
        }

        public string SqlCommand
        {
            get { return sqlCommand; }
            set { sqlCommand = value; }
        }

        public string MappedColumns
        {
            get { return mappedColumns; }
            set { mappedColumns = value; }
        }

        public string TruncateTable
        {
            get { return truncateTable; }
            set { truncateTable = value; }
        }
        #endregion

        /// <summary>
        /// The steps run in order: properties, connection, metadata refresh, path, then column
        /// mapping. Mapping needs both the upstream columns from the path and the external columns
        /// from the refresh.
        /// </summary>
        public IDTSComponentMetaData90 CreateOLEDBDestination(MainPipe mainPipe, ConnectionManager connectionManager, IDTSComponentMetaData90 parentComponent, string classId)
        {
            IDTSComponentMetaData90 destinationComponentMetaData = null;
            destinationComponentMetaData = ((IDTSPipeline90)mainPipe).ComponentMetaDataCollection.New();
            destinationComponentMetaData.ComponentClassID = classId;
            CManagedComponentWrapper destinationComponentwrapper = destinationComponentMetaData.Instantiate();
            destinationComponentwrapper.ProvideComponentProperties();
            destinationComponentMetaData.Name = Name;            

            // Any nonzero AccessMode, for example 2, is written as 1, and OpenRowset's value is
            // then stored as the variable name instead of the table name.
            if (AccessMode == 0)
            {
                ((IDTSDesigntimeComponent90)destinationComponentwrapper).SetComponentProperty("AccessMode", 0);
                ((IDTSDesigntimeComponent90)destinationComponentwrapper).SetComponentProperty("OpenRowset", OpenRowset);
            }
            else
            {
                ((IDTSDesigntimeComponent90)destinationComponentwrapper).SetComponentProperty("AccessMode", 1);
                ((IDTSDesigntimeComponent90)destinationComponentwrapper).SetComponentProperty("OpenRowsetVariable", OpenRowset);
            }

            // The runtime connection receives both the manager's ID and its converted form before
            // AcquireConnections runs.
            destinationComponentMetaData.RuntimeConnectionCollection[0].ConnectionManagerID = connectionManager.ID;
            
            
            destinationComponentMetaData.RuntimeConnectionCollection[0].ConnectionManager = DtsConvert.ToConnectionManager90(connectionManager);

            ((IDTSDesigntimeComponent90)destinationComponentwrapper).AcquireConnections(null);
            ((IDTSDesigntimeComponent90)destinationComponentwrapper).ReinitializeMetaData();
            ((IDTSDesigntimeComponent90)destinationComponentwrapper).ReleaseConnections();

            IDTSPath90 pathDestination = ((IDTSPipeline90)mainPipe).PathCollection.New();
            
            // This uses the same rule as AggregateComponent: the last output of a parent whose
            // name contains "Multicast" and that has more than one output, otherwise output 0.
            if ((parentComponent.Name.Contains("Multicast")) && (parentComponent.OutputCollection.Count > 1))
                pathDestination.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], destinationComponentMetaData.InputCollection[0]);
            else
                pathDestination.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], destinationComponentMetaData.InputCollection[0]);

            IDTSInput90 input = destinationComponentMetaData.InputCollection[0];
            IDTSVirtualInput90 virtualInput = input.GetVirtualInput();

            // These hold the current pair's names and are overwritten for each entry.
            string DestinationColumn = string.Empty;
            string SourceColumn = string.Empty;

            // A null or empty MappedColumns skips mapping entirely, and this method selects no
            // input columns.
            if (!string.IsNullOrEmpty(MappedColumns) && MappedColumns.Length > 0)
            {
                string[] columns = MappedColumns.Split(';');
                foreach (string column in columns)
                {
                    // Empty entries, such as the one after a trailing ';', are skipped. Every
                    // other entry needs a '|': Split always returns at least one part, so
                    // columnNames[1] is read and throws without one.
                    if (!string.IsNullOrEmpty(column))
                    {
                        string[] columnNames = column.Split('|');
                        if (columnNames != null && columnNames.Length > 0)
                        {
                            SourceColumn = columnNames[0];
                            DestinationColumn = columnNames[1];
                        }

                        // The source name must match an upstream column. SetUsageType turns it
                        // into a real input column, which GetInputColumnByName then finds.
                        IDTSVirtualInputColumn90 colSource = virtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByName(null, columnNames[0]);
                        ((IDTSDesigntimeComponent90)destinationComponentwrapper).SetUsageType(input.ID, virtualInput, colSource.LineageID, DTSUsageType.UT_READONLY);

                        // map to the external column
                        IDTSInputColumn90 inputCol = input.InputColumnCollection.GetInputColumnByName(null, columnNames[0]);
                        if (inputCol != null) // might be null, we set what we can.
                        {
                            // The ID stays 0 when no external column has the destination name. The
                            // search stops at the first match.
                            int externalId = 0;
                            foreach (IDTSExternalMetadataColumn90 exMetaInput in input.ExternalMetadataColumnCollection)
                            {
                                if (DestinationColumn == exMetaInput.Name)
                                {
                                    externalId = exMetaInput.ID;
                                    break;
                                }
                            }
                            inputCol.ExternalMetadataColumnID = externalId;
                        }
                    }
                }
            }

            // The name check is case-sensitive, so "Log" in Name triggers this and "log" does not.
            // With a nonzero AccessMode the recorded table value is the variable name held in
            // OpenRowset.
            if (TruncateTable == "Yes" || destinationComponentMetaData.Name.Contains("Log"))
            {
                ExecuteSQLScript executeSql = new ExecuteSQLScript();
                executeSql.ConnectionManager = connectionManager;
                executeSql.TableName = OpenRowset;
                executeSql.Name = Name;
                executeSql.AccessMode = AccessMode;
                BuildScenario.ExecuteSQLScriptList.Add(executeSql);
            }
            return destinationComponentMetaData;
        }

        public DestinationComponent()
        {

        }
    }
}
