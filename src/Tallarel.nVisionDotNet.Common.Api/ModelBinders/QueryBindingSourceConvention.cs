/*
 * Convention that makes parameters of GET actions bind from the query string when their type
 * passes IsGenericQueryType and no attribute sets their binding source.
 */
using System.Linq;
using Tallarel.nVisionDotNet.Common.Api.ModelBinders.Extensions;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

internal class QueryBindingSourceConvention : IApplicationModelConvention {
    public void Apply(ApplicationModel application) {
        foreach (var controller in application.Controllers)
            foreach (var action in controller.Actions.Where(model => model.IsGetAction()))
            foreach (var parameter in action.Parameters) {
                var type = parameter.ParameterInfo.ParameterType;
                // Primitive types and parameters with an explicit source attribute keep the
                // default binding.
                if (type.IsPrimitive
                    || parameter.HasAnyBindingSourceAttribute()
                    || !type.IsGenericQueryType())
                    continue;

                // BindingInfo can be null when no attribute supplied one, so it is created before
                // the source is assigned.
                parameter.BindingInfo ??= new BindingInfo();
                parameter.BindingInfo.BindingSource = BindingSource.Query;
            }
    }
}
