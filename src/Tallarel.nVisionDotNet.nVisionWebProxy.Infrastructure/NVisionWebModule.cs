/*
 * Event modules; member names must match the namespace segments that Enum.Parse reads.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure;

public enum NVisionWebModule
{
	Helpdesk = 0,
	SmartTime = 1,
	AdminCenter = 2
}
