/*
 * Reports whether an endpoint requires authorization by looking for AuthorizeAttribute, or a
 * subclass, on the controller class or on the action method, inherited attributes included;
 * endpoints not backed by a controller action always give false.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Controllers;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions;

public static class ApiDescriptionExtensions
{
  public static bool HasAuthorize(this ApiDescription apiDescription)
  {
    if (apiDescription.ActionDescriptor is not ControllerActionDescriptor actionDescriptor)
      return false;

    return
      actionDescriptor.ControllerTypeInfo.GetCustomAttributes(typeof(AuthorizeAttribute), true).Any() ||
      actionDescriptor.MethodInfo.GetCustomAttributes(typeof(AuthorizeAttribute), true).Any();
  }
}
