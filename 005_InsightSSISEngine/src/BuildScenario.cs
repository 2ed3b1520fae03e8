/*
 * Turns scenario metadata stored for a model into an SSIS package. GetScenario reads a multi-table
 * result set, plus a second query through GetFacetHierarchy, into a ScnScenarioInfo. CreatePackage
 * then walks its FacetLevel list in order, creating the package, the data flow task, the
 * connections and the pipeline components. Each component that takes input finds its already built
 * parents in a local componentList by facet id. Before the package is exported, saved and
 * optionally run, Execute SQL tasks queued in the static ExecuteSQLScriptList are chained ahead of
 * the data flow task; that list is shared by all instances and emptied when each CreatePackage
 * call ends, so it must be filled before the call. ExecuteScenario reruns a saved package after
 * writing new parameter values into its .dtsconfig file, and GetSymbolicName maps a COM error code
 * back to the name of a matching HResults field.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Insight.SSISEngine.Common;
using Insight.BusinessEntities;
using Insight.SSISEngine.SSISComponents;
using System.Diagnostics;
using Insight.DataAccessLayer;
using System.Data;
using System.Xml;

namespace Insight.SSISEngine
{
    /// <summary>
    /// This is the main class which builds all the ssis components.Which realises it as a package
    /// </summary>
    public class BuildScenario
    {
        #region FIELDS
        #region private fields

        //declaring all the private variables
        private static List<ExecuteSQLScript> executeSQLScriptList;

        #endregion

        #endregion


        #region PROPERTIES
        /// <summary>
        /// Gets or sets the execute SQL script list.
        /// </summary>
        /// <value>
        /// The execute SQL script list.
        /// </value>
        public static List<ExecuteSQLScript> ExecuteSQLScriptList
        {
            // The list is created lazily, so callers can Add scripts without checking for null
            // first. After CreatePackage sets the property to null, the next read returns a fresh
            // empty list.
            get
            {
                // A null backing field is the normal state between builds, because CreatePackage
                // assigns null both after chaining the tasks and in its finally block.
                if (executeSQLScriptList == null)
                {
                    executeSQLScriptList = new List<ExecuteSQLScript>();
                }
                return executeSQLScriptList;
            }
            // Assigning null is allowed and acts as a reset; no other validation happens on set.
            set { executeSQLScriptList = value; }

        }
        #endregion

        /// <summary>
        /// Gets the scenario.
        /// </summary>
        /// <param name="modelId">The modelId.</param>
        /// <param name="connStr">The conn str.</param>
        /// <param name="isPreview">if set to <c>true</c> [is preview].</param>
        /// <returns></returns>
        private ScnScenarioInfo GetScenario(int modelId,string connStr,bool isPreview)
        {
           // The object is returned even when the dataset is null or has no tables; in that case
           // none of its lists are assigned here. CreatePackage tests ScnFacetList for null before
           // building anything.
           ScnScenarioInfo scnScenarioInfo=new ScnScenarioInfo();
           // A new helper is built on every call from the caller's connection string, so this
           // method and GetFacetHierarchy each open their own database access.
           DataAccessHelper dah = new DataAccessHelper(connStr);
           DataSet ds = null;
           if (dah != null)
           {
               // The returned dataset is read purely by table position below. Table 1 holds
               // facets, 2 the hierarchy, 3 property values, 4 meta facet properties, 5 meta
               // facets and 10 parameters; tables 0 and 6 to 9 are not read here.
               ds = dah.GetScenario(modelId,isPreview);
           }
           if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
           {
               // Columns are read by position: scenario id, facet id, scenario facet id, then
               // facet name. CreatePackage later matches FacetName against fixed strings such as
               // "OLE DB Source".
               DataTable dtScnFacetInfo = ds.Tables[1];
               ScnFacetInfo scnFacetInfo = null;
               List<ScnFacetInfo> scnFacetInfoList = new List<ScnFacetInfo>();
               foreach (DataRow dataRow in dtScnFacetInfo.Rows)
               {
                   scnFacetInfo = new ScnFacetInfo();
                   if (dataRow.ItemArray != null)
                   {
                       // A database NULL arrives as DBNull.Value, which passes these null checks.
                       // Convert.ToInt32 and Convert.ToByte throw on it, while ToString turns it
                       // into an empty string.
                       if (dataRow.ItemArray[0] != null)
                       {
                           scnFacetInfo.ScnScenarioID = Convert.ToInt32(dataRow.ItemArray[0]);
                       }
                       if (dataRow.ItemArray[1] != null)
                       {
                           // Convert.ToByte throws an OverflowException for any value outside 0 to
                           // 255. A facet id of 300, for example, stops the whole scenario read.
                           scnFacetInfo.FacetID = Convert.ToByte(dataRow.ItemArray[1]);
                       }
                       if (dataRow.ItemArray[2] != null)
                       {
                           scnFacetInfo.ScnFacetID = Convert.ToInt32(dataRow.ItemArray[2]);
                       }
                       if (dataRow.ItemArray[3] != null)
                       {
                           scnFacetInfo.FacetName = dataRow.ItemArray[3].ToString();
                       }
                   }
                   // A row is added even when its ItemArray check failed, in which case the entry
                   // keeps whatever defaults ScnFacetInfo has.
                   scnFacetInfoList.Add(scnFacetInfo);
               }
               // CreatePackage searches this list by ScnFacetID to turn each hierarchy entry into
               // a facet name and a FacetID.
               scnScenarioInfo.ScnFacetList = scnFacetInfoList;
               // Columns in order: model id, child scenario facet id, parent scenario facet id.
               // This flat parent/child table is stored as-is; the grouped form used for building
               // comes from GetFacetHierarchy.
               DataTable dtScnHierarchyInfo = ds.Tables[2];
               ScnScenarioHierarchyInfo scnScenarioHierarchyInfo = null;
               List<ScnScenarioHierarchyInfo> scnScenarioHierarchyInfoList = new List<ScnScenarioHierarchyInfo>();
               foreach (DataRow dataRow in dtScnHierarchyInfo.Rows)
               {
                   scnScenarioHierarchyInfo = new ScnScenarioHierarchyInfo();
                   if (dataRow.ItemArray != null)
                   {
                       if (dataRow.ItemArray[0] != null)
                       {
                           scnScenarioHierarchyInfo.ModelID = Convert.ToInt32(dataRow.ItemArray[0]);
                       }
                       if (dataRow.ItemArray[1] != null)
                       {
                           scnScenarioHierarchyInfo.ChildScnFacetID = Convert.ToInt32(dataRow.ItemArray[1]);
                       }
                       if (dataRow.ItemArray[2] != null)
                       {
                           scnScenarioHierarchyInfo.ParentScnFacetID = Convert.ToInt32(dataRow.ItemArray[2]);
                       }
                   }
                   scnScenarioHierarchyInfoList.Add(scnScenarioHierarchyInfo);
               }
               scnScenarioInfo.ScnScenarioHierarchyList = scnScenarioHierarchyInfoList;
               // Columns in order: scenario facet id, facet property id, property value as text.
               // These rows hold the per-facet settings that are presumably consumed by
               // SetGetFacetProperties.SetProperties.
               DataTable dtScnPropertyInfo = ds.Tables[3];
               ScnScenarioPropertyInfo scnScenarioPropertyInfo = null;
               List<ScnScenarioPropertyInfo> scnScenarioPropertyInfoList = new List<ScnScenarioPropertyInfo>();
               foreach (DataRow dataRow in dtScnPropertyInfo.Rows)
               {
                   scnScenarioPropertyInfo = new ScnScenarioPropertyInfo();
                   if (dataRow.ItemArray != null)
                   {
                       if (dataRow.ItemArray[0] != null)
                       {
                           scnScenarioPropertyInfo.ScnFacetID = Convert.ToInt32(dataRow.ItemArray[0]);
                       }
                       if (dataRow.ItemArray[1] != null)
                       {
                           scnScenarioPropertyInfo.FacetPropertyID = Convert.ToInt32(dataRow.ItemArray[1]);
                       }
                       if (dataRow.ItemArray[2] != null)
                       {
                           scnScenarioPropertyInfo.PropertyValue = dataRow.ItemArray[2].ToString();
                       }
                   }
                   scnScenarioPropertyInfoList.Add(scnScenarioPropertyInfo);
               }
               scnScenarioInfo.ScnScenarioPropertyList = scnScenarioPropertyInfoList;
               // Columns in order: facet id, property id, property name, common flag. Both ids go
               // through Convert.ToByte, so they share the 0 to 255 limit.
               DataTable dtMetaFacetProperty = ds.Tables[4];
               MetaFacetPropertyInfo metaFacetPropertyInfo = null;
               List<MetaFacetPropertyInfo> metaFacetPropertyInfoList = new List<MetaFacetPropertyInfo>();
               foreach (DataRow dataRow in dtMetaFacetProperty.Rows)
               {
                   metaFacetPropertyInfo = new MetaFacetPropertyInfo();
                   if (dataRow.ItemArray != null)
                   {
                       if (dataRow.ItemArray[0] != null)
                       {
                           metaFacetPropertyInfo.FacetID = Convert.ToByte(dataRow.ItemArray[0]);
                       }
                       if (dataRow.ItemArray[1] != null)
                       {
                           metaFacetPropertyInfo.FacetPropertyID = Convert.ToByte(dataRow.ItemArray[1]);
                       }
                       if (dataRow.ItemArray[2] != null)
                       {
                           metaFacetPropertyInfo.PropertyName = dataRow.ItemArray[2].ToString();
                       }
                       if (dataRow.ItemArray[3] != null)
                       {
                           // Convert.ToBoolean accepts a bit value from SQL Server as well as the
                           // strings "True" and "False"; any other string throws a
                           // FormatException.
                           metaFacetPropertyInfo.IsCommonProperty = Convert.ToBoolean(dataRow.ItemArray[3]);
                       }
                   }
                   metaFacetPropertyInfoList.Add(metaFacetPropertyInfo);
               }
               scnScenarioInfo.MetaFacetPropertyList = metaFacetPropertyInfoList;

               // Columns in order: facet id, facet type, facet name, class id. FacetClassID stays
               // a string and is passed straight to each component builder in CreatePackage.
               DataTable dtMetaFacet = ds.Tables[5];
               MetaFacetInfo metaFacetInfo = null;
               List<MetaFacetInfo> metaFacetInfoList = new List<MetaFacetInfo>();
               foreach (DataRow dataRow in dtMetaFacet.Rows)
               {
                   metaFacetInfo = new MetaFacetInfo();
                   if (dataRow.ItemArray != null)
                   {
                       if (dataRow.ItemArray[0] != null)
                       {
                          metaFacetInfo.FacetID = Convert.ToByte(dataRow.ItemArray[0]);
                       }
                       if (dataRow.ItemArray[1] != null)
                       {
                           metaFacetInfo.FacetType =dataRow.ItemArray[1].ToString();
                       }
                       if (dataRow.ItemArray[2] != null)
                       {
                           metaFacetInfo.FacetName = dataRow.ItemArray[2].ToString();
                       }
                       if (dataRow.ItemArray[3] != null)
                       {
                           metaFacetInfo.FacetClassID = dataRow.ItemArray[3].ToString();
                       }
                   }
                   metaFacetInfoList.Add(metaFacetInfo);
               }
               scnScenarioInfo.MetaFacetList = metaFacetInfoList;
               // FacetLevel comes from a separate query rather than from table 2. Its order is the
               // order in which CreatePackage builds components.
               scnScenarioInfo.FacetLevel = GetFacetHierarchy(modelId, connStr, isPreview);

               // Columns in order: parameter name, data type name, model value. CreateParameter
               // turns these rows into package variables, and CreatePackage's export loop marks
               // them configurable by the same names.
               DataTable dtParamTable = ds.Tables[10];
               SlnParam slnParam = null;
               List<SlnParam> slnParamList = new List<SlnParam>();
               foreach (DataRow dataRow in dtParamTable.Rows)
               {
                   slnParam = new SlnParam();
                   if (dataRow.ItemArray != null)
                   {
                       if (dataRow.ItemArray[0] != null)
                       {
                           // Convert.ToString and ToString give the same text here, since the
                           // value was already checked for null.
                           slnParam.Name=Convert.ToString(dataRow.ItemArray[0]);
                       }
                       if (dataRow.ItemArray[1] != null)
                       {
                           slnParam.DataType = dataRow.ItemArray[1].ToString();
                       }
                       if (dataRow.ItemArray[2] != null)
                       {
                           slnParam.ModelValue = dataRow.ItemArray[2].ToString();
                       }
                   }
                   slnParamList.Add(slnParam);
               }
               // ParamList is only assigned inside this branch. CreatePackage iterates it without
               // a null check after the build loop.
               scnScenarioInfo.ParamList = slnParamList;
               
           }
            return scnScenarioInfo;
        }

        /// <summary>
        /// Gets the facet hierarchy.
        /// </summary>
        /// <param name="modelId">The model id.</param>
        /// <param name="connStr">The conn str.</param>
        /// <param name="isPreview">if set to <c>true</c> [is preview].</param>
        /// <returns></returns>
        private List<ScnFacetHierarchyInfo> GetFacetHierarchy(int modelId,string connStr,bool isPreview)
        {
            // This uses the same connection string as GetScenario but a separate helper instance
            // and query.
            DataAccessHelper dah = new DataAccessHelper(connStr);
            DataTable dt = null;
            if (dah != null)
            {
                // The isPreview flag is forwarded so that preview and saved scenarios can be read
                // differently by the data layer.
                dt = dah.GetFacetHierarchy(modelId,isPreview);
            }
            List<ScnFacetHierarchyInfo> facetHierarchyList = new List<ScnFacetHierarchyInfo>();
            ScnFacetHierarchyInfo facetHierarchy;
            // Rows are grouped by child facet id (column 2), and each row contributes one parent
            // id (column 3). Name (column 0) and action (column 4) come from the first row seen
            // for a child. For example, rows (child 7, parent 3) and (child 7, parent 5) give one
            // entry with ParentFacetId [3, 5].
            foreach (DataRow row in dt.Rows)
            {
                if (row.ItemArray != null)
                {
                    // SearchList is a linear scan, so grouping n rows costs up to n² comparisons.
                    // The list keeps the order in which each child first appears, and that order
                    // drives the build order.
                    facetHierarchy = SearchList(facetHierarchyList, Convert.ToInt32(row.ItemArray[2]));
                    if (facetHierarchy!=null)
                    {
                        List<Int32> parents = facetHierarchy.ParentFacetId;
                        // Parents keep the row order of the query. Merge and Merge Join read index
                        // 0 and 1, Union All reads all of them in sequence, and the single-input
                        // components read only index 0.
                        parents.Add(Convert.ToInt32(row.ItemArray[3]));
                    }
                    else
                    {
                        facetHierarchy = new ScnFacetHierarchyInfo();
                        facetHierarchy.ChildFacetId = Convert.ToInt32(row.ItemArray[2]);
                        List<Int32> parents = new List<Int32>();
                        parents.Add(Convert.ToInt32(row.ItemArray[3]));
                        facetHierarchy.ParentFacetId = parents;
                        facetHierarchy.FacetName = row.ItemArray[0].ToString();
                        facetHierarchy.ActionName = row.ItemArray[4].ToString();
                        // Only newly seen children are added; later rows for the same child only
                        // extend its parent list through the reference already stored in the
                        // entry.
                        facetHierarchyList.Add(facetHierarchy);
                    }
                }
            }
            return facetHierarchyList;
        }

        private ScnFacetHierarchyInfo SearchList(List<ScnFacetHierarchyInfo> list, int childFacetId)
        {
            // List.Find returns the first entry with this child id, or null when none exists,
            // which makes the caller create a new entry.
            return list.Find(obj => obj.ChildFacetId == childFacetId);
        }

        /// <summary>
        /// Adds the parent component.
        /// </summary>
        /// <param name="scnFacetHierarchyInfo">The scn facet hierarchy info.</param>
        /// <param name="componentList">The component list.</param>
        private void AddParentComponent(List<ScnFacetHierarchyInfo> componentList,ScnFacetHierarchyInfo scnFacetHierarchyInfo, ConnectionManager connectionManager, Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 iDTSComponentMetaData90)
        {
           // A separate record is created so that the built SSIS object can be stored next to its
           // facet id. ActionName is not copied across.
           ScnFacetHierarchyInfo faceHierarchyInfo = new ScnFacetHierarchyInfo();
            faceHierarchyInfo.ChildFacetId = scnFacetHierarchyInfo.ChildFacetId;
            faceHierarchyInfo.FacetName = scnFacetHierarchyInfo.FacetName;
            // The parent id list is the same List instance as in FacetLevel, not a copy, so
            // changes to either are seen by both.
            faceHierarchyInfo.ParentFacetId = scnFacetHierarchyInfo.ParentFacetId;
            // Callers pass either a connection manager or pipeline component metadata and leave
            // the other null. Downstream lookups depend on which one is set.
            faceHierarchyInfo.ConnectionManager = connectionManager;
            faceHierarchyInfo.IDtsComponentMetaData90 = iDTSComponentMetaData90;
            componentList.Add(faceHierarchyInfo);
        }

        /// <summary>
        /// Gets the parent component.
        /// </summary>
        /// <param name="componentList">The component list.</param>
        /// <param name="parentId">The parent id.</param>
        /// <returns></returns>
        private ScnFacetHierarchyInfo GetParentComponent(List<ScnFacetHierarchyInfo> componentList, int parentId)
        {
            ScnFacetHierarchyInfo Component = null;

            // The whole list is scanned and the last match is kept, unlike List.Find. If a facet
            // id was recorded twice, the later record wins.
            foreach (ScnFacetHierarchyInfo component in componentList)
            {
                if (component.ChildFacetId == parentId)
                {
                    Component = component;
                }
            }
            // Null means the parent facet has not been built yet, either because it comes later in
            // FacetLevel or because its own build was skipped.
            return Component;
        }

        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="paramList">The param list.</param>
        /// <param name="package">The package.</param>
        private void CreateParameter(List<SlnParam> paramList, Package package)
        {
            // Each parameter becomes a writable variable (read-only false) in the User namespace,
            // so SSIS paths address it as User::Name.
            foreach (SlnParam param in paramList)
            {
                // The data type string is compared exactly and case-sensitively. "int", "datetime"
                // and "decimal" are converted from the text value, and anything else is stored as
                // a string; for example "INT" or "bigint" yields a string variable. The
                // conversions use the current culture and throw on text that does not parse.
                if (param.DataType == "int")
                {
                    package.Variables.Add(param.Name, false, "User", Convert.ToInt32(param.ModelValue));
                }
                else if (param.DataType == "datetime")
                {
                    package.Variables.Add(param.Name, false, "User", Convert.ToDateTime(param.ModelValue));
                }
                else if (param.DataType == "decimal")
                {
                    package.Variables.Add(param.Name, false, "User", Convert.ToDecimal(param.ModelValue));
                }
                else
                {
                    package.Variables.Add(param.Name, false, "User", param.ModelValue);
                }
            }
        }

        /// <summary>
        /// Method to call create package functionality
        /// </summary>
        /// <param name="modelId"></param>
        /// <param name="modelName"></param>
        /// <param name="packageSavePath"></param>
        /// <param name="isPreview"></param>
        /// <param name="isExecute"></param>
        public string CreatePackage(int modelId,string modelName,string packageSavePath,bool isExecute,string connStr,bool isPreview,int previewOption)
        {
            // These two exception objects are never thrown. They only carry the ActionName of the
            // facet currently being built, so the catch blocks can report which action was running
            // when a failure happened.
            CustomCOMException customCOMException = new CustomCOMException();
            CustomException customException = new CustomException();
            // This value is replaced only when isExecute is true. A build-only call therefore
            // returns "Failure" even when the package was built and saved without error.
            DTSExecResult execResult = DTSExecResult.Failure;
            try
            {
                // Scenario loading runs inside the try, so data access errors also reach the catch
                // blocks below.
                ScnScenarioInfo scnScenarioInfo = GetScenario(modelId,connStr,isPreview);
                if (scnScenarioInfo != null && scnScenarioInfo.ScnFacetList != null)
                {
                    // The package stays null until the "Package" facet is processed. Every other
                    // case passes it on, so that facet has to come first in FacetLevel.
                    Package package = null; //create package object..holds the main package propreties
                    MainPipe dataFlowTask = null;//reference for dftask..related to data flow
                    TaskHost dftaskHost = null;//dftask host..related to data flow
                    SetGetFacetProperties setGetFacetProperty = new SetGetFacetProperties();
                    List<ScnFacetHierarchyInfo> componentList = new List<ScnFacetHierarchyInfo>();
                    // Created connections are collected here, but only componentList is used for
                    // later lookups.
                    List<ConnectionManager> connList = new List<ConnectionManager>();
                    //Get Facets Names for audit purpose
                    List<String> lstFacetNames = new List<String>();

                    // Building follows FacetLevel order. A facet can only attach to parents that
                    // already appear in componentList, so parents have to come before their
                    // children in this list.
                    foreach (ScnFacetHierarchyInfo scnFacetHierarchyInfo in scnScenarioInfo.FacetLevel)
                    {
                        int scnFacetId = scnFacetHierarchyInfo.ChildFacetId;
                        // The hierarchy entry's child id is a scenario facet id. This lookup maps
                        // it to the facet's row, and the next one maps that row's FacetID to its
                        // meta data and class id.
                        ScnFacetInfo scnFacetInfo = scnScenarioInfo.ScnFacetList.Find(info => info.ScnFacetID == scnFacetId);
                        MetaFacetInfo metaFacet = scnScenarioInfo.MetaFacetList.Find(info => info.FacetID == scnFacetInfo.FacetID);
                        // The switch dispatches on the scenario facet name. Names that match no
                        // case are skipped without error and are never added to componentList.
                        switch (scnFacetInfo.FacetName)
                        {
                            case "Package":
                                package = new Package();
                                package.Name = modelName;
                                // Parameters become variables as soon as the package exists, so
                                // components built later can refer to them.
                                CreateParameter(scnScenarioInfo.ParamList, package);
                                break;
                            case "Data Flow Task":
                                DataFlowTaskComponent dataFlowTaskComponent = new DataFlowTaskComponent();
                                setGetFacetProperty.SetProperties(dataFlowTaskComponent, scnFacetInfo, scnScenarioInfo);
                                // The task host returned through out is kept so that queued
                                // Execute SQL tasks can later be made to run before this data
                                // flow.
                                dataFlowTask = dataFlowTaskComponent.AddDataFlowInPackage(package, metaFacet.FacetClassID, out dftaskHost);
                                break;
                            case "OLE DB":
                                // The action is recorded before any call that can fail. A COM or
                                // general exception is then reported against the last action that
                                // started.
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ConnectionManager connection = null;
                                ConnectionManagerComponent connectionManagerComponent = new ConnectionManagerComponent();
                                setGetFacetProperty.SetProperties(connectionManagerComponent, scnFacetInfo, scnScenarioInfo);
                                connection = connectionManagerComponent.CreateConnection(package, metaFacet.FacetClassID, connStr);
                                connList.Add(connection);
                                // The connection is stored under this facet's id with no pipeline
                                // metadata, which is how sources and destinations find it below.
                                AddParentComponent(componentList, scnFacetHierarchyInfo, connection, null);
                                break;
                            case "OLE DB Source":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                // Only the first parent is read, and it is expected to be an OLE
                                // DB connection entry. If that entry is missing or has no
                                // connection, the source is silently not built, and any child that
                                // names it will not find it either.
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoConnection = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                ConnectionManager connectionManager = null;
                                if (scnFacetHierarchyInfoConnection != null)
                                {
                                    connectionManager = scnFacetHierarchyInfoConnection.ConnectionManager;
                                }
                                if (connectionManager != null)
                                {
                                    SourceComponent sourceComponent = new SourceComponent();
                                    setGetFacetProperty.SetProperties(sourceComponent, scnFacetInfo, scnScenarioInfo);
                                    // The new source's metadata is recorded under this facet id so
                                    // that transforms and destinations can use it as their input.
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 sourceCompoent = sourceComponent.CreateOLEDBSource(dataFlowTask, connectionManager, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, sourceCompoent);
                                }
                                break;
                            case "OLE DB Destination":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                // A destination resolves two levels up. Its first parent supplies
                                // the connection manager, and that parent's own first parent
                                // supplies the upstream component to read from. For example,
                                // destination 9 with parent 8 (a connection) whose first parent is
                                // 6 (a sort) is fed by the sort through connection 8.
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoConnection2 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                ConnectionManager connectionManager2 = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 sourceCompoent2 = null;
                                if (scnFacetHierarchyInfoConnection2 != null)
                                {
                                    connectionManager2 = scnFacetHierarchyInfoConnection2.ConnectionManager;
                                    scnFacetHierarchyInfoConnection2 = GetParentComponent(componentList, scnFacetHierarchyInfoConnection2.ParentFacetId[0]);
                                    if (scnFacetHierarchyInfoConnection2 != null)
                                    {
                                        sourceCompoent2 = scnFacetHierarchyInfoConnection2.IDtsComponentMetaData90;
                                    }
                                }
                                // Both the connection and the upstream component must be found;
                                // otherwise no destination is created and nothing is recorded for
                                // this facet.
                                if (connectionManager2 != null && sourceCompoent2 != null)
                                {
                                    DestinationComponent destinationComponent = new DestinationComponent();
                                    setGetFacetProperty.SetProperties(destinationComponent, scnFacetInfo, scnScenarioInfo);
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 destinationCompoent = destinationComponent.CreateOLEDBDestination(dataFlowTask, connectionManager2, sourceCompoent2, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, destinationCompoent);
                                }
                                break;
                            case "Sort":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                // Single-input transforms take the pipeline metadata of their
                                // first parent. A parent that is a connection entry has null
                                // metadata, so no sort is built in that case.
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnection3 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connection3 = null;
                                if (scnFacetHierarchyInfoconnection3 != null)
                                {
                                    connection3 = scnFacetHierarchyInfoconnection3.IDtsComponentMetaData90;
                                }
                                if (connection3 != null)
                                {
                                    SortComponent sortComponent = new SortComponent();
                                    setGetFacetProperty.SetProperties(sortComponent, scnFacetInfo, scnScenarioInfo);
                                    // Sort, Aggregate, Row Count and the other transforms receive
                                    // the package as well as the data flow task, unlike the source
                                    // and the filter builders.
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 sourceCompoent = sortComponent.Sort(package, dataFlowTask, connection3, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, sourceCompoent);

                                }
                                break;
                            case "Aggregate":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnectionAggregate = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionAggregate = null;
                                if (scnFacetHierarchyInfoconnectionAggregate != null)
                                {
                                    connectionAggregate = scnFacetHierarchyInfoconnectionAggregate.IDtsComponentMetaData90;
                                }
                                if (connectionAggregate != null)
                                {
                                    AggregateComponent aggregateComponent = new AggregateComponent();
                                    setGetFacetProperty.SetProperties(aggregateComponent, scnFacetInfo, scnScenarioInfo);
                                    // The aggregate is recorded under its facet id just as the
                                    // other transforms are, so a later component can chain from
                                    // it.
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 aggregateCompoent = aggregateComponent.Aggregate(package, dataFlowTask, connectionAggregate, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, aggregateCompoent);
                                }
                                break;
                            case "Conditional Split":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnection4 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connection4 = null;
                                if (scnFacetHierarchyInfoconnection4 != null)
                                {
                                    connection4 = scnFacetHierarchyInfoconnection4.IDtsComponentMetaData90;
                                }
                                if (connection4 != null)
                                {
                                    FilterComponent filterComponent = new FilterComponent();
                                    setGetFacetProperty.SetProperties(filterComponent, scnFacetInfo, scnScenarioInfo);
                                    // The "Conditional Split" facet is built by
                                    // FilterComponent.Filter, which, unlike the other transforms,
                                    // receives no package.
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 sourceCompoent = filterComponent.Filter(dataFlowTask, connection4, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, sourceCompoent);
                                }
                                break;

                            case "Row Count":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyRowcount = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionrowCount = null;
                                if (scnFacetHierarchyRowcount != null)
                                {
                                    connectionrowCount = scnFacetHierarchyRowcount.IDtsComponentMetaData90;
                                }
                                if (connectionrowCount != null)
                                {
                                    RowCountComponent rowCount = new RowCountComponent();
                                    setGetFacetProperty.SetProperties(rowCount, scnFacetInfo, scnScenarioInfo);
                                    // lstFacetNames goes to the row count builder and later to the
                                    // log handler. The statistics are only saved after execution
                                    // when this list is non-empty.
                                    IDTSComponentMetaData90 rowCountCompoent = rowCount.RowCount(package, dataFlowTask, connectionrowCount, metaFacet.FacetClassID,lstFacetNames);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, rowCountCompoent);
                                }
                                break;

                            case "Merge Join":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnection5 = null;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnection6 = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connection5 = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connection6 = null;
                                // Indexes 0 and 1 are both read, so a merge join needs two
                                // parents. With only one, ParentFacetId[1] throws
                                // ArgumentOutOfRangeException, which the general catch rethrows as
                                // a CustomException.
                                if (scnFacetHierarchyInfo.ParentFacetId.Count > 0)
                                {
                                    scnFacetHierarchyInfoconnection5 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                    if (scnFacetHierarchyInfoconnection5 != null)
                                    {
                                        connection5 = scnFacetHierarchyInfoconnection5.IDtsComponentMetaData90;
                                    }
                                    scnFacetHierarchyInfoconnection6 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[1]);
                                    if (scnFacetHierarchyInfoconnection6 != null)
                                    {
                                        connection6 = scnFacetHierarchyInfoconnection6.IDtsComponentMetaData90;
                                    }
                                }
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionleft3 = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionright3 = null;
                                if (connection5 != null && connection6 != null)
                                {
                                    // Sides are chosen by whether the parent component's Name
                                    // contains "Left" or "Right", case-sensitively, and the first
                                    // parent is tested first. Parents named "Sort Right" and "Sort
                                    // Left" give left = second and right = first, whatever their
                                    // order. A name containing neither word leaves that side null.
                                    if (connection5.Name.Contains("Left"))
                                    {
                                        connectionleft3 = connection5;
                                    }
                                    else if (connection6.Name.Contains("Left"))
                                    {
                                        connectionleft3 = connection6;
                                    }
                                    if (connection5.Name.Contains("Right"))
                                    {
                                        connectionright3 = connection5;
                                    }
                                    else if (connection6.Name.Contains("Right"))
                                    {
                                        connectionright3 = connection6;
                                    }
                                }

                                // MergeJoin is called even when one or both sides stayed null;
                                // what happens then depends on MergeJoinComponent. The result is
                                // recorded regardless.
                                MergeJoinComponent mergeJoin = new MergeJoinComponent();
                                setGetFacetProperty.SetProperties(mergeJoin, scnFacetInfo, scnScenarioInfo);
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 mergeJoinCompoent = mergeJoin.MergeJoin(package, dataFlowTask, connectionleft3, connectionright3, metaFacet.FacetClassID);
                                AddParentComponent(componentList, scnFacetHierarchyInfo, null, mergeJoinCompoent);
                                break;

                            case "Merge":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnection7 = null;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnection8 = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connection7 = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connection8 = null;
                                if (scnFacetHierarchyInfo.ParentFacetId.Count > 0)
                                {
                                    scnFacetHierarchyInfoconnection7 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                    if (scnFacetHierarchyInfoconnection7 != null)
                                    {
                                        connection7 = scnFacetHierarchyInfoconnection7.IDtsComponentMetaData90;
                                    }
                                    scnFacetHierarchyInfoconnection8 = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[1]);
                                    if (scnFacetHierarchyInfoconnection8 != null)
                                    {
                                        connection8 = scnFacetHierarchyInfoconnection8.IDtsComponentMetaData90;
                                    }
                                }
                                // Unlike Merge Join, a Merge is only built when both parents
                                // resolved to pipeline components. The same Left/Right naming rule
                                // picks the two inputs.
                                if (connection7 != null && connection8 != null)
                                {
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionleft4 = null;
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionright4 = null;
                                    if (connection7.Name.Contains("Left"))
                                    {
                                        connectionleft4 = connection7;
                                    }
                                    else if (connection8.Name.Contains("Left"))
                                    {
                                        connectionleft4 = connection8;
                                    }
                                    if (connection7.Name.Contains("Right"))
                                    {
                                        connectionright4 = connection7;
                                    }
                                    else if (connection8.Name.Contains("Right"))
                                    {
                                        connectionright4 = connection8;
                                    }
                                    MergeComponent merge = new MergeComponent();
                                    setGetFacetProperty.SetProperties(merge, scnFacetInfo, scnScenarioInfo);
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 mergeCompoent = merge.Merge(package, dataFlowTask, connectionleft4, connectionright4, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, mergeCompoent);
                                }
                                break;

                            case "Union All":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoconnectionUnion = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionUnion = null;
                                List<Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90> unionAllList = new List<Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90>();
                                if (scnFacetHierarchyInfo.ParentFacetId.Count > 0)
                                {
                                    // All parents are visited in order. connectionUnion is not
                                    // reset between iterations, so an unresolved parent adds the
                                    // previous parent's metadata again, or null if it is the
                                    // first. For example, parents [4, 99, 6] with 99 unbuilt give
                                    // [c4, c4, c6].
                                    for (int i = 0; i < scnFacetHierarchyInfo.ParentFacetId.Count; i++)
                                    {
                                        scnFacetHierarchyInfoconnectionUnion = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[i]);
                                        if (scnFacetHierarchyInfoconnectionUnion != null)
                                        {
                                            connectionUnion = scnFacetHierarchyInfoconnectionUnion.IDtsComponentMetaData90;

                                        }
                                        unionAllList.Add(connectionUnion);
                                    }
                                }
                                // The list is never null here. It is non-empty whenever the facet
                                // has at least one parent id, even if some of the entries are
                                // null.
                                if (unionAllList != null && unionAllList.Count > 0)
                                {
                                    UnionAllComponent unionAll = new UnionAllComponent();
                                    setGetFacetProperty.SetProperties(unionAll, scnFacetInfo, scnScenarioInfo);
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 unionAllCompoent = unionAll.UnionAll(package, dataFlowTask, unionAllList, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, unionAllCompoent);
                                }
                                break;



                            case "Derived Column":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoDerived = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionDerived = null;
                                // Derived Column, Multicast and Script Component all share the
                                // same pattern: only the first parent's pipeline metadata is used,
                                // and nothing is built or recorded when it is absent.
                                if (scnFacetHierarchyInfo.ParentFacetId.Count > 0)
                                {
                                    scnFacetHierarchyInfoDerived = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                    if (scnFacetHierarchyInfoDerived != null)
                                    {
                                        connectionDerived = scnFacetHierarchyInfoDerived.IDtsComponentMetaData90;
                                    }
                                }
                                if (connectionDerived != null)
                                {
                                    DerivedColumnComponent derivedColumn = new DerivedColumnComponent();
                                    setGetFacetProperty.SetProperties(derivedColumn, scnFacetInfo, scnScenarioInfo);
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 derivedCompoent = derivedColumn.DerivedColumn(package, dataFlowTask, connectionDerived, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, derivedCompoent);
                                }
                                break;

                            case "Multicast":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoMulticast = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionMulticast = null;
                                if (scnFacetHierarchyInfo.ParentFacetId.Count > 0)
                                {
                                    scnFacetHierarchyInfoMulticast = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                    if (scnFacetHierarchyInfoMulticast != null)
                                    {
                                        connectionMulticast = scnFacetHierarchyInfoMulticast.IDtsComponentMetaData90;
                                    }
                                }
                                if (connectionMulticast != null)
                                {
                                    MulticastComponent multicastcomponent = new MulticastComponent();
                                    setGetFacetProperty.SetProperties(multicastcomponent, scnFacetInfo, scnScenarioInfo);
                                    // A multicast is recorded like the other components, so each
                                    // consumer that lists it as a parent reads from the same
                                    // multicast metadata.
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 multicast = multicastcomponent.Multicast(package, dataFlowTask, connectionMulticast, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, multicast);
                                }
                                break;
                            case "Script Component":
                                customCOMException.ActionName = scnFacetHierarchyInfo.ActionName;
                                customException.ActionName = scnFacetHierarchyInfo.ActionName;
                                ScnFacetHierarchyInfo scnFacetHierarchyInfoScriptComponent = null;
                                Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 connectionScriptComponent = null;
                                if (scnFacetHierarchyInfo.ParentFacetId.Count > 0)
                                {
                                    scnFacetHierarchyInfoScriptComponent = GetParentComponent(componentList, scnFacetHierarchyInfo.ParentFacetId[0]);
                                    if (scnFacetHierarchyInfoScriptComponent != null)
                                    {
                                        connectionScriptComponent = scnFacetHierarchyInfoScriptComponent.IDtsComponentMetaData90;
                                    }
                                }
                                if (connectionScriptComponent != null)
                                {
                                    ScriptComponent scriptCcomponent = new ScriptComponent();
                                    setGetFacetProperty.SetProperties(scriptCcomponent, scnFacetInfo, scnScenarioInfo);
                                    // The script component is registered under its facet id so
                                    // that it can also feed later components.
                                    Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90 scriptCcomponentCompoent = scriptCcomponent.Script(package, dataFlowTask, connectionScriptComponent, metaFacet.FacetClassID);
                                    AddParentComponent(componentList, scnFacetHierarchyInfo, null, scriptCcomponentCompoent);
                                }
                                break;
                        }
                    }
                    // && binds tighter than ||, so this reads (isPreview && previewOption == 1) ||
                    // !isPreview. Execute SQL tasks are added for every full build, and for
                    // previews only when previewOption is 1.
                    if (isPreview && previewOption == 1 || !isPreview)
                    {
                        // The scripts were queued through the static property before this call, in
                        // list order, which becomes their run order.
                        if (ExecuteSQLScriptList != null && ExecuteSQLScriptList.Count > 0)
                        {
                            // Each task is chained to the one before it. With scripts A, B and C:
                            // A becomes the first predecessor, B adds A→B, and C adds B→C and is
                            // marked last. After the loop, C→data flow is added. With a single
                            // script, A is both first and last and only A→data flow is added.
                            int loopIndex = 0;
                            int lastIndex = ExecuteSQLScriptList.Count - 1;
                            TaskHost preExecuteSqlTaskHost = null;
                            TaskHost curExecuteSQLTaskHost = null;
                            TaskHost targetConstraintTask = null;
                            foreach (ExecuteSQLScript executeSQLScript in ExecuteSQLScriptList)
                            {
                                ExecuteSQLTaskComponent executeSQLTaskComponent = new ExecuteSQLTaskComponent();

                                // Each script becomes its own Execute SQL task, created with the
                                // fixed class id from SSISGlobalData rather than one from the
                                // scenario tables.
                                TaskHost targetExecuteSqlTask = executeSQLTaskComponent.ExecuteSQLTask(package, executeSQLScript, SSISGlobalData.ExecuteSQLTaskClassId);
                                if (loopIndex == 0)
                                {
                                    preExecuteSqlTaskHost = targetExecuteSqlTask;
                                }
                                else
                                {
                                    curExecuteSQLTaskHost = targetExecuteSqlTask;
                                }
                                if (loopIndex == lastIndex)
                                {
                                    targetConstraintTask = targetExecuteSqlTask;
                                }
                                if (preExecuteSqlTaskHost != null && curExecuteSQLTaskHost != null)
                                {
                                    package.PrecedenceConstraints.Add(preExecuteSqlTaskHost, curExecuteSQLTaskHost);
                                    // The predecessor moves forward so that the next task is
                                    // linked to this one, forming a chain rather than a fan-out
                                    // from the first task.
                                    preExecuteSqlTaskHost = curExecuteSQLTaskHost;
                                }
                                loopIndex++;
                            }
                            // The last task is only linked when a data flow task exists. Without
                            // one, the SQL tasks stay chained among themselves only.
                            if (targetConstraintTask != null && dftaskHost != null)
                            {
                                package.PrecedenceConstraints.Add(targetConstraintTask, dftaskHost);
                                // The queue is emptied here after use, and the finally block
                                // empties it again, so scripts never carry over into another
                                // build.
                                ExecuteSQLScriptList = null;
                            }
                        }

                    }
                    package.EnableConfigurations = true;

                    // For each parameter, the variable of the same ordinal, case-sensitive name is
                    // found, and its Name and Value properties are marked for export.
                    // ExportConfigurationFile then writes entries with paths such as
                    // \Package.Variables[User::Region].Properties[Value], which is the form
                    // ExecuteScenario searches for.
                    foreach (SlnParam param in scnScenarioInfo.ParamList)
                    {
                        // A new enumerator is taken for each parameter, so the work is parameters
                        // × variables. System variables are scanned too, but they only match a
                        // parameter with the same name.
                        VariableEnumerator varEnumerater = package.Variables.GetEnumerator();
                        while (varEnumerater.MoveNext())
                        {
                            Variable var = varEnumerater.Current;
                            if (string.Equals(param.Name, var.Name))
                            {
                                DtsProperty varName = var.Properties["Name"];
                                DtsProperty varValue = var.Properties["Value"];
                                varName.SetExport(var, true);
                                varValue.SetExport(var, true);
                            }
                        }
                    }
                    // The config path is the package path with every "dtsx" replaced, so
                    // "out/model.dtsx" becomes "out/model.dtsconfig". A path with no "dtsx" in it
                    // would make the config path identical to the package path.
                    if (!string.IsNullOrEmpty(packageSavePath))
                    {
                        package.ExportConfigurationFile(packageSavePath.Replace("dtsx","dtsconfig"));
                    }
                    //Save the package to the local file system
                    if (!isPreview)
                    {
                        // Preview builds are never written to disk; only full builds are saved.
                        Microsoft.SqlServer.Dts.Runtime.Application app = new Microsoft.SqlServer.Dts.Runtime.Application();
                        // Stripping ".dtsx" and adding it back gives exactly one extension:
                        // "model" and "model.dtsx" both become "model.dtsx".
                        app.SaveToXml(packageSavePath.Replace(".dtsx","") + ".dtsx", package, null);
                    }
                    if (isExecute)
                    {
                        // The log handler receives the package, the model id and the facet name
                        // list, and is passed to Execute as the events callback.
                        LogStatisticsClass logEvenHandler = new LogStatisticsClass(package, modelId, lstFacetNames);
                        // The package runs with its own connections and variables, no log provider
                        // and no transaction. The result replaces the Failure default.
                        execResult = package.Execute(package.Connections, package.Variables, logEvenHandler, null,default(Object));

                        if (lstFacetNames != null && lstFacetNames.Count > 0)
                        {
                            // Statistics are written with the same connection string used to read
                            // the scenario, and only when facet names were collected.
                            logEvenHandler.Save(connStr);
                        }
                        
                    }

                }
                // The enum name is returned, such as "Success", "Failure", "Completion" or
                // "Canceled".
                return execResult.ToString();
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                // Only the HRESULT and the current action are passed on; GetSymbolicName can turn
                // that code back into a name.
                throw new CustomCOMException(cex.ErrorCode, customCOMException.ActionName);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // SQL errors are rethrown as the original SqlException rather than being wrapped
                // with an action name.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other error keeps only its message, paired with the name of the last action
                // that was started.
                throw new CustomException(ex.Message, customException.ActionName);
            }
            finally
            {
                // This runs on success and on failure, so a failed build also discards its queued
                // scripts.
                ExecuteSQLScriptList = null;
            }
        }

        /// <summary>
        /// Executes the package.package should be locally saved
        /// </summary>
        /// <param name="packagePath">It should contain local path of the package</param>
        /// <returns>Excution result of package</returns>
        public string ExecuteScenario(string packagePath,string packageConfigPath,List<SlnParam> paramList)
        {
            Package ssispackage;
            Microsoft.SqlServer.Dts.Runtime.Application app;
            DTSExecResult result;
            // A fresh Application object loads the saved package; no events object is supplied for
            // the load.
            app = new Microsoft.SqlServer.Dts.Runtime.Application();

            // packagePath must point at a saved .dtsx, for example one written by CreatePackage
            // with isPreview false.
            ssispackage =app.LoadPackage(packagePath,null);
            
            XmlDocument docPackageConfig = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the config file are not
            // fetched while loading.
            docPackageConfig.XmlResolver = null;
            // The same "dtsx" to "dtsconfig" replacement is used as in CreatePackage, so both
            // methods find the same file.
            docPackageConfig.Load(packageConfigPath.Replace("dtsx","dtsconfig"));
            // The XPath is taken from the document node, so it selects the Configuration children
            // of a root DTSConfiguration element.
            XmlNodeList nodesPackageConfigs = docPackageConfig.SelectNodes("DTSConfiguration/Configuration");
            foreach (SlnParam param in paramList)
            {
                foreach (XmlNode nodePackageConfig in nodesPackageConfigs)
                {
                    
                    // Each configuration entry is identified by its Path attribute. The Name
                    // property entries exported with each variable never match the comparison
                    // below.
                    string attributeValue = nodePackageConfig.Attributes["Path"].Value;
                    // An exact path match is needed. Parameter "Region" matches
                    // \Package.Variables[User::Region].Properties[Value], and its first child
                    // element's text is set to ModelValue. Parameters with no matching entry are
                    // ignored.
                    if (attributeValue == "\\Package.Variables[User::" + param.Name + "].Properties[Value]" &&
                        nodePackageConfig.ChildNodes[0]!=null)
                    {
                        nodePackageConfig.ChildNodes[0].InnerText = param.ModelValue;
                       
                    }
                }  
            }
            // The edited file is written back, so the new values remain in effect for later runs
            // as well as this one.
            docPackageConfig.Save(packageConfigPath.Replace("dtsx", "dtsconfig"));
             // Importing after the save applies the updated values to the loaded package before it
             // runs.
             ssispackage.ImportConfigurationFile(packageConfigPath.Replace("dtsx","dtsconfig"));
             string status = string.Empty;
                // The package runs with no explicit connections, variables, events or log.
                result = ssispackage.Execute();
                // For the four DTSExecResult values this chain gives the same string as
                // result.ToString().
                if (result == DTSExecResult.Success)
                {
                    status = DTSExecResult.Success.ToString();
                }
                else if (result == DTSExecResult.Failure)
                {
                    status = DTSExecResult.Failure.ToString();
                }
                else if (result == DTSExecResult.Completion)
                {
                    status = DTSExecResult.Completion.ToString();
                }
                else if (result == DTSExecResult.Canceled)
                {
                    status = DTSExecResult.Canceled.ToString();
                }

                // The status string matches the format CreatePackage returns, so callers can
                // compare the two results directly.
                return status;
            }

        /// <summary>
        /// Gets the name of the symbolic.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns></returns>
        public string GetSymbolicName(int errorCode)
        {
            string error = string.Empty;
            HResults result = new HResults();
            // Reflection lists the public fields of HResults, both static and instance ones.
            // GetValue ignores the instance argument for static fields.
            foreach (var member in result.GetType().GetFields())
            {

                // The unboxing cast only works if each field holds an int; a field of another type
                // throws an InvalidCastException. The first field with an equal value wins.
                if ((int)member.GetValue(result) == errorCode)
                {
                    error = member.Name;
                    break;

                }
            }
            // An empty string means that no field matched the given code.
            return error;
        }



    }
}
