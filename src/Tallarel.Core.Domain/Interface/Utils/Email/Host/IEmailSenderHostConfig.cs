/*
 * Configuration contract that exposes one TimeSpan, the email sender wait timeout.
 */
using System;

namespace Tallarel.Core.Domain.Interface.Utils.Email.Host;

public interface IEmailSenderHostConfig
{
    TimeSpan EmailSenderWaitTimeout { get; }
}
