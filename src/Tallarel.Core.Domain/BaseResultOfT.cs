using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain
{
  /// <summary>
  ///   Model for rest responses which return contextual Object
  /// </summary>
  /// <typeparam name="T"> Type of Object returned by response </typeparam>
  public class BaseResult<T> : BaseResult
  {
    /// <summary>
    ///   Result Object
    /// </summary>
    [Required]
    public T Object { get; set; }
  }
}
