/*
 * Request wrapper carrying one required identifier of type TId.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.Rest {
    public class GetItem<TId> {
        [Required]
        public TId Id { get; set; }
    }
}
