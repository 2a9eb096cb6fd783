/*
 * Holds the result of a pattern lookup in IPatternService: the matched category and a productivity
 * level.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Categories;

namespace Tallarel.BusinessView.Patterns.Model.Dto
{
    public class PatternResult
    {
        public Category Category { get; set; }
        public ProductivityLevel ProductivityLevel { get; set; }
    }
}
