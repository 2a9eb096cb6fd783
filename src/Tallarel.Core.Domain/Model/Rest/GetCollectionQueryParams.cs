namespace Tallarel.Core.Domain.Model.Rest
{
  /// <summary>
  ///   Model with params of Collection request
  /// </summary>
  /// <remarks>
  ///   Used for restful query with collection data as a response ( e.g. GET https://api.example.com/items?key1=value1&amp;key2=value2&amp;... )
  /// </remarks>
  public class GetCollectionQueryParams
  {
    /// <summary>
    /// Defaults to 10 items per page; null means no limit is requested.
    /// </summary>
    public int? Limit { get; set; } = 10;

    /// <summary>
    /// Number of items to skip before the page starts, 0 by default.
    /// </summary>
    public int Offset { get; set; }
  }

  /// <summary>
  ///   Model with params of Collection request
  /// </summary>
  /// <remarks>
  ///   Used for restful query with collection data as a response ( e.g. GET https://api.example.com/items?key1=value1&amp;key2=value2&amp;... )
  /// </remarks>
  public class GetCollectionQueryParams<TSpecification> : GetCollectionQueryParams
  {
    public virtual TSpecification Filter { get; set; }
  }

  /// <summary>
  ///   Model with params of Collection request
  /// </summary>
  /// <remarks>
  ///   Used for restful query with collection data as a response ( e.g. GET https://api.example.com/items?key1=value1&amp;key2=value2&amp;... )
  /// </remarks>
  public class GetCollectionQueryParams<TSpecification, TOrdering> : GetCollectionQueryParams<TSpecification>
  {
    public virtual TOrdering Order { get; set; }
  }
}
