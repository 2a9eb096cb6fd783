/*
 * Supplies the email templates location and the front-end endpoint.
 */
using System;

namespace Tallarel.Helpdesk.Email.Configuration
{
    public interface IEmailConfiguration
    {
        string EmailTemplatesPath { get; }

        Uri FrontEnd_Endpoint { get; }
    }
}
