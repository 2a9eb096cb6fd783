/*
 * Self-hosts the helpdesk over OWIN on one HTTP address, serving optional static front-end files,
 * SignalR hubs and a Nancy REST API under the configured path. The constructor wires SignalR
 * globally: it sets the hub's connection logger and adds a pipeline module that checks each
 * connection's session token through the container. Start builds the pipeline. Stop and Dispose
 * release the host and can be called more than once.
 */
using System;
using System.IO;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.RestApiHost;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.Users;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Owin.Cors;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;
using Microsoft.Owin.StaticFiles.ContentTypes;
using Microsoft.Owin.Hosting;
using Nancy.Owin;
using Owin;

namespace Tallarel.Helpdesk.HttpHost
{
	public class HttpHost : IDisposable
	{
		private IDisposable _host;

		private readonly IHttpHostConfig _config;

		private readonly IWindsorContainer _container;

		private readonly ILogger _logger;

		public HttpHost(IHttpHostConfig config, IWindsorContainer container, ILoggerFactory loggerFactory)
		{
			_config = config;
			_container = container;
			_logger = loggerFactory.Get("RestAPI");

			// GlobalHost is process-wide, so every HttpHost that is constructed adds one more
			// authorization module to the same hub pipeline.
			SignalRHub.SignalRConnectionsLogger = container.Resolve<ISignalRConnectionsLogger>();
			var authModule = new AuthorizeModule(new SignalRAuthorizationAttribute(container), null);
			GlobalHost.HubPipeline.AddModule(authModule);
		}

		public void Start()
		{
			var address = string.Format("http://{0}:{1}/", _config.HttpHost, _config.HttpPort);
			_logger.Info(string.Format("Http endpoint: {0}", address));

			_host = WebApp.Start(address, app =>
			{
				// Static files are served only if the folder exists when Start runs. They are
				// registered before SignalR and the API, so a file found at a requested path is
				// served first.
				if (Directory.Exists(_config.FrontEnd_StaticContentPath))
				{
					ServeStaticFiles(app);
				}

				app.MapSignalR(new HubConfiguration { EnableJSONP = true, EnableDetailedErrors = true })
				.Map(_config.RestApiPath,
						builder =>
						{
							if (_config.EnableCorsOnRestApi)
							{
								builder.UseCors(CorsOptions.AllowAll);
							}

							builder.UseNancy(new NancyOptions {Bootstrapper = new WindsorBootstrapper(_container) });
						});
			});

			_logger.Info(string.Format("Http host running on {0}", address));
		}

		private void ServeStaticFiles(IAppBuilder appBuilder)
		{
			var fileServerOptions = new FileServerOptions
			{
				FileSystem = new PhysicalFileSystem(_config.FrontEnd_StaticContentPath)
			};

			((FileExtensionContentTypeProvider)fileServerOptions.StaticFileOptions.ContentTypeProvider).Mappings.Add(".json", "application/json");

			appBuilder.UseFileServer(fileServerOptions);
		}

		public void Stop()
		{
			if (_host != null)
			{
				_host.Dispose();
				_host = null;
			}
		}

		public void Dispose()
		{
			Stop();
		}
	}

	public class SignalRAuthorizationAttribute : AuthorizeAttribute
	{
		private readonly IWindsorContainer _container;

		public SignalRAuthorizationAttribute(IWindsorContainer container)
		{
			_container = container;
		}

		public override bool AuthorizeHubConnection(HubDescriptor hubDescriptor, IRequest request)
		{
			// A missing or empty authenticationToken query value rejects the connection before
			// anything is resolved from the container.
			var token = request.QueryString["authenticationToken"];

			if (string.IsNullOrEmpty(token))
			{
				return false;
			}

			// The scope covers the session check only. An NVisionNotConnected exception counts as
			// a failed check instead of propagating out of the authorization call.
			using (_container.BeginScope())
			{
				var authModule = _container.Resolve<IAuthenticationRemoteModule>();
				bool result;

				try
				{
					result = authModule.ValidateSession(token); 
				}
				catch (Exceptions.NVisionNotConnected)
				{
					result = false;
				}

				return result;
			}
		}

	}
}
