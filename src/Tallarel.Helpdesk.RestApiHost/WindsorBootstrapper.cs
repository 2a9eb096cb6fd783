/*
 * Sets up a Nancy host on a Castle Windsor container, registering JSON.NET converters and a
 * singleton JsonSerializer built from them, and limiting body deserializers to one decorated
 * JSON.NET type. It also holds pipeline helpers: metrics setup switched by diagnostics flags, with
 * the /metrics module limited to local callers; request timing that builds a log entry for an
 * IRestLogger; and an error mapper that turns exception types into JSON responses with HTTP status
 * codes. The diagnostics settings are resolved once in the constructor from the supplied
 * container, and that same container is returned as the application container.
 */
using Tallarel.Helpdesk.Diagnostics;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestApi;
using Tallarel.Helpdesk.RestApi.Serialization;
using Tallarel.Helpdesk.RestApi.Serialization.Nancy;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Nancy;
using Nancy.Bootstrapper;
using Nancy.ModelBinding;
using Nancy.Responses;
using Nancy.Security;
using Nancy.Serialization.JsonNet;
using Metrics;
using Tallarel.Helpdesk.RestApiHost.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using HttpStatusCode = Nancy.HttpStatusCode;


namespace Tallarel.Helpdesk.RestApiHost
{
    public class WindsorBootstrapper : WindsorNancyBootstrapper
    {
        private readonly IWindsorContainer _container;
        private readonly IDiagnosticsConfig _diagnosticsConfig;

        /// <summary>
        /// BodyDeserializers returns this list as is, so the decorated JSON.NET deserializer is the
        /// one type offered for request bodies.
        /// </summary>
        private readonly IEnumerable<Type> _bodyDeserializers = new[]
        {
            typeof(PrivateMembersDeserializeDecorator<JsonNetBodyDeserializer>)
        };
        
        public WindsorBootstrapper(IWindsorContainer container)
        {
            _container = container;
            // Resolved eagerly, so IDiagnosticsConfig must already be registered in the container
            // before the bootstrapper is constructed.
            _diagnosticsConfig = container.Resolve<IDiagnosticsConfig>();
        }

        protected override void ConfigureApplicationContainer(IWindsorContainer existingContainer)
        {
            base.ConfigureApplicationContainer(existingContainer);

            // Each scan registers every JsonConverter subclass from the assembly holding the named
            // marker type as a singleton under the JsonConverter service, so CreateSerializer can
            // collect them all with ResolveAll.
            existingContainer.Register(new IRegistration[]
            {
                Classes
                    .FromAssemblyContaining<DateTimeConverter>()
                    .BasedOn<JsonConverter>()
                    .WithService.FromInterface(typeof (JsonConverter))
                    .LifestyleSingleton(),
                Classes
                    .FromAssemblyContaining<StringEnumConverter>()
                    .BasedOn<JsonConverter>()
                    .WithService.FromInterface(typeof (JsonConverter))
                    .LifestyleSingleton(),
                Classes
                    .FromAssemblyContaining<PropertyUpdaterJsonConverter>()
                    .BasedOn<JsonConverter>()
                    .WithService.FromInterface(typeof (JsonConverter))
                    .LifestyleSingleton(),
                Component
                    .For<JsonSerializer>()
                    .UsingFactoryMethod(CreateSerializer)
                    .LifestyleSingleton(),
                Component
                    .For<JsonNetBodyDeserializer>(),
            });
           
        }
        
        /// <summary>
        /// Each metrics group is switched on separately by its own diagnostics flag; the group
        /// names given here label the metrics that are produced.
        /// </summary>
        private void ConfigureMetrics(IPipelines pipelines)
        {
            Metric.Config.WithNancy(pipelines, m =>
            {
                m.WithNancyMetrics(n =>
                {
                    // The per-request timers are independent of the general request, error,
                    // active-count and size metrics below; either, both or neither may be enabled.
                    if (_diagnosticsConfig.MetricsForEachNancyFxRequest)
                    {
                        n.WithTimerForEachRequest();
                    }
                    if (_diagnosticsConfig.GeneralNancyFxMetrics)
                    {
                        n.WithRequestTimer("Requests")
                            .WithErrorsMeter("Errors")
                            .WithActiveRequestCounter("Active Requests")
                            .WithPostAndPutRequestSizeHistogram("Post & Put Request Size");
                    }
                }, "NancyFx");
                if (_diagnosticsConfig.MetricsNancyModule)
                {
                    m.WithMetricsModule(n =>
                    {
                        // Placed at the start of the module's before-pipeline so the address check
                        // runs ahead of the metrics routes; returning Forbidden ends the request
                        // with 403, while null lets it continue.
                        n.Before.AddItemToStartOfPipeline(context =>
                        {
                            if (!IsLocalIpAddress(context.Request.UserHostAddress))
                            {
                                return HttpStatusCode.Forbidden;
                            }
                            return null;
                        });
                    }, "/metrics");
                }
            });
        }

        private void ConfigureRestLogger(IPipelines pipelines, IRestLogger restLogger)
        {
            // Added at the start so timing begins before other before-hooks; the stopwatch and
            // entry are stored under string keys that the after and error hooks read back and
            // cast.
            pipelines.BeforeRequest.AddItemToStartOfPipeline(context =>
            {
                var stopwatch = new Stopwatch();
                context.Trace.Items["Stopwatch"] = stopwatch;
                context.Trace.Items["LogEntry"] = new RequestLogEntry { Id = Guid.NewGuid(), Timestamp = DateTime.UtcNow };
                stopwatch.Start();

                return null;
            });

            // Runs first among after-hooks, so Duration covers the request up to this point and
            // leaves out any time spent in later after-hooks.
            pipelines.AfterRequest.AddItemToStartOfPipeline(context =>
            {
                var stopwatch = (Stopwatch)context.Trace.Items["Stopwatch"];
                stopwatch.Stop();
                var log = (RequestLogEntry)context.Trace.Items["LogEntry"];
                log.Duration = stopwatch.Elapsed;
            });

            // Runs last, so the status code recorded is the one left after every other after-hook
            // has had a chance to change the response.
            pipelines.AfterRequest.AddItemToEndOfPipeline(context =>
            {
                var log = (RequestLogEntry)context.Trace.Items["LogEntry"];
                log.StatusCode = context.Response.StatusCode;
                // Combines the HTTP method with the route's path pattern, for example "GET
                // /tickets/{id}", so requests to the same route share one endpoint label.
                log.Endpoint = $"{context.ResolvedRoute.Description.Method} {context.ResolvedRoute.Description.Path}";
                restLogger.AddRequestLogEntry(log);
            });

            // The error path fills in duration, endpoint and exception and logs the entry itself;
            // returning null leaves building the response to other error handlers.
            pipelines.OnError.AddItemToStartOfPipeline((context, exception) =>
            {
                var stopwatch = (Stopwatch)context.Trace.Items["Stopwatch"];
                stopwatch.Stop();
                var log = (RequestLogEntry)context.Trace.Items["LogEntry"];
                log.Duration = stopwatch.Elapsed;
                log.Endpoint = $"{context.ResolvedRoute.Description.Method} {context.ResolvedRoute.Description.Path}";
                log.Exception = exception;
                restLogger.AddRequestLogEntry(log);
                
                return null;
            });
        }

        /// <summary>
        /// Unwraps wrapper exceptions recursively before mapping. Example: an AggregateException
        /// around a ModelBindingException whose first property failure wraps a ConvertException
        /// ends as 400 with type "ConvertException". Null input gives null.
        /// </summary>
        private Response HandleError(NancyContext context, Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            if (exception is AggregateException)
            {
                // InnerException of an AggregateException is only its first inner exception; any
                // others are ignored.
                return HandleError(context, exception.InnerException);
            }
            
            var modelBindingException = exception as ModelBindingException;
            if (modelBindingException != null)
            {
                // Falls back to a bare 400 when there are no property failures or when unwrapping
                // the first one yields null.
                return HandleError(context, modelBindingException.PropertyBindingExceptions.FirstOrDefault())
                       ?? HttpStatusCode.BadRequest;
            }

            var propertyBindExc = exception as PropertyBindingException;
            if (propertyBindExc != null)
            {
                return HandleError(context, propertyBindExc.InnerException);
            }

            // Matching uses "is", so an exception type that derives from more than one listed type
            // takes the first branch it matches.
            if (exception is ArgumentExceptions)
            {
                return GetResponse(HttpStatusCode.BadRequest, exception);
            }
            if (exception is UnauthorizedException)
            {
                return GetResponse(HttpStatusCode.Unauthorized, exception);
            }
            if (exception is ForbiddenException)
            {
                return GetResponse(HttpStatusCode.Forbidden, exception);
            }
            if (exception is NotFoundExceptions)
            {
                return GetResponse(HttpStatusCode.NotFound, exception);
            }
            if (exception is NVisionException)
            {
                return GetResponse(HttpStatusCode.ServiceUnavailable, exception);
            }
            if (exception is ConvertException)
            {
                return GetResponse(HttpStatusCode.BadRequest, exception);
            }
            if (exception is ACannotRemoveException)
            {
                return GetCannotResponse(HttpStatusCode.BadRequest, (ACannotRemoveException)exception);
            }

            // Anything not matched above is logged, and the client gets a 500 with the type name
            // but a fixed message, so the exception text is not returned.
            LogError(context, exception);
            return new JsonResponse(new { type = GetFriendlyName(exception.GetType()), message = "An unexpected error occurred while processing the request." }, new DefaultJsonSerializer())
                .WithStatusCode(HttpStatusCode.InternalServerError);
        }

        private void LogError(NancyContext ctx, Exception ex)
        {
            // All errors go to the NLog logger named "RestAPI", with the request URL in the
            // message.
            var log = NLog.LogManager.GetLogger("RestAPI");
            log.Error(ex, $"Request.Url: {ctx.Request.Url}");
        }
        
        protected override IEnumerable<Type> BodyDeserializers
        {
            get
            {
                return _bodyDeserializers;
            }
        }

        protected override IWindsorContainer GetApplicationContainer()
        {
            // Uses the container passed to the constructor, falling back to the base container
            // only when that is null.
            return _container ?? base.GetApplicationContainer();
        }

        /// <summary>
        /// Converters are added in the order ResolveAll returns them; the contract resolver is
        /// given the application container.
        /// </summary>
        private JsonSerializer CreateSerializer(IKernel kernel)
        {
            var serializer = new JsonSerializer
            {
                ContractResolver = new CustomContractResolver(_container)
            };
            foreach (var converter in kernel.ResolveAll<JsonConverter>())
            {
                serializer.Converters.Add(converter);
            }
            return serializer;
        }

        private Response GetResponse(HttpStatusCode status, Exception exception)
        {
            return new JsonResponse(new { type = GetFriendlyName(exception.GetType()), message = exception.Message }, new DefaultJsonSerializer())
                .WithStatusCode(status);
        }

        private Response GetCannotResponse(HttpStatusCode status, ACannotRemoveException exception)
        {
            // Casting the result of Present() to object fixes the type of the anonymous "hints"
            // property as object.
            return new JsonResponse(new { type = GetFriendlyName(exception.GetType()), message = exception.Message, hints = (object)exception.Present() }, new DefaultJsonSerializer())
                .WithStatusCode(status);
        }

        /// <summary>
        /// Builds a readable generic name. Example: Dictionary&lt;string,int&gt; has Name
        /// "Dictionary`2", which is cut to "Dictionary", then becomes "Dictionary&lt;String,Int32,"
        /// and, once the trailing comma is dropped, "Dictionary&lt;String,Int32&gt;". Arguments use
        /// only Name, so List&lt;List&lt;int&gt;&gt; gives "List&lt;List`1&gt;".
        /// </summary>
        public static string GetFriendlyName(Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }
            var text = type.Name;
            // The check num > 0 leaves the name unchanged when it has no backtick.
            var num = text.IndexOf('`');
            if (num > 0)
            {
                text = text.Remove(num);
            }
            text = type.GetGenericArguments().Aggregate(text + "<", (current, genericArgument) => current + genericArgument.Name + ",");
            return text.Remove(text.Length - 1) + ">";
        }

        private static bool IsLocalIpAddress(string host)
        {
            try
            {
                // Dns.GetHostAddresses returns a literal IP string as that address, so the
                // caller's address is compared directly with the loopback range and with this
                // machine's own addresses.
                var hostIPs = Dns.GetHostAddresses(host);
                var localIPs = Dns.GetHostAddresses(Dns.GetHostName());
                foreach (var hostIP in hostIPs)
                {
                    if (IPAddress.IsLoopback(hostIP))
                    {
                        return true;
                    }
                    if (localIPs.Contains(hostIP))
                    {
                        return true;
                    }
                }
            }
            catch
            { }
            // Any exception from DNS lookup or parsing falls through to false, so the metrics
            // check answers 403 whenever the caller cannot be resolved.
            return false;
        }

        private static void DisableCachingForEveryRequest(NancyContext context)
        {
            // Does nothing when no response has been produced yet.
            if (context.Response != null)
                context.Response.DisableCache();
        }

    }
}
