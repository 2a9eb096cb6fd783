/*
 * Converts a domain activity exception into its REST resource in two steps. GetApplication first
 * folds the exception into a UnifiedApplication, and the injected application presenter then turns
 * that into the REST application. GetApplication branches on the runtime subtype: application
 * exceptions read from Application, and website exceptions read from Website and use Host as the
 * original name. Any other subtype throws, so each new exception subtype needs its own branch.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.ActivityExceptions;

public class ActivityExceptionsPresenter : IPresenter<DomainModel.ActivityExceptions.ActivityException, RestModels.Resources.ActivityExceptions.ActivityException>
{
    /// <summary>
    /// One presenter serves both branches, since each subtype is first reduced to the same
    /// UnifiedApplication shape.
    /// </summary>
    private readonly IPresenter<UnifiedApplication, RestModels.Resources.Applications.Application> _applicationPresenter;

    public ActivityExceptionsPresenter(IPresenter<UnifiedApplication, RestModels.Resources.Applications.Application> applicationPresenter)
    {
        _applicationPresenter = applicationPresenter;
    }

    /// <summary>
    /// Application is assigned before Id, so GetApplication runs first. A null input fails both
    /// type tests and ends in the ArgumentException rather than a null result.
    /// </summary>
    public RestModels.Resources.ActivityExceptions.ActivityException Present(DomainModel.ActivityExceptions.ActivityException presentable)
    {

        return new RestModels.Resources.ActivityExceptions.ActivityException()
        {
            Application = _applicationPresenter.Present(GetApplication(presentable)),
            Id = presentable.Id.ToString()
        };
    }

    /// <summary>
    /// Only the nested Category is checked for null here, so Application or Website must be loaded
    /// on the exception. Only the category's Id and Name are copied into a SimpleCategory. HasIcon
    /// is true whenever an icon hash exists, whatever its value.
    /// </summary>
    private UnifiedApplication GetApplication(DomainModel.ActivityExceptions.ActivityException activityException)
    {
        if (activityException is ApplicationActivityException appActivityException)
        {
            var result = new UnifiedApplication()
            {
                Id = appActivityException.ApplicationId,
                Productivity = appActivityException.Application.Productivity,
                ApplicationType = UnifiedApplicationType.Application,
                FriendlyName = appActivityException.Application.FriendlyName,
                Category = appActivityException.Application.Category != null ? new SimpleCategory
                {
                    Id = appActivityException.Application.Category.Id,
                    Name = appActivityException.Application.Category.Name,
                } : null,
                HasIcon = appActivityException.Application.IconHash != null,
                OriginalName = appActivityException.Application.OriginalFileName
            };

            return result;
        }
        else if (activityException is WebsiteActivityException webActivityException)
        {
            var result = new UnifiedApplication()
            {
                Id = webActivityException.WebsiteId,
                Productivity = webActivityException.Website.Productivity,
                ApplicationType = UnifiedApplicationType.Website,
                FriendlyName = webActivityException.Website.FriendlyName,
                Category = webActivityException.Website.Category != null ? new SimpleCategory
                {
                    Id = webActivityException.Website.Category.Id,
                    Name = webActivityException.Website.Category.Name,
                } : null,
                HasIcon = webActivityException.Website.IconHash != null,
                OriginalName = webActivityException.Website.Host,
            };

            return result;
        }

        // Reached for null and for any subtype other than the two above.
        throw new ArgumentException<DomainModel.ActivityExceptions.ActivityException>("Invalid application type!");
    }
}
