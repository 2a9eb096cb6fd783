namespace Tallarel.nVision.Web.DomainCore.CoreModels
{
    /// <summary>
    /// The user as every module stores it (the shared Users table); each module's User adds its
    /// own roles and relations.
    /// </summary>
    public abstract class CoreUser : IEntity<int>
    {
        public int Id { get; set; }

        public string UserName { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Further addresses of the user, as nVision sends them.
        /// </summary>
        public string Emails { get; set; }

        public bool Enabled { get; set; }

        public bool Activated { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// Set once the account has been merged into another one.
        /// </summary>
        public bool Merged { get; set; }
    }
}
