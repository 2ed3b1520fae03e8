/*
 * Runs a modal dialog that builds a derived-column expression, either from rows of built-in
 * function parameters or as free text, and passes the result to the owning uCtrlDerivedField. The
 * caller must call SetColumnInfo before InitializeFuncMeta, because the metadata is requested by
 * strColType. InitializeFuncMeta loads one row per function parameter into lstFuncInfo and the
 * distinct names into lstFuncNames. On Load a saved expression is either parsed back into each
 * row's InputVal or shown as text, and expHlp displays the parameter rows in tblPanel. Add and
 * Save turn the rows into text with BuildExpression, which uses BuildTypesExpression for DT_ type
 * arguments; Save then calls UpdateExpressionForColumn and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer
{
    public partial class frmExpBuilder : Form
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="frmExpBuilder"/> class.
        /// </summary>
        public frmExpBuilder()
        {
            InitializeComponent();
            // CancelButton made btnCancel's DialogResult Cancel, which would close the modal
            // form even when btnCancel_Click keeps it open.
            this.btnCancel.DialogResult = DialogResult.None;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the column info.
        /// </summary>
        /// <param name="strColName">Name of the column.</param>
        /// <param name="strColType">Type of the string col.</param>
        /// <param name="iModelActionID">The i model action ID.</param>
        /// <param name="lstCols">The LST cols.</param>
        public void SetColumnInfo(string strColName, string strColType, int iModelActionID, List<string> lstCols)
        {
            // The read-only boxes and the private fields get the same values; Load does nothing
            // unless both fields are non-empty.
            this.txtColumnName.Text = this.strColName = strColName;
            this.txtColumnType.Text = this.strColType = strColType;
            this.iModelActionID = iModelActionID;

            // The conversion map is fetched only when uCtrlRef is already assigned; otherwise
            // dicDataTypes keeps its previous value, and CONVERT lookups may find nothing.
            if (uCtrlRef != null)
            {
                dicDataTypes = uCtrlRef.GetDataTypesForConvert(strColType);
            }

            // A copy is kept, so later changes to the caller's list do not reach this form; a null
            // lstCols makes the List constructor throw.
            lstColNames = new List<string>(lstCols);
        }

        /// <summary>
        /// Initializes the function meta.
        /// </summary>
        /// <param name="bMode">The b mode.</param>
        /// <param name="bIsNewColumn">if set to <c>true</c> [b is new column].</param>
        /// <returns></returns>
        public bool InitializeFuncMeta(Common.EditModes bMode, bool bIsNewColumn)
        {
            try
            {
                BLExpressions objBLExpressions =
                    new BLExpressions(GlobalVariables.InsightConnString);

                // Each returned row describes one parameter of one function, so a three-parameter
                // function yields three rows that share Name and FunctionID.
                this.dtFuncMeta = objBLExpressions.GetExpressionInfo(strColType);
                this.bIsNewColumn = bIsNewColumn;

                // A null table reports failure and leaves lstFuncInfo unchanged.
                if (this.dtFuncMeta == null)
                {
                    return false;
                }
                else
                {
                    FunctionInfo objFuncInfo;
                    int iFuncID;
                    bool bVal;

                    foreach (DataRow objRow in this.dtFuncMeta.Rows)
                    {
                        objFuncInfo = new FunctionInfo();

                        objFuncInfo.DataType = objRow["DataType"].ToString();

                        // A FunctionID that does not parse leaves iFuncID at 0, because TryParse
                        // writes 0 on failure.
                        int.TryParse(objRow["FunctionID"].ToString(), out iFuncID);
                        objFuncInfo.FuncID = iFuncID;

                        objFuncInfo.FuncName = objRow["Name"].ToString();

                        objFuncInfo.FuncDescritpion = objRow["Description"].ToString();

                        objFuncInfo.Param = objRow["ParamName"].ToString();
                        objFuncInfo.ParamDataType = objRow["ParamDataType1"].ToString();
                        objFuncInfo.ParamDesc = objRow["ParamDescription"].ToString();
                        objFuncInfo.ParamDispType = objRow["ParamDisplayType"].ToString();

                        if (objRow["ReturnType"] != null)
                        {
                            objFuncInfo.FuncReturnType = objRow["ReturnType"].ToString();
                        }
                        else
                        {
                            objFuncInfo.FuncReturnType = string.Empty;
                        }

                        objFuncInfo.Operator = objRow["Operator"].ToString();

                        // bool.TryParse accepts only True or False text, in any case, so text such
                        // as 1 stores false; bVal is overwritten by each call.
                        bool.TryParse(objRow["IsSupported"].ToString(), out bVal);
                        objFuncInfo.IsSupported = bVal;

                        bool.TryParse(objRow["UseColumn"].ToString(), out bVal);
                        objFuncInfo.UseColumn = bVal;

                        // Rows are kept in table order, and BuildExpression and
                        // ParseExpressionForEdit place arguments in that order.
                        this.lstFuncInfo.Add(objFuncInfo);
                    }

                    // Checking the radio runs rbtnBuiltIn_CheckedChanged, which enables the
                    // parameter table and Add before Load runs.
                    if (bIsBuiltInMode)
                    {
                        this.rbtnBuiltIn.Checked = true;
                    }

                    if (this.lstFuncInfo.Count > 0)
                    {
                        // One entry is kept per distinct name, in first-seen order; rows
                        // SUBSTRING, SUBSTRING, UPPER give SUBSTRING, UPPER.
                        foreach (FunctionInfo objFnInfo in this.lstFuncInfo)
                        {
                            if (!this.lstFuncNames.Contains(objFnInfo.FuncName))
                            {
                                this.lstFuncNames.Add(objFnInfo.FuncName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a row missing one of the named columns, is shown and
                // reported as false; rows added before it stay in lstFuncInfo.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Handles the Load event of the frmExpBuilder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void frmExpBuilder_Load(object sender, EventArgs e)
        {
            // When this returns early, expHlp stays null; btnCancel_Click checks for that.
            if (this.strColName == string.Empty || this.strColType == string.Empty)
            {
                return;
            }

            // New parameter rows are appended to the one-row table, and the right padding of twice
            // the scrollbar width replaces the designer's 20, leaving room for the scrollbar that
            // AutoScroll can show.
            this.tblPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            int iScroll = SystemInformation.VerticalScrollBarWidth;
            this.tblPanel.Padding = new Padding(0, 0, iScroll * 2, 0);

            // The box first shows strEditExp; the branch below may replace it with the saved
            // ParamExp.
            this.txtExpView.Text = strEditExp;

            // Setting either radio raises its CheckedChanged handler, which sets the enabled state
            // of the table, Add and the text box and rewrites bIsBuiltInMode to match.
            if (this.bIsBuiltInMode)
            {
                this.rbtnBuiltIn.Checked = true;
            }
            else
            {
                this.rbtnCustom.Checked = true;
            }

            if (this.objSlnExpr != null)
            {
                // With no expression being edited, the saved ParamExp is cleared so the dialog
                // starts blank; objSlnExpr is public, so any holder of the same object sees the
                // change.
                if (this.strEditExp == string.Empty)
                {
                    this.objSlnExpr.ParamExp = string.Empty;
                }

                // Only in built-in mode is saved text split back into parameter values; in custom
                // mode, or with an empty ParamExp, the raw text is shown for editing.
                if (this.objSlnExpr.ParamExp != string.Empty && bIsBuiltInMode)
                {
                    this.ParseExpressionForEdit(this.objSlnExpr.FunctionID,
                        this.objSlnExpr.ParamExp);
                }
                else
                {
                    this.txtExpView.Text = this.objSlnExpr.ParamExp;
                }
            }

            // uCtrlRef is dereferenced without a check, so it must be assigned before the form
            // loads; this column info supplies length, scale and precision to BuildTypesExpression
            // for existing columns.
            this.objSlnColInfo = this.uCtrlRef.GetColumnInfo(this.strColName);

            string strType = string.Empty;
            // The column's own type is mapped to its DT_ name for expHlp; a missing key leaves
            // strType null, and null is what gets passed.
            if (this.dicDataTypes != null)
            {
                this.dicDataTypes.TryGetValue(this.txtColumnType.Text.Trim(), out strType);
                if (strType != null)
                {
                    strType.Trim();
                }
            }
            this.expHlp = new ExpressionHelper(this.txtColumnType.Text.Trim(),
                this.lstFuncInfo, null,
                this.tblPanel, this.uCtrlRef,
                this.bIsNewColumn, strType);

            if (lstFuncNames.Count > 0)
            {
                // The current function is the first metadata row whose FunctionID matches the
                // saved expression; with no match, ASSIGNNULL is used.
                if (this.objSlnExpr != null)
                {
                    List<FunctionInfo> objFnInfo =
                        this.lstFuncInfo.FindAll(info => info.FuncID == objSlnExpr.FunctionID);
                    if (objFnInfo.Count > 0)
                    {
                        this.strCurrFnName = objFnInfo[0].FuncName.Trim();
                    }
                }

                if (this.strCurrFnName == string.Empty)
                {
                    strCurrFnName = "ASSIGNNULL";
                }

                /* Display the dynamic rows of function parameters -
                   Index cannot be greater than the list size, so the parameter '-1' is passed */
                expHlp.DisplayFuncParams(this.lstFuncNames, -1, strCurrFnName, this.lstColNames);
            }
        }

        /// <summary>
        /// Parses the expression for editing saved expression.
        /// </summary>
        /// <param name="iFuncID">The i func ID.</param>
        /// <param name="strExpr">The string expr.</param>
        private void ParseExpressionForEdit(int iFuncID, string strExpr)
        {
            // A FunctionID with no metadata rows leaves every InputVal untouched.
            List<FunctionInfo> lstFnInfo =
                this.lstFuncInfo.FindAll(info => info.FuncID == iFuncID);

            if (lstFnInfo.Count > 0)
            {
                int iLen = lstFnInfo[0].FuncName.Trim().Length;


                // Each saved form is reduced to a comma list: CONVERT text (DT_WSTR,50)Name
                // becomes DT_WSTR,50,Name, and an operator form Name+5 with operator + becomes
                // Name,5.
                if (lstFnInfo[0].FuncName == "CONVERT")
                {
                    strExpr = strExpr.Remove(0, 1);
                    strExpr = strExpr.Replace(")", ",");
                }
                else if (lstFnInfo[0].Operator == null || lstFnInfo[0].Operator == string.Empty)
                {
                    // Removing iLen + 1 characters drops the function name and its opening
                    // bracket, 10 for SUBSTRING; then the closing bracket is cut, so
                    // SUBSTRING(Name,1,3) becomes Name,1,3.
                    strExpr = strExpr.Remove(0, iLen + 1);

                    iLen = strExpr.Length;
                    if (iLen > 0)
                    {
                        strExpr = strExpr.Remove(iLen - 1);
                    }
                }
                else
                {
                    strExpr = strExpr.Replace(lstFnInfo[0].Operator.Trim(), ",");
                }

                // Empty pieces are dropped, so in A,,B the B moves one place left; a comma inside
                // an argument splits it in two.
                string[] arrParam = strExpr.Split(",".ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries);

                int iIndex = 1;
                // For CONVERT a recognised DT_ name in the first piece is replaced by strColType,
                // and iIndex marks where the converted value starts: 3 for DT_STR and DT_NUMERIC,
                // 2 for the types with one type argument.
                if (lstFnInfo[0].FuncName == "CONVERT" && arrParam.Length > 0)
                {
                    List<string> lstrDataTypes = new List<string>(this.dicDataTypes.Values);
                    int iFound = lstrDataTypes.IndexOf(arrParam[0]);
                    if (iFound >= 0)
                    {
                        arrParam[0] = this.strColType;

                        if (lstrDataTypes[iFound] == "DT_STR" || lstrDataTypes[iFound] == "DT_NUMERIC")
                        {
                            if (arrParam.Length > 3)
                            {
                                iIndex = 3;
                            }
                        }
                        else if (lstrDataTypes[iFound] == "DT_DECIMAL"
                            || lstrDataTypes[iFound] == "DT_TEXT"
                            || lstrDataTypes[iFound] == "DT_NTEXT"
                            || lstrDataTypes[iFound] == "DT_WSTR")
                        {
                            if (arrParam.Length > 2)
                            {
                                iIndex = 2;
                            }
                        }
                    }
                }

                // Every row in lstFnInfo already has FuncID equal to iFuncID, so each row takes
                // the next piece; rows that use an existing column take no value but still advance
                // paramIdx.
                int paramIdx = 0;
                if (arrParam.Length > 0)
                {
                    foreach (FunctionInfo objFn in lstFnInfo)
                    {
                        if (objFn.FuncID == iFuncID)
                        {
                            if (!objFn.UseColumn || this.bIsNewColumn)
                            {
                                objFn.InputVal = arrParam[paramIdx];

                                // After the type piece, CONVERT skips the type arguments: for
                                // DT_WSTR,50,Name with iIndex 2, the next row reads arrParam[2],
                                // Name, and skips 50.
                                if (objFn.FuncName == "CONVERT" && paramIdx == 0)
                                {
                                    paramIdx = iIndex - 1;
                                }
                            }

                            paramIdx++;

                            // Rows left over when the pieces run out keep their previous InputVal.
                            if (paramIdx >= arrParam.Length)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the expression.
        /// </summary>
        /// <returns></returns>
        private string BuildExpression()
        {
            string strTemp = string.Empty;
            string strConvDT = string.Empty;
            string strDType = string.Empty;

            try
            {
                // strCurrFnName is also what btnSave_Click uses to find the FunctionID to store.
                this.strCurrFnName = this.expHlp.GetSelectedFunction();

                //Search for the function name
                List<FunctionInfo> lstFunInf = this.lstFuncInfo.FindAll(info => info.FuncName == strCurrFnName);

                // An unknown name returns an empty string, which btnSave_Click treats as nothing
                // to save.
                if (lstFunInf.Count > 0)
                {
                    bool bIsConvert = false;
                    // CONVERT is written without its name, in the (type,args)value form that
                    // ParseExpressionForEdit reads back.
                    if (this.strCurrFnName != "CONVERT")
                    {
                        strTemp += strCurrFnName.Trim();
                    }
                    else
                    {
                        bIsConvert = true;
                    }
                    strTemp += "(";

                    bool bOpBased = false;
                    bool bNull = false;
                    bool bFlag = true;
                    string strDT = string.Empty;
                    //Building the expression
                    foreach (FunctionInfo objFunInf in lstFunInf)
                    {
                        // A NullValue parameter replaces all text so far with NULL, the type and
                        // its type arguments, for example NULL(DT_WSTR,50) for length 50, and ends
                        // the loop.
                        if (objFunInf.Param == "NullValue")
                        {
                            strTemp = "NULL(" + this.strNullExp;
                            strTemp = BuildTypesExpression(strTemp,
                                this.strNullExp, this.bIsNewColumn); //For Null param
                            bNull = true;
                            break;
                        }
                        else if (objFunInf.Operator != null && objFunInf.Operator != string.Empty && bFlag != false)
                        {
                            // The first operator row discards the name and bracket written so far,
                            // so with operator + and existing column Name the text becomes Name+;
                            // later values follow with no commas or brackets, giving Name+5.
                            strTemp = string.Empty;
                            if (objFunInf.UseColumn && !this.bIsNewColumn)
                            {
                                strTemp += this.strColName;
                            }
                            else
                            {
                                strTemp += objFunInf.InputVal;
                            }

                            strTemp += objFunInf.Operator.Trim();
                            bOpBased = true;
                            bFlag = false;
                        }
                        else
                        {
                            if (objFunInf.Operator != null && objFunInf.Operator != string.Empty && bFlag == false)
                            {
                                strTemp += objFunInf.InputVal;
                            }
                            else if ((objFunInf.UseColumn) && !this.bIsNewColumn)
                            {
                                strTemp += this.strColName;
                            }
                            else if (objFunInf.Param == "DatePart")
                            {
                                // A DatePart value is quoted, so dd is written as "dd".
                                strTemp += "\"" + objFunInf.InputVal + "\"";
                            }
                            else
                            {
                                strTemp += objFunInf.InputVal;
                            }

                            /* Add comma seperator unless it's an op based
                             * and will be added at the time of closing-brace if it's
                             * CONVERT() function
                             * */
                            if (!bOpBased && !bNull && !bIsConvert)
                            {
                                strTemp += ",";
                            }
                            else if (bIsConvert && strDType == string.Empty)
                            {
                                // Only the first CONVERT row sets the target type: its InputVal is
                                // looked up in dicDataTypes, and the type arguments and closing
                                // bracket are added at once, so type T with length 50 gives
                                // (T,50), and a later column row appends Name with no comma.
                                strDType = objFunInf.InputVal; //Saving the input type, to be used at End

                                this.dicDataTypes.TryGetValue(strDType, out strConvDT);
                                if (strConvDT != null)
                                {
                                    strConvDT.Trim();
                                }
                                strTemp = BuildTypesExpression(strTemp, strConvDT, this.bIsNewColumn);
                            }
                        }
                    }

                    //For Operator based functions, avoid closing brace
                    if (!bOpBased && !bNull && !bIsConvert)
                    {
                        //To remove comma seperator added after the last entry
                        strTemp = strTemp.Substring(0, strTemp.Length - 1);
                        // For example, SUBSTRING with Name, 1 and 3 reaches SUBSTRING(Name,1,3,
                        // and leaves as SUBSTRING(Name,1,3).
                        strTemp += ")";
                    }

                    //For converting the Input Data type to DT Data types such as DT_STR, DT_I2, etc.
                    if (bIsConvert && strConvDT != null && strConvDT != string.Empty)
                    {
                        // The type key is replaced by its DT_ name at the end, so (T,50)Name
                        // becomes (DT_WSTR,50)Name; Replace changes every occurrence of the key.
                        strTemp = strTemp.Replace(strDType, strConvDT);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // After an error the partly built text is still returned.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return strTemp;
        }

        private string BuildTypesExpression(string strTemp, string strNullExp, bool bIsNewCol)
        {
            try
            {
                // All three values start at 0; a new column takes them from uCtrlRef, an existing
                // one from its saved info, where null stays 0 and a length of -1 falls back to
                // uCtrlRef's length.
                int iLen = 0, iScale = 0, iPrec = 0;
                if (bIsNewCol)
                {
                    iLen = this.uCtrlRef.iCharacterMaxLength;
                    iScale = this.uCtrlRef.iDecimalScale;
                    iPrec = this.uCtrlRef.iDecimalPrecision;
                }
                else if (this.objSlnColInfo != null)
                {
                    if (objSlnColInfo.CharacterMaximumLength != null)
                    {
                        iLen = (int)objSlnColInfo.CharacterMaximumLength;
                    }
                    if (iLen == -1)
                    {
                        iLen = this.uCtrlRef.iCharacterMaxLength;
                    }
                    if (objSlnColInfo.NumericScale != null)
                    {
                        iScale = (int)objSlnColInfo.NumericScale;
                    }
                    if (objSlnColInfo.NumericPrecision != null)
                    {
                        iPrec = (int)objSlnColInfo.NumericPrecision;
                    }
                }

                // The third argument is the DT_ type name and decides what is appended. With
                // length 50, DT_WSTR adds ",50" and DT_STR adds ",50," plus the code page. With
                // scale 2 and precision 10, DT_NUMERIC adds ",10,2", in precision-then-scale
                // order. DT_DECIMAL adds ",2". DT_TEXT and DT_NTEXT add only the code page. Any
                // other type adds nothing before the ")".
                if (strNullExp == "DT_WSTR")
                {
                    strTemp = strTemp + "," + iLen.ToString();
                }
                else if (strNullExp == "DT_STR")
                {
                    strTemp = strTemp + "," + iLen.ToString();
                    strTemp = strTemp + "," + this.uCtrlRef.iCodePage.ToString();
                }
                else if (strNullExp == "DT_NUMERIC")
                {
                    strTemp = strTemp + "," + iPrec.ToString();
                    strTemp = strTemp + "," + iScale.ToString();
                }
                else if (strNullExp == "DT_DECIMAL")
                {
                    strTemp = strTemp + "," + iScale.ToString();
                }
                else if (strNullExp == "DT_TEXT" || strNullExp == "DT_NTEXT")
                {
                    strTemp = strTemp + "," + this.uCtrlRef.iCodePage.ToString();
                }
                // The closing bracket is added for every type, so an unlisted type such as DT_I4
                // gives NULL(DT_I4).
                strTemp += ")";
            }
            catch (Exception ex)
            {
                // An error returns the text as built so far, possibly without its closing bracket.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return strTemp;
        }

        /// <summary>
        /// Handles the Click event of the btnAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Add only previews the text; in built-in mode btnSave_Click builds it again while
                // strExpression is empty.
                this.txtExpView.Text = BuildExpression();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtColumnName_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Built-in mode builds from the parameter rows and ignores the text box, but only
                // while strExpression is empty; otherwise the text box is taken as typed.
                if (this.strExpression == string.Empty && rbtnBuiltIn.Checked)
                {
                    this.strExpression = this.BuildExpression();
                }
                else
                {
                    this.strExpression = this.txtExpView.Text;
                }

                // The stored FunctionID is looked up by strCurrFnName, set by Load or the last
                // BuildExpression, so in custom mode it is the function loaded with the column.
                List<FunctionInfo> lstFnInfo = this.lstFuncInfo.FindAll(info => info.FuncName == this.strCurrFnName);
                // Nothing is sent when the function is unknown, the expression is empty or there
                // is no owning control, yet the form still closes.
                if (lstFnInfo.Count > 0 && this.strExpression != string.Empty &&
                    this.uCtrlRef != null)
                {
                    BusinessEntities.SlnActionExpression objUpdateExpInfo =
                        new BusinessEntities.SlnActionExpression();
                    objUpdateExpInfo.ModelActionID = this.iModelActionID;
                    // Each saved expression gets display order 1.
                    objUpdateExpInfo.DisplyOrder = 1;
                    objUpdateExpInfo.FunctionID = lstFnInfo[0].FuncID;
                    objUpdateExpInfo.ParamExp = this.strExpression;

                    this.uCtrlRef.UpdateExpressionForColumn(objUpdateExpInfo);
                }
                // An exception above skips Close, so the dialog stays open after the message.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // expHlp is null when Load returned early; isDirty then keeps its current value.
                if (this.expHlp != null)
                {
                    this.isDirty = this.expHlp.GetIsDirtyFlag();
                }
                // After a cancel with no new expression, strExpression holds the original
                // strEditExp, so a caller reading it gets the unchanged text.
                if (this.strExpression == string.Empty && this.strEditExp != string.Empty)
                {
                    this.strExpression = this.strEditExp;
                }
                // Unsaved changes ask first: OK closes and Cancel keeps the dialog open, which
                // works because the constructor set btnCancel's DialogResult to None.
                if (this.isDirty)
                {
                    DialogResult dr = MessageBox.Show(Resources.FormCloseConfirmation,
                                    Resources.InsightMessageCaption, MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question);
                    if (dr == DialogResult.OK)
                    {
                        this.Close();
                    }
                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Radio Button events
        /// <summary>
        /// Handles the CheckedChanged event of the rbtnBuiltIn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rbtnBuiltIn_CheckedChanged(object sender, EventArgs e)
        {
            // Built-in mode enables the parameter table and Add and disables the text box.
            if (rbtnBuiltIn.Checked)
            {
                this.tblPanel.Enabled = true;
                this.btnAdd.Enabled = true;
                this.txtExpView.Enabled = false;
                // bIsBuiltInMode follows the radio; btnSave_Click reads rbtnBuiltIn.Checked
                // itself.
                this.bIsBuiltInMode = true;
            }
            else
            {
                this.tblPanel.Enabled = false;
                this.btnAdd.Enabled = false;
                this.txtExpView.Enabled = true;
                this.bIsBuiltInMode = false;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbtnCustom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rbtnCustom_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors rbtnBuiltIn_CheckedChanged; both run when the selection moves and agree
            // on the enabled state and bIsBuiltInMode.
            if (rbtnCustom.Checked)
            {
                this.tblPanel.Enabled = false;
                this.btnAdd.Enabled = false;
                this.txtExpView.Enabled = true;
                this.bIsBuiltInMode = false;
            }
            else
            {
                this.tblPanel.Enabled = true;
                this.btnAdd.Enabled = true;
                this.txtExpView.Enabled = false;
                this.bIsBuiltInMode = true;
            }
        }
        #endregion
    }
}
