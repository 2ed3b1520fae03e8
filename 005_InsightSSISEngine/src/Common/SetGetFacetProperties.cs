/*
 * Copies scenario-specific values onto a facet object's public properties by reflection.
 * SetProperties first collects the facet's property names and types, then takes the metadata
 * properties defined for the facet's FacetID and the scenario values stored for its ScnFacetID.
 * For each metadata property that the object really has and that has a scenario value, it converts
 * the value to the property's type and assigns it. Metadata properties with no scenario value, or
 * with no matching property on the object, are skipped, so those properties keep their current
 * values.
 */
namespace Insight.SSISEngine.Common
{
    #region USING STATEMENTS...
    using Insight.BusinessEntities;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    
    #endregion

    #region CLASS - SetGetFacetProperities
    /// <summary>
    /// Class for Facet properties
    /// </summary>
    public class SetGetFacetProperties
    {
        /// <summary>
        /// Get Properities
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        ///
        private Dictionary<string, Type> GetProperties(object target)
        {
            // Only public properties, static and instance, are returned. Names become dictionary
            // keys, so Add throws if two of them share a name.
            PropertyInfo[] properties = target.GetType().GetProperties();
            Dictionary<string, Type> propDictionary = new Dictionary<string, Type>();

            foreach (PropertyInfo property in properties)
            {
                propDictionary.Add(property.Name, property.PropertyType);

            }
            return propDictionary;
        }

        /// <summary>
        /// Sets the custom property form the metadata
        /// </summary>
        /// <param name="facet"></param>
        /// <param name="scnFacetInfo"></param>
        /// <param name="scnScenarioInfo"></param>
        public void SetProperties(object facet, ScnFacetInfo scnFacetInfo, ScnScenarioInfo scnScenarioInfo)
        {
            Dictionary<string, Type> propDictionary = GetProperties(facet);

            // The scenario values are filtered by the scenario facet ID, while the metadata list
            // below is filtered by the facet definition ID. The two lists are joined later on
            // FacetPropertyID.
            List<ScnScenarioPropertyInfo> lstScnScenarioPropertyInfo = scnScenarioInfo.ScnScenarioPropertyList.FindAll(delegate(ScnScenarioPropertyInfo info) { return info.ScnFacetID == scnFacetInfo.ScnFacetID; });
            List<MetaFacetPropertyInfo> lstMetaFacetPropertyInfo = scnScenarioInfo.MetaFacetPropertyList.FindAll(delegate(MetaFacetPropertyInfo metaFacetProperty) { return metaFacetProperty.FacetID == scnFacetInfo.FacetID; });
            Type propertyType;
            ScnScenarioPropertyInfo objScnScenarioPropertyInfo;
            foreach (MetaFacetPropertyInfo objMetaFacetPropertyInfo in lstMetaFacetPropertyInfo)
            {
                // A metadata property that the object lacks is ignored rather than reported.
                if (propDictionary.ContainsKey(objMetaFacetPropertyInfo.PropertyName))
                {
                    propertyType = propDictionary[objMetaFacetPropertyInfo.PropertyName];
                    objScnScenarioPropertyInfo = lstScnScenarioPropertyInfo.Find(delegate(ScnScenarioPropertyInfo info) { return info.FacetPropertyID == objMetaFacetPropertyInfo.FacetPropertyID; });
                    if (objScnScenarioPropertyInfo != null)
                    {
                        // Converts the stored value to the property's type, for example "30" to
                        // the int 30 for an Int32 property. A value that cannot be converted
                        // throws here, before any assignment is made for this property.
                        object value = Convert.ChangeType(objScnScenarioPropertyInfo.PropertyValue, propertyType);
                        // The lookup uses both name and type, so it finds the same property whose
                        // type was recorded in propDictionary.
                        PropertyInfo pro = facet.GetType().GetProperty(objMetaFacetPropertyInfo.PropertyName, propertyType);
                        pro.SetValue(facet, value, BindingFlags.Default, null, null, null);
                    }
                }
            }
        }
    }
    #endregion
}
