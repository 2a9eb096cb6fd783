/*
 * Holds the command dispatching options: an enabled switch that defaults to true and two nested
 * settings groups, each initialized so they start non-null.
 */
using System.ComponentModel.DataAnnotations;
using FluentValidation;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandDispatchingSettings
{
    public bool IsEnabled { get; set; } = true;
    public CommandManagerSettings CommandManagerSettings { get; set; } = new();
    public DispatchingSettings DispatchingSettings { get; set; } = new();
}
