/*
 * Replaces each raw identifier in a closed-ticket report result with the presented resource of the
 * entity it names. Present deserializes the JSON into a ClosedTicketResult and looks up every
 * item's key in a repository that also returns deleted entities. It passes the match through the
 * injected presenter and serializes the changed result again. Subclasses supply only
 * ConvertIdentifier, which turns the raw JSON value into TKey.
 */
using System.Linq;
using Tallarel.Helpdesk.Reports.ClosedTicketsReport;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public abstract class AClosedReportResultPresenter<TKey, TEntity, TResource> : IReportResultPresenter
        where TEntity : IEntity<TKey>
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IPresenter<TEntity, TResource> _presenter;
        private readonly IReadingAllRepositoryWithDeleted<TKey, TEntity> _repository;

        protected AClosedReportResultPresenter(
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
            var result = _jsonObjectSerializer.Deserialize<ClosedTicketResult>(resultJson);

            foreach (var item in result.Items) {
                // The whole repository is listed for each item and compared with Equals on the
                // converted key. When no entity, deleted or not, has that key, FirstOrDefault
                // gives default(TEntity) to the presenter.
                item.Identifier = _presenter.Present(_repository.GetAllWithDeleted().ToList().FirstOrDefault(c => c.Id.Equals(ConvertIdentifier(item.Identifier))));
            }

            return _jsonObjectSerializer.SerializeClean(result);
        }

        protected abstract TKey ConvertIdentifier(object identifier);
    }
}
