/*
 * Parses an optional sorting string into an ordering object of type T. A null or empty string
 * gives a default new T().
 */
using System;
using Newtonsoft.Json;

namespace Tallarel.SecurityDashboard.RestApi.Serialization
{
	internal class JsonOrderingConverter<T> : IOrderingConverter where T : class, new ()
	{
		public object Convert(string sortingString)
		{
			return string.IsNullOrEmpty(sortingString) ? new T() : JsonConvert.DeserializeObject<T>(sortingString);
		}
	}
}
