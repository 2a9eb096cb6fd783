/*
 * Productivity rating. Neutral is 0, so an unset field defaults to it.
 */
namespace Tallarel.BusinessView.RestModels.Resources.Applications
{
    public enum ProductivityLevel
    {
        Neutral = 0,
        UnProductive = 1,
        Productive = 2
    }
}
