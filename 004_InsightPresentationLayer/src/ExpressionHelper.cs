using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer;
using Insight.PresentationLayer.UserControls;

namespace Insight.PresentationLayer
{
    /// <summary>
    /// Keeps the expression rows shown in the derived-field table panel and passes column and type
    /// lookups to the owning control. iCnt is never changed here, so every access goes to the row
    /// at index 0.
    /// </summary>
    public class ExpressionHelper
    {
        #region variable declaration
        public String strColumnType = String.Empty;
        public String strColSSISType = String.Empty;
        public bool bIsNewColumn;
        private List<FunctionInfo> lstFuncInfo;

        //Holds a list of expressions and dispaly them on the form control
        private List<ExpressionRow> exprList = new List<ExpressionRow>();

        //iCnt is used as a pointer to exclusively access one expression in the exprList
        int iCnt = 1;

        //Objects passed by the calling control (UCtrlDerivedField)
        private TableLayoutPanel tblPanel;
        private uCtrlDerivedField uCtrlRefer;
        #endregion

        //Constructor to initialize the column information and function information to perform validation
        public ExpressionHelper(String strColType, List<FunctionInfo> lstFuncInf, List<string> colInfo, TableLayoutPanel tbl, uCtrlDerivedField uCtrlRef, bool bIsNewColumn, String strColSSISType)
        {
            // Copies the list, so later changes to the caller's list don't alter the functions
            // matched here.
            lstFuncInfo = new List<FunctionInfo>(lstFuncInf);
            tblPanel = tbl;
            uCtrlRefer = uCtrlRef;
            strColumnType = strColType;
            this.strColSSISType = strColSSISType;
            this.bIsNewColumn = bIsNewColumn;
        }

        public List<String> GetColumnsForDataTypeType(String strType)
        {
            List<String> strRetColumns = new List<string>();
            // With no owning control this returns an empty list, never null.
            if (uCtrlRefer != null)
                strRetColumns = uCtrlRefer.GetColumnsForDataTypeType(strType);
            return strRetColumns;
        }

        public List<String> GetAllColumns()
        {
            List<String> strRetColumns = new List<string>();
            if (uCtrlRefer != null)
                strRetColumns = uCtrlRefer.GetAllColumns();
            return strRetColumns;
        }

        /// <summary>
        /// Gets all the convertible data types for the selected columns, uppon which the expression is built on
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetDataTypesForConvert()
        {
            Dictionary<string, string> retType = new Dictionary<string, string>();
            // With no owning control this returns an empty dictionary, never null.
            if (uCtrlRefer != null)
                retType = uCtrlRefer.GetDataTypesForConvert(strColumnType);

            return retType;
        } 

        //This function returns function name selected by the user
        public String GetSelectedFunction()
        {
            // An empty string, not null, means nothing is selected yet.
            if (exprList.Count > 0)
                return exprList[(iCnt - 1)].strCurrFnName;
            else
                return String.Empty;
        }

        //This function returns flag inidcating the form has to be saved
        public bool GetIsDirtyFlag()
        {
            bool bIsDirty = false;
            if (exprList.Count > 0)
                bIsDirty = exprList[(iCnt - 1)].bIsDirty;
            return bIsDirty;
        }

        //This function sets the dirty flag
        public void SetIsDirtyFlag(bool bIsDirty)
        {
            if (exprList.Count > 0)
                exprList[(iCnt - 1)].bIsDirty = bIsDirty;
        }

        //This function returns the complete parameter information
        public ExpressionRow GetCurrentRow()
        {
            // Returns null until DisplayFuncParams has added a row.
            if (exprList.Count > 0 && (iCnt - 1) <= exprList.Count)
                return exprList[(iCnt - 1)];
            else
                return null;
        }

        //Display function parameters on the list control
        public bool DisplayFuncParams(List<string> strFuncNames, int iRowIndex, String strFuncName, List<String> lstColNames)
        {
            //Already an expression exists so retrieve info about the first expression
            //and add to the expression list, this is to enable search and multiple expression management
            if (iRowIndex == -1)
            {
                // Matches on FuncName only, not on IsSupported. The result is an empty list when
                // no entry matches.
                List<FunctionInfo> fnInfo = lstFuncInfo.FindAll(delegate (FunctionInfo info) { return info.FuncName == strFuncName; });
                // When either list is null, a row must already exist, because the current row is
                // read before the count check below.
                if (strFuncNames == null)
                    strFuncNames = new List<String>(exprList[(iCnt - 1)].lstfnNames);

                if (lstColNames == null)
                    lstColNames = new List<String>(exprList[(iCnt - 1)].lstColumnNames);

                // The existing row is replaced, not appended. Clearing the panel keeps the old
                // row's controls from staying on screen. The new row then lands back at index iCnt
                // - 1.
                if (exprList.Count > 0)
                {
                    exprList.RemoveAt((iCnt - 1));
                    tblPanel.Controls.Clear();
                    tblPanel.Refresh();
                }

                ExpressionRow exprRow = new ExpressionRow(fnInfo, iCnt, strFuncNames, this, strFuncName, lstColNames);
                exprList.Add(exprRow);
                exprList[(iCnt - 1)].DisplayRow((iCnt - 1), tblPanel);
            }
            // Always returns true. Only iRowIndex -1 changes anything.
            return true;
        }
    }
}
