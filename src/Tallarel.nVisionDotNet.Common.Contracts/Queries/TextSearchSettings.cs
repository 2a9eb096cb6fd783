/*
 * Text search options: a required case-sensitivity flag plus an optional Fields object of
 * reference type T.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Common.Contracts.Queries;

public class TextSearchSettings<T> where T : class
{
    [Required]
    public bool CaseSensitive { get; set; }

    public T? Fields { get; set; }
}
