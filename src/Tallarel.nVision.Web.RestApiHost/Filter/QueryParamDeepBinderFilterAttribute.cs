/*
 * Fills the single parameter of a GET action from query keys written as property paths, such as
 * "filter.name" or "filter[name]". For each such key it walks the path by reflection from the
 * bound model, creating missing objects on the way, and sets the last property from the string
 * value through that property type's TypeConverter. Flat keys, keys naming an unknown property and
 * targets that cannot convert from a string are skipped.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Tallarel.nVision.Web.RestApiHost.Extensions;
using System.ComponentModel;
using System.Linq;

namespace Tallarel.nVision.Web.RestApiHost.Filter
{
    public class QueryParamDeepBinderFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // Requests with any other method, or with no URI, are left as bound.
            if (actionContext.Request.Method != HttpMethod.Get || actionContext.Request.RequestUri == null)
            {
                return;
            }

            var actionParams = actionContext.ActionDescriptor.GetParameters();

            // The first path segment is read as a property of the one parameter's type, so actions
            // with zero or several parameters are skipped.
            if (actionParams.Count != 1)
            {
                return;
            }

            var type = actionParams[0].ParameterType;
            var isNew = false;

            // With no bound argument a fresh instance is made, which needs a public parameterless
            // constructor on the parameter type.
            if (!actionContext.ActionArguments.TryGetValue(actionParams[0].ParameterName, out var model) || model == null)
            {
                model = Activator.CreateInstance(type);
                isNew = true;
            }

            // Pairs are handled in order, so if the same path appears twice the later value
            // overwrites the earlier one.
            var queryNameValuePairs = new FormDataCollection(actionContext.Request.RequestUri);
            foreach (var param in queryNameValuePairs)
            {
                var splitResult = param.Key.SplitQueryParamPath();
                if (!splitResult.isDeepPath)
                {
                    continue;
                }

                // Example: "filter.name" gives ["filter", "name"]; the loop below walks every
                // segment but the last.
                var path = splitResult.pathParts.ToArray();
                var currentType = type;
                var currentObj = model;
                for (var i = 0; i < path.Length - 1; i++)
                {
                    // Matching ignores case. Missing intermediate objects are created, which needs
                    // a parameterless constructor. An unknown segment here skips the key.
                    var prop = currentType.GetProperty(path[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop == null)
                    {
                        // A null type marks an unknown segment so the key is skipped below;
                        // objects already created for earlier segments stay set on the model.
                        currentType = null;
                        break;
                    }
                    var nextObj = prop.GetValue(currentObj);
                    if (nextObj == null)
                    {
                        // The new object is stored back on its parent, so later keys sharing this
                        // prefix reuse it.
                        nextObj = Activator.CreateInstance(prop.PropertyType);
                        prop.SetValue(currentObj, nextObj);
                    }

                    currentType = prop.PropertyType;
                    currentObj = nextObj;
                }

                if (currentType == null)
                {
                    continue;
                }

                // Looked up on the declared type of the last walked property, not on the runtime
                // type of the object it holds.
                var lastProp = currentType.GetProperty(path[path.Length - 1],
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (lastProp == null)
                {
                    continue;
                }

                // For an int property Int32Converter turns "5" into 5; a value it cannot parse
                // makes ConvertFromString throw.
                var valueConverter = TypeDescriptor.GetConverter(lastProp.PropertyType);
                if (!valueConverter.CanConvertFrom(typeof(string)))
                {
                    continue;
                }
                
                lastProp.SetValue(currentObj, valueConverter.ConvertFromString(param.Value));
                
                if (isNew)
                {
                    // A created model becomes the action argument only once a value has been set
                    // on it; with no usable deep keys the argument stays as binding left it.
                    actionContext.ActionArguments[actionParams[0].ParameterName] = model;
                    isNew = false;
                }
            }
        }
    }
}
