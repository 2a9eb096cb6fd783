using Nancy;

namespace Tallarel.Helpdesk.RestApiHost
{
    public static class ResponseExtensions
    {
        public static Response DisableCache(this Response response)
        {
            if (response == null)
            {
                return null;
            }

            response.WithHeader("Cache-Control", "no-cache");
            response.WithHeader("Pragma", "no-cache");

            return response;
        }
    }
}
