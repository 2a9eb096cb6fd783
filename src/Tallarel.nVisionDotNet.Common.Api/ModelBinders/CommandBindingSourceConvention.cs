/*
 * Finds every controller action that is not a GET and lets its command-typed parameters accept an
 * empty request body. A parameter qualifies only when its type is not primitive, it carries no
 * binding-source attribute, and its type passes IsCommandType.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Tallarel.nVisionDotNet.Common.Api.ModelBinders.Extensions;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

/// <summary>
/// Marks <see cref="ICommand"/> params with <see cref="EmptyBodyBehavior.Allow"/>.
/// </summary>
internal class CommandBindingSourceConvention : IApplicationModelConvention
{
    public void Apply(ApplicationModel application)
    {
        foreach (var controller in application.Controllers)
        {
            foreach (var action in controller.Actions
                         .Where(model => !model.IsGetAction()))
            {
                foreach (var parameter in action.Parameters)
                {
                    var paramType = parameter.ParameterInfo.ParameterType;
                    // A parameter with an explicit binding-source attribute keeps the binding it
                    // asked for, so it is left unchanged here.
                    if (!paramType.IsPrimitive && 
                        !parameter.HasAnyBindingSourceAttribute() && 
                        paramType.IsCommandType())
                    {
                        // An existing BindingInfo is reused, so its other binding settings survive
                        // and only EmptyBodyBehavior is replaced.
                        parameter.BindingInfo ??= new BindingInfo();
                        parameter.BindingInfo.EmptyBodyBehavior = EmptyBodyBehavior.Allow;
                    }
                }
            }
        }
    }
}
