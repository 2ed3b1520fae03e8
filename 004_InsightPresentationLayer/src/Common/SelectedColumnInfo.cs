/*
 * Wraps one SlnModelActionColumnInfo with selection and change flags so that a column can sit in a
 * bound source list or selected-items list. Name, alias and data type are read straight through to
 * the wrapped column info, so ColumnInfo must be set before those properties are used. Only
 * IsSelected raises PropertyChanged. The new, deleted, modified and deleted-from-table flags are
 * plain fields that callers set and read. Editing AliasName can mark the column as modified,
 * depending on a static flag of uCtrlGetSource.
 */
using System;
using System.Linq;
using System.Text;
using Insight.BusinessEntities;
using System.ComponentModel;

namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// Binds information between Source list and Selected Items list
    /// </summary>
    [Serializable]
    public class SelectedColumnInfo : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Marked NonSerialized, so binary serialization does not write it and a deserialized
        /// instance starts with it false.
        /// </summary>
        [NonSerialized]
        private bool isSelected;
        private bool isNew = false;
        private bool isDeleted = false;
        private bool isModified = false;

        /// <summary>
        /// Also NonSerialized, so after binary deserialization it is null until assigned, and the
        /// pass-through properties below read it directly.
        /// </summary>
        [NonSerialized]
        private SlnModelActionColumnInfo columnInfo;
        private string columnName;
        /// <summary>
        /// Scratch buffer that is rebuilt on every DataType read and keeps no state between calls.
        /// </summary>
        private StringBuilder dataTypeDescription;
        private bool isDeletedFromTable = false;

        #endregion

        #region .TORS

        public SelectedColumnInfo()
        {

        }

        /// <summary>
        /// Assigns through the properties, so setting IsSelected raises PropertyChanged, though no
        /// handler can be attached yet.
        /// </summary>
        public SelectedColumnInfo(bool isSelected, SlnModelActionColumnInfo
            columnInfo)
        {
            this.IsSelected = isSelected;
            this.ColumnInfo = columnInfo;
        }

        #endregion

        [System.ComponentModel.Browsable(true)]
        public Boolean IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                // Raised after the field is stored, so handlers that read IsSelected see the new
                // value. It is raised even when the value did not change.
                NotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Flag whether the selected column is newly added to the view.
        /// </summary>
        public Boolean IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }

        /// <summary>
        /// Flag whether the selected column is deleted from the view.
        /// </summary>
        public Boolean IsDeleted
        {
            get
            {
                return isDeleted;
            }
            set
            {
                isDeleted = value;
            }
        }

        /// <summary>
        /// Flag whether the selected column has been modified.
        /// </summary>        
        public Boolean IsModified
        {
            get
            {
                return isModified;
            }
            set
            {
                isModified = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Bindable(true)]
        public SlnModelActionColumnInfo ColumnInfo
        {
            get
            {
                return columnInfo;
            }
            set
            {
                columnInfo = value;
            }
        }

        public String ColumnName
        {
            get
            {
                return this.columnInfo.ColumnName;
            }
        }

        public String DataType
        {
            get
            {
                // Starts from the trimmed type name, then appends a size suffix for sized types.
                // Any other type comes back as the bare name.
                dataTypeDescription = new StringBuilder(this.columnInfo.DataType.ToString().Trim());

                // The stored type name is compared untrimmed and case-sensitively, so only these
                // exact lowercase spellings get a suffix.
                if ((this.columnInfo.DataType == "numeric") || (this.columnInfo.DataType == "decimal"))
                {
                    dataTypeDescription.Append("(");
                    // Precision is written before scale. Precision 18 and scale 2 give
                    // "numeric(18,2)". Both values must be present, or .Value throws.
                    dataTypeDescription.Append(this.columnInfo.NumericPrecision.Value.ToString().Trim());
                    dataTypeDescription.Append(",");
                    dataTypeDescription.Append(this.columnInfo.NumericScale.Value.ToString().Trim());
                    dataTypeDescription.Append(")");
                }
                else if ((this.columnInfo.DataType == "varchar") || (this.columnInfo.DataType == "nvarchar")
                      || (this.columnInfo.DataType == "char") || (this.columnInfo.DataType == "nchar"))
                {
                    dataTypeDescription.Append("(");
                    // A positive length is written as is, so nvarchar with 50 gives
                    // "nvarchar(50)". A length of -1 gives "nvarchar(max)", and null or 0 leaves
                    // empty parentheses, giving "nvarchar()".
                    if ((this.columnInfo.CharacterMaximumLength ?? 0) > 0)
                    {
                        dataTypeDescription.Append(this.columnInfo.CharacterMaximumLength.Value.ToString().Trim());
                    }
                    else if (this.columnInfo.CharacterMaximumLength == -1)
                    {
                        dataTypeDescription.Append("max");
                    }
                    dataTypeDescription.Append(")");
                }


                return dataTypeDescription.ToString();
            }
        }

        public String AliasName
        {
            get
            {
                return this.columnInfo.AliasName;
            }
            set
            {
                // While the static IsPrefixSuffix flag of uCtrlGetSource is true, the alias is
                // stored without touching IsModified. Otherwise a differing value sets IsModified,
                // and this setter never clears it.
                if (!Insight.PresentationLayer.UserControls.uCtrlGetSource.IsPrefixSuffix)
                {
                    if (this.columnInfo.AliasName != value)
                    {
                        this.IsModified = true;
                    }
                }
                // The wrapped column info is updated in every case, so the new alias is also
                // visible through ColumnInfo.
                this.columnInfo.AliasName = value;
            }
        }

        public bool IsDeletedFromTable
        {
            get
            {
                return isDeletedFromTable;
            }
            set
            {
                isDeletedFromTable = value;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            // With no subscribers the event field is null, so this check keeps the raise from
            // invoking a null delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion      
    }
}
