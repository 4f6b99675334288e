/*
 * Shares one logger and small ADO.NET helpers for commands, readers and output checks. The logger
 * is created once, and the static constructor logs the executing assembly's full name on first use
 * of the class.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Xml;
using JALRAVIO.Common;
using JALRAVIO.Logging;

namespace JALRAVIO.Database.System
{
    public static class Globals
    {
        public const string DICOM_DATE_FORMAT = "yyyyMMddHHmmss.ffffffzzzz";
        /// <summary>
        /// Composite format string that wraps the DICOM date pattern, for use with string.Format.
        /// </summary>
        public const string DICOM_DATE_FORMATTER = "{0:" + DICOM_DATE_FORMAT + "}";
        private static readonly ILog log = LogManager.GetLogger(typeof(Globals));

        static Globals()
        {
            log.InfoFormat("Assembly: '{0}' ", Assembly.GetExecutingAssembly().GetName().FullName);
        }

        public static ILog Logger
        {
            get
            {
                return Globals.log;
            }
        }

        #region Helper Methods
        ///		
        /// Safe method to close the SqlDataReader without exceptions.
        ///		
        public static void CloseSqlDataReader(SqlDataReader sqlDataReader, SqlConnection sqlConnection)
        {
            // Closes the reader before its connection; either argument may be null.
            if (sqlDataReader != null)
                sqlDataReader.Close();
            if (sqlConnection != null)
                sqlConnection.Close();
        }

        ///		
        /// Safe method to close the SqlXmlReader without exceptions.
        ///		
        public static void FinalizeXmlReader(XmlReader sqlXmlReader)
        {
            if (sqlXmlReader != null)
                sqlXmlReader.Close();
        }

        /// <summary>
        /// Returns null for a database null; a non-null value that is not a string makes GetString
        /// throw.
        /// </summary>
        public static string ExtractColumnValue(SqlDataReader reader, int columnIndex)
        {
            string value = null;
            if (!(reader.IsDBNull(columnIndex)))
            {
                value = reader.GetString(columnIndex);
            }
            return value;
        }

        /// <summary>
        /// Passes the value as text through the string overload. Then, for any direction other than
        /// Input, it sets the direction and SqlDbType; input parameters keep the type that
        /// AddWithValue infers from the string.
        /// </summary>
        public static void AddParameter(SqlCommand sqlCommand, string sParamName, object paramValue, ParameterDirection paramDirection, SqlDbType dbType)
        {
            string sParamValue = null;
            if (paramValue != null)
            {
                sParamValue = paramValue.ToString();
            }

            Globals.AddParameter(sqlCommand, sParamName, sParamValue);
            if (paramDirection != ParameterDirection.Input)
            {
                sqlCommand.Parameters[sParamName].Direction = paramDirection;
                sqlCommand.Parameters[sParamName].SqlDbType = dbType;
            }
        }

        /// <summary>
        /// Adds the parameter, or overwrites the value of an existing one with the same name. Null
        /// and empty strings both become DBNull, so an empty string cannot be sent as a value.
        /// </summary>
        public static void AddParameter(SqlCommand sqlCommand, string sParamName, string sParamValue)
        {
            if (!(sqlCommand.Parameters.Contains(sParamName)))
            {
                if (!(string.IsNullOrEmpty(sParamValue)))
                {
                    sqlCommand.Parameters.AddWithValue(sParamName, sParamValue);
                }
                else
                {
                    sqlCommand.Parameters.AddWithValue(sParamName,DBNull.Value);
                }
            }
            else
            {
                if(!(string.IsNullOrEmpty(sParamValue)))
                {
                    sqlCommand.Parameters[sParamName].Value = sParamValue;
                }
                else
                {
                    sqlCommand.Parameters[sParamName].Value = DBNull.Value;
                }
            }
        }

        public static int ValidateOperationSucceeded(SqlCommand sqlCommand, string sOutputParamName, string argumentName)
        {
            // The output value is unboxed as Int32, so a DBNull or non-int result throws
            // InvalidCastException; zero or negative counts throw ArgumentException naming
            // argumentName.
            int recordsAffected = (Int32)sqlCommand.Parameters[sOutputParamName].Value;
            if (recordsAffected <= 0)
            {
                throw new ArgumentException("No records were affected", argumentName);
            }
            return recordsAffected;
        }
        #endregion
    }
}
