using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel
{
    /// <summary>
    /// Productivity rating; Neutral is zero and so the default.
    /// </summary>
    public enum ProductivityLevel
    {
        /// <summary>
        /// This is what <see cref="Applications.Application.Productivity"/> is set to when initializing a <see cref="Applications.Application"/> object.
        /// </summary>
        Neutral = 0,
        UnProductive,
        Productive
    }
}
