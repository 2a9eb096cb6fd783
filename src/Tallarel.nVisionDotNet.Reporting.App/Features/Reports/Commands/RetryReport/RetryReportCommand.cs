/*
 * Command message naming a report by ID, with Generation and Delivery flags.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.RetryReport;

public record RetryReportCommand(Guid Id, bool Generation, bool Delivery) : ICommand;
