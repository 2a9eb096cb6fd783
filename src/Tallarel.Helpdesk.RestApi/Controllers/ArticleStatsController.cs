/*
 * Serves one authenticated endpoint, GET articles/stats, which returns aggregated article
 * statistics from IAggregatingStatsService. The statistics are computed for the filters carried by
 * an optional ArticleSpecification.
 */
#region

using System.Linq;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.KnowledgeBase.Stats;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.nVision.Web.DomainCore;
using NSwag.Annotations;

#endregion

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    ///     Controller to handle all requests regarding article statistics.
    /// </summary>
    [RoutePrefix("articles")]
    public class ArticleStatsController : ApiController
    {
        private readonly IAggregatingStatsService _statsService;

        public ArticleStatsController(IAggregatingStatsService statsService)
        {
            _statsService = statsService;
        }

        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(AggregatetStatsModel))]
        [Route("stats")]
        [TallarelAuthorize()]
        [HttpGet]
        public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams<ArticleSpecification> spec)
        {
            // A missing spec or missing Filter gives an empty filter array, so the stats service
            // never receives null.
            var filters = spec?.Filter != null
                              ? spec.Filter.AsEnumerableFilters().ToArray()
                              : new IFilter<Article>[] { };

            // The filter array is passed as is; the service returns the aggregated model that goes
            // back with 200.
            var stats = _statsService.Get(filters);

            return Ok(stats);
        }
    }
}
