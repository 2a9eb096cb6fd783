/*
 * Holds file-attachment search criteria and turns each one that is set into a filter. The criteria
 * come from a query string, from a structured model, or from properties set after the
 * parameterless constructor. The filters are produced lazily, one for each non-null or non-empty
 * criterion.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Files.Filters;
using Tallarel.Helpdesk.Search.Filters.Attachments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search
{
    public class AttachmentSearchSpecification : ISpecification<File>
    {
        /// <summary>
        /// The query is stored as given; ToPlainText is applied only when the filters are
        /// enumerated.
        /// </summary>
        public AttachmentSearchSpecification(string query) => SearchQuery = query;

        /// <summary>
        /// Creates a specification with no criteria, so it yields no filters until properties are
        /// assigned.
        /// </summary>
        public AttachmentSearchSpecification()
        {
        }

        public AttachmentSearchSpecification(AttachmentSearchModel filters)
        {
            if (string.IsNullOrEmpty(filters?.Id) == false &&
                Guid.TryParse(filters.Id, out var id))
                Id = id;

            Name = filters?.Name?.ToPlainText();

            CreatorId = filters?.CreatorId;
            SizeFrom = filters?.SizeFrom;
            SizeTo = filters?.SizeTo;
        }

        public int? CreatorId { get; set; }
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string SearchQuery { get; set; }
        public long? SizeFrom { get; set; }
        public long? SizeTo { get; set; }

        public IEnumerable<IFilter<File>> AsEnumerableFilters()
        {
            // A non-empty query and a non-empty Name each yield their own
            // AttachmentSearchPhraseFilter, so both can appear in the same list.
            if (SearchQuery?.ToPlainText() is { }
                and var searchQuery
                && string.IsNullOrEmpty(searchQuery) == false)
                yield return new AttachmentSearchPhraseFilter(SearchQuery.ToPlainText());

            if (Id is { })
                yield return new IdFilter(new[] { Id.Value });

            if (Name?.ToPlainText() is { }
                and var name
                && string.IsNullOrEmpty(name) == false)
                yield return new AttachmentSearchPhraseFilter(Name.ToPlainText());

            if (CreatorId is { })
                yield return new CreatorIdFilter(CreatorId.Value);

            // SizeFrom and SizeTo are independent. Setting both, for example 1000 and 5000, yields
            // two filters that bound the size from both sides, while setting one leaves the other
            // side open.
            if (SizeFrom is { })
                yield return new SizeFromFilter(SizeFrom.Value);

            if (SizeTo is { })
                yield return new SizeToFilter(SizeTo.Value);
        }
    }
}
