/*
 * Wraps an array of rows under one required Rows property.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
	public class RowsContainer<T> where T : class, new()
	{
		[Required]
		public T[] Rows { get; set; }
	}
}
