using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;

/// <summary>
/// Repository for managing user entities in the database.
/// </summary>
public interface IUserRepository : IGenericRepository<User, int>
{
    /// <summary>
    /// Retrieves all merge relationships between users from the data source.
    /// </summary>
    /// <param name="cancellationToken">The token.</param>
    /// <returns>A <see cref="Task{ICollection}" /> that represents the asynchronous operation, containing a
    /// collection of user merge relationships.</returns>
    Task<ICollection<UserUserMerged>> GetAllMergeRelations(CancellationToken cancellationToken);

    /// <summary>
    /// Retrieves all user department access records.
    /// </summary>
    /// <param name="cancellationToken">The token.</param>
    /// <returns>
    /// A <see cref="Task{ICollection}" /> that represents the asynchronous operation, containing a
    /// collection of user department access objects.
    /// </returns>
    Task<ICollection<UserDepartmentAccess>> GetAllUserDepartmentAccess(CancellationToken cancellationToken);
    
    /// <summary>
    /// Retrieves department access records for a specific user.
    /// </summary>
    /// <param name="userId">The identifier of the user whose department access records should be retrieved.</param>
    /// <param name="cancellationToken">The token.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    Task<ICollection<UserDepartmentAccess>> GetUserDepartmentAccess(
        int userId,
        CancellationToken cancellationToken);
}
