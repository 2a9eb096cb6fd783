/*
 * Wraps an array of items under one required Items property.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
	public class ItemsContainer<T> where T : class, new()
	{
		[Required]
		public T[] Items { get; set; }
	}
}
