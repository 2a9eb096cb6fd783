namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class TicketEmailNotificationChanges : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketEmailNotificationChanges));
        
        string IMigrationMetadata.Id
        {
            get { return "202006300614036_TicketEmailNotificationChanges"; }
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
