/*
 * Declares a two-value setting, KeepOpen or CloseOnExit, for connection handling.
 */
using System.Data.SqlClient;
using System.Data;

namespace Insight.DataAccessLayer
{
    public enum ConnectionState
    {
        KeepOpen,
        CloseOnExit
    }
}
