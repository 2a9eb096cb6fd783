namespace Tallarel.nVision.Web.DomainCore.Service
{
    public interface IUniqueValuesSevice<T>
    {
        /// <summary>
        /// Adds the item unless an equal one is stored; either way itemToAdd ends as the stored
        /// instance. Returns true when it was added.
        /// </summary>
        bool AddIfNotExists(ref T itemToAdd);
    }
}
