/*
 * Defines the license summary model and builds it from a LicenseModel. It copies the freemium and
 * service-agreement flags and turns Modules into an array through AsModulesArray.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.Utils.Settings.License
{
  public class LicenseInfo
  {
    [Required]
    public bool ActiveSA { get; set; }

    [Required]
    public bool FreemiumVersion { get; set; }

    [Required]
    public NVisionModules[] Modules { get; set; }
  }

  public static class LicenseInfoExtensions
  {
    public static LicenseInfo ToRestModel(this LicenseModel presentable)
    {
      return new LicenseInfo
      {
        FreemiumVersion = presentable.IsFreemium,
        ActiveSA = presentable.IsServiceAgreement,
        Modules = presentable.Modules.AsModulesArray()
      };
    }
  }
}
