/*
 * Repository for raw website activities in the shared raw activity context, plus a small Id and
 * Name row type. GetAll eager-loads each activity's linked application activity, and TakeNextBatch
 * builds on GetAll, so batches carry that link too. GetLinkedRawActivity finds a linked
 * application activity by file name, product and company, or creates and adds one with a new Guid.
 * As with the application repository, adds and removes only change the context and no method here
 * saves.
 */
using Tallarel.BusinessView.Domain.Interface.RawActivity;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore.Service;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.BusinessView.App.Service.RawActivity
{
    /// <summary>
    /// Plain holder pairing an integer Id with a Name.
    /// </summary>
    public class SimpleRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class RawWebsiteActivityRepository : IRawWebsiteActivityRepository
    {
        private readonly IBulkOperationsConfig _bulkOperationsConfig;
        private readonly IRawActivityContext _rawWebsiteActivityContext;
        public RawWebsiteActivityRepository(IRawActivityContext rawWebsiteActivityContext, IBulkOperationsConfig bulkOperationsConfig)
        {
            _rawWebsiteActivityContext = rawWebsiteActivityContext;
            _bulkOperationsConfig = bulkOperationsConfig;
        }

        public void Add(RawWebsiteActivity newEntity)
        {
            _rawWebsiteActivityContext.RawWebsiteActivities.Add(newEntity);
        }

        public void AddRange(IList<RawWebsiteActivity> list)
        {
            // The whole list is handed to the set in one call; an empty list adds nothing.
            _rawWebsiteActivityContext.RawWebsiteActivities.AddRange(list);
        }

        public void Delete(int pkey)
        {
            // A missing Id is handled inside Get through Require.NotEmpty with a NotFoundException
            // factory.
            var entity = Get(pkey);
            if (entity != null)
            {
                _rawWebsiteActivityContext.RawWebsiteActivities.Remove(entity);
            }
        }

        public RawWebsiteActivity Get(int pkey)
        {
            // SingleOrDefault throws InvalidOperationException if several rows share this Id.
            var entity = _rawWebsiteActivityContext
                .RawWebsiteActivities
                .SingleOrDefault(raa => raa.Id == pkey);

            Require.NotEmpty(entity, () => { return new NotFoundException<RawWebsiteActivity>(ExceptionType.Undefined); });

            return entity;
        }

        public IQueryable<RawWebsiteActivity> GetAll()
        {
            // Include loads LinkedApplicationActivity in the same query, so reading the link later
            // needs no extra round trip.
            return _rawWebsiteActivityContext.RawWebsiteActivities
                .AsQueryable()
                .Include(a => a.LinkedApplicationActivity);
        }

        public LinkedApplicationActivity GetLinkedRawActivity(string originalFileName, string productName, string company)
        {
            // A match needs all three values equal; the first matching row is returned if there
            // are several.
            var linkedApplicationActivity = _rawWebsiteActivityContext.LinkedApplicationActivities
                .FirstOrDefault(x => x.OriginalFileName == originalFileName &&
                    x.ProductName == productName && x.Company == company);

            // When nothing matches, a new entity is created with a fresh Guid and added to the
            // context, so the caller always gets a non-null result whose row is written only when
            // the context is saved.
            if (linkedApplicationActivity == null)
            {
                 linkedApplicationActivity = new LinkedApplicationActivity { 
                     LinkedApplicationActivityId = Guid.NewGuid(),
                     OriginalFileName = originalFileName,
                     ProductName = productName,
                     Company= company
                 };
                _rawWebsiteActivityContext.LinkedApplicationActivities.Add(linkedApplicationActivity);
            }

            return linkedApplicationActivity;
        }

        public void RemoveRange(IEnumerable<RawWebsiteActivity> entities)
        {
            _rawWebsiteActivityContext.RawWebsiteActivities.RemoveRange(entities);
        }

        public IQueryable<RawWebsiteActivity> TakeNextBatch(int? batchSize = null)
        {
            // Uses GetAll, so each batch includes the linked application activity; ordering by Id
            // makes the batch the lowest Ids, and a null size uses the configured default.
            return GetAll()
                .OrderBy(act => act.Id)
                .Take(batchSize ?? _bulkOperationsConfig.BVCompactingEngine_DefaultBatchSize);
        }
    }
}
