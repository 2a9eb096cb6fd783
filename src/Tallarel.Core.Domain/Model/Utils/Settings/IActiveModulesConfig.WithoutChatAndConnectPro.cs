/*
 * Exposes nullable active-module flags that the Settings extension methods test.
 */
namespace Tallarel.Core.Domain.Model.Utils.Settings
{
  public interface IActiveModulesConfig
  {
    NVisionActiveModules? NVisionActiveModules { get; }
  }
}
