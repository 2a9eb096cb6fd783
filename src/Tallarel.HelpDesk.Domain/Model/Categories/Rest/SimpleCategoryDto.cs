/*
 * Minimal category shape with its identifier and name, both marked required for validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Categories.Rest;

public partial class SimpleCategoryDto
{
    [Required]
    public Guid Id { get; set; }

    [Required]
    public string Name { get; set; }
}
