namespace Tallarel.SecurityDashboard.Domain
{
    using DomainModel;
    using DomainModel.Users;

    /// <summary>
    /// <para>Origin tells us who was the source of the action.</para>
    /// </summary>
    public class OriginContext : Core.Domain.OriginContext<Origin, UserOrigin>, IOriginContext
    {
        /// <summary>
        /// Each call replaces the current Origin, so the last Set call before an action decides its
        /// recorded source.
        /// </summary>
        public override void SetJob() => this.Origin = new Origin(OriginType.Job);

        public override void SetNVision() => this.Origin = new Origin(OriginType.NVision);
    }
}
