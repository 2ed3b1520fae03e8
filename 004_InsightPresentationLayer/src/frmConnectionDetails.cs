/*
 * Edits one database connection in a dialog. Load copies Connection into the fields, or a default
 * when the caller set none. OK checks that name, server and database are filled and that the name
 * is free in the owning list. It then builds a new SlnConnection from the fields, records whether
 * any value differs, and closes. Callers set Connection, ConEditMode, ConnectionMode and
 * FrmConnectionListRef before showing the dialog, and read IsCancelled, IsDirty and Connection
 * after it closes. Only OK replaces Connection; Cancel or any other close leaves IsCancelled true.
 */
using System;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer
{
    public partial class frmConnectionDetails : Form
    {
        #region Variable Declaration
        private SlnConnection connection;
        private bool isCancelled = true;
        private bool isDirty;
        #endregion

        #region Constructor
        public frmConnectionDetails()
        {
            InitializeComponent();
            // The order matters: Load falls back to index 0, the SQL Server type, when the
            // connection's type is not among these items.
            cmbConnectionType.Items.AddRange(new object[] { GlobalVariables.ConnectionSqlProviderType, GlobalVariables.ConnectionOracleProviderType });
        }
        #endregion

        #region Properties
        /// <summary>
        /// The list whose connections a new name is checked against.
        /// </summary>
        public frmConnectionList FrmConnectionListRef { get; set; }
        /// <summary>
        /// Add makes OK check the name against the list even when it is unchanged; any other mode
        /// checks only a changed name.
        /// </summary>
        public EditModes ConEditMode { get; set; }
        /// <summary>
        /// Any value other than OtherDB locks the type box on the connection's current type.
        /// </summary>
        public ConnectionMode ConnectionMode { get; set; }

        /// <summary>
        /// OK replaces this with a new object that holds the entries; callers read it back after
        /// the dialog. Callers that set none get a new SQL Server connection.
        /// </summary>
        public SlnConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// True until OK saves the entries into Connection.
        /// </summary>
        public bool IsCancelled
        {
            get { return isCancelled; }
        }

        /// <summary>
        /// True when OK changed any value of Connection.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
        }
        #endregion

        #region Form Events
        private void frmConnectionDetails_Load(object sender, EventArgs e)
        {
            // The default has ID 0 and an empty name, server and database, so OK refuses it until
            // those are typed.
            if (connection == null)
            {
                connection = new SlnConnection(0, string.Empty, GlobalVariables.ConnectionSqlProviderType, "SqlServer", string.Empty, string.Empty, string.Empty, string.Empty);
            }
            // The Insight database is always a SQL Server database.
            cmbConnectionType.Enabled = ConnectionMode == ConnectionMode.OtherDB;
            txtConnectionName.Text = connection.ConnectionName;
            // IndexOf gives -1 for a type the list lacks, e.g. an empty string; Max turns that
            // into 0, so some type is always selected.
            cmbConnectionType.SelectedIndex = Math.Max(0, cmbConnectionType.Items.IndexOf(connection.ConnectionType));
            txtServer.Text = connection.DataSource;
            txtDatabase.Text = connection.InitialCatalog;
            txtUserName.Text = connection.AuthUsername;
            txtPassword.Text = connection.AuthPassword;
        }
        #endregion

        #region Control Events
        private void btnOk_Click(object sender, EventArgs e)
        {
            string strName = txtConnectionName.Text.Trim();
            // The || chain stops at the first blank field, so only one message is shown, in the
            // order name, server, database.
            if (IsBlank(txtConnectionName, lblConnectionName) || IsBlank(txtServer, lblServer) || IsBlank(txtDatabase, lblDatabase))
            {
                return;
            }
            // A new name, or a changed one, must not be taken by another connection of the list.
            if ((ConEditMode == EditModes.Add || strName.ToUpper() != ("" + connection.ConnectionName).Trim().ToUpper())
                && FrmConnectionListRef != null && FrmConnectionListRef.IsConnectionExist(strName))
            {
                // Reached only when the list already holds the name. In Update mode, renaming "
                // conn " to "CONN" skips the list check, since both compare as CONN. A dialog with
                // no FrmConnectionListRef never gets here.
                MessageBox.Show("Connection with the name " + strName + " already exists.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // ConnectionID and DataProvider are carried over from the loaded connection. The type
            // is the combo box text. Every text field except the password is trimmed.
            SlnConnection edited = new SlnConnection(connection.ConnectionID, strName, cmbConnectionType.Text, connection.DataProvider, txtServer.Text.Trim(), txtDatabase.Text.Trim(), txtUserName.Text.Trim(), txtPassword.Text);
            // Compares field by field with string equality, so retyping the same values leaves
            // IsDirty false; ID and provider are copied, not compared.
            isDirty = edited.ConnectionName != connection.ConnectionName || edited.ConnectionType != connection.ConnectionType || edited.DataSource != connection.DataSource
                || edited.InitialCatalog != connection.InitialCatalog || edited.AuthUsername != connection.AuthUsername || edited.AuthPassword != connection.AuthPassword;
            // The caller's earlier object is left unchanged, so callers must read Connection again
            // after the dialog.
            connection = edited;
            // Set before Close, so IsCancelled is already false when the closing events run.
            isCancelled = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            isCancelled = true;
            this.Close();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Returns true when the box holds only blanks, e.g. "  ", after showing the label's text
        /// with the blank-field message and focusing the box.
        /// </summary>
        private bool IsBlank(TextBox txtField, Label lblField)
        {
            if (txtField.Text.Trim().Length > 0)
            {
                return false;
            }
            MessageBox.Show(lblField.Text + " " + Resources.BlankFieldErrorMessage, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            txtField.Focus();
            return true;
        }
        #endregion
    }
}
