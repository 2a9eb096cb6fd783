/*
 * Tests and parses NVisionActiveModules flag values; each of the three config helpers returns
 * false when the config holds null.
 */
using System;

namespace Tallarel.Core.Domain.Model.Utils.Settings
{
  public static class ActiveModulesConfigExtensions
  {
    public static bool isHdActive(this IActiveModulesConfig c)
    {
      return c.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.Helpdesk) ?? false;
    }

    public static bool isBvActive(this IActiveModulesConfig c)
    {
      return c.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.BusinessView) ?? false;
    }

    public static bool isSdActive(this IActiveModulesConfig c)
    {
      return c.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.SecurityDashboard) ?? false;
    }
  }

  public static class NVisionActiveModulesExtensions
  {
    public static bool IsModuleActiveInApp(this NVisionActiveModules activeModules, NVisionActiveModules module)
    {
      // Gives true only when every bit of module is also in activeModules; a zero module always
      // gives true, since 0 & x is 0.
      return module == (module & activeModules);
    }

    public static NVisionActiveModules? Parse(string activeModulesParam)
    {
      try
      {
        // Null, non-numeric or overflowing text is caught and gives null.
        NVisionActiveModules? modules = (NVisionActiveModules)int.Parse(activeModulesParam);
        return modules.IsExistEnumValue() ? modules : null;
      }
      catch (Exception)
      {
        return null;
      }
    }

    public static bool IsExistEnumValue(this NVisionActiveModules? enumForTest)
    {
      int testInt;
      // Enum ToString yields plain digits when the value has no member-name form, so digits parse
      // as int and mark the value as not existing.
      return !int.TryParse(enumForTest.ToString(), out testInt);
    }
  }
}
