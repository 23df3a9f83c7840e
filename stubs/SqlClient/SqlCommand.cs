// Stands in for System.Data.SqlClient.SqlCommand, SqlParameterCollection and SqlParameter
// (Microsoft SQL Server) off Windows: the command runs on PostgreSQL through Npgsql, with [name] turned into
// "name" and the @name parameters passed through.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.SqlClient
{
    internal sealed class SqlCommand : IDisposable
    {
        public SqlCommand() : this(null, null, null) { }

        public SqlCommand(string ACommandText) : this(ACommandText, null, null) { }

        public SqlCommand(string ACommandText, SqlConnection AConnection) : this(ACommandText, AConnection, null) { }

        public SqlCommand(string ACommandText, SqlConnection AConnection, SqlTransaction ATransaction)
        {
            CommandText = ACommandText;
            Connection = AConnection;
            Transaction = ATransaction;
        }

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public SqlTransaction Transaction { get; set; }
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public object ExecuteScalar()
        {
            using (NpgsqlCommand command = ToNpgsql(Connection.Inner))
                return command.ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            using (NpgsqlCommand command = ToNpgsql(Connection.Inner))
                return command.ExecuteNonQuery();
        }

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(ToNpgsql(Connection.Inner).ExecuteReader());
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas SqlClient's SqlCommand releases its
        /// resources.
        /// </summary>
        public void Dispose() { }

        internal NpgsqlCommand ToNpgsql(NpgsqlConnection AConnection)
        {
            var command = new NpgsqlCommand(ToPostgreSql(CommandText), AConnection, Transaction?.Inner);
            // A null Value goes out as DBNull here, whereas SqlClient treats a null Value as a
            // parameter not supplied.
            foreach (SqlParameter parameter in Parameters.Items)
                command.Parameters.AddWithValue(parameter.ParameterName.TrimStart('@'), parameter.Value ?? DBNull.Value);
            return command;
        }

        internal static string ToPostgreSql(string ASql)
        {
            return Regex.Replace(ASql, @"\[(\w+)\]", "\"$1\"");
        }
    }

    internal sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter this[string AParameterName]
        {
            // An unknown name gives null in this stub, unlike SqlClient, which throws
            // IndexOutOfRangeException.
            get { return Items.Find(p => p.ParameterName == AParameterName); }
        }

        public SqlParameter AddWithValue(string AParameterName, object AValue)
        {
            var parameter = new SqlParameter { ParameterName = AParameterName, Value = AValue };
            Items.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    internal sealed class SqlParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }
}
