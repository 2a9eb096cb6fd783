/*
 * Settings that expose optional active-module flags plus switches for chat and ConnectPro mode.
 */
namespace Tallarel.Core.Domain.Model.Utils.Settings;

public interface IActiveModulesConfig
{
    NVisionActiveModules? NVisionActiveModules { get; }
    bool ChatIsEnabled { get; }
    bool ConnectProMode { get; }
}
