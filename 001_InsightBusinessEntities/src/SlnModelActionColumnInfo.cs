/*
 * Describes one column tied to a model action: schema, table and column names, SQL-style type
 * facets (data type, default, nullability, maximum length, precision, radix, scale), and an alias,
 * prefix and suffix. Values arrive through one of three constructors or the setters and are stored
 * as given. DataTypeDescription then builds a type string such as "decimal(18,2)" or
 * "nvarchar(MAX)" from DataType, NumericPrecision, NumericScale and CharacterMaximumLength each
 * time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Insight.BusinessEntities
{
    public class SlnModelActionColumnInfo
    {
        #region Constructor(s)
        /// <summary>
        /// Leaves every field at its default, ids 0 and strings and nullables null, so
        /// DataTypeDescription throws until DataType is set.
        /// </summary>
        public SlnModelActionColumnInfo()
        {

        }
        /// <summary>
        /// Sets every field except prefix and suffix, which stay null.
        /// </summary>
        public SlnModelActionColumnInfo(int modelActionID, string tableSchema, string tableName, string columnName,
                              string dataType, string columnDefault, string isNullable, int? characterMaximumLength,
                              byte? numericPrecision, short? numericPrecisionRadix, int? numericScale, string aliasName)
        {
            this.modelActionID = modelActionID;
            this.tableSchema = tableSchema;
            this.tableName = tableName;
            this.columnName = columnName;
            this.dataType = dataType;
            this.columnDefault = columnDefault;
            this.isNullable = isNullable;
            this.characterMaximumLength = characterMaximumLength;
            this.numericPrecision = numericPrecision;
            this.numericPrecisionRadix = numericPrecisionRadix;
            this.numericScale = numericScale;
            this.aliasName = aliasName;
        }

        /// <summary>
        /// Same as the twelve-argument form, with prefix and suffix also set.
        /// </summary>
        public SlnModelActionColumnInfo(int modelActionID, string tableSchema, string tableName, string columnName,
                             string dataType, string columnDefault, string isNullable, int? characterMaximumLength,
                             byte? numericPrecision, short? numericPrecisionRadix, int? numericScale, string aliasName,
                             string prefix, string suffix)
        {
            this.modelActionID = modelActionID;
            this.tableSchema = tableSchema;
            this.tableName = tableName;
            this.columnName = columnName;
            this.dataType = dataType;
            this.columnDefault = columnDefault;
            this.isNullable = isNullable;
            this.characterMaximumLength = characterMaximumLength;
            this.numericPrecision = numericPrecision;
            this.numericPrecisionRadix = numericPrecisionRadix;
            this.numericScale = numericScale;
            this.aliasName = aliasName;
            this.prefix = prefix;
            this.suffix = suffix;
        }
        #endregion
        #region Private Members
        private int modelActionID;
        private string tableSchema;
        private string tableName;
        private string columnName;
        private string dataType;
        private string columnDefault;
        /// <summary>
        /// Nullability is text, not a bool, and is kept exactly as passed.
        /// </summary>
        private string isNullable;
        /// <summary>
        /// Null means no length was given; DataTypeDescription reads -1 as MAX.
        /// </summary>
        private int? characterMaximumLength;
        private byte? numericPrecision;
        private short? numericPrecisionRadix;
        private int? numericScale;
        private string aliasName;
        /// <summary>
        /// Each read of DataTypeDescription replaces this builder, so the text always matches the
        /// current fields.
        /// </summary>
        private StringBuilder dataTypeDescription;
        private string prefix;
        private string suffix;
        #endregion
        #region Public Members
        /// <summary>
        /// Returns this same instance, not a copy, so edits through it change this object.
        /// </summary>
        public SlnModelActionColumnInfo Self
        {
            get { return this; }
        }

        public int ModelActionID
        {
            get { return modelActionID; }
            set { modelActionID = value; }
        }

        public string TableSchema
        {
            get { return tableSchema; }
            set { tableSchema = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public string ColumnDefault
        {
            get { return columnDefault; }
            set { columnDefault = value; }
        }

        public string IsNullable
        {
            get { return isNullable; }
            set { isNullable = value; }
        }

        public int? CharacterMaximumLength
        {
            get { return characterMaximumLength; }
            set { characterMaximumLength = value; }
        }

        public byte? NumericPrecision
        {
            get { return numericPrecision; }
            set { numericPrecision = value; }
        }

        public short? NumericPrecisionRadix
        {
            get { return numericPrecisionRadix; }
            set { numericPrecisionRadix = value; }
        }

        public int? NumericScale
        {
            get { return numericScale; }
            set { numericScale = value; }
        }

        public string AliasName
        {
            get { return aliasName; }
            set { aliasName = value; }
        }

        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }

        public string DataTypeDescription
        {
            get
            {
                // Starts from the trimmed type name; a null DataType makes ToString throw
                // NullReferenceException here.
                dataTypeDescription = new StringBuilder(dataType.ToString().Trim());

                // The type tests are exact and case-sensitive and use the untrimmed field, so
                // "Decimal" or " decimal" gets no suffix. Missing precision or scale print as 0:
                // precision 18 with scale 2 gives "decimal(18,2)", and both null give
                // "decimal(0,0)".
                if (dataType == "decimal" || dataType == "numeric")
                {
                    dataTypeDescription.Append("(");
                    dataTypeDescription.Append(numericPrecision.GetValueOrDefault().ToString().Trim());
                    dataTypeDescription.Append(",");
                    dataTypeDescription.Append(numericScale.GetValueOrDefault().ToString().Trim());
                    dataTypeDescription.Append(")");
                }
                else if (dataType == "varchar" || dataType == "nvarchar" || dataType == "char" || dataType == "nchar")
                {
                    // For the four character types, 50 gives "varchar(50)", -1 gives
                    // "nvarchar(MAX)", and null, 0 or any other negative gives "char()"; a null
                    // length compares false in both tests.
                    dataTypeDescription.Append("(");
                    if (characterMaximumLength > 0 && characterMaximumLength != null)
                    {
                        dataTypeDescription.Append(characterMaximumLength.Value.ToString().Trim());
                    }
                    else if (characterMaximumLength == -1 && characterMaximumLength != null)
                    {
                        dataTypeDescription.Append("MAX");
                    }
                    dataTypeDescription.Append(")");
                }

                // Any other type, such as "int", comes back as the trimmed name alone.
                return dataTypeDescription.ToString();
            }
        }
        #endregion
    }
}
