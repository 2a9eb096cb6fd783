/*
 * Maps a domain application to the REST ApplicationModel. Category, productivity level and each
 * activity exception go through injected presenters, and the other fields are copied directly.
 * Company becomes CreatorName and OriginalFileName becomes FileName.
 */
using System.Linq;
using Tallarel.BusinessView.RestModels.ActivityExceptions;
using Tallarel.BusinessView.RestModels.Application;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications;

/// <summary>
/// Presents one classic application by id; the application type is always Application here.
/// </summary>
public class GetByIdPresenter : IPresenter<DomainModel.Applications.Application, ApplicationModel>
{
    /// <summary>
    /// Used only when the application has a category, so this presenter never receives null.
    /// </summary>
    private readonly IPresenter<DomainModel.Categories.Category, Category> _categoryPresenter;
    private readonly IPresenter<DomainModel.ActivityExceptions.ApplicationActivityException, ActivityExceptionGet> _exceptionPresenter;
    /// <summary>
    /// Called for every application, whatever Productivity holds.
    /// </summary>
    private readonly IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> _productivityLevelPresenter;

    /// <summary>
    /// The container supplies these presenters, as it registers every IPresenter implementation in
    /// this assembly.
    /// </summary>
    public GetByIdPresenter(IPresenter<DomainModel.Categories.Category, Category> categoryPresenter,
        IPresenter<DomainModel.ActivityExceptions.ApplicationActivityException, ActivityExceptionGet> exceptionPresenter,
        IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> productivityLevelPresenter)
    {
        _categoryPresenter = categoryPresenter;
        _exceptionPresenter = exceptionPresenter;
        _productivityLevelPresenter = productivityLevelPresenter;
    }

    /// <summary>
    /// Exceptions itself must not be null, because Any() is called on it. Exceptions in groups
    /// "Sales" then "Admin" come out as Admin, Sales. HasIcon only checks whether IconHash is set
    /// and loads no icon.
    /// </summary>
    public ApplicationModel Present(DomainModel.Applications.Application presentable)
    {
        // Exceptions are sorted by group description, and every exception needs a loaded Group or
        // the sort throws. With no exceptions the list is null, not empty.
        return new ApplicationModel
        {
            ApplicationType = RestModels.Resources.Applications.ApplicationType.Application,
            Category = presentable.Category is null ? null : _categoryPresenter.Present(presentable.Category),
            CreatorName = presentable.Company,
            ProductName = presentable.ProductName,
            FileName = presentable.OriginalFileName,
            Id = presentable.Id,
            DateOfDetect = presentable.FirstActivityDetectionDate,
            ProductivityType = _productivityLevelPresenter.Present(presentable.Productivity),
            HasIcon = presentable.IconHash is not null,
            Exceptions = presentable.Exceptions.Any() ? presentable.Exceptions.OrderBy(e => e.Group.Description).Select(x => _exceptionPresenter.Present(x)).ToList() : null,
            FriendlyName = presentable.FriendlyName
        };
    }
}
