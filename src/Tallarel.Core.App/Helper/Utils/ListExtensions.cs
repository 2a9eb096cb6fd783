/*
 * Appends the given items to the list in place and returns that same list, so calls can be
 * chained.
 */
using System.Collections.Generic;

namespace Tallarel.Core.App.Helper.Utils
{
    public static class ListExtensions
    {
        public static List<T> AddToList<T>(this List<T> list, params T[] items)
        {
            list.AddRange(items);
            return list;
        }
    }
}
