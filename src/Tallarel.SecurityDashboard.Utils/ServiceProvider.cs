using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;

namespace Tallarel.SecurityDashboard.Utils
{
    /// <summary>
    /// Holds the AES key (128 bits, base64) with which TokenService encrypts dashboard share tokens
    /// and share passwords. The key lives in a file beside the service (app setting
    /// SecurityDashboard_KeyPath, default "SecurityDashboard.key"); the first start writes a new
    /// random key there, so the tokens stored by later runs stay readable.
    /// </summary>
    public class ServiceProvider
    {
        private readonly Lazy<string> _key;

        public ServiceProvider()
        {
            _key = new Lazy<string>(LoadOrCreateKey);
        }

        public string ServiceDescription => _key.Value;

        private static string LoadOrCreateKey()
        {
            var path = ConfigurationManager.AppSettings["SecurityDashboard_KeyPath"] ?? "SecurityDashboard.key";
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }

            if (File.Exists(path))
            {
                return File.ReadAllText(path).Trim();
            }

            var key = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }

            var encoded = Convert.ToBase64String(key);
            File.WriteAllText(path, encoded);
            return encoded;
        }
    }
}
