/*
 * Marker attribute with no members; EventBusController carries it.
 */
using System;

namespace Tallarel.Helpdesk.RestApi.Attributes
{
	public class ConnectProModeAttribute : Attribute
	{
	}
}
