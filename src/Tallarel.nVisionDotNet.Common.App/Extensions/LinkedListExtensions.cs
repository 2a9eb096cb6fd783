/*
 * Walks a LinkedList lazily from First through Next, yielding nodes rather than values.
 * FirstOrDefaultNode uses this walk to return the first node whose value matches, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class LinkedListExtensions
{
    public static IEnumerable<LinkedListNode<T>> AsNodeEnumerable<T>(this LinkedList<T> source)
    {
        LinkedListNode<T>? node = source.First;

        while (node != null)
        {
            yield return node;
            node = node.Next;
        }
    }

    public static LinkedListNode<T>? FirstOrDefaultNode<T>(this LinkedList<T> source, Func<T, bool> predicate)
    {
        return AsNodeEnumerable(source).FirstOrDefault(node => predicate(node.Value));
    }
}
