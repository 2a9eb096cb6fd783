/*
 * Gives access to the remote user server over JSON-RPC at the relative URI "users", through the
 * IUserConnector interface. Every method follows the same two steps: await GetProxyAsync from the
 * base class, then forward the request and cancellation token to the matching proxy method.
 * Account operations return GenericResponse values typed by an operation-specific error enum, and
 * some of these also carry a result. The two read operations return plain models. The class
 * registers IUserNotificationService as a local RPC target, wrapped in a service-scope decorator
 * built from the injected service provider.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Contracts;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Users;

public sealed class UserJsonRpcConnector : JsonRpcConnector<IUserServerProxy>, IUserConnector
{
    public const string ConnectorRelativeUri = "users";
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// The property is expression-bodied, so each read creates a new decorator from
    /// _serviceProvider. The constructor must have stored _serviceProvider before this property is
    /// read.
    /// </summary>
    protected override IReadOnlyCollection<JsonRpcConnector<IUserServerProxy>.LocalRpcTarget> LocalRpcTargets => [new(ServiceScopeWrappedDecorator<IUserNotificationService, IUserNotificationService>.Create(_serviceProvider))];

    public UserJsonRpcConnector(
        IOptions<JsonRpcSettings> settings,
        ILogger<UserJsonRpcConnector> logger,
        IServiceProvider serviceProvider) : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// The GenericResponse from the proxy is returned without any check here. Callers must inspect
    /// its ActivateUserError themselves.
    /// </summary>
    public async Task<GenericResponse<ActivateUserError>> ActivateUserAsync(ActivateUserRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.ActivateUser(request, cancellationToken);
    }

    /// <summary>
    /// No validation of the request happens in this class. Any password rule failure comes back
    /// inside the response as a ChangePasswordError.
    /// </summary>
    public async Task<GenericResponse<ChangePasswordError>> ChangePasswordAsync(ChangePasswordRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.ChangePassword(request, cancellationToken);
    }

    /// <summary>
    /// The method is named ClearPasswordAsync and calls ClearPassword on the proxy, but its error
    /// type is ClearTokenError. Callers match on that enum.
    /// </summary>
    public async Task<GenericResponse<ClearTokenError>> ClearPasswordAsync(ClearPasswordRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.ClearPassword(request, cancellationToken);
    }

    /// <summary>
    /// The request is forwarded unchanged, so filling in ComplementUserRequest fully is the
    /// caller's job.
    /// </summary>
    public async Task<GenericResponse<ComplementUserError>> ComplementUserAsync(ComplementUserRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.ComplementUser(request, cancellationToken);
    }

    /// <summary>
    /// The second type argument carries the created RemoteUser, so callers get the new user and any
    /// CreateEndUserError from a single response.
    /// </summary>
    public async Task<GenericResponse<CreateEndUserError, RemoteUser>> CreateEndUserAsync(CreateEndUserRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.CreateEndUser(request, cancellationToken);
    }

    /// <summary>
    /// The response carries a ResetPasswordResult along with the ResetPasswordError, unlike the
    /// other password operations, which return only an error type.
    /// </summary>
    public async Task<GenericResponse<ResetPasswordError, ResetPasswordResult>> ResetPasswordAsync(ResetPasswordRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.ResetPassword(request, cancellationToken);
    }

    public async Task<GenericResponse<SetNewPasswordError>> SetNewPasswordAsync(SetNewPasswordRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.SetNewPassword(request, cancellationToken);
    }

    /// <summary>
    /// Validating a token is a separate remote call from SetNewPasswordAsync. This class does not
    /// link the two or keep any token.
    /// </summary>
    public async Task<GenericResponse<ValidatePasswordResetTokenError>> ValidatePasswordResetTokenAsync(ValidatePasswordResetTokenRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.ValidatePasswordResetToken(request, cancellationToken);
    }

    /// <summary>
    /// Read calls return the bare model rather than a GenericResponse, so there is no typed error
    /// to inspect. Failures surface only through the proxy call itself.
    /// </summary>
    public async Task<RemoteUser> GetUserByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.GetUserById(id, cancellationToken);
    }

    public async Task<UserListResult> GetUsersAsync(CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.GetUsers(cancellationToken);
    }
}
