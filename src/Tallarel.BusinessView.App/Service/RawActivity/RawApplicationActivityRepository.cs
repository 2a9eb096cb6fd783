/*
 * Repository over the raw application activity set of the shared raw activity context. Add, Delete
 * and RemoveRange only change the context; none of these methods calls a save, so the caller
 * decides when changes are written. GetAll and TakeNextBatch return composable queries that run
 * only when enumerated. TakeNextBatch yields the lowest Ids first, sized by the caller or by the
 * bulk operations configuration.
 */
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore.Service;
using Tallarel.nVision.Web.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.BusinessView.App.Service.RawActivity
{
    public class RawApplicationActivityRepository : IRawApplicationActivityRepository
    {
        private readonly IBulkOperationsConfig _bulkOperationsConfig;
        private readonly IRawActivityContext _rawApplicationActivityContext;
        public RawApplicationActivityRepository(IRawActivityContext rawApplicationActivityContext, IBulkOperationsConfig bulkOperationsConfig)
        {
            _rawApplicationActivityContext = rawApplicationActivityContext;
            _bulkOperationsConfig = bulkOperationsConfig;
        }

        public void Add(RawApplicationActivity newEntity)
        {
            _rawApplicationActivityContext.RawApplicationActivity.Add(newEntity);
        }

        public void Delete(int pkey)
        {
            // Get, not this method, is where a missing Id is handled, by passing Require.NotEmpty
            // a factory for a NotFoundException.
            var entity = Get(pkey);
            if (entity != null)
            {
                _rawApplicationActivityContext.RawApplicationActivity.Remove(entity);
            }
        }

        public RawApplicationActivity Get(int pkey)
        {
            // SingleOrDefault throws InvalidOperationException if more than one row has this Id.
            var entity = _rawApplicationActivityContext
                .RawApplicationActivity
                .SingleOrDefault(raa => raa.Id == pkey);

            Require.NotEmpty(entity, () => { return new NotFoundException<RawApplicationActivity>(ExceptionType.Undefined); });

            return entity;
        }

        public IQueryable<RawApplicationActivity> GetAll()
        {
            // Returns the set itself, so callers can keep composing the query and it runs in the
            // database.
            return _rawApplicationActivityContext.RawApplicationActivity;
        }

        public void RemoveRange(IEnumerable<RawApplicationActivity> entities)
        {
            _rawApplicationActivityContext.RawApplicationActivity.RemoveRange(entities);
        }

        public IQueryable<RawApplicationActivity> TakeNextBatch(int? batchSize = null)
        {
            // Ordering by Id before Take makes the batch the lowest Ids; with Ids 3, 7 and 8 and a
            // batch size of 2 the result is 3 and 7. A null size uses the configured default, and
            // 0 gives an empty result.
            return GetAll()
                .OrderBy(act => act.Id)
                .Take(batchSize ?? _bulkOperationsConfig.BVCompactingEngine_DefaultBatchSize);
        }
    }
}
