using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;

/// <summary>
/// Repository for the local copy of the nVision departments.
/// </summary>
public interface IDepartmentRepository : IGenericRepository<Department, int>;
