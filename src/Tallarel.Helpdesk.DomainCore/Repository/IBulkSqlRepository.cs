/*
 * Declares the day-by-day bulk delete of rows older than a start date, optionally limited to
 * matching type values.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public interface IBulkSqlRepository
	{
		int BulkDeleteParticion(DateTime startDate, string entityName, string creationDateColumnName,
			string typeColumnName, List<string> typeColumnValueList, int selectRowsLimit);
	}
}
