// Stands in for System.Data.SqlClient.SqlTransaction (Microsoft SQL Server) off Windows: a
// PostgreSQL transaction through Npgsql.
using Npgsql;

namespace System.Data.SqlClient
{
    internal sealed class SqlTransaction : IDisposable
    {
        internal readonly NpgsqlTransaction Inner;

        internal SqlTransaction(NpgsqlTransaction ATransaction)
        {
            Inner = ATransaction;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }
}
