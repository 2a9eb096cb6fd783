/*
 * Renders a Razor template string with a typed model through RazorEngine's shared engine, which
 * compiles it on first use and caches it under the given key.
 */
using RazorEngine;
using RazorEngine.Templating;

namespace Tallarel.Helpdesk.RazorTemplate {
    public class RazorTemplate<TTemplateData>{
        private readonly string _template;
        private readonly string _templateCacheKey;

        public RazorTemplate(string template, string templateCacheKey) {
            _template = template;
            _templateCacheKey = templateCacheKey;
        }

        public string Produce(TTemplateData input) {
            // The key names the cached compiled template, so each distinct template text needs its
            // own key.
            return Engine.Razor.RunCompile(_template, _templateCacheKey, typeof(TTemplateData), input);
        }
    }
}
