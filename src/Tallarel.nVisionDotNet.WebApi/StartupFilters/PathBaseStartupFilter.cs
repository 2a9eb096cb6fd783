/*
 * Puts UsePathBase in front of the rest of the app pipeline. Every later middleware then sees the
 * configured prefix in PathBase instead of Path.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;

namespace Tallarel.nVisionDotNet.WebApi.StartupFilters
{
    public class PathBaseStartupFilter: IStartupFilter
    {
        private string _pathBase;

        public PathBaseStartupFilter(string pathBase) => _pathBase = pathBase;

        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
        {
            // With a base of "/nv", a request to "/nv/hd/x" gets PathBase "/nv" and Path "/hd/x".
            app.UsePathBase(_pathBase);
            next(app);
        };
    }
}
