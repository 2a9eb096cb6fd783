/*
 * Copies icons from the public icons table into the Business View ApplicationIcons table within
 * one transaction on the Business View context. The icon cleaner runs first, then a single INSERT
 * ... SELECT; both are committed together, or rolled back with the error logged instead of
 * rethrown.
 */
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.Icons.Cleaner;
using Tallarel.nVision.Web.DomainCore.Logging;
using JetBrains.Annotations;
using System;

namespace Tallarel.BusinessView.IconsImporter
{
    [UsedImplicitly]
    public class IconImporter : IIconImporter
    {
        private readonly RdbmsDataContext _businessViewContext;
        private readonly IApplicationIconCleaner _iconCleaner;
        private readonly ILogger _logger;


        /// <summary>
        /// Takes every row of public.icons with no filter, so the target gets one row per source
        /// row.
        /// </summary>
        private readonly String InsertIcons = @"
            INSERT INTO businessview.""ApplicationIcons""(
            ""IconHash"",
            ""ContentType"",
            ""Content""
            )
            SELECT
                ic.iconhash,
                ic.iconcontenttype,
                ic.icon
            FROM public.icons as ic
        ";

        public IconImporter(
            IApplicationIconCleaner iconCleaner,
            RdbmsDataContext businessViewContext,
            ILoggerFactory loggerFactory
        )
        {
            _iconCleaner = iconCleaner;
            _businessViewContext = businessViewContext;
            _logger = loggerFactory.Get(null);
        }

        public void FromNVision()
        {
            // Five minutes gives 300 seconds, so a long copy is not cut off by the default command
            // timeout.
            _businessViewContext.Database.CommandTimeout = (Int32)TimeSpan.FromMinutes(5).TotalSeconds;

            using (var transaction = _businessViewContext.Database.BeginTransaction())
            {
                try
                {
                    _iconCleaner.Clean();
                    ImportIcons();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Callers see no exception; a failed import shows only in the error log.
                    transaction.Rollback();
                    _logger.Error($@"Import all icons error: {ex.Message}");
                }
            }
        }

        private void ImportIcons()
        {
            _logger.Info($"Import application icons from nVision...");
            _businessViewContext.Database.ExecuteSqlCommand(InsertIcons);
            _logger.Info($"Import application icons from nVision. Done.");
        }
    }
}
