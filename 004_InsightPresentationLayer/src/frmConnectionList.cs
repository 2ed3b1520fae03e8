/*
 * Lists saved database connections in a grid and lets the user add, edit and delete them and, in
 * InsightDB mode, mark one as the default. The constructor's mode picks the store. InsightDB reads
 * and writes the connectionStrings section and the DefaultConnection app setting of a mapped exe
 * config file through objConfig. OtherDB goes through BLConnections. Each add or edit opens
 * frmConnectionDetails modally, and every change is persisted to the chosen store before
 * lstConnections, the BindingList the grid is bound to, is updated. iDefaultConnectionIndex tracks
 * which row is painted gray as the default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Insight.PresentationLayer.Common;
using System.Configuration;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using System.Data.SqlClient;

namespace Insight.PresentationLayer
{
    public partial class frmConnectionList : Form
    {
        #region Variable Declaration
        /// <summary>
        /// Business-layer gateway used only by the OtherDB paths; it is built from the global
        /// Insight connection string when the form is created, in either mode.
        /// </summary>
        BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        /// <summary>
        /// Backing list for the grid in both modes; the add, edit and delete handlers change it
        /// only after the store reports success, and row N of the grid is item N here.
        /// </summary>
        private BindingList<SlnConnection> lstConnections = new BindingList<SlnConnection>();
        /// <summary>
        /// Opened only in InsightDB mode; it stays null in OtherDB, which makes each InsightDB
        /// helper return false at once.
        /// </summary>
        Configuration objConfig;
        ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
        private ConnectionMode iMode;
        private bool bIsDirty;
        /// <summary>
        /// Position in lstConnections of the connection named by the DefaultConnection setting, or
        /// -1 when none is known.
        /// </summary>
        int iDefaultConnectionIndex = -1;
        /// <summary>
        /// Defaults to the running application's config file; field initializers run before the
        /// constructor body, so this is the file objConfig opens.
        /// </summary>
        string strfilePath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        #endregion

        #region Properties
        public ConnectionMode Mode
        {
            get { return iMode; }
            set { iMode = value; }
        }
        public bool IsDirty
        {
            get { return bIsDirty; }
            set { bIsDirty = value; }
        }

        /// <summary>
        /// Changing this after construction does not reopen objConfig, which the constructor
        /// already mapped from the initial value.
        /// </summary>
        public string FilePath
        {
            get { return strfilePath; }
            set { strfilePath = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Mode is set before the branch because the branch reads it; mapping with
        /// ConfigurationUserLevel.None opens the exe config itself rather than a per-user file.
        /// </summary>
        public frmConnectionList(ConnectionMode mode)
        {
            InitializeComponent();

            Mode = mode;
            if (Mode == ConnectionMode.InsightDB)
            {
                fileMap.ExeConfigFilename = FilePath;
                objConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// AutoGenerateColumns is turned off before binding so only the designer columns appear,
        /// each picking its SlnConnection property by DataPropertyName. The list is bound only when
        /// population succeeds, so a failed load leaves an empty grid; the default row is tinted
        /// after binding because rows exist only then.
        /// </summary>
        private void frmConnectionList_Load(object sender, EventArgs e)
        {
            dgvConnectionList.AutoGenerateColumns = false;
            if (Mode == ConnectionMode.InsightDB)
            {
                btnSelectDatabase.Visible = true;
                if (PopulateInsightDBConnections(string.Empty))
                {
                    dgvConnectionList.DataSource = lstConnections; 
                    if(iDefaultConnectionIndex >=0)
                    {
                        dgvConnectionList.Rows[iDefaultConnectionIndex].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                }
            }
            else if (Mode == ConnectionMode.OtherDB)
            {
                btnSelectDatabase.Visible = false;
                if (PopulateDBConnections())
                {
                    dgvConnectionList.DataSource = lstConnections; 
                }
            }
            // Preselects the first row so Edit, Delete and Select Database have a row to act on
            // before any click.
            if (dgvConnectionList.RowCount > 0)
            {
                dgvConnectionList.Rows[0].Selected = true;
            }
        }
        #endregion

        #region Method To Populate The DataGrid
        /// <summary>
        /// Removes the named entry from the config file's connectionStrings section and saves. An
        /// empty or null name saves nothing but still returns true; false means no open config or
        /// an exception, which has already been shown to the user.
        /// </summary>
        private bool DeleteInsightDbConnection(string strConnName)
        {
            try
            {
                if (objConfig == null)
                    return false;
                ConnectionStringsSection connectionStrings = objConfig.ConnectionStrings; ConnectionStringSettingsCollection connectionStringsCollection = connectionStrings.ConnectionStrings;
                if (!string.IsNullOrEmpty(strConnName))
                {
                    connectionStringsCollection.Remove(strConnName);
                    // Full: under Mono, Modified drops the unchanged appSettings section.
                    objConfig.Save(ConfigurationSaveMode.Full);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a connection string from the dialog's fields, appends it to connectionStrings
        /// under the connection's name and provider, and writes the file; with no open config, as
        /// in OtherDB mode, it returns false without a message.
        /// </summary>
        public bool AddNewInsightDBConnection(SlnConnection objConnection)
        {
            try
            {
                if (objConfig == null)
                    return false;

                ConnectionStringsSection connectionStrings = objConfig.ConnectionStrings; ConnectionStringSettingsCollection connectionStringsCollection = connectionStrings.ConnectionStrings;


                string strCon = GetConnectionString(objConnection);
                ConnectionStringSettings cs = new ConnectionStringSettings(objConnection.ConnectionName, strCon, objConnection.DataProvider);
                connectionStringsCollection.Add(cs);
                objConfig.Save(ConfigurationSaveMode.Full);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a SqlClient string from server and database; an empty user name selects Windows
        /// authentication. Example: DataSource srv and InitialCatalog db with no user give Data
        /// Source=srv;Initial Catalog=db;Integrated Security=SSPI; while user u adds User
        /// ID=u;Password= and the password instead. A null connection yields an empty string.
        /// </summary>
        private string GetConnectionString(SlnConnection objConnection)
        {
            string strConnection=string.Empty;
            if (objConnection != null)
            {
                if (string.IsNullOrEmpty(objConnection.AuthUsername))
                {
                    strConnection = "Data Source=" + objConnection.DataSource + ";Initial Catalog=" + objConnection.InitialCatalog + ";Integrated Security=SSPI;";
                }
                else
                {
                    strConnection = "Data Source=" + objConnection.DataSource + ";Initial Catalog=" + objConnection.InitialCatalog + ";User ID=" + objConnection.AuthUsername + ";Password=" + objConnection.AuthPassword + ";";
                }
            }
            return strConnection;
        }

        /// <summary>
        /// Removes the entry stored under the name it had before editing, then adds the rebuilt
        /// one, so a rename replaces the entry instead of leaving the old name behind; both changes
        /// reach disk in one Save.
        /// </summary>
        private bool UpdateInsightDBConnection(string strOldConnName, SlnConnection objConnection)
        {
            try
            {
                if (objConfig == null)
                    return false;
                ConnectionStringsSection connectionStrings = objConfig.ConnectionStrings; ConnectionStringSettingsCollection connectionStringsCollection = connectionStrings.ConnectionStrings;
                
                string strCon = GetConnectionString(objConnection);
                ConnectionStringSettings cs = new ConnectionStringSettings(objConnection.ConnectionName, strCon, objConnection.DataProvider);
                connectionStringsCollection.Remove(strOldConnName);
                connectionStringsCollection.Add(cs);
                objConfig.Save(ConfigurationSaveMode.Full);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses each connectionStrings entry with SqlConnectionStringBuilder and turns it into an
        /// SlnConnection tagged as SQL Server. Entries with an empty Initial Catalog are skipped,
        /// and the counter advances only for kept entries, so ConnectionID and
        /// iDefaultConnectionIndex equal the list position. Example: entries A (no catalog), B and
        /// C with default C give B at 0, C at 1 and iDefaultConnectionIndex 1.
        /// </summary>
        private bool PopulateInsightDBConnections(string strfilePathT1)
        {
            try
            {
                if (objConfig == null)
                    return false;

                ConnectionStringsSection connectionStrings = objConfig.ConnectionStrings; ConnectionStringSettingsCollection connectionStringsCollection = connectionStrings.ConnectionStrings;

                // A missing DefaultConnection key makes this lookup throw, which the catch turns
                // into an error box and a false result, so Load leaves the grid unbound.
                string strdefaultConnName = objConfig.AppSettings.Settings["DefaultConnection"].Value.ToString();
                int iCounter = 0;
                // Reset before scanning so a default name that matches no kept entry leaves -1 and
                // no row is tinted.
                iDefaultConnectionIndex = -1;
                foreach (ConnectionStringSettings con in connectionStringsCollection)
                {
                    SqlConnectionStringBuilder sqlConBuilder = new SqlConnectionStringBuilder(con.ConnectionString);
                    SlnConnection objConnection = new SlnConnection();
                    objConnection.ConnectionID = iCounter;
                    objConnection.ConnectionName = con.Name;
                    objConnection.ConnectionType = "SQL Server"; objConnection.DataProvider = "System.Data.SqlClient";
                    objConnection.InitialCatalog = sqlConBuilder.InitialCatalog;
                    objConnection.DataSource = sqlConBuilder.DataSource;
                    objConnection.AuthUsername = sqlConBuilder.UserID;
                    objConnection.AuthPassword = sqlConBuilder.Password;

                    if (sqlConBuilder.InitialCatalog != string.Empty)
                    {
                        if (strdefaultConnName == objConnection.ConnectionName)
                            iDefaultConnectionIndex = iCounter;    
                        lstConnections.Add(objConnection);
                        iCounter += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks the business layer for all connection names, then loads each full connection by
        /// name; a name whose lookup returns null is skipped. A null DataSet or an empty first
        /// table adds nothing and still returns true.
        /// </summary>
        private bool PopulateDBConnections()
        {
            try
            {
                DataSet dsConnectionNames = objBLConnections.GetConnectionNames();

                if (dsConnectionNames != null && dsConnectionNames.Tables.Count > 0)
                {
                    DataTable dt = dsConnectionNames.Tables[0];
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        DataRow[] drRows = dt.Select();
                        foreach (DataRow dr in drRows)
                        {
                            String strConName = dr["ConnectionName"].ToString();
                            SlnConnection objConnection = objBLConnections.GetConnection(strConName);
                            if (objConnection != null)
                            {
                                lstConnections.Add(objConnection);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        #endregion

        #region Method To Add Conenction
        /// <summary>
        /// Stores the connection through the business layer, which returns the new id; a result
        /// above zero is copied into ConnectionID, while zero or less returns false with no
        /// message, so btnNew_Click does not add the row.
        /// </summary>
        public bool AddConnection(SlnConnection connection)
        {
            try
            {
                int i = 0;
                i = objBLConnections.AddConnection(connection);
                if (i > 0)
                {
                    connection.ConnectionID = i;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion


        #region Method To Delete the Connection
        /// <summary>
        /// Only an exception from the business layer counts as failure; it is shown to the user and
        /// returned as false.
        /// </summary>
        public bool DeleteConnection(SlnConnection connection)
        {
            try
            {
                objBLConnections.DeleteConnection(connection);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region Method To Update the Connection

        /// <summary>
        /// Success means only that the business-layer call did not throw; btnEdit_Click then
        /// replaces the list item.
        /// </summary>
        public bool UpdateConnection(SlnConnection connection)
        {
            try
            {
                objBLConnections.UpdateConnection(connection);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #endregion


        #region Control Events
        /// <summary>
        /// Seeds a blank SQL Server connection, lets the user fill it in the modal details dialog,
        /// then saves it to the store for the current mode. The row is appended to lstConnections,
        /// and so to the grid, only when the save succeeds; a cancelled dialog changes nothing.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            SlnConnection objConnection = new SlnConnection();
            objConnection.ConnectionID = 1;
            objConnection.ConnectionName = "";
            objConnection.ConnectionType = "SQL Server";
            objConnection.DataProvider = "SqlServer";
            objConnection.InitialCatalog = "";
            objConnection.DataSource = "";
            objConnection.AuthUsername = string.Empty;
            objConnection.AuthPassword = string.Empty;
            
            frmConnectionDetails objfrmConnectionDetails = new frmConnectionDetails();
            objfrmConnectionDetails.FrmConnectionListRef = this;
            objfrmConnectionDetails.Connection = objConnection;
            objfrmConnectionDetails.ConEditMode = EditModes.Add;
            objfrmConnectionDetails.ConnectionMode = this.Mode;
            objfrmConnectionDetails.ShowDialog();

            if (!objfrmConnectionDetails.IsCancelled)
            {
                bool isSuccess = false;
                if (Mode == ConnectionMode.InsightDB)
                {
                    isSuccess = AddNewInsightDBConnection(objfrmConnectionDetails.Connection);
                }
                else if(Mode==ConnectionMode.OtherDB)
                {
                    isSuccess = AddConnection(objfrmConnectionDetails.Connection);
                }
                if (isSuccess)
                {
                    lstConnections.Add(objfrmConnectionDetails.Connection);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Takes the target from the selected row, or else from the current cell, and maps it
        /// straight to lstConnections by index. In InsightDB mode the default connection cannot be
        /// deleted; the stored name is trimmed before comparison so stray spaces in the setting
        /// still match.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            int iSelectedIndex = -1;

            if (dgvConnectionList.SelectedRows.Count > 0)
            {
                iSelectedIndex = dgvConnectionList.SelectedRows[0].Index;
            }
            else if (dgvConnectionList.Rows.Count > 0)
            {
                iSelectedIndex = dgvConnectionList.CurrentCell.RowIndex;
            }
            else
            {
                return;
            }

            if (lstConnections.Count > 0 && iSelectedIndex >= 0)
            {
                SlnConnection objConnection = lstConnections[iSelectedIndex];
                if (objConnection != null)
                {                    
                    bool iSuccess = false;                    
                    if (Mode == ConnectionMode.InsightDB)
                    {
                        // This reads the open config file through objConfig, so it already names
                        // the default chosen by Select Database.
                        string strDefConnectionName = objConfig.AppSettings.Settings["DefaultConnection"].Value;
                        strDefConnectionName = strDefConnectionName.Trim();
                        if (strDefConnectionName == objConnection.ConnectionName)
                        {
                            MessageBox.Show("Please select non-default connection to delete.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        if (MessageBox.Show("Delete Connection ?", Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                        
                        iSuccess = DeleteInsightDbConnection(objConnection.ConnectionName);
                    }
                    else if (Mode == ConnectionMode.OtherDB)
                    {
                        if (MessageBox.Show("Delete Connection ?", Properties.Resources.InsightMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;

                        iSuccess = DeleteConnection(objConnection);
                    }
                    
                    if (iSuccess)
                    {
                        lstConnections.Remove(objConnection);
                        // Removing a row above the default shifts the default up one. Example:
                        // default at 3 and row 1 deleted gives 2; deleting row 5 leaves 3. The
                        // default itself is refused above in InsightDB mode, and in OtherDB the
                        // index stays -1, so this never fires there.
                        if (iSelectedIndex < iDefaultConnectionIndex)
                            iDefaultConnectionIndex--;
                        dgvConnectionList.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Edits a copy of the selected connection, so a cancel or a failed save leaves the list
        /// item unchanged. The old name is captured first because UpdateInsightDBConnection must
        /// remove the entry stored under that name even when the dialog renamed it. Nothing is
        /// saved unless the dialog reports a change through IsDirty.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            int iSelectedIndex = -1;

            if (dgvConnectionList.SelectedRows.Count > 0)
            {
                iSelectedIndex = dgvConnectionList.SelectedRows[0].Index;
            }
            else if (dgvConnectionList.Rows.Count > 0)
            {
                iSelectedIndex = dgvConnectionList.CurrentCell.RowIndex;
            }
            else
            {
                return;
            }

            if (lstConnections.Count > 0 && iSelectedIndex >= 0)
            {
                SlnConnection objConnection = lstConnections[iSelectedIndex];

                if (objConnection != null)
                {
                    string strOldName = objConnection.ConnectionName;
                    frmConnectionDetails objfrmConnectionDetails = new frmConnectionDetails();
                    objfrmConnectionDetails.Connection = new SlnConnection(objConnection.ConnectionID, objConnection.ConnectionName, objConnection.ConnectionType, objConnection.DataProvider, objConnection.DataSource, objConnection.InitialCatalog, objConnection.AuthUsername, objConnection.AuthPassword);
                    objfrmConnectionDetails.FrmConnectionListRef = this;
                    objfrmConnectionDetails.ConEditMode = EditModes.Update;
                    objfrmConnectionDetails.Text = "Edit Connection";
                    objfrmConnectionDetails.ConnectionMode = this.Mode;
                    objfrmConnectionDetails.ShowDialog();

                    if (!objfrmConnectionDetails.IsCancelled && objfrmConnectionDetails.IsDirty)
                    {
                        objConnection = objfrmConnectionDetails.Connection;
                        bool bSuccess = false;
                        if (Mode == ConnectionMode.InsightDB)
                        {
                            bSuccess = UpdateInsightDBConnection(strOldName,objConnection);
                        }
                        else if (Mode == ConnectionMode.OtherDB)
                        {
                            bSuccess = UpdateConnection(objConnection);
                        }                        
                        // Assigning into the BindingList replaces the item at the same index and
                        // raises a list change that the bound grid redraws from.
                        if (bSuccess)
                            lstConnections[iSelectedIndex] = objfrmConnectionDetails.Connection;
                    }
                }
            }

        }

        /// <summary>
        /// Makes the selected connection the default by rewriting the DefaultConnection app setting
        /// and saving only modified sections; the message tells the user a restart is needed. On a
        /// save error it returns before repainting, so the gray row still marks the stored default.
        /// The button is shown only in InsightDB mode.
        /// </summary>
        private void btnSelectDatabase_Click(object sender, EventArgs e)
        {
            int iSelectedIndex = -1;

            if (dgvConnectionList.SelectedRows.Count > 0)
            {
                iSelectedIndex = dgvConnectionList.SelectedRows[0].Index;
            }
            else if (dgvConnectionList.Rows.Count > 0)
            {
                iSelectedIndex = dgvConnectionList.CurrentCell.RowIndex;
            }
            else
            {
                return;
            }

            if (lstConnections.Count > 0 && iSelectedIndex >= 0)
            {
                SlnConnection objConnection = lstConnections[iSelectedIndex];
                if (objConnection != null)
                {
                    string strOldDefaultCon = objConfig.AppSettings.Settings["DefaultConnection"].Value;
                    try
                    {
                        objConfig.AppSettings.Settings["DefaultConnection"].Value = objConnection.ConnectionName;
                        objConfig.Save(ConfigurationSaveMode.Modified);
                        MessageBox.Show("Please restart application for changes to take effect.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Clears the old default's tint before painting the new row and recording its
                    // index, so only the new default stays gray.
                    if (iDefaultConnectionIndex >= 0)
                    {
                        dgvConnectionList.Rows[iDefaultConnectionIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                    dgvConnectionList.Rows[iSelectedIndex].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    iDefaultConnectionIndex = iSelectedIndex;
                }
            }
        }

        private void dgvConnectionList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a column header double-click, which is ignored; other
            // double-clicks run the Edit handler.
            if (e.RowIndex >= 0)
            {
                this.btnEdit_Click(sender, e);
            }
        }
        #endregion


        #region Helper Methods
        /// <summary>
        /// Case-insensitive lookup of a name in lstConnections. If the list is still empty it is
        /// first filled from the store for the current mode. Example: the argument " prod " matches
        /// a stored Prod because the argument is trimmed and both sides are upper-cased before
        /// comparing.
        /// </summary>
        public bool IsConnectionExist(string strConnectionName)
        {
            strConnectionName = strConnectionName.Trim();
            if (lstConnections.Count <= 0)
            {
                if (Mode == ConnectionMode.OtherDB)
                {
                    PopulateDBConnections();
                }
                else if (Mode == ConnectionMode.InsightDB)
                {
                    PopulateInsightDBConnections(FilePath); 
                }
                
            }
            if (lstConnections.Count > 0)
            {
                foreach (SlnConnection dbCon in lstConnections)
                {
                    if (dbCon.ConnectionName.ToUpper() == strConnectionName.ToUpper())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
