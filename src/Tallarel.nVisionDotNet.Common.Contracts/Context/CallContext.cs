/*
 * Carries who is making a call and how it runs: user id, system-user flag, session token, roles,
 * language and execution kind. Outside code can only read it, because the setters and the
 * constructor are internal. The Get accessors throw when a value is absent, and the OrDefault
 * accessors substitute fallbacks. The To...MessageCallContext methods copy the context with a new
 * execution kind. InitializeFrom fills an empty instance once from another context.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.Contracts.Exceptions;

namespace Tallarel.nVisionDotNet.Common.Contracts.Context;

public enum ExecutionContextType
{
    None,
    Request,
    AsyncMessage,
    AsyncInMemoryMessage,
    ScheduledJob
}

public record CallContext
{
    [JsonConstructor]
    internal CallContext(int? userId, bool? isSystemUser, string? sessionToken, string[]? roles, string? language, ExecutionContextType executionContextType)
    {
        UserId = userId;
        IsSystemUser = isSystemUser;
        SessionToken = sessionToken;
        Roles = roles;
        Language = language;
        ExecutionContextType = executionContextType;
    }

    public int? UserId
    {
        get;
        internal set;
    }

    public bool? IsSystemUser
    {
        get;
        internal set;
    }

    public string? SessionToken
    {
        get;
        internal set;
    }

    public string[]? Roles
    {
        get;
        internal set;
    }

    public string? Language
    {
        get;
        internal set;
    }
    
    public ExecutionContextType ExecutionContextType
    {
        get;
        internal set;
    }

    public int GetUserId()
    {
        return UserId ?? throw new InvalidOperationException("Property UserId in call context is not set.");
    }

    public bool GetIsSystemUser()
    {
        return IsSystemUser ?? throw new InvalidOperationException("Property IsSystemUser in call context is not set.");
    }
    
    public string GetSessionToken()
    {
        return SessionToken ?? throw new InvalidOperationException("Property SessionToken in call context is not set.");
    }

    public string[] GetRoles()
    {
        return Roles ?? throw new InvalidOperationException("Property Roles in call context is not set.");
    }

    public string GetLanguage()
    {
        return Language ?? throw new InvalidOperationException("Property Language in call context is not set.");
    }

    /// <summary>
    /// Returns 0 when unset, so an absent user cannot be told apart from a real user id of 0, such
    /// as the one SystemCallContext uses.
    /// </summary>
    public int GetUserIdOrDefault()
    {
        return UserId ?? default;
    }

    public bool GetIsSystemUserOrDefault()
    {
        return IsSystemUser ?? default;
    }
    
    public string GetSessionTokenOrDefault()
    {
        return SessionToken ?? string.Empty;
    }

    public string[] GetRolesOrDefault()
    {
        return Roles ?? [];
    }

    /// <summary>
    /// Falls back to "en" when no language is set, where GetLanguage would throw instead.
    /// </summary>
    public string GetLanguageOrDefault()
    {
        return Language ?? "en";
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "Admin" does not match "admin". A null role list
    /// means the context has no roles.
    /// </summary>
    public bool HasRole(string roleName)
    {
        if (Roles == null)
            return false;

        return Roles.Contains(roleName);
    }

    public static CallContext CreateEmpty()
    {
        return new CallContext(null, null, null, null, null, ExecutionContextType.None);
    }

    /// <summary>
    /// The with expression copies every member and changes only ExecutionContextType. The Roles
    /// array is shared with the original rather than cloned.
    /// </summary>
    public CallContext ToAsyncMessageCallContext()
    {
        return this with
        {
            ExecutionContextType = ExecutionContextType.AsyncMessage
        };
    }

    public CallContext ToAsyncInMemoryMessageCallContext()
    {
        return this with
        {
            ExecutionContextType = ExecutionContextType.AsyncInMemoryMessage
        };
    }

    /// <summary>
    /// AssertEmpty runs first, so this never overwrites a filled context. The source's values are
    /// then copied in, including its Roles array reference.
    /// </summary>
    internal void InitializeFrom(CallContext callContext)
    {
        AssertEmpty();
        UserId = callContext.UserId;
        IsSystemUser = callContext.IsSystemUser;
        SessionToken = callContext.SessionToken;
        Roles = callContext.Roles;
        Language = callContext.Language;
        ExecutionContextType = callContext.ExecutionContextType;
    }

    /// <summary>
    /// Enforces the pairing rule: user id 5 with a null IsSystemUser throws, while both null, as in
    /// CreateEmpty, passes.
    /// </summary>
    internal void AssertValid()
    {
        if (UserId.HasValue != IsSystemUser.HasValue)
        {
            throw new InvalidCallContextException("Invalid CallContext - both UserId and IsSystemUser must be set or both must be null.");
        }
    }

    internal void AssertEmpty()
    {
        if(!IsEmpty())
        {
            throw new InvalidOperationException("CallContext is already initialized.");
        }
    }

    /// <summary>
    /// ExecutionContextType is not checked, so a context whose only value is its execution kind
    /// still counts as empty.
    /// </summary>
    private bool IsEmpty()
    {
        return UserId == null && IsSystemUser == null && SessionToken == null && Roles == null && Language == null;
    }
}
