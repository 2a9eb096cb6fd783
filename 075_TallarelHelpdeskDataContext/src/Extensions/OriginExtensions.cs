using System;

using Tallarel.Core.Domain.Model;

namespace Tallarel.Helpdesk.DataContext.Extensions
{
	public static class OriginExtensions
	{
		public static ConnectionOriginType ToConnectionOriginType(this DomainModel.Origin origin)
		{
			// A missing origin is treated the same as an unknown one instead of failing.
			if (origin == null)
			{
				return ConnectionOriginType.Unknown;
			}
			
			switch (origin.Type)
			{
				case DomainModel.OriginType.Unknown:
				case DomainModel.OriginType.AutomationsAndNotifications:
					return ConnectionOriginType.Unknown;
				
				case DomainModel.OriginType.Voice:
					return ConnectionOriginType.ConnectAgent;
				
				case DomainModel.OriginType.Email:
				case DomainModel.OriginType.Portal:
				case DomainModel.OriginType.Helper:
				case DomainModel.OriginType.Api:
				case DomainModel.OriginType.Import:
                case DomainModel.OriginType.Slack:
					return ConnectionOriginType.External;

				// Any origin type not listed here throws, so each new origin type needs a case
				// before it can be mapped.
				default:
					throw new ArgumentOutOfRangeException(nameof(origin.Type), origin.Type, null);
			}
		}
	}
}
