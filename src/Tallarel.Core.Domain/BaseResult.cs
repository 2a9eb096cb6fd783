using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain
{
  /// <summary>
  /// Outcome flag for REST responses that carry no payload; TrueResult is the ready-made success
  /// case.
  /// </summary>
  public class BaseResult
  {
    /// <summary>
    /// Creation result
    /// </summary>
    [Required]
    public bool Result { get; set; }

    /// <summary>
    /// Simple true result
    /// </summary>
    public static BaseResult TrueResult()
    {
      return new BaseResult {Result = true};
    }
  }
}
