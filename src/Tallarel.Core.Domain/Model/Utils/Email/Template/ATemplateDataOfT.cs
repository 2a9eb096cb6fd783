using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.Domain.Model.Utils.Email.Template
{
  /// <summary>
  ///   Template RazorEngine data
  /// </summary>
  public abstract class ATemplateData<TUser> : ATemplateData where TUser : CoreUser
  {
    //Place for io model to generate reponse
    public TUser Receiver { get; set; }
  }
}
