/*
 * Reports whether an MVC action accepts GET by checking the HTTP method constraints on all its
 * selectors. An action with no such constraint counts as not GET.
 */
using System;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ActionConstraints;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders.Extensions;

internal static class ActionModelExtensions {
    public static bool IsGetAction(this ActionModel actionModel) => actionModel.Selectors
        .SelectMany<SelectorModel, HttpMethodActionConstraint>(selector =>
            selector.ActionConstraints.OfType<HttpMethodActionConstraint>())
        .Any(constraint => constraint.HttpMethods.Contains(HttpMethod.Get.Method));
}
