/*
 * Default-data pattern for an application, identified by file name, product and company, with a
 * default productivity level and optional category pattern Id.
 */
using Tallarel.BusinessView.DomainModel;
using System;

namespace Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData {
    public class ApplicationPatternDto {
        public string OriginalFileName { get; set; }
        public string ProductName { get; set; }
        public string Company { get; set; }
        public Guid? CategoryPatternId { get; set; }
        public ProductivityLevel DefaultProductivityLevel { get; set; }
    }
}
