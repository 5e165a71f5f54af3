using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Tests.Common
{
    /// <summary>
    /// ELOs SQL-Server als Stand-in (stubs/tds_server.py mit dem Schema-Skript des Programms), Anmeldung elo/geheim, Datenbank ELO.
    /// </summary>
    public sealed class EloSqlServer : IDisposable
    {
        private static readonly string SchemaScript = Path.Combine(StandIn.RepoRoot, "ELODatevCommunicator", "src", "ELODatevCommunicator", "ELO-Database.sql");
        private readonly StandIn _server = new StandIn("tds_server.py", "\"" + SchemaScript + "\"", "elo", "geheim", "ELO");

        public int Port { get { return _server.Port; } }

        public SqlConnection Open()
        {
            var connection = new SqlConnection("Data Source=127.0.0.1," + Port + ";Initial Catalog=ELO;User ID=elo;Password=geheim");
            connection.Open();
            return connection;
        }

        /// <summary>Liefert die Zeilen einer Abfrage, je Zeile die Werte durch '|' getrennt.</summary>
        public List<string> Query(string sql)
        {
            List<string> rows = new List<string>();
            using (SqlConnection connection = Open())
            using (SqlDataReader reader = new SqlCommand(sql, connection).ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture))));
                }
            }
            return rows;
        }

        public void Execute(string sql)
        {
            using (SqlConnection connection = Open())
            {
                new SqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }
}
