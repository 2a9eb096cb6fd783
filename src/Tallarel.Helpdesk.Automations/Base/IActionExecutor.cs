using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Base
{
  /// <summary>
  /// Any action executor, whatever its target and result; the executor tables hold them by this
  /// type.
  /// </summary>
  public interface IActionExecutor
  {
  }

  /// <summary>
  /// Runs one kind of action on a target and returns the caller's chosen result.
  /// </summary>
  public interface IActionExecutor<TTarget, TResult> : IActionExecutor
  {
    TResult Execute(AutomationAction action, TTarget target);
  }
}
