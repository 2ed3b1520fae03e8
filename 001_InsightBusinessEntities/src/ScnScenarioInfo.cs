/*
 * Gathers the data for one scenario build into one object: model and scenario ids, build start and
 * end times, and lists of facets, facet hierarchy links, facet property values, facet property and
 * facet metadata, facet levels and SlnParam parameters. Only FacetLevel creates its list on
 * demand; every other list stays null until a caller assigns one, so readers must check those for
 * null.
 */
using System;
using System.Collections.Generic;

namespace Insight.BusinessEntities
{
    public class ScnScenarioInfo
    {
        #region Member Variables
        
        private Int32 modelID;
        private Int32 scenarioID;
        private DateTime buildStartDate;
        /// <summary>
        /// Nullable while BuildStartDate is not, so the start always reads as some value
        /// (DateTime.MinValue if never set) and the end may be absent.
        /// </summary>
        private DateTime? buildEndDate;
        private List<ScnFacetInfo> lstFacet;
        private List<ScnScenarioHierarchyInfo> lstScnScenarioHierarchyInfo;
        private List<ScnScenarioPropertyInfo> scnScenarioPropertyList;
        private List<MetaFacetPropertyInfo> metaFacetPropertyList;
        private List<MetaFacetInfo> lstMetaFacetInfo;
        private List<ScnFacetHierarchyInfo> facetLevel;
        /// <summary>
        /// Exposed as ParamList; like the other lists, the getter returns the stored list itself,
        /// so adding to it through the property changes this object.
        /// </summary>
        private List<SlnParam> lstSlnParam;

        #endregion Member Variables

        #region Properties

        public List<SlnParam> ParamList
        {
            get
            {
                return lstSlnParam;
            }
            set
            {
                lstSlnParam = value;
            }
        }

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

        public Int32 ScenarioID
        {
            get
            {
                return scenarioID;
            }
            set
            {
                scenarioID = value;
            }
        }

        public DateTime BuildStartDate
        {
            get
            {
                return buildStartDate;
            }
            set
            {
                buildStartDate = value;
            }
        }

        public DateTime? BuildEndDate
        {
            get
            {
                return buildEndDate;
            }
            set
            {
                buildEndDate = value;
            }
        }

        public List<ScnFacetInfo> ScnFacetList
        {
            get
            {
                return lstFacet;
            }
            set
            {
                lstFacet = value;
            }
        }

        public List<ScnScenarioHierarchyInfo> ScnScenarioHierarchyList
        {
            get
            {
                return lstScnScenarioHierarchyInfo;
            }
            set
            {
                lstScnScenarioHierarchyInfo = value;
            }
        }

        public List<ScnScenarioPropertyInfo> ScnScenarioPropertyList
        {
            get
            {
                return scnScenarioPropertyList;
            }
            set
            {
                scnScenarioPropertyList = value;
            }
        }

        public List<MetaFacetPropertyInfo> MetaFacetPropertyList
        {
            get
            {
                return metaFacetPropertyList;
            }
            set
            {
                metaFacetPropertyList = value;
            }
        }

        public List<MetaFacetInfo> MetaFacetList
        {
            get
            {
                return lstMetaFacetInfo;
            }
            set
            {
                lstMetaFacetInfo = value;
            }
        }

        public List<ScnFacetHierarchyInfo> FacetLevel
        {
            get 
            {
                // The first read of FacetLevel allocates an empty list, and a read after it was
                // set to null allocates a new one, so this getter never returns null and a caller
                // can Add to FacetLevel without assigning it first.
                if (facetLevel == null)
                {
                    facetLevel = new List<ScnFacetHierarchyInfo>();
                }
                return facetLevel; 
            }
            set 
            { 
                facetLevel = value;
            }
        }

        #endregion Properties

    }
}
