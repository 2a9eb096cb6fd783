/*
 * Maps any source to a string destination member by returning the session token held in the call
 * context supplied at construction.
 */
using AutoMapper;
using Tallarel.nVisionDotNet.Common.Contracts.Context;

namespace Tallarel.nVisionDotNet.Common.App.Automapper
{
    // This is an AutoMapper value resolver for mapping the session token from the call context.
    public class SessionTokenValueResolver : IValueResolver<object, object, string>
    {
        #region fields (the current call context)

        /// <summary>
        /// Kept for the resolver's lifetime; each Resolve call queries it again rather than caching
        /// a token.
        /// </summary>
        CallContext ce;

        #endregion fields (the current call context)
        #region constructor

        public SessionTokenValueResolver(CallContext callContext)
            => ce = callContext;

        #endregion constructor
        #region value resolving

        /// <summary>
        /// All four parameters go unused, so the result depends only on the constructor's context.
        /// </summary>
        public string Resolve(
            object source,
            object dest,
            string destMember,
            ResolutionContext context)
            => ce.GetSessionToken();

        #endregion value resolving
    }
}
