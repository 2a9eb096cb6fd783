/*
 * Orders script execution results by their CreatedDate, ascending by default, or descending when
 * false is passed to the constructor.
 */
using System;
using System.Linq.Expressions;

using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Repositories.Ordering;

public sealed class CreatedDateExecutionResultOrder(bool asc = true)
	: AOrder<ScriptExecutionResult, DateTime>(asc)
{
	public override Expression<Func<ScriptExecutionResult, DateTime>> OrderFunc => x => x.CreatedDate;
}
