/*
 * Single-method contract; the installer registers every class in this assembly that implements it.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Initializers
{
    public interface ICustomFilteringInitializer
    {
        void Initialize();
    }
}
