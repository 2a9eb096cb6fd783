/*
 * Declares the operations on productivity suggestions: adding a domain-model suggestion, reading
 * DTO versions singly or as filtered and ordered queries, grouping and merging them, and setting a
 * status with a comment on one or several suggestions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Application.ProductivitySuggestions
{
    public interface IProductivitySuggestionService
    {
        /// <summary>
        /// Takes the domain-model ProductivitySuggestion while every read returns the DTO type of
        /// the same name, which is why both are fully qualified.
        /// </summary>
        void Add(DomainModel.ProductivitySuggestions.ProductivitySuggestion productivitySuggestion);

        DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion Get(Guid id);

        IQueryable<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion> GetProductivitySuggestions(
            UnifiedApplicationType? applicationType,
            IEnumerable<IFilter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion>> filters,
            IOrder<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion> ordering);

        /// <summary>
        /// The filters act on single suggestions, while the ordering acts on the resulting groups.
        /// </summary>
        IQueryable<ProductivitySuggestionGroup> GetProductivitySuggestionsGrouped(
            IEnumerable<IFilter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion>> filters,
            IOrder<ProductivitySuggestionGroup> ordering);

        IEnumerable<ProductivitySuggestionMerged> GetProductivitySuggestionsMerged(
            IEnumerable<ProductivitySuggestionGroup> productivitySuggestionGroups,
            IEnumerable<IFilter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion>> filters);

        void SetStatus(
            Guid id, 
            ProductivitySuggestionStatus status, string comment, 
            bool rejectConflicted);

        /// <summary>
        /// Batch form of SetStatus that applies one status, comment and rejectConflicted value to
        /// several ids.
        /// </summary>
        void SetStatus(
            Guid[] ids, 
            ProductivitySuggestionStatus status, string comment,
            bool rejectConflicted);
    }
}
