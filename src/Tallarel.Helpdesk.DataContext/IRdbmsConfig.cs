/*
 * Connection settings for the relational database, pool sizing and connection lifetime, plus
 * switches for the seeding steps.
 */
namespace Tallarel.Helpdesk.DataContext
{
    public interface IRdbmsConfig
    {
        string Host { get; }
        int Port { get; }
        string UserName { get; }
        string Password { get; }
        string Database { get; }
        int DbPoolMaxSize { get; }
        int DbPoolMinSize { get; }
        int DbConnectionLifetime { get; }
        bool SeedInitialData { get; }
        bool SeedAutomationData { get; }
    }
}
