/*
 * Holds one process-wide SisoDb database for the MudancaEscola connection string, built lazily by
 * the first accessor call. Every accessor runs Init first, so callers need no setup order.
 */
using SisoDb;
using SisoDb.Sql2005;
using System.Data.SqlClient;

namespace AlvaBex
{
    internal sealed class DB
    {
        private static bool Created = false;
        private static object InitLock = new object();
        private static ISisoDatabase Connection;

        private DB()
        {
        }

        internal static SisoDb.ISession GetSession()
        {
            Init();
            return Connection.BeginSession();
        }

        internal static SisoDb.ISisoDatabase GetConnection()
        {
            Init();
            return Connection;
        }

        internal static void ResetData()
        {
            Init();
            Connection.Maintenance.Reset();
        }

        private static void Init()
        {
            // Checked again inside the lock so threads racing past the first test build the
            // database once; Created is set last, so a failed initialization is retried on the
            // next call.
            if (Created) return;

            lock (InitLock)
            {
                if (Created) return;

                Sql2005ConnectionInfo cinfo = new Sql2005ConnectionInfo(InovarMais.Core.SQL.GetConnectionString(InovarMais.Core.Shared.BdItem.MudancaEscola));
                Connection = new Sql2005DbFactory().CreateDatabase(cinfo, null);
                Connection.InitializeExisting();

                Created = true;
            }
        }
    }
}
