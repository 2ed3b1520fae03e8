/*
 * Describes one facet in a hierarchy: its own id, a list of parent ids, so one facet may sit under
 * several parents, and a facet and action name. It also carries a SQL Server Integration Services
 * connection manager and component metadata object for that facet. Every member is a direct field
 * accessor.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Insight.BusinessEntities
{
    public class ScnFacetHierarchyInfo
    {
        int childFacetId;
        /// <summary>
        /// Null until assigned; the getter hands back the same list object, so items added by a
        /// caller change this instance.
        /// </summary>
        List<int> parentFacetId;
        string facetName;
        string actionName;
        /// <summary>
        /// Stored by reference, with no ownership or disposal handled here.
        /// </summary>
        ConnectionManager connectionManager;
        IDTSComponentMetaData90 iDTSComponentMetaData90;
        public int ChildFacetId
        {
            get { return childFacetId; }    
            set { childFacetId = value; }  
        }
        public List<int> ParentFacetId
        {
            get { return parentFacetId; }
            set { parentFacetId = value; }
        }
        public string FacetName
        {
            get { return facetName; }
            set { facetName = value; }
        }
        public ConnectionManager ConnectionManager
        {
            get { return connectionManager; }
            set { connectionManager = value; }
        }
        public IDTSComponentMetaData90 IDtsComponentMetaData90
        {
            get { return iDTSComponentMetaData90; }
            set { iDTSComponentMetaData90 = value; }
        }
        public string ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }
    }
}
