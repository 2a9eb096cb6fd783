/*
 * Contract carrying one required id, and Create wraps an id without an object initializer.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Common.Contracts;

public class GetItem<TId>
{
    [Required]
    public required TId Id { get; set; }

    public static GetItem<TId> Create(TId id) => new()
    {
        Id = id
    };
}
