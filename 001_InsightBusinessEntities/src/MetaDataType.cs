/*
 * Describes one data type entry: an id, the type name, whether it is supported, an optional byte
 * type id and a NullExp string. SlnParam keeps an instance of it and copies its DataType name into
 * its own dataType field when one is assigned.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaDataType
    {
        #region Member Variables

        private Int32 id;
        private string dataType;
        private bool isSupported;
        /// <summary>
        /// Nullable byte, so a type id from 0 to 255 may be set or left absent; it is null on a new
        /// instance.
        /// </summary>
        private byte? typeId;
        private string nullExp;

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

        public string DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }

        public bool IsSupported
        {
            get
            {
                return isSupported;
            }
            set
            {
                isSupported = value;
            }
        }

        public byte? TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
            }
        }

        public string NullExp
        {
            get
            {
                return nullExp;
            }
            set
            {
                nullExp = value;
            }
        }

        #endregion Properties

    }
}
