/*
 * Brings locally stored departments in line with the remote list from the department connector. It
 * indexes the local departments by Id. For each remote department it then either updates the
 * matching local entity or creates and adds a new one. Finally, every local department whose Id is
 * absent remotely is marked deleted. No save is issued here.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;
using MapsterMapper;
using Department = Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Department;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.RefreshDepartment;

/// <summary>
/// Handler for the <see cref="RefreshDepartmentsCommand"/> command.
/// </summary>
public sealed class RefreshDepartmentsCommandHandler : ICommandHandler<RefreshDepartmentsCommand>
{
    private readonly IMapper _mapper;
    private readonly IDepartmentConnector _departmentConnector;
    private readonly IDepartmentRepository _departmentRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="RefreshDepartmentsCommandHandler"/> class.
    /// </summary>
    public RefreshDepartmentsCommandHandler(
        IMapper mapper,
        IDepartmentConnector departmentConnector,
        IDepartmentRepository departmentRepository)
    {
        _mapper = mapper;
        _departmentConnector = departmentConnector;
        _departmentRepository = departmentRepository;
    }

    /// <inheritdoc />
    public async Task Handle(RefreshDepartmentsCommand request, CancellationToken cancellationToken)
    {
        // This list is loaded before the remote call and feeds both the lookup dictionary and the
        // deletion pass. ToDictionary throws if two local departments share an Id.
        var localDepartments = await _departmentRepository
            .GetAllAsync(cancellationToken: cancellationToken);

        var remoteDepartmentsResponse = await _departmentConnector
            .GetDepartmentsAsync(cancellationToken);

        // A null response or a null list counts as empty, and then every local department is
        // marked deleted below.
        var remoteDepartments = remoteDepartmentsResponse?.List ?? Array.Empty<RemoteDepartment>();

        // cache departments in dictionary for faster lookup
        var usersLocalCache = localDepartments
            .ToDictionary(
                u => u.Id,
                u => u);

        foreach (var remoteDepartment in remoteDepartments)
        {
            // On a dictionary miss the repository is queried once more by Id, and a null result
            // leads to creation below.
            if (!usersLocalCache.TryGetValue(
                remoteDepartment.Id,
                out var localDepartment))
            {
                // backup in case the cache is somehow wrong and collection is missing the department
                localDepartment = await _departmentRepository
                    .GetByIdAsync(
                        remoteDepartment.Id,
                        cancellationToken);
            }

            var updateUserCommand = _mapper.Map<DepartmentUpdateModel>(remoteDepartment);

            if (localDepartment is not null)
            {
                localDepartment.Update(updateUserCommand);
            }
            else
            {
                // Departments added here are not in localDepartments, so the deletion pass never
                // considers them.
                await _departmentRepository
                    .AddAsync(
                        Department.Create(
                            remoteDepartment.Id,
                            updateUserCommand),
                        cancellationToken);
            }
        }

        // Each local department is compared against the whole remote list. For example, 200 local
        // and 300 remote departments need up to 60,000 checks. The query is lazy and runs when the
        // loop enumerates it.
        var deletedDepartments = localDepartments
            .Where(user => remoteDepartments.All(u => u.Id != user.Id));

        foreach (var user in deletedDepartments)
        {
            // Departments are marked through their own Delete method rather than removed through
            // the repository.
            user.Delete();
        }
    }
}
