/*
 * Reports whether a parameter has any attribute implementing IBindingSourceMetadata, such as
 * [FromQuery] or [FromBody], which sets its binding source explicitly.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders.Extensions;

internal static class ParameterModelExtensions {
    public static bool HasAnyBindingSourceAttribute(this ParameterModel parameterModel) => parameterModel.Attributes
        .OfType<IBindingSourceMetadata>()
        .Any();
}
