/*
 * Keeps items in insertion order in a linked list guarded by one lock, so callers can remove the
 * earliest item that meets a condition, not just the head. Every member takes that lock, and reads
 * return counts or a copied array rather than the live list.
 */
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Common.App.Collections;

/// <summary>
/// This is a thread-safe queue with semantics of a <see cref="LinkedList{T}"/> to support conditional item removal, however it does introduce an acceptable computational complexity.
/// </summary>
public class ConcurrentConditionalQueue<T>
{
    private readonly LinkedList<T> _list = [];
    private readonly object _lock = new();

    public void Enqueue(T item)
    {
        lock (_lock)
        {
            _list.AddLast(item);
        }
    }

    /// <summary>
    /// Appends the whole sequence under one lock, so the new items stay adjacent and in order. The
    /// sequence is enumerated while the lock is held.
    /// </summary>
    public void Enqueue(IEnumerable<T> items)
    {
        lock (_lock)
        {
            foreach (var i in items)
            {
                _list.AddLast(i);
            }
        }
    }

    /// <summary>
    /// Scans from the head and removes the first match. With [a, b, c] and a predicate true for b
    /// and c, b is removed and returned. The predicate runs under the lock, so a slow predicate
    /// holds up every other caller.
    /// </summary>
    public bool TryDequeue(Func<T, bool> predicate, [MaybeNullWhen(false)] out T result)
    {
        lock (_lock)
        {
            var node = _list.First;
            while (node is not null)
            {
                if (predicate(node.Value))
                {
                    result = node.Value;
                    _list.Remove(node);
                    return true;
                }

                node = node.Next;
            }
        }

        result = default;
        return false;
    }

    public void Clear()
    {
        lock (_lock)
        {
            _list.Clear();
        }
    }

    public IReadOnlyList<T> GetReadOnlyList()
    {
        lock (_lock)
        {
            // Copies into an array so callers can read the items without the lock. Later changes
            // to the queue do not show in this copy.
            var result = new T[_list.Count];
            _list.CopyTo(result, 0);
            return result.AsReadOnly();
        }
    }

    public int Count()
    {
        lock (_lock)
        {
            return _list.Count;
        }
    }

    public int Count(Func<T, bool> predicate)
    {
        lock (_lock)
        {
            return _list.Count(predicate);
        }
    }
}
