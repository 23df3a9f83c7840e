// Stands in for System.Data.SqlClient.SqlConnection (Microsoft SQL Server) off Windows: the same
// calls open a PostgreSQL connection through Npgsql. The SQL Server connection string is mapped to
// Npgsql's keys when the connection opens.
using System.Data.Common;
using Npgsql;

namespace System.Data.SqlClient
{
    internal sealed class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public SqlConnection() { }

        public SqlConnection(string AConnectionString)
        {
            ConnectionString = AConnectionString;
        }

        public string ConnectionString { get; set; }

        public void Open()
        {
            Inner.ConnectionString = ToNpgsql(ConnectionString);
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public SqlTransaction BeginTransaction(string ATransactionName)
        {
            return new SqlTransaction(Inner.BeginTransaction());
        }

        public void Dispose()
        {
            Inner.Dispose();
        }

        /// <summary>
        /// Data Source "host[,port]", Initial Catalog, User ID, Password and Connect Timeout become
        /// Host, Port, Database, Username, Password and Timeout; other keys are dropped.
        /// </summary>
        internal static string ToNpgsql(string AConnectionString)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = AConnectionString };
            var target = new NpgsqlConnectionStringBuilder();
            foreach (string key in source.Keys)
            {
                string value = source[key].ToString();
                switch (key.ToLowerInvariant())
                {
                    case "data source":
                    case "server":
                        string[] hostPort = value.Split(',');
                        target.Host = hostPort[0].Trim();
                        if (hostPort.Length > 1)
                            target.Port = int.Parse(hostPort[1].Trim());
                        break;
                    case "initial catalog":
                    case "database":
                        target.Database = value;
                        break;
                    case "user id":
                    case "uid":
                        target.Username = value;
                        break;
                    case "password":
                    case "pwd":
                        target.Password = value;
                        break;
                    case "connect timeout":
                    case "connection timeout":
                        target.Timeout = int.Parse(value);
                        break;
                }
            }
            return target.ConnectionString;
        }
    }
}
