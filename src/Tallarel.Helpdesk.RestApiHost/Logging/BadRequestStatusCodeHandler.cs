/*
 * Logs each 400 Bad Request response to the NLog logger named BadRequest as one JSON line holding
 * the request URL, headers and response body. Handle renders the body by running the response's
 * Contents delegate into a memory stream, rewinding it, and reading it back as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Tallarel.Helpdesk.Diagnostics;

using Nancy;
using Nancy.ErrorHandling;

using Newtonsoft.Json;

using NLog;

namespace Tallarel.Helpdesk.RestApiHost.Logging
{
    public class BadRequestStatusCodeHandler : IStatusCodeHandler
    {
        public bool HandlesStatusCode(HttpStatusCode statusCode, NancyContext context)
        {
            return statusCode == HttpStatusCode.BadRequest;
        }

        public void Handle(HttpStatusCode statusCode, NancyContext context)
        {
            var badRequestLogger = LogManager.GetLogger("BadRequest");

            var memoryStream = new MemoryStream();
            context.Response.Contents.Invoke(memoryStream);
            // Without rewinding, ReadToEnd would start after the written bytes and return an empty
            // string.
            memoryStream.Seek(0, SeekOrigin.Begin);

            var diagnosticsLogEntry = new BadRequestResponseLog
                                          {
                                              Url = context.Request.Url.ToString(),
                                              Headers =
                                                  context.Request.Headers.Select(
                                                      x =>
                                                      new KeyValuePair<string, string>(
                                                          x.Key,
                                                          string.Equals(x.Key, "Authorization", StringComparison.OrdinalIgnoreCase)
                                                              ? "***"
                                                              : string.Join(" | ", x.Value))),
                                              ResponseBody = new StreamReader(memoryStream).ReadToEnd()
                                          };

            badRequestLogger.Error(JsonConvert.SerializeObject(diagnosticsLogEntry));
        }

        public class BadRequestResponseLog
        {
            public string Url { get; set; }

            public IEnumerable<KeyValuePair<string, string>> Headers { get; set; }

            public string ResponseBody { get; set; }

            /// <summary>
            /// Computed on every read, so the logged value is the UTC time of serialization, not of
            /// the request.
            /// </summary>
            public DateTime CreationDate
            {
                get
                {
                    return DateTime.UtcNow;
                }
            }
        }
    }
}
