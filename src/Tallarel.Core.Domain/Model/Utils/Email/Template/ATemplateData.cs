namespace Tallarel.Core.Domain.Model.Utils.Email.Template
{
  /// <summary>
  ///   Template RazorEngine data
  /// </summary>
  public abstract class ATemplateData
  {
    /// <summary>
    /// Base type for template models.
    /// </summary>
    protected ATemplateData()
    {
    }
  }
}
