/*
 * Row types for column grids. ColumnList holds a source column, the output name given to it and a
 * selection flag. It marks itself modified when the output name changes while the join control is
 * not in prefix/suffix mode. DerivedFieldColumns carries a derived column's alias, column, data
 * type, expression text, schema details and expression object. Both are plain holders whose values
 * come from the code that fills them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;

namespace Insight.PresentationLayer.UserControls
{
    #region ColumnList Class

    /// <summary>
    /// Lists the Columns and its Attributes for the Grid
    /// </summary>
    public class ColumnList
    {
        private bool isSelected;
        private bool isModified;
        private string sourceColumn = string.Empty;
        private string outputColumn = string.Empty;

        /// <summary>
        /// Assigns the fields directly rather than through OutputColumn's setter, so a newly built
        /// row starts with IsModified false.
        /// </summary>
        public ColumnList(string sColumn, string oColumn, bool selected)
        {
            sourceColumn = sColumn;
            outputColumn = oColumn;
            isSelected = selected;
        }

        public string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value; }
        }

        public string OutputColumn
        {
            get { return outputColumn; }
            set
            {
                // IsModified is raised only when uCtrlJoin's static IsPrefixSuffix is false and
                // the new text differs. For example, changing Name to CustName sets it, but the
                // same change while IsPrefixSuffix is true leaves it unchanged. The flag is never
                // cleared here, and the new value is stored in every case.
                if (!uCtrlJoin.IsPrefixSuffix)
                    if (outputColumn != value)
                        IsModified = true;
                outputColumn = value;
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }
        public bool IsModified
        {
            get { return isModified; }
            set { isModified = value; }
        }
    }
    #endregion
    #region DerivedColumns Class
    public class DerivedFieldColumns
    {
        private string strAliasName;
        private string strColumnName;
        private string strDataType;
        private string strExpres;
        private int iColNumber;
        private bool bCanDelete;
        private bool bExpMode;
        private string columnDefault;
        /// <summary>
        /// Kept as text, in the YES or NO form of IS_NULLABLE, not as a bool.
        /// </summary>
        private string isNullable;
        /// <summary>
        /// These nullable types match the SQL types of the same INFORMATION_SCHEMA.COLUMNS fields:
        /// int, tinyint, smallint and int. Values from there fit without conversion, and null means
        /// not applicable, for example no length for an int column.
        /// </summary>
        private int? characterMaximumLength;
        private byte? numericPrecision;
        private short? numericPrecisionRadix;
        private int? numericScale;
        private string strEllipse;
        private SlnActionExpression objExp;

        #region Properties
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
        /// <summary>
        /// These DefaultValue attributes inform designers only. A new instance still starts with
        /// CanDelete and ExpMode false, ColumnNumber 0, and Expression and Ellipse null.
        /// </summary>
        [DefaultValue(false)]
        public bool CanDelete
        {
            get { return bCanDelete; }
            set { bCanDelete = value; }
        }
        public string AliasName
        {
            get { return strAliasName; }
            set { strAliasName = value; }
        }
        public string ColumnName
        {
            get { return strColumnName; }
            set { strColumnName = value; }
        }
        public string DataType
        {
            get { return strDataType; }
            set { strDataType = value; }
        }

        [DefaultValue("")]
        public string Expression
        {
            get { return strExpres; }
            set { strExpres = value; }
        }

        [DefaultValue(1)]
        public int ColumnNumber
        {
            get { return iColNumber; }
            set { iColNumber = value; }
        }
        [DefaultValue(true)]
        public bool ExpMode
        {
            get { return bExpMode; }
            set { bExpMode = value; }
        }

        [DefaultValue("...")]
        public string Ellipse
        {
            get { return strEllipse; }
            set { strEllipse = value; }
        }

        /// <summary>
        /// Held alongside the Expression string. Nothing in this class keeps the two in step.
        /// </summary>
        public SlnActionExpression ColumnExpr
        {
            get { return objExp; }
            set { objExp = value; }
        }
        #endregion
    }
    #endregion
}
