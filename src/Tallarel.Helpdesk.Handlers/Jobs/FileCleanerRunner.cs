/*
 * Cron job that deletes detached files uploaded more than 30 days ago, except ids the deletion
 * policy protects, and commits every deletion with one SaveChanges.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Files;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class FileCleanerRunner : ICronExecutable
    {
        /// <summary>
        /// Negative on purpose: added to UtcNow, it gives a cutoff 30 days in the past.
        /// </summary>
        public const int DeletionThresholdInDays = -30;

        private readonly IFileRepository _fileRepository;
        private readonly IFileDeletionPolicy _fileDeletionPolicy;
        private readonly IUnitOfWork _unitOfWork;

        public FileCleanerRunner(IFileRepository fileRepository, IFileDeletionPolicy fileDeletionPolicy,
            IUnitOfWork unitOfWork)
        {
            _fileRepository = fileRepository;
            _fileDeletionPolicy = fileDeletionPolicy;
            _unitOfWork = unitOfWork;
        }

        public void Execute()
        {
            // Example: a run at 14:00 UTC on day 31 gives a cutoff of 14:00 on day 1, and only
            // files uploaded strictly before it qualify.
            var thresholdDate = DateTime.UtcNow.AddDays(DeletionThresholdInDays);
            var except = _fileDeletionPolicy.GetProtectedFileIds();

            // ToList materializes the id list before any delete starts. Except removes protected
            // ids and also collapses duplicate ids.
            var dumpFilesForRemoval = _fileRepository.GetAll()
                .Where(FileExtensions.GetIsDetachedExpression())
                .Where(x => x.UploadDate  < thresholdDate)
                .Select(t => t.Id)
                .Except(except).ToList();

            foreach (var fileId in dumpFilesForRemoval)
            {
                _fileRepository.Delete(fileId);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
