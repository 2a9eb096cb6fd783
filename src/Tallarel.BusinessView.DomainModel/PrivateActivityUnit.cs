/*
 * Int-keyed entity recording an integer duration for one user in the unit starting at StartOfUnit.
 * ActivityUnitKey builds keys from it with empty text fields.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;
    using nVision.Web.DomainCore;

    public class PrivateActivityUnit : IEntity<int>
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOfUnit { get; set; }
        public int Duration { get; set; }
    }
}
