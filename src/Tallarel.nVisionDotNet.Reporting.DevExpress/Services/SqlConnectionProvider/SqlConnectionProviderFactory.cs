/*
 * Supplies DevExpress with database connections. The factory creates a service that builds a
 * connection named "sqlDataSource" from the configured PostgreSQL connection string, whatever name
 * is requested. The wizard provider advertises that single name.
 */
using System.Collections.Generic;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Web;
using DevExpress.DataAccess.Wizard.Services;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.SqlConnectionProvider
{
	class SqlConnectionProviderFactory : IConnectionProviderFactory
	{
		private readonly IPostgreSqlConnectionStringProvider _postgreSqlConnectionStringProvider;

		public SqlConnectionProviderFactory(IPostgreSqlConnectionStringProvider postgreSqlConnectionStringProvider)
		{
			_postgreSqlConnectionStringProvider = postgreSqlConnectionStringProvider;
		}

		public IConnectionProviderService Create()
		{
			return new SqlConnectionProviderService(_postgreSqlConnectionStringProvider);
		}
	}

	class SqlConnectionProviderService : IConnectionProviderService
	{
		private readonly IPostgreSqlConnectionStringProvider _postgreSqlConnectionStringProvider;

		public SqlConnectionProviderService(IPostgreSqlConnectionStringProvider postgreSqlConnectionStringProvider)
		{
			_postgreSqlConnectionStringProvider = postgreSqlConnectionStringProvider;
		}

		/// <summary>
		/// connectionName is not used, so every requested name gets the same connection.
		/// </summary>
		public SqlDataConnection LoadConnection(string connectionName)
		{
			var connectionString = _postgreSqlConnectionStringProvider.NVisionReportConnectionString;
			// The "XpoProvider=Postgres;" prefix selects the PostgreSQL provider inside the
			// DevExpress custom connection string.
			return new SqlDataConnection("sqlDataSource",
				new CustomStringConnectionParameters("XpoProvider=Postgres;" + connectionString));
		}
	}
	/// <summary>
	/// Lists one entry whose key and caption are both "sqlDataSource", the same name LoadConnection
	/// gives its connection.
	/// </summary>
	public class SqlDataSourceWizardConnectionStringsProvider : IDataSourceWizardConnectionStringsProvider
	{
		public Dictionary<string, string> GetConnectionDescriptions()
		{
			return new Dictionary<string, string>
			{
				{"sqlDataSource", "sqlDataSource"}
			};
		}

		public DataConnectionParametersBase GetDataConnectionParameters(string name)
		{
			return null;
		}
	}
}
