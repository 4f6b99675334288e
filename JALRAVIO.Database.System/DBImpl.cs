using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace JALRAVIO.Database.System
{
    /// <summary>
    /// Thin data-access helpers over the VIDicom connection; typed getters look up each column by
    /// name per call.
    /// </summary>
    public class DBImpl
    {
        ///		
        /// Database connection.
        ///		
        public SqlConnection DbConnection()
        {	
            // Create it and make it VIDicom specific
            Globals.Logger.Debug("Connecting to the VIDicom database");
            // The caller owns the returned connection and should release it through
            // DbConnectionClose.
            return JALRAVIO.Database.System.ConnectionManager.GetConnectionVIDicom();
        }

        ///		
        /// Safe method to close the connection, no exceptions are thrown.
        ///		
        public void DbConnectionClose(SqlConnection connection)
        {
            Globals.Logger.Debug("Closing VIDicom database connection");
            // The debug line is logged even when no connection was passed.
            if (connection != null)
            {
                connection.Dispose();
            }
        }

        ///		
        /// Safe method to return a string value from a sql datareader.
        ///		
        public string GetString(DbDataReader reader, string columnName)
        {
            // NULL, DBNull and an unknown column all yield an empty string, so callers cannot tell
            // them apart from a stored empty value.
            string val = "";
            try
            {
                object value = reader.GetValue(reader.GetOrdinal(columnName));
                if (value != null && !(value is DBNull))
                {
                    val = value.ToString();
                }
            }
            catch (SqlNullValueException nullException)
            {
                Globals.Logger.Debug(string.Format("NULL value found for {0}", columnName), nullException);
            }
            catch (IndexOutOfRangeException outOfRange)
            {
                // A missing column name is logged rather than thrown; other reader errors still
                // propagate.
                Globals.Logger.Debug(string.Format("Out of range value found for {0}", columnName), outOfRange);
            }
            return val;
        }

        ///		
        /// Returns an int value from a sql datareader.
        ///		
        public int GetInt32(DbDataReader reader, string columnName)
        {
            // These typed getters do no NULL handling: the column must hold a non-NULL value of
            // the matching type.
            return reader.GetInt32(reader.GetOrdinal(columnName));
        }

        ///		
        /// Returns a byte value from a sql datareader.
        ///		
        public byte GetTinyInt(DbDataReader reader, string columnName)
        {
            return reader.GetByte(reader.GetOrdinal(columnName));
        }

        ///		
        /// Returns a long value from a sql datareader.
        ///		
        public long GetBigInt(DbDataReader reader, string columnName)
        {
            return reader.GetInt64(reader.GetOrdinal(columnName));
        }

        ///		
        /// Returns a float value from a sql datareader.
        ///		
        public float GetFloat(DbDataReader reader, string columnName)
        {
            return reader.GetFloat(reader.GetOrdinal(columnName));
        }

        ///		
        /// Returns a double value from a sql datareader.
        ///		
        public double GetDouble(DbDataReader reader, string columnName)
        {
            return reader.GetDouble(reader.GetOrdinal(columnName));
        }

        ///		
        /// Returns a Guid value from a sql datareader.
        ///		
        public Guid GetGuid(DbDataReader reader, string columnName)
        {
            return reader.GetGuid(reader.GetOrdinal(columnName));
        }

        ///		
        /// Returns a DateTime value from a sql datareader.
        ///		
        public DateTime GetDateTime(DbDataReader reader, string columnName)
        {
            return reader.GetDateTime(reader.GetOrdinal(columnName));
        }
    }
}
