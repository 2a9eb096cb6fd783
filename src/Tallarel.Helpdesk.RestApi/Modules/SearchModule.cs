/*
 * Serves GET search endpoints under /search for articles and tickets, each in a plain and an
 * advanced form. Every route calls RequireAuthentication, binds a SearchModel from the request,
 * and passes its query, offset and limit to the search application service. Each hit is mapped
 * through the presenter facade into a REST resource, and the route answers 200 with a JSON object
 * whose items property holds the array. The advanced routes also turn the Filter text into a
 * dictionary and pass it along with the query.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.Search;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.Search.Models;
using Nancy;
using Nancy.ModelBinding;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class SearchModule : NancyModule
    {
        public SearchModule(ISearchApplicationService searchApplicationService, IPresenterFacade presenter) : base("/search")
        {
            Get["/articles"] = _ =>
            {
                this.RequireAuthentication();

                var searchArgument = this.Bind<SearchModel>();

                var articles = searchApplicationService
                    .SearchForArticles(searchArgument.Q, searchArgument.Offset, searchArgument.GetLimit())
                    .Select(presenter.Present<Article, ArticleSearchResult>)
                    .ToArray();

                return Response.AsJson(new { items = articles }, HttpStatusCode.OK);
            };

            Get["/articles/advanced"] = _ =>
            {
                this.RequireAuthentication();

                var searchArgument = this.Bind<SearchModel>();
                var filtersDictionary = GetFiltersDictionary(searchArgument.Filter);

                var articles = searchApplicationService
                    .AdvancedSearchForArticles(searchArgument.Q, filtersDictionary, searchArgument.Offset, searchArgument.GetLimit())
                    .Select(presenter.Present<Article, ArticleSearchResult>)
                    .ToArray();

                return Response.AsJson(new { items = articles }, HttpStatusCode.OK);
            };

            Get["/tickets"] = _ =>
            {
                this.RequireAuthentication();

                var searchArgument = this.Bind<SearchModel>();

                // ToArray runs the presenter on every hit before the JSON is written. The ticket
                // presenter loads each ticket from the repository, so a page of results makes one
                // repository lookup per hit.
                var tickets = searchApplicationService
                    .SearchForTickets(searchArgument.Q, searchArgument.Offset, searchArgument.GetLimit())
                    .Select(presenter.Present<Ticket, TicketSearchResult>)
                    .ToArray();

                return Response.AsJson(new { items = tickets }, HttpStatusCode.OK);
            };

            Get["/tickets/advanced"] = _ =>
            {
                this.RequireAuthentication();

                var searchArgument = this.Bind<SearchModel>();
                var filtersDictionary = GetFiltersDictionary(searchArgument.Filter);

                var tickets = searchApplicationService
                    .AdvancedSearchForTickets(searchArgument.Q, filtersDictionary, searchArgument.Offset, searchArgument.GetLimit())
                    .Select(presenter.Present<Ticket, TicketSearchResult>)
                    .ToArray();

                return Response.AsJson(new { items = tickets }, HttpStatusCode.OK);
            };

        }

        /// <summary>
        /// Reads Filter as a JSON object of string pairs, so filter={"status":"open"} yields one
        /// entry, status to open. A null, empty or whitespace value yields an empty dictionary, and
        /// text that is not such an object makes Json.NET throw.
        /// </summary>
        private IDictionary<string, string> GetFiltersDictionary(string filterJson)
        {
            if (string.IsNullOrWhiteSpace(filterJson))
            {
                return new Dictionary<string, string>();
            }

            return JsonConvert.DeserializeObject<Dictionary<string, string>>(filterJson);
        }

    }
}
