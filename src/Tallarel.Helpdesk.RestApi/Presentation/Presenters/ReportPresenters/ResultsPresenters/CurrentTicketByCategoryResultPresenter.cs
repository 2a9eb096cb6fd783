/*
 * Current-ticket presenter for category items, whose raw identifiers are parsed into Guid keys of
 * categories, deleted ones included.
 */
using Tallarel.Helpdesk.Categories;
using System;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreCategory = Tallarel.Helpdesk.DomainModel.Category;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class CurrentTicketByCategoryResultPresenter : ACurrentReportResultPresenter<Guid, CoreCategory, Category>
    {
        public CurrentTicketByCategoryResultPresenter(
             ICategoryRepositoryWithDeleted repository,
             IPresenter<CoreCategory, Category> presenter,
             IJsonObjectSerializer jsonObjectSerializer) 
                : base(repository, presenter, jsonObjectSerializer) { }

        protected override Guid ConvertIdentifier(object identifier)
        {
            // Parsing goes through ToString, so the value must print as a valid Guid. Otherwise
            // the constructor throws FormatException, and null throws before parsing.
            return new Guid(identifier.ToString());
        }
    }
}
