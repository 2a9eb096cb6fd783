/*
 * Writes a log object sent by a frontend to NLog at Error level as JSON, adding a creationDate of
 * the current UTC time when the object has no such property.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;

namespace Tallarel.Core.App.Service.Utils.Log
{
    public abstract class FrontendLoggingApplicationService
    {
        protected readonly Logger _logger;

        public FrontendLoggingApplicationService(Logger logger)
        {
            _logger = logger;
        }

        public void Log(object log)
        {
            Require.NotEmpty(log, () => new ArgumentException<object>("Log entity is empty"));

            JObject jObject = JObject.FromObject(log);

            JToken creationDate = null;
            // The name must match exactly, so an object whose serialized property is CreationDate
            // still gets a separate creationDate.
            if(!jObject.TryGetValue("creationDate", out creationDate))
            {
                jObject.Add("creationDate", new JValue(DateTime.UtcNow));
            }

            _logger.Error(JsonConvert.SerializeObject(jObject));
        }
    }
}
