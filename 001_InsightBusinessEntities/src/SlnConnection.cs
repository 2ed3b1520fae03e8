/*
 * Describes one named connection: id, name and type, a data provider, data source and initial
 * catalog, and a username and password, all held as plain strings. An instance is filled either
 * field by field after the default constructor or all at once through the eight-argument
 * constructor; neither path checks or combines the values, so building a usable connection string
 * is left to callers.
 */
namespace Insight.BusinessEntities
{
    public class SlnConnection
    {
        #region Member variables

        private int connectionID;
        private string connectionName;
        private string connectionType;
        private string dataProvider;
        private string dataSource;
        private string initialCatalog;
        private string authUsername;
        private string authPassword;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves connectionID at 0 and every string null until the setters are used.
        /// </summary>
        public SlnConnection()
        {

        }
        /// <summary>
        /// Overloaded constructor to create an instance containing all data.
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="connectionName"></param>
        /// <param name="connectionType"></param>
        /// <param name="dataProvider"></param>
        /// <param name="dataSource"></param>
        /// <param name="initialCatalog"></param>
        /// <param name="authUserName"></param>
        /// <param name="authPassword"></param>
        public SlnConnection(int connectionID,string connectionName,string connectionType,string dataProvider,string dataSource,string initialCatalog,string authUserName,string authPassword)
        {
            // Arguments map one to one onto fields in declaration order; authUserName feeds the
            // field authUsername, exposed as AuthUsername.
            this.connectionID = connectionID;
            this.connectionName = connectionName;
            this.connectionType = connectionType;
            this.dataProvider = dataProvider;
            this.dataSource = dataSource;
            this.initialCatalog = initialCatalog;
            this.authUsername = authUserName;
            this.authPassword = authPassword;
        }

        #endregion

        #region Properties

        public int ConnectionID
        {
            get { return connectionID; }
            set { connectionID = value; }
        }

        public string ConnectionName
        {
            get { return connectionName; }
            set { connectionName = value; }
        }

        public string ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        /// <summary>
        /// DataProvider, DataSource and InitialCatalog are independent strings; setting one does
        /// not update the others.
        /// </summary>
        public string DataProvider
        {
            get { return dataProvider; }
            set { dataProvider = value; }
        }

        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }

        public string AuthUsername
        {
            get { return authUsername; }
            set { authUsername = value; }
        }

        /// <summary>
        /// Stored and returned exactly as given; this class does not transform the value.
        /// </summary>
        public string AuthPassword
        {
            get { return authPassword; }
            set { authPassword = value; }
        }

        #endregion
    }
}
