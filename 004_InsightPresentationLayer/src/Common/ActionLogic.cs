/*
 * Turns the stored properties of one model action into a short, readable summary of its logic. The
 * constructor loads two things for the given model action ID: the action's column info, used to
 * map column names to aliases, and its logic property table, whose rows carry PropertyName and
 * PropertyValue columns. BuildActionLogic then picks one private builder from the action type
 * text. Each builder clears the shared strActionLogic field, walks the property rows, picks out a
 * few property names and appends text for them. Errors while loading or building are shown in a
 * message box and give null or an empty string instead of propagating.
 */
using System;
using System.Data;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using System.Collections.Generic;
using Insight.PresentationLayer.Properties;
using System.Windows.Forms;

namespace Insight.PresentationLayer.Common
{
    public class ActionLogic
    {
        /// <summary>
        /// Stays at its default 0 after construction, because the constructor assigns the field to
        /// itself, until a caller sets ModelID; GetParamValue passes it to the parameter lookup.
        /// </summary>
        int iModelID;
        int iModelActionID;
        int iMetaActionID;
        string strActionType;
        /// <summary>
        /// Loaded once in the constructor; it is null when the lookup threw or returned no table,
        /// and every builder then treats the action as having nothing to describe.
        /// </summary>
        DataTable dtLogicProperties;
        /// <summary>
        /// The initial empty list is replaced in the constructor by this action's column info,
        /// which GetAliasName searches.
        /// </summary>
        List<SlnModelActionColumnInfo> lstColumnInfo = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Output buffer shared by all builders; each one resets it to empty before appending, so
        /// it holds only the text of the latest build.
        /// </summary>
        string strActionLogic = string.Empty;

        /// <summary>
        /// Both business-layer objects are created per instance against the global connection
        /// string.
        /// </summary>
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

        /// <summary>
        /// ModelActionID must be set before the two loads below, since both query by it; the column
        /// info and logic properties are fetched only here, so a changed action needs a new
        /// instance to be described again.
        /// </summary>
        public ActionLogic(int iModelActionID,int iMetaActionID,string strActionType)
        {
            this.ModelActionID = iModelActionID;
            this.MetaActionID = iMetaActionID;
            this.ActionType = strActionType;
            // Assigns the field to itself, so ModelID is still 0 at this point.
            this.ModelID = iModelID;
            this.lstColumnInfo = this.objBLModelActionColumnInfo.
                GetModelActionColumnInfo(this.ModelActionID);
            this.dtLogicProperties = this.GetLogicProperties();

        }

        public int ModelID
		{
			get{ return iModelID;}
			set{ iModelID = value;}
		}

        public int ModelActionID
		{
			get{ return iModelActionID;}
			set{ iModelActionID = value;}
		}

        public int MetaActionID
		{
			get{ return iMetaActionID;}
			set{ iMetaActionID = value;}
		}

        public string ActionType
		{
			get{ return strActionType;}
			set{ strActionType = value;}
		}

        #region Private Methods

        /// <summary>
        /// Returns the first table of the business layer's result for this model action; it returns
        /// null when there is no result or no table, or after showing the message of any exception.
        /// </summary>
        private DataTable GetLogicProperties()
        {
            try
            {
                DataSet dsTemp = objBLModelActions.GetModelActionLogicProperties(this.ModelActionID);

                if (dsTemp != null && dsTemp.Tables.Count > 0)
                {
                    return dsTemp.Tables[0];
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Fetches the action's parameters in the TableName parameter group for this action and
        /// ModelID, and returns the ModelValue of the first one whose Name matches exactly and
        /// case-sensitively; it returns an empty string when none matches, or after showing the
        /// error when the lookup throws.
        /// </summary>
        private string GetParamValue(string strParamName)
        {
            string strRetValue = string.Empty;
            try
            {
                List<SlnParam> lstParams = objBLModelActions.GetActionParameters(this.ModelActionID,this.ModelID,(int)CommonCode.ParamGroupName.TableName);
                foreach (SlnParam param in lstParams)
                {
                    if (param.Name == strParamName)
                    {
                        strRetValue = param.ModelValue;
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return strRetValue;
            }

            return strRetValue;
        }

        /// <summary>
        /// Returns the trimmed AliasName of the first column-info entry whose trimmed ColumnName
        /// equals the trimmed input under culture-sensitive comparison. For example, 'Amt '
        /// matching ColumnName 'Amt' with alias ' Amount' gives 'Amount'. An unknown column or a
        /// null alias gives an empty string, which callers still append.
        /// </summary>
        private string GetAliasName(string strColumnName)
        {
            string strRetValue = string.Empty;
            if (lstColumnInfo.Count > 0)
            {
                SlnModelActionColumnInfo info = lstColumnInfo.Find(info1 => info1.ColumnName.Trim().CompareTo(strColumnName.Trim()) == 0);
                if (info != null && info.AliasName != null)
                {
                    strRetValue = info.AliasName.Trim();
                }
            }

            return strRetValue;
        }

        private string BuildOleDBSourceLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strDisplayName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "TableViewName")
                    {
                        strDisplayName = row["PropertyDisplayName"].ToString();
                        this.strActionLogic = this.strActionLogic + "Table";
                        this.strActionLogic = this.strActionLogic + " : ";
                        strTemp = row["PropertyValue"].ToString();
                        // Package-variable references stored as 'User::Name' are shown in the
                        // '@Name' form.
                        strTemp = strTemp.Replace("User::", "@");
                        this.strActionLogic = this.strActionLogic + strTemp;
                        this.strActionLogic = this.strActionLogic + ";";
                    }
                    else if (strPropertyName == "ConnectionName")
                    {
                        this.strActionLogic = this.strActionLogic + "Connection";
                        this.strActionLogic = this.strActionLogic + " : ";
                        strTemp = row["PropertyValue"].ToString();
                        this.strActionLogic = this.strActionLogic + strTemp;
                        this.strActionLogic = this.strActionLogic + ";";
                    }
                    else if (strPropertyName == "ColumnName")
                    {
                        // ColumnName values are appended as stored, with no label and no separator
                        // other than the per-row space.
                        strTemp = row["PropertyValue"].ToString();
                        this.strActionLogic = this.strActionLogic + strTemp;
                    }

                    this.strActionLogic = this.strActionLogic + " ";
                }
            }

            return this.strActionLogic;
        }

        private string BuildDestinationLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strDisplayName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "DestinationTableName")
                    {
                        this.strActionLogic = this.strActionLogic + "Table";
                        this.strActionLogic = this.strActionLogic + " : ";
                        strTemp = row["PropertyValue"].ToString();
                        strTemp = strTemp.Replace("User::", "@");
                        this.strActionLogic = this.strActionLogic + strTemp;
                        this.strActionLogic = this.strActionLogic + ";";
                    }
                    else if (strPropertyName == "DestinationConnectionName")
                    {
                        this.strActionLogic = this.strActionLogic + "Connection";
                        this.strActionLogic = this.strActionLogic + " : ";
                        strTemp = row["PropertyValue"].ToString();
                        this.strActionLogic = this.strActionLogic + strTemp;
                        this.strActionLogic = this.strActionLogic + ";";
                    }
                    else if (strPropertyName == "TruncateTable")
                    {
                        this.strActionLogic = this.strActionLogic + "Truncate";
                        this.strActionLogic = this.strActionLogic + " : ";
                        strTemp = row["PropertyValue"].ToString();
                        this.strActionLogic = this.strActionLogic + strTemp;
                        this.strActionLogic = this.strActionLogic + ";";
                    }

                    this.strActionLogic = this.strActionLogic + " ";
                }
            }

            return this.strActionLogic;
        }

        /// <summary>
        /// Each SortedColumn value is a ';'-separated list of 'column|direction' entries; direction
        /// 0 puts the column's alias into ASC(...), direction 1 puts it into DESC(...), and any
        /// other number is dropped. For example, 'Id|0;Name|1;Date|0' with aliases I, N and D gives
        /// ' ASC(I,D) DESC(N)'. An entry without '|' makes sortInfo[1] throw
        /// IndexOutOfRangeException, which BuildActionLogic catches and reports.
        /// </summary>
        private string BuildSortLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                // Both lists start with their opening parenthesis; the bASC and bDESC flags, not
                // the string lengths, decide whether each list is emitted.
                string strASC = "ASC" + "(";
                bool bASC = false;
                string strDESC = "DESC" + "(";
                bool bDESC = false;

                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strTemp = string.Empty;
                    int Value = -1;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "SortedColumn")
                    {
                        strTemp = row["PropertyValue"].ToString();

                        string[] strSortArray = strTemp.Trim().Split(new char[] { ';' });
                        foreach (string strSortCol in strSortArray)
                        {
                            string[] sortInfo = strSortCol.Split(new char[] { '|' });

                            if ((sortInfo[1] != null && sortInfo[1] != string.Empty) 
                                 && (sortInfo[0] != null && sortInfo[0] != string.Empty))
                            {
                                Value = -1;
                                // When the direction text is not a number, TryParse sets Value to
                                // 0, so such an entry goes into the ASC list.
                                int.TryParse(sortInfo[1],out Value);
                             
                                string aliasName = GetAliasName(sortInfo[0].ToString());
                                if (Value == 0)
                                {
                                    strASC = strASC + aliasName;
                                    strASC = strASC + ",";
                                    bASC = true;
                                }
                                else if (Value == 1)
                                {
                                    strDESC = strDESC + aliasName;
                                    strDESC = strDESC + ",";
                                    bDESC = true;
                                }
                            }
                        }
                        // Since each string always holds at least its opening text, this step
                        // always runs: it strips the trailing comma (or the '(' of a list with no
                        // entries) and closes the list, and the flags below leave out lists that
                        // received no entries.
                        if (strDESC.Length > 0)
                        {
                            strDESC = strDESC.Remove(strDESC.Length - 1, 1);
                            strDESC = strDESC + ")";
                        }

                        if (strASC.Length > 0)
                        {
                            strASC = strASC.Remove(strASC.Length - 1, 1);
                            strASC = strASC + ")";
                        }
                    }
                }

                // ASC is always written before DESC, whatever the entry order, and each is
                // preceded by a space.
                if (bASC)
                {
                    this.strActionLogic = this.strActionLogic + " " + strASC;
                }

                if (bDESC)
                {
                    this.strActionLogic = this.strActionLogic + " " + strDESC;
                }
            }

            return this.strActionLogic;
        }

        /// <summary>
        /// Each AggregateColumn value is a ';'-separated list of 'column|function' entries, each
        /// rendered as function(column) and joined by commas; entries with an empty part are
        /// skipped. For example, 'Amount|SUM;Qty|COUNT' gives 'SUM(Amount),COUNT(Qty) '.
        /// </summary>
        private string BuildAggregateLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "AggregateColumn")
                    {
                        strTemp = row["PropertyValue"].ToString();

                        string[] strAggrArray = strTemp.Trim().Split(new char[] { ';' });
                        foreach (string strAggr in strAggrArray)
                        {
                            string[] aggrInfo = strAggr.Split(new char[] { '|' });

                            if ((aggrInfo[1] != null && aggrInfo[1] != string.Empty)
                                 && (aggrInfo[0] != null && aggrInfo[0] != string.Empty))
                            {
                                this.strActionLogic = this.strActionLogic + aggrInfo[1].ToString();
                                this.strActionLogic = this.strActionLogic + "(" + aggrInfo[0].ToString() + ")";
                                this.strActionLogic = this.strActionLogic + ",";
                            }
                        }

                        // Drops the last character, normally the comma after the final rendered
                        // entry.
                        this.strActionLogic = this.strActionLogic.Remove(this.strActionLogic.Length - 1, 1);
                    }

                    // Every row, matching or not, adds one trailing space.
                    this.strActionLogic = this.strActionLogic + " ";
                }
            }

            return this.strActionLogic;
        }

        /// <summary>
        /// Replaces each ';'-separated column of a ColumnName row with its alias and joins the
        /// aliases with ';'. For example, 'A;B' with aliases X and Y builds 'X;Y; ', which the trim
        /// and removal below turn into 'X;Y'.
        /// </summary>
        private string BuildUnionAllLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "ColumnName")
                    {
                        strTemp = row["PropertyValue"].ToString();

                        string[] strCols = strTemp.Trim().Split(new char[] { ';' });
                        string strAlias;
                        foreach (string column in strCols)
                        {
                            strAlias = GetAliasName(column);

                            this.strActionLogic = this.strActionLogic + strAlias + ";";
                        }
                    }
                    this.strActionLogic = this.strActionLogic + " ";
                }
            }
            // Trim removes the per-row spaces at both ends, then the last character, the trailing
            // ';' after the final alias, is removed.
            if (this.strActionLogic.Length > 0)
            {
                this.strActionLogic = this.strActionLogic.Trim();
                this.strActionLogic = this.strActionLogic.Remove(this.strActionLogic.Length - 1);
            }

            return this.strActionLogic;
        }

        /// <summary>
        /// A JoinType row renders as 'Type : ' plus the enum's string value. A JoinColumn row
        /// renders its ';'-separated 'left|right' pairs as '(left=right)' joined by ' AND '; for
        /// example, 'a|b;c|d' gives 'Join : (a=b) AND (c=d)'. Each row then adds two spaces.
        /// </summary>
        private string BuildJoinLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "JoinType")
                    {
                        this.strActionLogic = this.strActionLogic + "Type";
                        this.strActionLogic = this.strActionLogic + " : ";

                        strTemp = row["PropertyValue"].ToString();
                        // The stored value is the JoinType's numeric value; Convert.ToInt32 throws
                        // on non-numeric text, which BuildActionLogic reports, and a null string
                        // value leaves only the 'Type : ' label.
                        string strEnumValue =
                            StringValueAttribute.GetEnumStringValue(typeof(JoinType), Convert.ToInt32(strTemp));
                        if (strEnumValue != null)
                        {
                            this.strActionLogic = this.strActionLogic + strEnumValue;
                        }
                    }

                    if (strPropertyName == "JoinColumn")
                    {
                        strTemp = row["PropertyValue"].ToString();

                        string[] strJoinArray = strTemp.Trim().Split(new char[] { ';' });
                        int count = 0;

                        this.strActionLogic = this.strActionLogic + "Join";
                        this.strActionLogic = this.strActionLogic + " : ";

                        foreach (string strJoinCol in strJoinArray)
                        {
                            string[] joinInfo = strJoinCol.Split(new char[] { '|' });

                            if ((joinInfo[1] != null && joinInfo[1] != string.Empty)
                                 && (joinInfo[0] != null && joinInfo[0] != string.Empty))
                            {
                                this.strActionLogic = this.strActionLogic + "(" + joinInfo[0].ToString() + "="
                                    + joinInfo[1].ToString() + ")";
                            }

                            // The separator is added after every entry except the last by position
                            // in the array, whether or not that entry produced text.
                            count = count + 1;
                            if (count < strJoinArray.Length)
                            {
                                this.strActionLogic = this.strActionLogic + " AND ";
                            }
                        }
                    }

                    this.strActionLogic = this.strActionLogic + "  ";
                }
            }

            return this.strActionLogic;
        }

        /// <summary>
        /// FilterCriteria entries are separated by ';' and split on '|'; the first token is ignored
        /// and tokens 1 to 3 are shown as '(t1 t2 t3 )'. For example, 'x|Price|&gt;|10' gives
        /// '(Price &gt; 10 ) '. An entry with fewer than four tokens throws on the index, and
        /// BuildActionLogic catches it.
        /// </summary>
        private string BuildFilterLogic()
        {
            this.strActionLogic = string.Empty;

            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "FilterCriteria")
                    {
                        strTemp = row["PropertyValue"].ToString();
                        if (strTemp != null)
                        {
                            string[] strFilterCriteriaArray = strTemp.Split(new char[] { ';' });
                            if (strFilterCriteriaArray != null && strFilterCriteriaArray.Length > 0)
                            {
                                foreach (string filterCriteria in strFilterCriteriaArray)
                                {
                                    string[] strTokenArray = filterCriteria.Split(new char[] { '|' });
                                    string strActualFilterCriteria = string.Empty;

                                    strActualFilterCriteria += "(";

                                    if (strTokenArray[1] != null)
                                    {
                                        strActualFilterCriteria += strTokenArray[1];
                                    }

                                    if (strTokenArray[2] != null)
                                    {
                                        strActualFilterCriteria += " " + strTokenArray[2];
                                    }

                                    if (strTokenArray[3] != null)
                                    {
                                        strActualFilterCriteria += " " + strTokenArray[3];
                                    }

                                    strActualFilterCriteria += " )";

                                    this.strActionLogic = this.strActionLogic + strActualFilterCriteria + " ";
                                }
                            }
                        }
                    }
                    else
                    {
                        if (strPropertyName == "RegExColName")
                        {
                            // Assigns rather than appends, so it discards any text built so far; a
                            // RegEx row has to come after its RegExColName row or its pattern is
                            // overwritten. For example, 'Code' followed by '^[A-Z]+$' gives 'Code
                            // = ^[A-Z]+$'.
                            this.strActionLogic = row["PropertyValue"].ToString() + " = ";
                        }

                        if (strPropertyName == "RegEx")
                        {
                            this.strActionLogic = this.strActionLogic + row["PropertyValue"].ToString();
                        }
                    }


                }
            }

            return this.strActionLogic;
        }

        /// <summary>
        /// Entries are split on the whole "[##]" string, so '[', '#' and ']' may appear inside
        /// an expression. Only entries whose second part is "True" and whose last part is not
        /// blank are shown, as "(expr) as (name)".
        /// </summary>
        private string BuildDerivedFieldLogic()
        {
            this.strActionLogic = string.Empty;
            if (this.dtLogicProperties != null && this.dtLogicProperties.Rows.Count > 0)
            {
                foreach (DataRow row in this.dtLogicProperties.Rows)
                {
                    string strPropertyName = string.Empty;
                    string strTemp = string.Empty;

                    strPropertyName = row["PropertyName"].ToString();
                    if (strPropertyName == "SSISExp")
                    {
                        strTemp = row["PropertyValue"].ToString();

                        string[] strDerivedFieldArray = strTemp.Split(new string[] { "[##]" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string derivedField in strDerivedFieldArray)
                        {
                            // Token 0 is ignored, token 2 is the expression and the last token is
                            // the name, so 'x|True|A + B|Total' renders as '(A + B) as (Total)  ';
                            // an entry with fewer than three tokens throws on the index.
                            string[] strTokenArray = derivedField.Split(new char[] { '|' });

                            string strDerivedFieldAS = string.Empty;

                            if (strTokenArray[1] != null && strTokenArray[1].Trim() == Boolean.TrueString)
                            {
                                if (strTokenArray[strTokenArray.Length - 1] != null)
                                {
                                    strDerivedFieldAS = strTokenArray[strTokenArray.Length - 1].Trim();
                                }

                                if(strDerivedFieldAS != string.Empty)
                                {
                                    this.strActionLogic = this.strActionLogic + "(" + strTokenArray[2] + ")";
                                    this.strActionLogic = this.strActionLogic + " as ";
                                    this.strActionLogic = this.strActionLogic + "(" + strDerivedFieldAS + ")";
                                    this.strActionLogic = this.strActionLogic + "  ";
                                }
                            }
                        }
                    }
                }
            }

            return this.strActionLogic;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Dispatches on the exact, case-sensitive action type text; an empty, null or unrecognised
        /// type gives an empty string. Any exception from a builder is shown in a message box and
        /// an empty string is returned, so callers never receive partly built text.
        /// </summary>
        public string BuildActionLogic()
        {
            string strRetLogic = string.Empty;
            try
            {
                if (this.ActionType == string.Empty)
                    return string.Empty;
                switch (this.ActionType)
                {
                    case "GetSource - OLE DB":
                        strRetLogic = this.BuildOleDBSourceLogic();
                        break;

                    case "Model Destination":
                        strRetLogic = this.BuildDestinationLogic();
                        break;

                    case "Sort":
                        strRetLogic = this.BuildSortLogic();
                        break;

                    case "Filter":
                        strRetLogic = this.BuildFilterLogic();
                        break;

                    case "Aggregate":
                        strRetLogic = this.BuildAggregateLogic();
                        break;

                    case "Join":
                        strRetLogic = this.BuildJoinLogic();
                        break;

                    case "Union All":
                        strRetLogic = this.BuildUnionAllLogic();
                        break;

                    case "Derived Column":
                        strRetLogic = this.BuildDerivedFieldLogic();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }

            return strRetLogic;
        }
        #endregion
    }
}
