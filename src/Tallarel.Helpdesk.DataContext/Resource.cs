using System.IO;
using System.Text;

namespace Tallarel.Helpdesk.DataContext
{
    /// <summary>
    /// The SQL scripts that MigrationService runs in place of the migrations they stand for,
    /// embedded from Scripts/ beside this class.
    /// </summary>
    internal static class Resource
    {
        /// <summary>The schema as at the ChatRooms migration, with the history of the migrations up to it.</summary>
        internal static string InitialCreateScript => Read("InitialCreateScript.sql");

        /// <summary>The changes from the ChatRoomEvents migration on, with their history rows.</summary>
        internal static string UpgradeScript => Read("UpgradeScript.sql");

        private static string Read(string name)
        {
            using (var stream = typeof(Resource).Assembly.GetManifestResourceStream(typeof(Resource).Namespace + ".Scripts." + name))
            using (var reader = new StreamReader(stream ?? throw new FileNotFoundException("Not found " + name), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
