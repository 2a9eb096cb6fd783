/*
 * Runs every registered FluentValidation validator for the request before the handler. It gathers
 * all of their failures and throws a single ValidationException that contains them all. The
 * handler is called only when no validator reports a failure.
 */
using FluentValidation;
using MediatR;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Behaviors;

internal sealed class ValidationBehavior<TRequest, TResponse>
    : IPipelineBehavior<TRequest, TResponse>
    where TRequest : IBaseRequest
{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators) =>
        _validators = validators;

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next,
        CancellationToken cancellationToken)
    {
        // With no registered validators, the method skips building the context and goes straight
        // to next.
        if (_validators.Any())
        {
            var context = new ValidationContext<TRequest>(request);
            var validationResults = new List<FluentValidation.Results.ValidationResult>();
            // Validators are awaited one at a time and share one context object.
            foreach (var validator in _validators)
            {
                validationResults.Add(await validator.ValidateAsync(context, cancellationToken));
            }

            // The failures from all validators are merged, so one exception reports every problem
            // at once.
            var failures = validationResults.SelectMany(x => x.Errors).Where(x => x is not null).ToList();

            if (failures.Any())
            {
                throw new ValidationException(failures);
            }
        }

        return await next(cancellationToken);
    }
}
