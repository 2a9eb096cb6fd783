/*
 * The two modes a running application can report.
 */
namespace Tallarel.nVisionDotNet.Common.App.Context;

public enum ProgramMode
{
    NVision,
    ConnectPro
}
