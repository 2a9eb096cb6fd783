/*
 * Describes a license with two boolean plan flags and a set of module flags.
 */
namespace Tallarel.Core.Domain.Model.Courier.Settings.License {
    public class LicenseModel {
        public bool IsFreemium { get; set; }

        public bool IsServiceAgreement { get; set; }

        public NVisionModules Modules { get; set; }
    }
}
