/*
 * Runs at startup to make sure the Applications table holds a row whose OriginalFileName,
 * ProductName and Company are all empty strings. Initialize looks for such a row and, only when
 * none exists, adds one with a translated friendly name and saves it through the unit of work.
 * Later runs find the saved row and add nothing.
 */
using System;
using System.Linq;

using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.BusinessView.DataContext.Initializers {
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public class EnsureUnknownApplicationStartupInitializer : IStartupInitializer {
        protected readonly ICoreModuleConfig _coreModuleConfig;
        protected readonly RdbmsDataContext _rdbmsDataContext;
        protected readonly IUnitOfWork _unitOfWork;
        protected readonly ITranslationServiceProvider _translationServiceProvider;
        protected readonly ILogger _logger;

        /// <summary>
        /// The logger is taken from the factory once and reused for every log line.
        /// </summary>
        public EnsureUnknownApplicationStartupInitializer(ILoggerFactory loggerFactory, ICoreModuleConfig coreModuleConfig, RdbmsDataContext rdbmsDataContext, IUnitOfWork unitOfWork, ITranslationServiceProvider translationServiceProvider) {
            _logger = loggerFactory.Get();
            _coreModuleConfig = coreModuleConfig;
            _rdbmsDataContext = rdbmsDataContext;
            _unitOfWork = unitOfWork;
            _translationServiceProvider = translationServiceProvider;
        }

        public void Initialize(bool force) {
            ITranslationService translationService = _translationServiceProvider.GetTranslationService();
            // A row counts only when all three fields are empty strings; a row with just one or
            // two of them empty does not match, and null values do not equal string.Empty here.
            bool emptyApplicationExist = _rdbmsDataContext.Applications.Any(x => x.OriginalFileName == string.Empty && x.ProductName == string.Empty && x.Company == string.Empty);
            _logger.Info("Checking if empty application exist in database... " + (emptyApplicationExist ? "YES" : "NO"));

            // This guard keeps repeated startups from adding duplicate empty rows once the first
            // one has been saved.
            if (!emptyApplicationExist) {
                _logger.Info($"Empty application not found. Creating default empty application in language {_coreModuleConfig.Language}");

                _rdbmsDataContext.Applications.Add(new Application
                {
                    FriendlyName = translationService.GetTranslation("UnknownApplicationFriendlyName").Result,
                    OriginalFileName = string.Empty,
                    ProductName = string.Empty,
                    Company = string.Empty,
                    Productivity = DomainModel.ProductivityLevel.Neutral,
                    CategoryId = null,
                    FirstActivityDetectionDate = DateTime.UtcNow,
                    IconHash = null,
                });

                // The Add only stages the row; this call saves it before the completion message is
                // logged.
                _unitOfWork.SaveChanges();

                _logger.Info("Creating default empty application. Done.");
            }
        }
    }
}
