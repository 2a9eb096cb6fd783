/*
 * Default-data pattern for a website host, with a default productivity level and a category
 * pattern given by name and optional Id.
 */
using Tallarel.BusinessView.DomainModel;
using System;

namespace Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData {
    public class WebsitePatternDto {
        public string Host { get; set; }
        public string CategoryPatternName { get; set; }
        public ProductivityLevel DefaultProductivityLevel { get; set; }
        public Guid? CategoryPatternId { get; set; }
    }
}
