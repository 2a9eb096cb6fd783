/*
 * Extends a unified application with a nullable Guid IsExceptionInGroup field and an
 * IsExceptionByOtherMembers flag.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;

    public class UnifiedApplicationGroup : UnifiedApplication
    {
        public Guid? IsExceptionInGroup { get; set; }
        
        public bool IsExceptionByOtherMembers { get; set; }
    }
}
