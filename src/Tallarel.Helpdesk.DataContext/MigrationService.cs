/*
 * Brings this module's database schema up to date by choosing between bundled SQL scripts and the
 * migrator's own Update, keyed on the name of the first pending migration. The initial-creation
 * path stops at the "ChatRooms" target, while RunMigrations covers later upgrades. Each path falls
 * back to Update when the chosen path throws.
 */
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.DataContext.Migrations;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.DomainCore.Logging;

using Castle.Windsor;

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using ILogger = Tallarel.nVision.Web.DomainCore.Logging.ILogger;


namespace Tallarel.Helpdesk.DataContext
{
	public class MigrationService : MigrationServiceBase
	{
		public MigrationService( ILoggerFactory loggerFactory, IWindsorContainer container, IRdbmsConfig rdbmsConfig ) : base( loggerFactory, rdbmsConfig, rdbmsConfig.DefaultSchema, container ) {}

		public override void CreateInitialDatabaseSchema()
		{
			_logger.Info( $"{_moduleName}: Running initial migrations..." );
			var db = GetDbMigrator();
			try
			{
				var migrations = db.GetPendingMigrations().ToList();
				if( !migrations.Any() ) return;
				// A fresh database gets the whole schema from one creation script; any other first
				// pending migration is applied through Update up to "ChatRooms".
				if( migrations.FirstOrDefault() == "201512151018119_InitialCreation" )
				{
					db.UpgradeByDirectSql( new[] { Resource.InitialCreateScript } );
				}
				else
				{
					db.Update( "ChatRooms" );
				}
			}
			catch( Exception e )
			{
				_logger.Warn( e, "Unable to run migration via Direct sql scripts" );
				db.Update( "ChatRooms" );
			}
			_logger.Info( $"{_moduleName}: Done." );
		}

		protected override void RunMigrations( List<string> migrations, AxDbMigrator db )
		{
			try
			{
				// With InitialCreation pending first, both scripts run in order; with
				// ChatRoomEvents first, only the upgrade script runs; any other first migration,
				// or an empty list, goes to Update.
				if( migrations.FirstOrDefault() == "201512151018119_InitialCreation" )
				{
					db.UpgradeByDirectSql( new[] { Resource.InitialCreateScript, Resource.UpgradeScript } );
				} else if( migrations.FirstOrDefault() == "201602171331045_ChatRoomEvents" )
				{
					db.UpgradeByDirectSql( new[] { Resource.UpgradeScript } );
				}
				else
				{
					db.Update();
				}
			}
			catch( Exception e )
			{
				_logger.Warn( e, "Unable to run migration via Direct sql scripts" );
				// The fallback builds a new migrator instead of reusing the one passed in.
				GetDbMigrator().Update();
			}
		}

		protected override AxDbMigrator GetDbMigrator()
		{
			// No culture context is given.
			return new AxDbMigrator( new MigrationsConfiguration( _rdbmsConfig ), new RdbmsDataContext( (ICultureContext)null, _rdbmsConfig, ConnectionOriginType.Migration ) );
		}

		protected override void PostMigration( IList<string> migrations )
		{
			_logger.Info( $"{_moduleName}: Post update actions... " );
			base.PostMigration( migrations );
			_logger.Info( $"{_moduleName}: Post update actions... Done." );
		}
	}
}
