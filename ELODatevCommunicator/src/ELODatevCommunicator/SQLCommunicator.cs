/*
 * Moves data between the local DataSet in Converter.Database and a SQL Server database whose
 * connection data comes from the settings row. GetConnection builds an unopened connection, and
 * callers open it and pass it into the other methods, which never open or close it themselves.
 * Bookings flow in through ReadBookingsTableFromSQLServer, which loads unsent rows for an export
 * ID, normalizes them and accepts the changes. Flags flow back through SetTransferredToDatevFlag,
 * which depends on the caller having modified those rows since. WriteTableToSqlServer bulk-copies
 * any local table, and failures there are logged through Converter.Protocol instead of thrown.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Ixnovia.Application.ELODatevCommunicator
{
    internal class SQLCommunicator
    {
        internal SQLCommunicator(Converter converter)
        {
            Converter = converter;
        }

        internal Converter Converter { get; private set; }

        /// <summary>
        /// Builds a SQL-authentication connection string in which null settings become empty
        /// strings, with MARS enabled. It returns the connection unopened, or null when the
        /// constructor throws, for example on an invalid connection string.
        /// </summary>
        internal SqlConnection GetConnection()
        {
            SqlConnection sqlCon = null;

            Ixnovia.Application.ELODatevCommunicator.Global.Database.tabSettingsRow settingsRow = Converter.Settings.SettingsRow;
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
            connBuilder.DataSource = settingsRow.SQLServerName ?? "";
            connBuilder.InitialCatalog = settingsRow.SQLServerDataBaseName ?? "";
            connBuilder.IntegratedSecurity = false;
            connBuilder.UserID = settingsRow.SQLServerLogin ?? "";
            connBuilder.Password = settingsRow.SQLServerPassword ?? "";
            connBuilder.MultipleActiveResultSets = true;
            string conn = connBuilder.ConnectionString;

                 
            try
            {
                sqlCon = new SqlConnection(conn);    
            }
            catch (System.Exception )
            {
                
            }
            return sqlCon;
        }

        /// <summary>
        /// Does an open/close round trip. Success shows Messenger[29], and any exception shows
        /// Messenger[30] with the exception text. A null connection returns false with no message.
        /// The cursor is reset in finally on every path.
        /// </summary>
        internal bool TestConnection()
        {
            bool retVal = false;

            try
            {
                SqlConnection sqlCon = GetConnection();
                if (sqlCon != null)
                {

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    sqlCon.Open();
                    sqlCon.Close();
                    retVal = true;
                    Converter.Messenger[29].Show();
                }
            }
            catch (System.Exception ex)
            {
                Converter.Messenger[30].Show(ex.Message);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
       
            return retVal;
           
        }

        /// <summary>
        /// Marks each primary-key column with "", which WriteTableToSqlServer reads as "do not
        /// copy". The entries go into the caller's dictionary. If it already holds that column
        /// name, Dictionary.Add throws ArgumentException, and because this runs before the try it
        /// reaches the caller.
        /// </summary>
        private void AddPrimaryKeysToColumnMapping( DataTable table , Dictionary <string,string>columnMapping)
        {
            if (table.PrimaryKey != null)
            {
                foreach(DataColumn column in table.Columns)
                {
                    if (table.PrimaryKey.Contains(column))
                    {
                        columnMapping.Add(column.ColumnName , "");
                    }
                }
            }
        }

        /// <summary>
        /// Needs an open connection. Returns true after a successful copy. Any exception in the
        /// copy is logged as StatusError and gives false.
        /// </summary>
        internal bool WriteTableToSqlServer(DataTable table, string sqlTableName, SqlConnection sqlConnection, bool excludePrimaryKeysColumns, Dictionary <string,string>columnMapping = null)
        {
            bool retVal = false;
            if (columnMapping == null)
            {
                columnMapping = new Dictionary<string, string>();
            }
           
            if (excludePrimaryKeysColumns)
            {
                AddPrimaryKeysToColumnMapping(table , columnMapping);               
            }
            try
            {
                using (var bulkCopy = new SqlBulkCopy(sqlConnection))
                {
                    bulkCopy.ColumnMappings.Clear();

                    foreach (DataColumn column in table.Columns)
                    {
                        string columnNameInDestinationTable;
                        // Columns without a mapping keep their own name, and "" drops them.
                        // Example: columns ID and Text with mapping {ID:""} produce a single
                        // mapping, Text to Text.
                        if (!columnMapping.TryGetValue(column.ColumnName, out columnNameInDestinationTable))
                        {
                            columnNameInDestinationTable = column.ColumnName;
                        }

                        if (columnNameInDestinationTable != "")
                        {
                            bulkCopy.ColumnMappings.Add(column.ColumnName, columnNameInDestinationTable);
                        }
                    }

                    bulkCopy.DestinationTableName = sqlTableName;
                    // The timeout is in seconds, so large tables get five minutes.
                    bulkCopy.BulkCopyTimeout = 300;  
                    bulkCopy.WriteToServer(table);
                    retVal = true;
                }
            }
            catch (System.Exception exc)
            {
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Fehler (Exception)" + 
                  " bei der Übertrag der Tabelle " + table.TableName +
                  " an den ELO-SQL-Server:" + System.Environment.NewLine + exc.Message);
            }
               
            return retVal;
        }

      

        /// <summary>
        /// SqlDataAdapter.Update runs the UpdateCommand only for rows in Modified state. Unchanged
        /// rows are skipped, so the rows must be edited after the last AcceptChanges, which
        /// ReadBookingsTableFromSQLServer calls. Added or Deleted rows would need insert or delete
        /// commands, which are not set here.
        /// </summary>
        internal void SetTransferredToDatevFlag(SqlConnection sqlConnection, string exportID , string accountSequenceDescription, List<Ixnovia.Application.ELODatevCommunicator.Global.Database.tabBookingsRow> tabBookingsRows )
        {
            Converter.Protocol.AddExtendedLogEntry("Starte setzen des 'TransferredToDatevFlags' im ELO-SQL-Server für Vorlauf "
                + accountSequenceDescription + ", ExportID = " + exportID);

            SqlDataAdapter sqlTabTablesDataAdapter = new SqlDataAdapter();
            sqlTabTablesDataAdapter.UpdateCommand = new SqlCommand(
                                        " UPDATE  tabBookings " +
                                        " SET BookingTransferredToDatev = 1" +
                                        " WHERE (exportID = @exportID" + 
                                        "  AND ID = @bookingID" + 
                                        " )");
            // Both parameters read each row's current ExportID and ID. A row whose server record
            // has a different ExportID matches nothing and adds 0 to the count.
            SqlParameter parameter = sqlTabTablesDataAdapter.UpdateCommand.Parameters.Add("@exportID", SqlDbType.NVarChar, 50);
            parameter.SourceColumn = "ExportID";
            parameter.SourceVersion = DataRowVersion.Current;

            SqlParameter parameter2 = sqlTabTablesDataAdapter.UpdateCommand.Parameters.Add("@bookingID", SqlDbType.Int);
            parameter2.SourceColumn = "ID";
            parameter2.SourceVersion = DataRowVersion.Current;


            //Command connect
            sqlTabTablesDataAdapter.UpdateCommand.Connection = sqlConnection;

            int updatedRows = 0;

            DataRow[] tabBookingRows =
                        tabBookingsRows.ToArray();

            updatedRows = sqlTabTablesDataAdapter.Update(tabBookingRows);

            // Any shortfall throws. An empty list gives 0 against 0 and passes.
            if (updatedRows != tabBookingsRows.Count)
            {
                throw new System.ApplicationException("TransferredToDatevFlag in ELO-SQL-Server wurde nicht vollständig übertragen." +
                                                      " Anzahl der zu übertragenden Zeilen:" + tabBookingsRows.Count.ToString() +
                                                      " Anzahl der übertragenen Zeilen: " + updatedRows.ToString());
            }
            Converter.Protocol.AddExtendedLogEntry("Ende setzen des 'TransferredToDatevFlags' im ELO-SQL-Server für Vorlauf "
                + accountSequenceDescription + ", ExportID = " + exportID);
        }

        /// <summary>
        /// Loads the not-yet-transferred bookings for exportID into the local tabBookings. The
        /// returned count covers the whole local table, so rows already there from an earlier load
        /// are included.
        /// </summary>
        internal int  ReadBookingsTableFromSQLServer(SqlConnection sqlConnection, string exportID)
        {
            SqlCommand sqlComand = new SqlCommand();
            sqlComand.Connection = sqlConnection;
            sqlComand.Parameters.AddWithValue("@exportID", exportID);
           
            sqlComand.CommandText = " SELECT * FROM tabBookings WHERE(BookingTransferredToDatev = 0 AND ExportID = @exportID)";
            using (SqlDataReader dr = sqlComand.ExecuteReader())
            {
                Converter.Database.tabBookings.Load(dr);
            }

            int bookingsCount = Converter.Database.tabBookings.Count();
            if (bookingsCount > 0)
            {
                this.FitBookings();
            }
            // Accepting here keeps the FitBookings edits from marking rows as Modified. From this
            // point every row is Unchanged until the caller edits it.
            Converter.Database.tabBookings.AcceptChanges();
            return bookingsCount;
        }

        /// <summary>
        /// Replaces nulls with a default for each type: "" for strings, DateTime.MinValue for
        /// dates, 0 for decimal and int, false for bool. Columns of any other type stay DBNull.
        /// </summary>
        private void FitBookings()
        {
            foreach (Ixnovia.Application.ELODatevCommunicator.Global.Database.tabBookingsRow bookingsRow in Converter.Database.tabBookings)
            {
                foreach (DataColumn column in Converter.Database.tabBookings.Columns)
                {
                    if (bookingsRow.IsNull(column))
                    {
                        if (column.DataType == typeof(string))
                            bookingsRow[column] = "";
                        else if (column.DataType == typeof(System.DateTime))
                            bookingsRow[column] = System.DateTime.MinValue;
                        else if (column.DataType == typeof(decimal))
                            bookingsRow[column] = 0;
                        else if (column.DataType == typeof(int))
                            bookingsRow[column] = 0;
                        else if (column.DataType == typeof(bool))
                            bookingsRow[column] = false;
                    }
                    // Every string is trimmed, and CurrencyCode is also uppercased, so " usd "
                    // becomes "USD".
                    if (column.DataType == typeof(string))
                        bookingsRow[column] = bookingsRow[column].ToString().Trim();
                    if (column.ColumnName == "CurrencyCode")
                    {
                        bookingsRow.CurrencyCode = bookingsRow.CurrencyCode.ToUpper();
                    }
                }

            }
        }
        /// <summary>
        /// Removes every row from each listed table. Each name goes into the command text as given.
        /// </summary>
        internal void DeleteSqlTablesContent(List <string>tablesToClear , SqlConnection sqlConnection)
        {
            foreach (string sqlTableName in tablesToClear)
            {
                SqlCommand sqlCommand = new SqlCommand("DELETE  from " + sqlTableName + ";", sqlConnection);
                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Replaces the whole content of tabBookings with six fixed test rows, all with
        /// BookingTransferredToDatev 0.
        /// </summary>
        internal void InsertTestBookings(SqlConnection sqlConnection, string exportID)
        {



            SqlCommand sqlComand = new SqlCommand();
            sqlComand.Connection = sqlConnection;

            sqlComand.CommandText = "DELETE From tabBookings";
            sqlComand.ExecuteNonQuery();

            // Allows explicit ID values to be inserted into the identity column. It is switched
            // off again at the end.
            sqlComand.CommandText = "SET IDENTITY_INSERT tabBookings ON";
            sqlComand.ExecuteNonQuery();

            List<string> bookingValues = new List<string>();
            bookingValues.Add(" 0, 'Hugo_2', '2017-03-23' , 12.34 , 10000, 27, 'USD', 'Währung USD', 0, 'ID123456', 0 ,'ExportID'");
            bookingValues.Add(" 2, 'Erna', '2017-04-22' , 23.56 , 10000, 4000, 'CHF', 'UE -WKZ CHF', 0, 'ID1234567', 7, 'ExportID'");
            bookingValues.Add(" 3, 'RE-Nr 3', '2017-04-21' , 119.00 , 10000, 4800, 'GBP', 'UE -WKZ GBP', 0, 'ID1234568', 5, 'ExportID'");
            bookingValues.Add(" 4, 'RE-Nr 4', '2017-05-22', 123.00, 10000, 4800, 'USD', 'UE -WKZ CAD', 0, 'ID1234596', 0, 'ExportID'");
            bookingValues.Add(" 5, 'RE-Nr 5', '2017-05-22', 123.00, 10000, 4800, 'EUR', 'UE -WKZ ALL', 0, 'ID1234563', 0, 'ExportID'");
            bookingValues.Add(" 6, 'RE-Nr 5', '2017-05-22', 123.00, 10000, 4800, 'EUR', 'UE -WKZ ALL', 0, 'ID1234563', 0, 'XXXX'");

            string sqlCommandText = "INSERT INTO tabBookings(ID, VoucherNo1, VoucherDate, Amount, Account, ContraAccount, CurrencyCode, BookingText, BookingTransferredToDatev, AddInfoELO_GUID, BookingKey, ExportID)";

            // The 'ExportID' placeholder becomes @exportID, so five rows get the given ID and the
            // last keeps the literal 'XXXX'. With exportID "A" and no other local rows,
            // ReadBookingsTableFromSQLServer(…, "A") returns 5.
            sqlComand.Parameters.AddWithValue("@exportID", exportID ?? "");

            foreach (string bookingValue in bookingValues)
            {
                string sqlCommandText2 = sqlCommandText + " VALUES (" + bookingValue.Replace("'ExportID'", "@exportID") + ")";
                sqlComand.CommandText = sqlCommandText2;
                sqlComand.ExecuteNonQuery();
            }

            // The parameter is removed before the last command, which takes none.
            sqlComand.Parameters.Clear();
            sqlComand.CommandText = "SET IDENTITY_INSERT tabBookings OFF";
            sqlComand.ExecuteNonQuery();

        }





    }
}
