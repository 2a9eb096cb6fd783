/*
 * Exposes one POST endpoint that checks the Bearer token against a configured value and then runs
 * the custom-field data initializer with a single fixed migration id. Each outcome is reported as
 * an HTTP status. The constructor picks the CustomFieldDataInitializer out of all injected
 * initializers. The data context is used only to detect whether custom fields already exist.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DataContext.DataInitializer;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("data-initializer")]
    public class DataInitializerController : ApiController
    {
        private readonly CustomFieldDataInitializer _initializer;
        private readonly RdbmsDataContext _dataContext;
        /// <summary>
        /// Read once per process from app settings; the literal applies only when the setting is
        /// missing.
        /// </summary>
        private static readonly string StaticToken = ConfigurationManager.AppSettings["DataInitializerToken"] ?? "STATIC_BEARER_TOKEN_PLACEHOLDER";

        public DataInitializerController(
            IEnumerable<IDataInitializer> initializers,
            RdbmsDataContext dataContext)
        {
            // Construction fails when no CustomFieldDataInitializer is registered; when several
            // are registered, the first one is used.
            _initializer = initializers.OfType<CustomFieldDataInitializer>().FirstOrDefault()
                           ?? throw new ArgumentException("CustomFieldDataInitializer not found in container");
            _dataContext = dataContext;
        }

        [HttpPost]
        [Route("custom-fields")]
        public IHttpActionResult RunCustomFieldInitialization()
        {
            try
            {
                var authHeader = Request.Headers.Authorization;

                if (authHeader == null || authHeader.Scheme != "Bearer" || authHeader.Parameter != StaticToken)
                {
                    return Content(HttpStatusCode.Unauthorized, "Invalid or missing Bearer token.");
                }

                // Any existing custom field row blocks a rerun with 409, so the initializer runs
                // at most once while the table holds rows.
                if (_dataContext.CustomFields.Any())
                {
                    return Content(HttpStatusCode.Conflict, "Custom fields have already been initialized.");
                }

                _initializer.Initialize(new List<string>
                {
                    "202504080913073_CustomField"
                });

                return Ok("Custom fields migration completed successfully.");
            }
            catch (Exception ex)
            {
                // Exceptions from the checks or the initializer become a 500 whose body includes
                // the exception message.
                return Content(HttpStatusCode.InternalServerError, "Unexpected error: " + ex.Message);
            }
        }
    }

}
