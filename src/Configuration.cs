using System;
using System.Configuration;
using System.Data.Common;

namespace vGateReportViewer
{
	/// <summary>
	/// Settings read from App.config: the locale and the connection of each instance id.
	/// </summary>
	public class Configuration
	{
		public static readonly Configuration Instance = new Configuration();
		public static string DEFAULT_INSTANCE = "default";

		public string GetLocale()
		{
			return ConfigurationManager.AppSettings["Locale"];
		}

		/// <summary>
		/// A closed connection for the connection string named instance_id, the default one when
		/// instance_id is null.
		/// </summary>
		public DbConnection CreateConnection(string instance_id)
		{
			string name = instance_id ?? DEFAULT_INSTANCE;
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
			if (settings == null)
				throw new ConfigurationErrorsException(String.Format("Instance '{0}' is not in the configuration", name));

			DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
			connection.ConnectionString = settings.ConnectionString;
			return connection;
		}
	}
}
