namespace Tallarel.Core.Domain.Model.Rest
{
  /// <summary>
  ///   Collection containter of BLL DataModel
  /// </summary>
  /// <typeparam name="T"> Type of Item in collection </typeparam>
  public class CollectionContainer<T>
  {
    public CollectionContainer()
    {
    }

    /// <summary>
    /// Wraps the array as given, without a copy.
    /// </summary>
    public CollectionContainer(T[] items)
    {
      Items = items;
    }

    public T[] Items { get; set; }
  }
}
