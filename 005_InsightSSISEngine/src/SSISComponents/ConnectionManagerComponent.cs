/*
 * Holds the settings for an SSIS connection manager and adds one to a package. Callers fill the
 * properties first and then call CreateConnection. That method registers a manager of the given
 * class ID under a randomised name, passing the ConnectionString through unchanged. When
 * LogTableScript is set, it also builds a reduced connection string from that same
 * ConnectionString and has the business layer run the script against it. Most of the other
 * settings are only stored and exposed here.
 */
namespace Insight.SSISEngine.SSISComponents
{
    #region USING STATEMENTS...
    using Microsoft.SqlServer.Dts.Runtime;
    using Insight.BusinessLayer;
    using System;
    using System.Text;

    #endregion

    #region CLASS - ConnectionManagerComponent
    /// <summary>
    /// Connection Manager Component class.
    /// </summary>
    public class ConnectionManagerComponent
    {
        #region DECLARATION...
        
        /// <summary>
        /// Each field backs exactly one public property of the same name. CreateConnection reads
        /// only Name, ConnectionString and LogTableScript.
        /// </summary>
        private string name;
        private string description;
        private bool delayValidation;
        private bool retainSameConnection;
        private string serverName;
        private string initialCatalog;
        private string userName;
        private string password;
        private string connectionString;
        private string dataSource;
        private string integratedSecurity;
        private string userID;
        private string persistSecurityInfo;
        private string applicationName;
        private int connectTimeout;
        private int generalTimeout;
        private string logTableScript;

        #endregion

        /// <summary>
        /// Removes the text from the first occurrence of start up to, but not including, the first
        /// occurrence of end. Replace then deletes every identical copy of that text in source.
        /// Example: source "a DROP x GO b", start "DROP", end "GO" gives substring "DROP x " and
        /// the result "a GO b". Both markers must be present, with start before end, for Substring
        /// to get a valid range.
        /// </summary>
        private string RemoveDrop(string start, string end, string source)
        {
            int startidx = source.IndexOf(start);
            int endindex = source.IndexOf(end);
            string substring = source.Substring(startidx, endindex - startidx);
            return source.Replace(substring, string.Empty);
        }

        #region PROPERTY INITIALIZE...
        
        /// <summary>
        /// SSISComponents.Name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// SSISComponents.Description
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        /// <summary>
        /// SSISComponents.DelayValidation
        /// </summary>
        public bool DelayValidation
        {
            get
            {
                return delayValidation;
            }

            set
            {
                delayValidation = value;
            }
        }

        /// <summary>
        /// SSISComponents.RetainSameConnection
        /// </summary>
        public bool RetainSameConnection
        {
            get
            {
                return retainSameConnection;
            }

            set
            {
                retainSameConnection = value;
            }
        }

        /// <summary>
        /// SSISComponents.ServerName
        /// </summary>
        public string ServerName
        {
            get
            {
                return serverName;
            }

            set
            {
                serverName = value;
            }
        }

        /// <summary>
        /// SSISComponents.InitialCatalog
        /// </summary>
        public string InitialCatalog
        {
            get
            {
                return initialCatalog;
            }

            set
            {
                initialCatalog = value;
            }
        }

        /// <summary>
        /// SSISComponents.UserName
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }

            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// SSISComponents.Password
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                password = value;
            }
        }

        /// <summary>
        /// SSISComponents.ConnectionString
        /// </summary>
        public string ConnectionString
        {
            // Used for the SSIS connection manager as given. When LogTableScript is set,
            // CreateConnection also splits it on ';' to build a second, shorter string.
            get
            {
                return connectionString;
            }

            set
            {
                connectionString = value;
            }
        }

        /// <summary>
        /// SSISComponents.DataSource
        /// </summary>
        public string DataSource
        {
            get
            {
                return dataSource;
            }

            set
            {
                dataSource = value;
            }
        }

        /// <summary>
        /// SSISComponents.IntegratedSecurity
        /// </summary>
        public string IntegratedSecurity
        {
            get
            {
                return integratedSecurity;
            }

            set
            {
                integratedSecurity = value;
            }
        }

        /// <summary>
        /// SSISComponents.UserID
        /// </summary>
        public string UserID
        {
            get
            {
                return userID;
            }

            set
            {
                userID = value;
            }
        }

        /// <summary>
        /// SSISComponents.PersistSecurityInfo
        /// </summary>
        public string PersistSecurityInfo
        {
            get
            {
                return persistSecurityInfo;
            }

            set
            {
                persistSecurityInfo = value;
            }
        }

        /// <summary>
        /// SSISComponents.ApplicationName
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return applicationName;
            }

            set
            {
                applicationName = value;
            }
        }

        /// <summary>
        /// SSISComponents.ConnectTimeout
        /// </summary>
        public int ConnectTimeout
        {
            get
            {
                return connectTimeout;
            }

            set
            {
                connectTimeout = value;
            }
        }

        /// <summary>
        /// SSISComponents.GeneralTimeout
        /// </summary>
        public int GeneralTimeout
        {
            get
            {
                return generalTimeout;
            }

            set
            {
                generalTimeout = value;
            }
        }

        /// <summary>
        /// SSISComponents.LogTableScript
        /// </summary>
        public string LogTableScript
        {
            // Any non-null value, including an empty string, makes CreateConnection run the
            // script. Null skips that step.
            get
            {
                return logTableScript;
            }

            set
            {
                logTableScript = value;
            }
        }

        #endregion

        #region METHOD - SSISComponents.CreateConnection(Package,string,string)
        /// <summary>
        /// SSISComponents.CreateConnection
        /// </summary>
        /// <param name="package"></param>
        /// <param name="classId"></param>
        /// <param name="connStrKey"></param>
        /// <returns></returns>
        public ConnectionManager CreateConnection(Package package, string classId, string connStrKey)
        {
            // Create a connection object in the package.
            ConnectionManager connMgr = package.Connections.Add(classId);
            // Appends a random non-negative integer so that managers created from the same Name
            // get different names within the package. For example, Name "Source" might become
            // "Source1804289383".
            Random rand = new Random();
            connMgr.Name = Name + (rand.Next().ToString());

            connMgr.ConnectionString = ConnectionString;

            // Execute create log table script.
            if (LogTableScript != null)
            {
                // Keeps the first, second and fourth ';'-separated segments and drops the third
                // and anything after the fourth. Example: "A=1;B=2;C=3;D=4;E=5" becomes
                // "A=1;B=2;D=4". ConnectionString must have at least four segments, or the index 3
                // access throws.
                string[] connStrVal = ConnectionString.Split(';');
                StringBuilder connStr = new StringBuilder();
                connStr.Append(connStrVal[0]);
                connStr.Append(";");
                connStr.Append(connStrVal[1]);
                connStr.Append(";");
                connStr.Append(connStrVal[3]);

                
                // The business layer object is built from connStrKey and is handed the reduced
                // connection string together with the script text. This happens after the manager
                // has already been added to the package, so a failure here leaves that manager in
                // package.Connections.
                BLModelActions model = new BLModelActions(connStrKey);
                model.CreateLogTable(connStr.ToString(), LogTableScript);
                
            }

            // The manager is already part of package.Connections. Callers get the reference so
            // they can point components at it.
            return connMgr;
        }
        #endregion

        #region METHOD - SSISComponents.CreateDestinationTable(ConnectionManager)
        /// <summary>
        /// SSISComponents.CreateDestinationTable
        /// </summary>
        /// <param name="connectionManager"></param>
        public void CreateDestinationTable(ConnectionManager connectionManager)
        {
        }
        #endregion
    }
    #endregion
}
