/*
 * Holds one setting record as plain get/set properties: a numeric id, a name, a value list and a
 * default value, both kept as single strings, and the id of a group it belongs to. No property
 * checks or converts its input, so any splitting of the value list is left to callers.
 */
using System;

namespace Insight.BusinessEntities.Meta
{
    public class MetaSetting
    {

        #region Member Variables

        /// <summary>
        /// Id and GroupId read as 0 on a new instance, and the three strings read as null until
        /// set.
        /// </summary>
        private Int32 id;
        private string name;
        private string valueList;
        private string defaultValue;
        private Int32 groupId;

        #endregion Member Variables

        #region Properties

        public Int32 Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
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

        public string ValueList
        {
            get
            {
                return valueList;
            }
            set
            {
                valueList = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        public Int32 GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }

        #endregion Properties

    }
}
