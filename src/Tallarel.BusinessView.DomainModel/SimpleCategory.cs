/*
 * Minimal category view with a Guid id and a name, both marked required.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class SimpleCategory
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
