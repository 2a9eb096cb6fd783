/*
 * Declares the data context contract that exposes activity exceptions as an Entity Framework set.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public interface IActivityExceptionsContext
    {
        DbSet<ActivityException> ActivityExceptions { get; set; }
    }
}
