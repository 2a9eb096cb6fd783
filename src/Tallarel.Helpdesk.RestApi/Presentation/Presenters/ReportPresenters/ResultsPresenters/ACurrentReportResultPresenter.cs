/*
 * Rewrites a current-ticket report result so that each item's identifier becomes the presented
 * resource of the entity it refers to. Present deserializes into a CurrentTicketResult, finds each
 * item's entity among all entities including deleted ones, replaces the identifier with the
 * presenter's output and serializes again. Only ConvertIdentifier differs between subclasses,
 * mapping the raw JSON value to the key type.
 */
using System.Linq;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public abstract class ACurrentReportResultPresenter<TKey, TEntity, TResource> : IReportResultPresenter
        where TEntity : IEntity<TKey>
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IPresenter<TEntity, TResource> _presenter;
        private readonly IReadingAllRepositoryWithDeleted<TKey, TEntity> _repository;

        protected ACurrentReportResultPresenter(
            IReadingAllRepositoryWithDeleted<TKey, TEntity> repository,
            IPresenter<TEntity, TResource> presenter,
            IJsonObjectSerializer jsonObjectSerializer)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
            _repository = repository;
            _presenter = presenter;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<CurrentTicketResult>(resultJson);

            foreach (var item in result.Items)
            {
                // ConvertIdentifier runs inside the predicate, so it is called once per compared
                // entity. If no key matches, FirstOrDefault hands default(TEntity) to the
                // presenter.
                item.Identifier =
                    _presenter.Present(
                        _repository.GetAllWithDeleted().ToList().FirstOrDefault(c => c.Id.Equals(ConvertIdentifier(item.Identifier))));
            }

            return _jsonObjectSerializer.SerializeClean(result);
        }

        protected abstract TKey ConvertIdentifier(object identifier);
    }
}
