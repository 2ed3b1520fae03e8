/*
 * Records one parent-child link between two scenario facets within a model, as a model id plus
 * child and parent facet ids; ScnScenarioInfo holds a list of these in ScnScenarioHierarchyList.
 */
using System;

namespace Insight.BusinessEntities
{
    public class ScnScenarioHierarchyInfo
    {
        #region Member Variables

        private Int32 modelID;
        /// <summary>
        /// Facet ids are Int64 while ModelID is Int32, so facet ids may exceed the Int32 range.
        /// </summary>
        private Int64 childScnFacetID;
        private Int64 parentScnFacetID;

        #endregion Member Variables

        #region Properties

        public Int32 ModelID
        {
            get
            {
                return modelID;
            }
            set
            {
                modelID = value;
            }
        }

        public Int64 ChildScnFacetID
        {
            get
            {
                return childScnFacetID;
            }
            set
            {
                childScnFacetID = value;
            }
        }

        public Int64 ParentScnFacetID
        {
            get
            {
                return parentScnFacetID;
            }
            set
            {
                parentScnFacetID = value;
            }
        }

        #endregion Properties
    }
}
