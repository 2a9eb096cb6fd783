/*
 * Exposes department endpoints under the "departments" route prefix as a Web API controller. Its
 * constructor receives a department repository for data access and a presenter facade for mapping
 * domain objects to REST models.
 */
using System.Net.Http;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.HelpDesk.Domain.Model.Departments.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("departments")]
    public class DepartmentsController : ApiController
    {
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IPresenterFacade _presenter;

        /// <summary>
        ///     Initilize departments controller
        /// </summary>
        public DepartmentsController(IDepartmentRepository departmentRepository, IPresenterFacade presenter)
        {
            // The constructor stores both dependencies exactly as supplied and checks neither one
            // for null.
            _departmentRepository = departmentRepository;
            _presenter = presenter;
        }
    }
}
