namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddIndexesForSearchExtension : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddIndexesForSearchExtension));
        
        string IMigrationMetadata.Id
        {
            get { return "202006300615238_AddIndexesForSearchExtension"; }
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
