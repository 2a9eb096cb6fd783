/*
 * Carries the company, file name and product name that IApplicationPatternRepository.GetByIndex
 * uses to find an application pattern.
 */
namespace Tallarel.BusinessView.Patterns.Model.Dto
{
    public class ApplicationPatternIndexDto
    {
        public string Company { get; set; }
        public string OriginalFileName { get; set; }
        public string ProductName { get; set; }
    }
}
