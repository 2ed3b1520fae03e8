/*
 * Adds a row-counting component to a data flow, plus a package variable that receives its count.
 * RowCount derives one name from Name and uses it for both the component and a new "User" variable
 * starting at 0. It appends that name to the caller's list, the kind of list LogStatisticsClass
 * reads after execution. It then sets the component's VariableName property to the name, links the
 * component to the parent's output and refreshes its metadata. Set Name, ValidateExternalMetadata,
 * Version and PipelineVersion before calling RowCount.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Insight.SSISEngine.SSISComponents
{
    public class RowCountComponent
    {
        #region Class Level Variables
        /// <summary>
        /// Metadata and design-time wrapper of the component that RowCount last built; each call
        /// overwrites them.
        /// </summary>
        private IDTSComponentMetaData90 rowCountComponentMetaData;
        private CManagedComponentWrapper rowCountComponentWrapper;

        private int version;
        private int pipelineVersion;
        private int localeID;
        private string name;
        private string description;
        private string columnName;
        private bool validateExternalMetadata;
        private int variableName;
        #endregion

        #region Object Properties
        public int VariableName
        {
            get { return variableName; }
            set { variableName = value; }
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
        #endregion

        #region RowCount
        /// <summary>
        /// Used to create RowCount
        /// </summary>
        /// <returns>IDTSComponentMetaData90</returns>
        public IDTSComponentMetaData90 RowCount(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string ClassId,List<string> rowCount)
        {
            // Version and PipelineVersion are copied from this object before Instantiate.
            rowCountComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            rowCountComponentMetaData.ComponentClassID = ClassId;
            rowCountComponentMetaData.LocaleID = package.LocaleID;
            rowCountComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;
            rowCountComponentMetaData.Version = Version;
            rowCountComponentMetaData.PipelineVersion = PipelineVersion;

            rowCountComponentWrapper = rowCountComponentMetaData.Instantiate();
            rowCountComponentWrapper.ProvideComponentProperties();
            // Hyphens become spaces, then spaces become underscores: "Sales - Total" gives "Sales
            // Total" and then "Sales___Total". Two Names that map to the same string give the same
            // variable name.
            rowCountComponentMetaData.Name = this.Name.Replace('-', ' ').Replace(' ', '_');
            package.Variables.Add(rowCountComponentMetaData.Name, false, "User", 0);
            // The caller's list is extended here so the variable can be read back after the
            // package runs.
            rowCount.Add(rowCountComponentMetaData.Name);
            rowCountComponentWrapper.SetComponentProperty("VariableName", rowCountComponentMetaData.Name);

            // A parent named with "Multicast" and more than one output is linked from its last
            // output; otherwise output 0 is used.
            if (parentComponent.Name.Contains("Multicast") && parentComponent.OutputCollection.Count > 1)
            {
                dataFlowTask.PathCollection.New().AttachPathAndPropagateNotifications(parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], rowCountComponentMetaData.InputCollection[0]);
            }
            else
            {
                dataFlowTask.PathCollection.New().AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], rowCountComponentMetaData.InputCollection[0]);
            }


            // Metadata is refreshed after the path is attached, so the input reflects the upstream
            // columns. The null argument passes no transaction.
            rowCountComponentWrapper.AcquireConnections(null);
            rowCountComponentWrapper.ReinitializeMetaData();
            rowCountComponentWrapper.ReleaseConnections();
            return rowCountComponentMetaData;
        }
        #endregion
    }
}
