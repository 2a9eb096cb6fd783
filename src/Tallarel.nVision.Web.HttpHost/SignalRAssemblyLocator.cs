/*
 * Lets SignalR find hubs in every assembly loaded into the app domain when it asks, skipping
 * dynamic assemblies.
 */
using Microsoft.AspNet.SignalR.Hubs;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Tallarel.nVision.Web.HttpHost
{
    public class SignalRAssemblyLocator : IAssemblyLocator
    {
        public IList<System.Reflection.Assembly> GetAssemblies()
        {
            return System.AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
        }
    }
}
