/*
 * Adds no explicit rules; file content is mapped by Entity Framework's default conventions.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class FileDataConfiguration : EntityTypeConfiguration<FileData>
    {
        public FileDataConfiguration()
        {
        }
    }
}
