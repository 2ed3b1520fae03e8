/*
 * Static presentation-layer helpers that share no state. One sets DataGridView column sizing
 * modes. The other builds an OLE DB connection string for a model's logging connection from
 * records fetched through the business layer.
 */
using System;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer.Common
{
    public static class GlobalFunctions
    {
        //To set the auto width of the Data Grid View columns
        public static void SetGridColumnWidths(int iColWidth, DataGridView grdView,int iColumnCnt)
        {
            // With a positive width, text box columns get that fixed width and all other columns
            // size to their displayed cells; otherwise every column sizes to displayed cells.
            // After that, a positive iColumnCnt names a 1-based column that sizes to its displayed
            // cells if it is a text box or combo box column. Without it, the last column, if it is
            // a text box or combo box column, is set to Fill so it takes the grid's spare width.
            // For example, width 100 with three text columns and iColumnCnt 0 gives 100, 100 and
            // Fill.
            try
            {
                if (grdView != null)
                {
                    if (iColWidth > 0)
                    {
                        for (int i = 0; i < grdView.ColumnCount; i++)
                        {
                            if (grdView.Columns[i] is DataGridViewTextBoxColumn)
                            {
                                grdView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                                grdView.Columns[i].Width = iColWidth;
                            }
                            else
                                grdView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        }

                        if (iColumnCnt > 0)
                        {
                            if(grdView.Columns[iColumnCnt-1] is DataGridViewTextBoxColumn ||
                                grdView.Columns[iColumnCnt-1] is DataGridViewComboBoxColumn)
                            grdView.Columns[iColumnCnt - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        }
                        else if((grdView.ColumnCount>0) &&(grdView.Columns[grdView.ColumnCount-1] is DataGridViewTextBoxColumn ||
                                grdView.Columns[grdView.ColumnCount - 1] is DataGridViewComboBoxColumn))
                            grdView.Columns[grdView.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    }
                    else
                    {
                        for (int i = 0; i < grdView.ColumnCount; i++)
                            grdView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

                        if (iColumnCnt > 0)
                        {
                            if (grdView.Columns[iColumnCnt - 1] is DataGridViewTextBoxColumn ||
                                grdView.Columns[iColumnCnt-1] is DataGridViewComboBoxColumn)
                            grdView.Columns[iColumnCnt - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        }
                        else if (grdView.ColumnCount > 0)
                        {
                            if (grdView.Columns[grdView.ColumnCount - 1] is DataGridViewTextBoxColumn ||
                                grdView.Columns[grdView.ColumnCount - 1] is DataGridViewComboBoxColumn)
                                grdView.Columns[grdView.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An iColumnCnt beyond ColumnCount throws here; sizing steps already applied stay
                // in effect, and only the message is shown.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds an OLE DB connection string (Windows authentication, or the connection's own SQL login
        /// when it has one) for the connection chosen for logging in the model. Returns an empty string when no connection is found.
        /// </summary>
        public static string GetLogConnectionString(int modelID)
        {
            BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
            BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);

            string connectionName = string.Empty;
            SlnConnection slnConnection = null;
            if (objBLModelActions != null)
            {
                // The business layer picks the model's logging connection by name, and the
                // connection record is then fetched by that name; no record leaves the result
                // empty.
                connectionName = objBLModelActions.GetSingleConnectionNameForLogging(modelID);
                slnConnection =  objBLConnections.GetConnection(connectionName);
            }

            string connString = string.Empty;
            if (slnConnection != null)
            {
                // For example, DataSource 'srv', InitialCatalog 'db' and no user name give 'Data
                // Source=srv ; Initial Catalog= db ; Integrated Security= SSPI
                // ;Provider=SQLNCLI.1;Auto Translate=False '. With a user name, the User ID and
                // Password pair takes the place of Integrated Security, and all values are
                // inserted as stored.
                connString = "Data Source=" + slnConnection.DataSource + " ; Initial Catalog= " + slnConnection.InitialCatalog + 
                    (string.IsNullOrEmpty(slnConnection.AuthUsername) ? " ; Integrated Security= SSPI " : " ; User ID=" + slnConnection.AuthUsername + ";Password=" + slnConnection.AuthPassword + " ") + 
                    @";Provider=SQLNCLI.1;Auto Translate=False ";
            }

            return connString;
        }
    }
}
