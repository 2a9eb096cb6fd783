/*
 * Contract for a single parameterless call that performs icon cleanup.
 */
namespace Tallarel.BusinessView.Icons.Cleaner
{
    public interface IApplicationIconCleaner
    {
        void Clean();
    }
}
