namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class FileUploadDate : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FileUploadDate));
        
        string IMigrationMetadata.Id
        {
            get { return "202504101158470_FileUploadDate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
