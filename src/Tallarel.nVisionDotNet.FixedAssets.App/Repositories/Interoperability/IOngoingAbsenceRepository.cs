/*
 * Repository for OngoingAbsence interoperability entities keyed by int; it adds no members of its
 * own.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;

public interface IOngoingAbsenceRepository : IGenericRepository<OngoingAbsence, int>;
