/*
 * Supplies Interoperability settings the same way as the BusinessView ones. IoConfig reads its
 * cron trigger from appSettings with a default, and IoRdbmsConfig pairs the shared database
 * settings with the Interoperability schema.
 */
using System.Configuration;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Core.Domain.Model.Utils.Settings.Diagnostics;
using Tallarel.Core.Domain.Model.Utils.Settings.Email;
using Tallarel.Core.Domain.Model.Utils.Settings.Http;
using Tallarel.Core.Domain.Model.Utils.Settings.Port;
using Tallarel.Core.Domain.Model.Utils.Settings.Service;
using Tallarel.nVision.Web.CourierApiHost;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.DomainCore.Service;
using Tallarel.nVision.Web.HttpHost;
using Tallarel.nVision.Web.Service.RestApiHost;

namespace Tallarel.nVision.Web.Configuration.Interoperability
{
	public class IoConfig : ACommonConfig, IEventBusConfig, IServiceRestApiHostConfig
	{
		/// <summary>
		/// Seconds come first, so the default "0 0 * * * ?" fires at minute zero of every hour.
		/// </summary>
		public string EventCleanerRunnerCronExpression => ConfigurationManager.AppSettings["EventsCleaner_CronTriggerExpression"] ?? "0 0 * * * ?";
	}

	public class IoRdbmsConfig : RdbmsConfig, IRdbmsConfig
	{
		public string DefaultSchema { get { return Tallarel.Interoperability.DataContext.Config.DefaultSchema; } }
	}
}
