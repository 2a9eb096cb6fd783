/*
 * Marks a parameterless query whose answer is a LicenseModel.
 */
namespace Tallarel.Core.Domain.Query.Settings.License
{
  public class LicenseInfoQuery: IQuery<Model.Courier.Settings.License.LicenseModel>
  {
  }
}
