/*
 * Resolves one SQL Server connection string once, in the static constructor, and hands out opened
 * connections built from it. The string comes first from a JSON file whose folder is named in the
 * DDT registry key. Only if that fails does it use the DBServer value under the ECF key, and if
 * neither yields one, type initialization fails. Every Get method opens a new connection with up
 * to four attempts, and the Check methods run a version stored procedure on such a connection and
 * then close it.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using JALRAVIO.Common;
using Newtonsoft.Json.Linq;
using System.Text;
using Microsoft.Win32;
using System.Data.SqlClient;

namespace JALRAVIO.Database.System
{
    /// <summary>
    /// Thrown when no connection string can be found in the registry, or when opening a connection
    /// fails on every attempt.
    /// </summary>
    public class ConnectionCreationException : Exception
    {
        public ConnectionCreationException(string message) : base(message)
        {
        }

        public ConnectionCreationException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public static class ConnectionManager
    {
        //	There are no synchonization locks used as the static members are only assigned, never re-assigned.
        //	System.Data.SqlClient manages pooling and thread safety probably means something different than it is thought of in the scope of this class.
        //	http://connect.microsoft.com/VisualStudio/feedback/ViewUserFeedback.aspx?FeedbackID=114310

        private static string _connectionStr;
		private static string _database;
        private const string ECF_REGISTRY_KEY = @"Vital Images\ECF";
        private const string DDT_REGISTRY_KEY = @"Vital Images\DDT";
        private const string DB_CONFIG_FILE = @"vims.json";

        static ConnectionManager()
        {
            _connectionStr = null;
			_database = "VIDicom";
            //	Assumption:  Do not need thread safety.  Only static initialization of static field.
            if (!PrepareDataSourceNew())
            {
                // Fallback used only when the JSON source gave nothing; it throws if the ECF value
                // is missing too, and callers see that wrapped in a TypeInitializationException.
                PrepareDataSource();
            }
        }

		/// <summary>
		/// Returns the whole resolved connection string, not just the server name.
		/// </summary>
		public static string DataSource
		{
			get { return _connectionStr; }
		}

        /// <summary>
        /// The VICommon and VIReporting getters share the VIDicom connection string; all three
        /// return an already opened connection that the caller must close.
        /// </summary>
        public static SqlConnection GetConnectionVICommon()
        {
            return GetConnectionVIDicom();
        }

        public static SqlConnection GetConnectionVIDicom()
        {
            return CreateSqlConnection();
        }

        public static SqlConnection GetConnectionVIReporting()
        {
            return GetConnectionVIDicom();
        }

        /// <summary>
        /// Get configuration for the connection string from Windows registry
        /// </summary>
        private static void PrepareDataSource()
        {
            //	Connection String
            RegistryKey registryKeyECF = OpenSubKey(ECF_REGISTRY_KEY);
            if (registryKeyECF != null)
            {
                // The as cast leaves the field null when the value is absent or not a string, so
                // the check below catches both cases.
                _connectionStr = registryKeyECF.GetValue("DBServer") as string;
                registryKeyECF.Close();
            }

            if (_connectionStr == null)
            {
                throw new ConnectionCreationException(ECF_REGISTRY_KEY + "\\DBServer is not configured in the registry");
            }
        }

        /// <summary>
        /// Prepare database connection string from a new source
        /// </summary>
        private static bool PrepareDataSourceNew()
        {
            RegistryKey registryKeyDDT = OpenSubKey(DDT_REGISTRY_KEY);
            if (registryKeyDDT != null)
            {
                try
                {
                    // A missing DatabasePath value makes Path.Combine throw on null, which the
                    // catch below turns into a false result and so into the registry fallback.
                    string vimsConfigPath = Path.Combine(registryKeyDDT.GetValue("DatabasePath") as string, DB_CONFIG_FILE);

                    using (FileStream fileStream = new LongFileStream(vimsConfigPath, FileMode.Open, FileAccess.Read))
                    using (StreamReader streamReader = new StreamReader(fileStream, Encoding.UTF8))
                    {
                        JObject json = JObject.Parse((streamReader.ReadToEnd()));
                        // A ready-made cSharpConnectionString wins over the separate fields;
                        // otherwise hostname srv and instance SQL, for example, give the data
                        // source srv\SQL with Windows authentication and a 120 second connect
                        // timeout.
                        if (json["cSharpConnectionString"] != null)
                        {
                            _connectionStr = json["cSharpConnectionString"].ToString();
                        }
                        else if (json["hostname"] != null &&
                            json["instance"] != null 
                            && json["databaseName"]!= null)
                        {
                            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
                            connectionStringBuilder.DataSource = string.Format("{0}\\{1}", json["hostname"].ToString(), json["instance"].ToString());
                            connectionStringBuilder.InitialCatalog = json["databaseName"].ToString();
                            connectionStringBuilder.IntegratedSecurity = true;
                            connectionStringBuilder.ConnectTimeout = 120;
                            _connectionStr = connectionStringBuilder.ConnectionString;
                        }
                        else
                        {
                            return false;
                        }
                        return true;
                    }
                }
                catch (Exception)
                {
                    // Any failure, such as a missing file or malformed JSON, counts as no
                    // configuration, so the static constructor falls back to the ECF key.
                    return false;
                }
                finally
                {
                    // Closes the registry key on every path through the try, including the early
                    // returns.
                    registryKeyDDT.Close();
                }
            }
            return false;
        }

		public static string CheckVIDicomConnectivity()
		{
			return CheckConnectivity(GetConnectionVIDicom());
		}

		public static string CheckVICommonConnectivity()
		{
			return CheckConnectivity(GetConnectionVICommon());
		}

		public static string CheckVIReportingConnectivity()
		{
			return CheckConnectivity(GetConnectionVIReporting());
		}

		/// <summary>
		/// Runs usp_Versions_Get on an open connection and returns name|version|date from its
		/// output parameters, with the date formatted as MM/dd/yyyy HH:mm:ss. The connection is
		/// closed even when the call throws, and the exception still propagates.
		/// </summary>
		private static string CheckConnectivity(SqlConnection sqlConnection)
		{
			SqlCommand sqlCommand = null;
			string connectivity = null;
			try
			{
				sqlCommand = sqlConnection.CreateCommand();
				sqlCommand.CommandText = "usp_Versions_Get";
				sqlCommand.CommandType = CommandType.StoredProcedure;

				sqlCommand.Parameters.Add(CreateParameter("@name", SqlDbType.VarChar, ParameterDirection.Output, 64));
				sqlCommand.Parameters.Add(CreateParameter("@version", SqlDbType.VarChar, ParameterDirection.Output, 32));
				sqlCommand.Parameters.Add(CreateParameter("@date", SqlDbType.DateTime, ParameterDirection.Output, 0));
				sqlCommand.ExecuteNonQuery();

				connectivity = String.Format("{0}|{1}|{2:MM/dd/yyyy HH:mm:ss}", sqlCommand.Parameters["@name"].Value,
					sqlCommand.Parameters["@version"].Value, sqlCommand.Parameters["@date"].Value);
			}
			finally
			{
				if (sqlConnection != null)
				{
					sqlConnection.Close();
				}
			}

			return connectivity;
		}

        private static SqlConnection CreateSqlConnection()
        {
            SqlConnection sqlConnection = null;
			string exceptionMessage = String.Empty;

			sqlConnection = new SqlConnection(_connectionStr);
			// Retries Open up to four times on the same connection object without delay,
			// collecting each failure message for the final exception.
			for (int attempt = 0; attempt < 4; attempt++)
			{
				try
				{
					sqlConnection.Open();
					return sqlConnection;
				}
				catch (Exception secondException)
				{
					exceptionMessage += "Second chance exception: '" + secondException.Message + "'" + Environment.NewLine;
				}
			}
			// Reached only after all four attempts have failed; the message names the data source
			// and lists the error from every attempt.
			throw new ConnectionCreationException(String.Format("Error from {0}: {1}", sqlConnection.DataSource, exceptionMessage));
        }

        /// <summary>
		/// Opens the subkey in both 32/64 bit registry locations
		/// </summary>
		/// <param name="subKey">Subkey to read</param>
		/// <returns>RegistryKey or null if not found</returns>
		private static RegistryKey OpenSubKey(string subKey)
		{
			// Checks the Wow6432Node view before the native one, so a 32 bit entry wins when both
			// exist; callers must close the returned key.
			RegistryKey registryKey = null;
			//Try 32 bit location
			registryKey = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\" + subKey);
			if (registryKey == null)
			{
				//Try native location
				registryKey = Registry.LocalMachine.OpenSubKey("Software\\" + subKey);
			}
			return registryKey;
		}

        private static SqlParameter CreateParameter(string name, SqlDbType type, ParameterDirection direction, Int32 size)
        {
            SqlParameter param = new SqlParameter(name, type);
            param.Direction = direction;
            // Only a positive size is applied, so 0 keeps the provider default for fixed size
            // types such as DateTime.
            if (size > 0)
            {
                param.Size = size;
            }
            return param;
        }
    }
}
