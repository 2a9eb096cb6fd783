/*
 * Wraps a newly created dashboard's Guid Id in a ResponseId, so a create request answers with the
 * identifier alone and none of the other dashboard fields.
 */
using Tallarel.SecurityDashboard.RestModels;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using DomainModelLib = Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Dashboards
{
    public class CreateResponsePresenter : IPresenter<DomainModelLib.Dashboard, ResponseId<Guid>>
    {
        public ResponseId<Guid> Present(DomainModelLib.Dashboard presentable)
        {
            return new ResponseId<Guid>() {Id = presentable.Id};
        }
    }
}
