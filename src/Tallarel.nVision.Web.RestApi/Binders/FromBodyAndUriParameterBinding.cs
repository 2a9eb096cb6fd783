using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace Tallarel.nVision.Web.RestApi.Binders
{
    /// <summary>
    /// Reads the body with the configuration's formatters (and their validation), then sets each
    /// property named by a route value or a query key. Route values win over the query and over
    /// the body.
    /// </summary>
    public class FromBodyAndUriParameterBinding : HttpParameterBinding
    {
        private readonly HttpParameterBinding _bodyBinding;

        public FromBodyAndUriParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {
            _bodyBinding = descriptor.BindWithFormatter(descriptor.Configuration.Formatters);
        }

        public override bool WillReadBody => true;

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext,
            CancellationToken cancellationToken)
        {
            await _bodyBinding.ExecuteBindingAsync(metadataProvider, actionContext, cancellationToken);

            var model = GetValue(actionContext);
            if (model != null)
            {
                FillFromUri(model, actionContext,
                    (property, exception) => actionContext.ModelState.AddModelError(Descriptor.ParameterName + "." + property, exception));
            }
        }

        /// <summary>
        /// A value that does not convert to its property's type goes to onError; the binding records
        /// it in the model state, where ModelBindingStateFilterAttribute turns it into a 400.
        /// </summary>
        internal static void FillFromUri(object model, HttpActionContext actionContext, Action<string, Exception> onError)
        {
            foreach (var pair in GetUriValues(actionContext))
            {
                var property = model.GetType().GetProperty(pair.Key,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || property.GetSetMethod(true) == null)
                {
                    continue;
                }

                try
                {
                    var converter = TypeDescriptor.GetConverter(property.PropertyType);
                    property.SetValue(model, converter.ConvertFrom(null, CultureInfo.InvariantCulture, pair.Value));
                }
                catch (Exception exception)
                {
                    onError(property.Name, exception);
                }
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> GetUriValues(HttpActionContext actionContext)
        {
            var routeValues = actionContext.ControllerContext.RouteData.Values
                .Where(v => v.Value is string)
                .ToDictionary(v => v.Key, v => (string)v.Value, StringComparer.OrdinalIgnoreCase);

            var queryValues = actionContext.Request.GetQueryNameValuePairs()
                .Where(q => !routeValues.ContainsKey(q.Key));

            return queryValues.Concat(routeValues);
        }
    }
}
