/*
 * Brings the default categories and application patterns up to the version that the default
 * category service carries. The version already applied is read from the application settings.
 * When it is lower, the defaults are reapplied, the settings key is updated to the new version,
 * and both changes are saved in a single SaveChanges call. An equal or higher stored version
 * leaves everything unchanged.
 */
using System;

using Tallarel.BusinessView.Patterns.Service;
using Tallarel.BusinessView.Settings;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.BusinessView.DataContext.Initializers {
    public class UpdateDefaultCategoriesAndApplicationsPatternsStartupInitializer : IStartupInitializer {
        protected readonly IDefaultCategoryService _defaultCategoryService;
        protected readonly ISettingsService _settingsService;
        protected readonly IUnitOfWork _unitOfWork;
        protected readonly IApplicationSettingsService _applicationSettingsService;
        protected readonly ILogger _logger;

        public UpdateDefaultCategoriesAndApplicationsPatternsStartupInitializer(IDefaultCategoryService defaultCategoryService, ISettingsService settingsService, IUnitOfWork unitOfWork, IApplicationSettingsService applicationSettingsService, ILoggerFactory loggerFactory) {
            _defaultCategoryService = defaultCategoryService;
            _settingsService = settingsService;
            _unitOfWork = unitOfWork;
            _applicationSettingsService = applicationSettingsService;
            _logger = loggerFactory.Get();
        }

        public void Initialize(bool force) {
            Version defaultCategoriesAndApplicationPatternsVersion = _applicationSettingsService.GetCategoriesPatternsVersionSettings().CategoriesPatternsVersion;
            // System.Version compares component by component, so 1.2 is less than 1.10. A null
            // stored version is less than any non-null version, so it also triggers the update.
            if (defaultCategoriesAndApplicationPatternsVersion < _defaultCategoryService.CategoriesPatternsVersion) {
                _logger.Info($"Update categories and applications patterns from {defaultCategoriesAndApplicationPatternsVersion} to {_defaultCategoryService.CategoriesPatternsVersion}");
                // The patterns are applied before the version is recorded; if applying fails, the
                // old version stays stored and the next startup tries again.
                _defaultCategoryService.ApplyDefaultCategoriesAndApplicationPatters();
                // Storing the service's current version makes the next startup take the up-to-date
                // branch.
                _settingsService.Update(SettingsKey.CategoriesPatternVersion, _defaultCategoryService.CategoriesPatternsVersion);
                // One save covers both the reapplied patterns and the version setting.
                _unitOfWork.SaveChanges();
                _logger.Info($"Update categories and applications patterns from {defaultCategoriesAndApplicationPatternsVersion} to {_defaultCategoryService.CategoriesPatternsVersion} completed");
            } else {
                _logger.Info("Application and categories patterns are up to date.");
            }
        }
    }
}
