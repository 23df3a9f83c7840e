// Stands in for System.Data.SqlClient.SqlDataReader and SqlDataAdapter (Microsoft SQL Server) off
// Windows: rows read from PostgreSQL through Npgsql.
using Npgsql;

namespace System.Data.SqlClient
{
    internal sealed class SqlDataReader : IDisposable
    {
        private readonly NpgsqlDataReader FReader;

        internal SqlDataReader(NpgsqlDataReader AReader)
        {
            FReader = AReader;
        }

        public object this[string AName]
        {
            get { return FReader[AName]; }
        }

        public bool Read()
        {
            return FReader.Read();
        }

        public void Close()
        {
            FReader.Close();
        }

        public void Dispose()
        {
            FReader.Dispose();
        }
    }

    internal sealed class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand FCommand;
        private readonly string FConnectionString;

        public SqlDataAdapter(string ASelectCommandText, string AConnectionString)
        {
            FCommand = new SqlCommand(ASelectCommandText);
            FConnectionString = AConnectionString;
        }

        public int Fill(DataTable ADataTable)
        {
            // Each Fill opens and closes a new Npgsql connection; the real adapter keeps the one
            // its constructor made.
            using (var connection = new NpgsqlConnection(SqlConnection.ToNpgsql(FConnectionString)))
            using (NpgsqlCommand command = FCommand.ToNpgsql(connection))
                return new NpgsqlDataAdapter(command).Fill(ADataTable);
        }

        public void Dispose() { }
    }
}
