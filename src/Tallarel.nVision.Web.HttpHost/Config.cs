namespace Tallarel.nVision.Web.HttpHost
{
    using System.Configuration;

    public static class Config
    {
        public static string NVisionDotNetRequestUrlMarker 
        { 
            get 
            {
                // A missing Service_ConnectProMode counts as false. Any value other than "true" or
                // "false" (in any case) makes bool.Parse throw on every read.
                return bool.Parse(ConfigurationManager.AppSettings["Service_ConnectProMode"] ?? "false") ? "/ConnectPro" : "/nVision";
            } 
        }
        public static string NVisionDotNetServerTargetUrl
        {
            get
            {
                return bool.Parse(ConfigurationManager.AppSettings["Service_ConnectProMode"] ?? "false") ? "/ConnectPro" : "/nVision";
            }
        }
        public static string NVisionDotNetServerHost
        {
            get
            {
                // Falls back to the local address only when the key is absent. An empty value is
                // returned as is.
                return ConfigurationManager.AppSettings["NVisionDotNetServerHost"] == null
                    ? "127.0.0.1:4436"
                    : ConfigurationManager.AppSettings["NVisionDotNetServerHost"];
            }
        }
    }
   
}
