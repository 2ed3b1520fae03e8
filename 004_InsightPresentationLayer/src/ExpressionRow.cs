/*
 * Builds and manages the WinForms controls for one expression row: a function drop-down and up to
 * three parameter inputs, each a label plus either a combo box or a text box. Each input is
 * described by a FunctionInfo entry. The constructor reads the FunctionInfo list and creates the
 * controls. It sets default input values and caches them in arrPrmVal, keyed by each entry's
 * position. DisplayRow must run after the constructor: it places the controls in a
 * TableLayoutPanel and writes the cached values into them. Validating handlers later find the
 * matching FunctionInfo through UICntrlName, copy the control's text into InputVal, set bIsDirty
 * and check the value. Choosing another function hands the rebuild to ExpressionHelper and then
 * checks the return type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Insight.PresentationLayer;
using Insight.PresentationLayer.Properties;
using System.Text.RegularExpressions;

namespace Insight.PresentationLayer
{
    /// <summary>
    /// One row's controls and state. Its list holds the same FunctionInfo objects the caller passed
    /// in, so values written here are visible to the caller.
    /// </summary>
    public class ExpressionRow
    {
        #region Private Variables

        /// <summary>
        /// Compared with FunctionInfo.ParamDispType to decide that a parameter is shown as a combo
        /// box; any other value creates no value control.
        /// </summary>
        private const string gvCombo = "Combo";                                 /* Parameter type as Combo */
        /// <summary>
        /// Compared with FunctionInfo.ParamDispType to decide that a parameter is shown as a text
        /// box.
        /// </summary>
        private const string gvText = "Text";                                   /* Parameter type as TextBox */

        /* Function Combo box */
        private ComboBox cmbFunc;

        /* Parameter 1*/
        private Label lblPrm1;
        /// <summary>
        /// Only the first parameter's combo has a Validating handler that runs the full
        /// ValidateParams check.
        /// </summary>
        private ComboBox cmbPrm1Value;
        /// <summary>
        /// The values bound to the first combo. ValidateParams also treats them as accepted
        /// choices, so any value in this list passes with no further checks.
        /// </summary>
        private List<string> lstPrm1Values;
        /// <summary>
        /// Set only when the first parameter's ParamDispType is gvText; otherwise it stays null and
        /// DisplayRow skips it.
        /// </summary>
        private TextBox txtPrm1Value;

        /* Parameter 2*/
        private Label lblPrm2;
        /// <summary>
        /// For a "Columns" parameter this is a drop-down list of all columns; otherwise the style
        /// is left at the editable default, so a literal can be typed.
        /// </summary>
        private ComboBox cmbPrm2Value;
        /// <summary>
        /// Column names bound to the second combo, also passed to ValidateParams as accepted values
        /// by the second text box's handler.
        /// </summary>
        private List<string> lstPrm2Values;
        /// <summary>
        /// The second parameter's text box, created only when that entry's display type is gvText.
        /// </summary>
        private TextBox txtPrm2Value;

        /* Parameter 3*/
        private Label lblPrm3;
        /// <summary>
        /// Built like the second combo without the "Columns" case; its Validating handler only
        /// copies the text back.
        /// </summary>
        private ComboBox cmbPrm3Value;
        /// <summary>
        /// Column names bound to the third combo and used as accepted values for the third
        /// parameter.
        /// </summary>
        private List<string> lstPrm3Values;
        /// <summary>
        /// The third parameter's text box, created only when a third entry with display type gvText
        /// exists.
        /// </summary>
        private TextBox txtPrm3Value;

        /// <summary>
        /// The row's copy of the FunctionInfo list. The copy holds the same objects, so UICntrlName
        /// and InputVal set through the constructor argument are found here by
        /// GetParamInfoFromUIName.
        /// </summary>
        private List<FunctionInfo> lstParamInfo;                                /* List of FunctionInfo objects */
        /// <summary>
        /// Supplies column lists, conversion types and the current row, and is told to redraw
        /// parameters when the function changes.
        /// </summary>
        private ExpressionHelper expHelp;                                       /* ExpressionHelper object */
        /// <summary>
        /// Set by DisplayRow; it is the panel the row's controls were last added to.
        /// </summary>
        private TableLayoutPanel tbl;                                           /* Table layout panel object */

        /// <summary>
        /// The DatePart choices bound to the first combo; the first one is the default when no
        /// value was saved.
        /// </summary>
        private string[] lstDatePartConst = { "Year", "Quarter", "Month", "Dayofyear",           /* Const for DatePart parameter */
                                              "Day", "Week", "Weekday", 
                                              "Hour", "Minute", "Second", "Millisecond" };

        #endregion

        #region Public Variables

        /// <summary>
        /// Function names copied from the constructor argument; the same names fill the function
        /// combo.
        /// </summary>
        public List<string> lstfnNames;                                         /* List of function names */
        /// <summary>
        /// Column names passed back to ExpressionHelper.DisplayFuncParams when the function
        /// changes.
        /// </summary>
        public List<string> lstColumnNames;                                     /* List of column names */
        /// <summary>
        /// The function name last applied; the change handler compares against it so that selecting
        /// the same name again does nothing.
        /// </summary>
        public string strCurrFnName = string.Empty;                             /* Current function name */
        public string strColumnName = string.Empty;                             /* Current column name */
        #endregion

        #region Protected Variables 

        /// <summary>
        /// Position of the first parameter entry in the FunctionInfo list. It is 1 when entry 0
        /// describes the row's own column and is skipped, otherwise 0. DisplayRow starts reading
        /// arrPrmVal from here.
        /// </summary>
        private int iPrmIndex;                                                  /* Parameter index */
        /// <summary>
        /// Parameter values indexed by FunctionInfo position, not by display slot. With iPrmIndex
        /// 1, the three slots read indices 1, 2 and 3.
        /// </summary>
        private string[] arrPrmVal = new string[10];                            /* Array of parameter values */
        /// <summary>
        /// Conversion types from ExpressionHelper; only its keys are shown in a DataType combo.
        /// </summary>
        private Dictionary<string, string> dicConvTypes;                                /* Dictionary for conversion data types */
        /// <summary>
        /// Set whenever a control's text differs from the stored InputVal at the time
        /// GetParamInfoFromUIName copies it back.
        /// </summary>
        public bool bIsDirty;
        /// <summary>
        /// Result of the last return-type check after a function change.
        /// </summary>
        public bool bIsReturnTypeValid = true;

        #endregion
        #region Constructor

        /// <summary>
        /// Builds the controls but does not place them. iExpNo makes control names distinct between
        /// rows, and the control names link each control to its FunctionInfo entry.
        /// </summary>
        public ExpressionRow(List<FunctionInfo> lstFuncInfo, int iExpNo, List<string> strFuncNames, ExpressionHelper expHelp,
                              string strFuncName, List<string> lstColNames)
        {
            // Copies the list, but not the FunctionInfo objects in it, so later writes through
            // lstFuncInfo reach the same entries.
            lstParamInfo = new List<FunctionInfo>(lstFuncInfo);
            lstfnNames = new List<string>(strFuncNames);
            lstColumnNames = new List<string>(lstColNames);
            this.expHelp = expHelp;
          cmbFunc = new ComboBox();
            cmbFunc.Name = "cmb" + iExpNo;
            cmbFunc.Anchor = AnchorStyles.Top;
            strCurrFnName = strFuncName;
            foreach (string fnName in strFuncNames)
            {
                cmbFunc.Items.Add(fnName);
            }
            
            // The text is set before the handler is attached on the next line, so this initial
            // selection does not trigger a parameter rebuild.
            cmbFunc.Text = strFuncName;
            cmbFunc.SelectedIndexChanged += new EventHandler(cmbFunc_SelectedIndexChanged);
            cmbFunc.DropDownStyle = ComboBoxStyle.DropDownList;
            FunctionInfo funInfo = null;

            // With an empty list, only the function combo exists and every parameter field stays
            // null.
            if (lstFuncInfo.Count > 0)
            {
                int iCnt = 0;
                funInfo = lstFuncInfo[0];

                // A first entry flagged UseColumn is the row's column rather than a parameter. It
                // is skipped for existing columns or when its Param is "NullValue". If it is the
                // only entry, the row gets no parameter controls at all.
                if (funInfo.UseColumn)
                {
                    if (!(expHelp.bIsNewColumn) || funInfo.Param == "NullValue")
                    {
                        if (lstFuncInfo.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            // Parameters now start at entry 1; iPrmIndex records this for
                            // DisplayRow.
                            iPrmIndex = iCnt = 1;
                            funInfo = lstFuncInfo[iCnt];
                        }
                    }
                }

                // An entry with an empty FuncName gets no parameter controls.
                if (funInfo.FuncName != string.Empty)
                {
                    // An empty ParamDesc gives no label, and DisplayRow then leaves that column of
                    // the row empty.
                    if (funInfo.ParamDesc != string.Empty)
                    {
                        lblPrm1 = new Label();
                        lblPrm1.Text = funInfo.ParamDesc;
                        lblPrm1.TextAlign = ContentAlignment.MiddleRight;
                        lblPrm1.Anchor = AnchorStyles.Top;
                    }

                    if (funInfo.ParamDispType == gvCombo)
                    {
                        cmbPrm1Value = new ComboBox();
                        cmbPrm1Value.Name = "cmb" + iExpNo;
                        // Writing the control name into the entry is what lets the Validating
                        // handlers find this entry again.
                        lstFuncInfo[iCnt].UICntrlName = cmbPrm1Value.Name;

                        if (lstFuncInfo[iCnt].Param == "DatePart")
                        {
                            cmbPrm1Value.DataSource = lstDatePartConst;
                            cmbPrm1Value.DropDownStyle = ComboBoxStyle.DropDownList;
                            // The first DatePart constant is stored as the default before any user
                            // choice. A value read back from a saved expression keeps its choice,
                            // without the quotes it was saved in.
                            if (lstFuncInfo[iCnt].InputVal == null)
                            {
                                lstFuncInfo[iCnt].InputVal = lstDatePartConst[0];
                            }
                            else
                            {
                                lstFuncInfo[iCnt].InputVal = lstFuncInfo[iCnt].InputVal.Trim('"');
                            }
                        }
                        else if (lstFuncInfo[iCnt].Param == "TypeColumns")
                        {
                            if (expHelp != null)
                            {
                                // Only columns of the parameter's data type are offered, chosen
                                // from a drop-down list so no literal can be typed.
                                lstPrm1Values = new List<string>(expHelp.GetColumnsForDataTypeType(funInfo.ParamDataType));
                            }
                            cmbPrm1Value.DataSource = lstPrm1Values;
                            cmbPrm1Value.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        else if (lstFuncInfo[iCnt].Param == "DataType")
                        {
                            // Reset so that the list stays null when there is no ExpressionHelper.
                            lstPrm1Values = null;
                            if (expHelp != null)
                            {
                                dicConvTypes = new Dictionary<string, string>();
                                dicConvTypes = expHelp.GetDataTypesForConvert();
                                lstPrm1Values = new List<string>(dicConvTypes.Keys);
                            }
                            // The target type is shown but cannot be changed by the user.
                            cmbPrm1Value.Enabled = false;
                            cmbPrm1Value.DataSource = lstPrm1Values;
                            cmbPrm1Value.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        else
                        {
                            if (expHelp != null)
                            {
                                lstPrm1Values = new List<string>(expHelp.GetColumnsForDataTypeType(funInfo.ParamDataType));
                            }
                            else
                            {
                                lstPrm1Values = new List<string>(lstColNames);
                            }
                            cmbPrm1Value.DataSource = lstPrm1Values;
                        }

                        // A parameter with no saved value defaults to the first listed item. For
                        // DataType the default is then replaced by the column's own type from
                        // ExpressionHelper.
                        if (lstFuncInfo[iCnt].InputVal == null)
                        {
                            if (lstPrm1Values.Count > 0)
                            {
                                lstFuncInfo[iCnt].InputVal = lstPrm1Values[0];
                            }
                            if (lstFuncInfo[iCnt].Param == "DataType")
                            {
                                lstFuncInfo[iCnt].InputVal = expHelp.strColumnType;
                            }
                        }
                        if (lstFuncInfo[iCnt].InputVal != null)
                        {
                            // Cached by entry position so DisplayRow can write it into the combo
                            // after the control is added to the table.
                            arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal;
                        }
                        cmbPrm1Value.Anchor = AnchorStyles.Top;

                        // The first combo gets the full validation handler, so a value not in
                        // lstPrm1Values must be non-empty and, for Integer parameters, all digits.
                        cmbPrm1Value.Validating += new CancelEventHandler(Prm1Value_Validating);

                        
                    }
                    else if (funInfo.ParamDispType == gvText)
                    {
                        txtPrm1Value = new TextBox();
                        txtPrm1Value.Name = "txt" + iExpNo;
                        // A text box uses the "txt" prefix, so its name never collides with a
                        // combo name for the same row.
                        lstFuncInfo[iCnt].UICntrlName = txtPrm1Value.Name;

                        if (lstFuncInfo[iCnt].InputVal != null)
                        {
                            arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal;
                        }
                        else if (txtPrm1Value.Text != string.Empty)
                        {
                            lstFuncInfo[iCnt].InputVal = txtPrm1Value.Text;
                        }
                        // A missing Length defaults to "1", which already meets the rule in
                        // ValidateParams that Length must be greater than 0.
                        if (funInfo.Param == "Length" && lstFuncInfo[iCnt].InputVal == null)
                        {
                            arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal = "1";
                        }

                        txtPrm1Value.Anchor = AnchorStyles.Top;
                        txtPrm1Value.Validating += new CancelEventHandler(Prm1Value_Validating);
                    }

                    // Moves to the next entry only if one exists. With three entries and the
                    // column entry skipped, iCnt goes 1 then 2, and no third parameter is built
                    // because Count - 1 (2) is not greater than 2.
                    if (lstFuncInfo.Count - 1 > iCnt)
                    {
                        iCnt++;
                        funInfo = lstFuncInfo[iCnt];

                        if (funInfo.ParamDesc != string.Empty)
                        {
                            lblPrm2 = new Label();
                            lblPrm2.Text = funInfo.ParamDesc;
                            lblPrm2.TextAlign = ContentAlignment.MiddleRight;
                            lblPrm2.Anchor = AnchorStyles.Top;
                        }
                        if (funInfo.ParamDispType == gvCombo)
                        {
                            cmbPrm2Value = new ComboBox();
                            if (lstFuncInfo[iCnt].Param == "Columns")
                            {
                                if (expHelp != null)
                                {
                                    // Every column is offered, regardless of the parameter's data
                                    // type.
                                    lstPrm2Values = new List<string>(expHelp.GetAllColumns());
                                }
                                cmbPrm2Value.DataSource = lstPrm2Values;
                                cmbPrm2Value.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            else
                            {
                                if (expHelp != null)
                                {
                                    lstPrm2Values = new List<string>(expHelp.GetColumnsForDataTypeType(funInfo.ParamDataType));
                                }
                                else
                                {
                                    lstPrm2Values = new List<string>(lstColNames);
                                }
                            }
                            // The ":2" suffix keeps this name different from the first parameter's
                            // name, so the lookup by name finds the right entry.
                            cmbPrm2Value.Name = "cmb" + iExpNo + ":2";
                            lstFuncInfo[iCnt].UICntrlName = cmbPrm2Value.Name;

                            cmbPrm2Value.DataSource = lstPrm2Values;

                            // The first column becomes the default only when the list is
                            // non-empty; otherwise InputVal stays null and nothing is cached.
                            if (lstFuncInfo[iCnt].InputVal == null && lstPrm2Values.Count > 0)
                            {
                                lstFuncInfo[iCnt].InputVal = lstPrm2Values[0];
                            }
                            if (lstFuncInfo[iCnt].InputVal != null)
                            {
                                arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal;
                            }

                            cmbPrm2Value.Anchor = AnchorStyles.Top;

                            // This handler copies the combo text into InputVal without running
                            // ValidateParams.
                            cmbPrm2Value.Validating += new CancelEventHandler(cmbPrm2Value_Validating);
                        }
                        else if (funInfo.ParamDispType == gvText)
                        {
                            txtPrm2Value = new TextBox();
                            txtPrm2Value.Name = "txt" + iExpNo + ":2";

                            lstFuncInfo[iCnt].UICntrlName = txtPrm2Value.Name;
                            if (lstFuncInfo[iCnt].InputVal != null)
                            {
                                arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal;
                            }
                            else if (txtPrm2Value.Text != string.Empty)
                            {
                                lstFuncInfo[iCnt].InputVal = txtPrm2Value.Text;
                            }

                            if (funInfo.Param == "Length" && lstFuncInfo[iCnt].InputVal == null)
                            {
                                arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal = "1";
                            }
                            txtPrm2Value.Anchor = AnchorStyles.Top;

                            // Text entered here is checked by ValidateParams against
                            // lstPrm2Values, then for emptiness and integer rules.
                            txtPrm2Value.Validating += new CancelEventHandler(Prm2Value_Validating);
                        }

                        // A third parameter is built only when one more entry exists beyond the
                        // second.
                        if (lstFuncInfo.Count - 1 > iCnt)
                        {
                            iCnt++;
                            funInfo = lstFuncInfo[iCnt];

                            if (funInfo.ParamDesc != string.Empty)
                            {
                                lblPrm3 = new Label();
                                lblPrm3.Text = funInfo.ParamDesc;
                                lblPrm3.TextAlign = ContentAlignment.MiddleRight;
                                lblPrm3.Anchor = AnchorStyles.Top;
                            }
                            if (funInfo.ParamDispType == gvCombo)
                            {
                                cmbPrm3Value = new ComboBox();
                                // The ":3" suffix keeps the third control's name distinct within
                                // the row.
                                cmbPrm3Value.Name = "cmb" + iExpNo + ":3";
                                lstFuncInfo[iCnt].UICntrlName = cmbPrm3Value.Name;

                                if (expHelp != null)
                                {
                                    lstPrm3Values = new List<string>(expHelp.GetColumnsForDataTypeType(funInfo.ParamDataType));
                                }
                                else
                                {
                                    lstPrm3Values = new List<string>(lstColNames);
                                }

                                cmbPrm3Value.DataSource = lstPrm3Values;

                                if (lstFuncInfo[iCnt].InputVal == null && lstPrm3Values.Count > 0)
                                {
                                    lstFuncInfo[iCnt].InputVal = lstPrm3Values[0];
                                }
                                if (lstFuncInfo[iCnt].InputVal != null)
                                {
                                    arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal;
                                }

                                cmbPrm3Value.Anchor = AnchorStyles.Top;

                                // Like the second combo, this only copies the text back and never
                                // cancels focus changes.
                                cmbPrm3Value.Validating += new CancelEventHandler(cmbPrm3Value_Validating);
                            }
                            else if (funInfo.ParamDispType == gvText)
                            {
                                txtPrm3Value = new TextBox();
                                txtPrm3Value.Name = "txt" + iExpNo + ":3";
                                lstFuncInfo[iCnt].UICntrlName = txtPrm3Value.Name;
                                if (lstFuncInfo[iCnt].InputVal != null)
                                {
                                    arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal;
                                }
                                else if (txtPrm3Value.Text != string.Empty)
                                {
                                    lstFuncInfo[iCnt].InputVal = txtPrm3Value.Text;
                                }

                                if (funInfo.Param == "Length" && lstFuncInfo[iCnt].InputVal == null)
                                {
                                    arrPrmVal[iCnt] = lstFuncInfo[iCnt].InputVal = "1";
                                }

                                txtPrm3Value.Anchor = AnchorStyles.Top;
                                // Text entered here is checked by ValidateParams against
                                // lstPrm3Values.
                                txtPrm3Value.Validating += new CancelEventHandler(Prm3Value_Validating);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Show expression details in a row
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="tbl"></param>
        public void DisplayRow(int iRow, TableLayoutPanel tbl)
        {
            // Columns: 0 for the function, then a label column and a value column for each
            // parameter (1-2, 3-4, 5-6). A column is skipped, not shifted, when its control is
            // null.
            int iCol = 0;
            // Starts at iPrmIndex because arrPrmVal is indexed by FunctionInfo position. With the
            // column entry skipped, the slots read indices 1, 2 and 3.
            int iIndx = iPrmIndex;
            this.tbl = tbl;

            if (cmbFunc != null)
            {
                tbl.Controls.Add(cmbFunc, iCol, iRow);
            }
            iCol++;

            if (lblPrm1 != null)
            {
                tbl.Controls.Add(lblPrm1, iCol, iRow);
            }
            iCol++;
            if (cmbPrm1Value != null)
            {
                tbl.Controls.Add(cmbPrm1Value, iCol, iRow);
                // Restores the cached value after the control is placed. An index with no cached
                // value gives null text.
                cmbPrm1Value.Text = arrPrmVal[iIndx];
            }
            if (txtPrm1Value != null)
            {
                tbl.Controls.Add(txtPrm1Value, iCol, iRow);
                txtPrm1Value.Text = arrPrmVal[iIndx];
            }
            // Advances even when neither control exists, so later slots keep their fixed index.
            iIndx++;
            iCol++;

            if (lblPrm2 != null)
            {
                tbl.Controls.Add(lblPrm2, iCol, iRow);
            }
            iCol++;
            if (cmbPrm2Value != null)
            {
                tbl.Controls.Add(cmbPrm2Value, iCol, iRow);
                cmbPrm2Value.Text = arrPrmVal[iIndx];
            }
            if (txtPrm2Value != null)
            {
                tbl.Controls.Add(txtPrm2Value, iCol, iRow);
                txtPrm2Value.Text = arrPrmVal[iIndx];
            }
            iIndx++;
            iCol++;

            if (lblPrm3 != null)
            {
                tbl.Controls.Add(lblPrm3, iCol, iRow);
            }
            iCol++;
            if (cmbPrm3Value != null)
            {
                tbl.Controls.Add(cmbPrm3Value, iCol, iRow);
                cmbPrm3Value.Text = arrPrmVal[iIndx];
            }
            if (txtPrm3Value != null)
            {
                tbl.Controls.Add(txtPrm3Value, iCol, iRow);
                txtPrm3Value.Text = arrPrmVal[iIndx];
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validate UI values with FunctionInfo values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="lstColList"></param>
        /// <returns></returns>
        public bool ValidateParams(object sender, List<string> lstColList)
        {
            // The lookup also copies the control's current text into InputVal and may set
            // bIsDirty, so the checks below see what the user just entered.
            FunctionInfo fnInfo = GetParamInfoFromUIName(sender);
            bool bRes = false;
            // A control with no matching entry passes validation.
            if (fnInfo != null)
            {
                // A value found in the combo's list, such as a chosen column name, is accepted
                // with no type checks.
                if (((lstColList != null) && (lstColList.Contains(fnInfo.InputVal))))
                {
                    return true;
                }

                if (fnInfo.InputVal == null || fnInfo.InputVal == string.Empty)
                {
                    MessageBox.Show("Please select column or enter value.",
                        Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                    
                }
                // Only Integer parameters get numeric checks; any other non-empty value passes.
                if (fnInfo.ParamDataType == "Integer")
                {
                    bRes = IsInt(fnInfo.InputVal);
                    if (!bRes)
                    {
                        MessageBox.Show("Please select column or enter integer value.",
                            Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // For these two functions a Length parameter must also be positive. "0" parses
                    // to 0 and is rejected. A long digit string such as "99999999999" passes
                    // IsInt, but TryParse fails and leaves 0, so it is rejected too.
                    if (fnInfo.FuncName == "SUBSTRING" || fnInfo.FuncName == "DIVIDE")
                    {
                        if (fnInfo.Param == "Length")
                        {
                            int iVal = 0;
                            int.TryParse(fnInfo.InputVal, out iVal);
                            if (iVal <= 0)
                            {
                                MessageBox.Show("Please enter integer value greater than 0.",
                                    Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// verify the return data type of the expression to whether to show message indicating the data truncation
        /// </summary>
        public bool ValidateReturnType()
        {
            // Checks the row ExpressionHelper reports as current, which may not be this instance.
            // It returns false when there is no current row or that row has no entries.
            bool bRetVal = false;
            ExpressionRow expRow = expHelp.GetCurrentRow();
            if (expRow != null)
            {
                if (expRow.lstParamInfo.Count > 0)
                {
                    if (expRow.lstParamInfo[0].FuncReturnType != string.Empty)
                    {
                        // Substring test: the value passes when the column's type text appears
                        // anywhere inside the first entry's FuncReturnType. An empty
                        // FuncReturnType counts as valid.
                        if (expRow.lstParamInfo[0].FuncReturnType.Contains(expHelp.strColSSISType))
                        {
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        bRetVal = true;
                    }
                }
            }
            return bRetVal;
        }
        /// <summary>
        /// Event handler for combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFunc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shadows the field of the same name; it works on whichever combo raised the event.
            ComboBox cmbFunc = sender as ComboBox;
            if (cmbFunc != null)
            {  
                string strFnName = cmbFunc.Text.Trim();
                // Ignores empty text and reselection of the current function, so no rebuild or
                // dirty flag results.
                if (strCurrFnName != strFnName && strFnName != string.Empty)
                {
                    strCurrFnName = strFnName;
                    if (expHelp != null)
                    {
                        // Passes null and -1 to ExpressionHelper.DisplayFuncParams, which redraws
                        // the parameters for the newly selected function.
                        expHelp.DisplayFuncParams(null, -1, strCurrFnName, lstColumnNames);
                        expHelp.SetIsDirtyFlag(true);
                        // The return type is checked after the rebuild. A mismatch only shows a
                        // warning; the new function is still kept.
                        bIsReturnTypeValid = ValidateReturnType();
                        if (!bIsReturnTypeValid)
                        {
                            MessageBox.Show("Data truncation can happen.",
                                        Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for Param1 Combobox Value validate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPrm1Value_Validating(object sender, CancelEventArgs e)
        {
            ComboBox cmbPrm1 = sender as ComboBox;
            
            FunctionInfo fnInfo = GetParamInfoFromUIName(sender);
            if (fnInfo != null && cmbPrm1 != null)
            {
                fnInfo.InputVal = cmbPrm1.Text;
            }
        }
        /// <summary>
        ///Event handler for Param2 Combobox value validate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPrm2Value_Validating(object sender, CancelEventArgs e)
        {
            ComboBox cmbPrm2 = sender as ComboBox;
            FunctionInfo fnInfo = GetParamInfoFromUIName(sender);
            if (fnInfo != null && cmbPrm2 != null)
            {
                fnInfo.InputVal = cmbPrm2.Text;
            }
        }
        /// <summary>
        ///Event handler for Param3 Combobox value validate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPrm3Value_Validating(object sender, CancelEventArgs e)
        {
            ComboBox cmbPrm3 = sender as ComboBox;
            FunctionInfo fnInfo = GetParamInfoFromUIName(sender);

            if (fnInfo != null && cmbPrm3 != null)
            {
                fnInfo.InputVal = cmbPrm3.Text;
            }
        }

        /// <summary>
        /// Event handler for Param3 Combobox selectedindexchanged event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPrm3Value_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbSender = sender as ComboBox;
            FunctionInfo fnInfo = GetParamInfoFromUIName(sender);

            if (fnInfo != null && cmbSender != null)
            {
                if (fnInfo.InputVal != cmbSender.Text)
                {
                    bIsDirty = true;
                }
                fnInfo.InputVal = cmbSender.Text;
            }
        }
        /// <summary>
        /// Event handler for Param1 Textbox Value validate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Prm1Value_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps focus on the control until the value passes ValidateParams.
            if (!ValidateParams(sender, lstPrm1Values))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///Event handler for Param2 Textbox Value validate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Prm2Value_Validating(object sender, CancelEventArgs e)
        {
            // Same check for the second text box, against the second combo's list.
            if (!ValidateParams(sender, lstPrm2Values))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///Event handler for Param3 Textbox Value validate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Prm3Value_Validating(object sender, CancelEventArgs e)
        {
            // Same check for the third text box, against the third combo's list.
            if (!ValidateParams(sender, lstPrm3Values))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Validate numeric string
        /// </summary>
        /// <param name="strVal"></param>
        /// <returns></returns>
        private bool IsInt(string strVal)
        {
            // Blank or whitespace-only text is not an integer.
            if (strVal.Trim() == string.Empty)
            {
                return false;
            }
            // Accepts digits only, with no sign or spaces. "12" passes; "-5" and " 5" fail,
            // because the regex is matched against the untrimmed text.
            Regex r = new Regex("^[0-9]*$");
            
            return r.IsMatch(strVal);
        }
        /// <summary>
        /// Return FunctoinInfo corresponding to UI name
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private FunctionInfo GetParamInfoFromUIName(object sender)
        {
            // Only one of these casts can succeed; the control's Name is the key matched against
            // UICntrlName.
            TextBox tb = sender as TextBox;
            ComboBox cb = sender as ComboBox;
            string strCntrlName = string.Empty;
            
            if (tb != null)
            {
                strCntrlName = tb.Name;
            }
            if (cb != null)
            {
                strCntrlName = cb.Name;
            }

            // Linear search that stops at the first entry with a matching control name. If no
            // entry matches, it returns null and nothing is written.
            foreach (FunctionInfo funInfo in lstParamInfo)
            {
                if (funInfo.UICntrlName == strCntrlName)
                {
                    if (tb != null)
                    {
                        // Only a real change marks the row dirty; the text is stored either way.
                        if (funInfo.InputVal != tb.Text)
                        {
                            bIsDirty = true;
                        }
                        funInfo.InputVal = tb.Text;
                    }
                    if (cb != null)
                    {
                        if (funInfo.InputVal != cb.Text)
                        {
                            bIsDirty = true;
                        }
                        funInfo.InputVal = cb.Text;
                    }
                    return funInfo;
                }
            }
            return null;
        }
        #endregion
    }
}
