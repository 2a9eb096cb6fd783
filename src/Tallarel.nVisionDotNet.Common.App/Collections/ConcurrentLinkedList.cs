/*
 * Wraps a LinkedList so that each insert, remove and clear runs under one shared lock. The
 * node-returning overloads let callers keep a node and later insert next to it or remove it
 * directly.
 */
namespace Tallarel.nVisionDotNet.Common.App.Collections;

public class ConcurrentLinkedList<T>
{
    private readonly object _lock = new();
    private readonly LinkedList<T> _list = [];

    public int Count => _list.Count;
    public LinkedListNode<T>? First => _list.First;
    public LinkedListNode<T>? Last => _list.Last;

    /// <summary>
    /// Delegates to AddLast and drops the returned node.
    /// </summary>
    public void Add(T value)
    {
        AddLast(value);
    }

    public LinkedListNode<T> AddAfter(LinkedListNode<T> node, T value)
    {
        lock (_lock)
        {
            return _list.AddAfter(node, value);
        }
    }

    /// <summary>
    /// The LinkedList underneath rejects a node that already belongs to a list, so each newNode
    /// must be detached.
    /// </summary>
    public void AddAfter(LinkedListNode<T> node, LinkedListNode<T> newNode)
    {
        lock (_lock)
        {
            _list.AddAfter(node, newNode);
        }
    }

    public LinkedListNode<T> AddBefore(LinkedListNode<T> node, T value)
    {
        lock (_lock)
        {
            return _list.AddBefore(node, value);
        }
    }

    public void AddBefore(LinkedListNode<T> node, LinkedListNode<T> newNode)
    {
        lock (_lock)
        {
            _list.AddBefore(node, newNode);
        }
    }

    public LinkedListNode<T> AddFirst(T value)
    {
        lock (_lock)
        {
            return _list.AddFirst(value);
        }
    }

    public void AddFirst(LinkedListNode<T> node)
    {
        lock (_lock)
        {
            _list.AddFirst(node);
        }
    }

    public LinkedListNode<T> AddLast(T value)
    {
        lock (_lock)
        {
            return _list.AddLast(value);
        }
    }

    public void AddLast(LinkedListNode<T> node)
    {
        lock (_lock)
        {
            _list.AddLast(node);
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            _list.Clear();
        }
    }

    /// <summary>
    /// Removes only the first element equal to value, and returns false when there is none.
    /// </summary>
    public bool Remove(T value)
    {
        lock (_lock)
        {
            return _list.Remove(value);
        }
    }

    /// <summary>
    /// The node must belong to this list, or the LinkedList underneath throws.
    /// </summary>
    public void Remove(LinkedListNode<T> node)
    {
        lock (_lock)
        {
            _list.Remove(node);
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when the list is empty, as LinkedList does; RemoveLast
    /// behaves the same.
    /// </summary>
    public void RemoveFirst()
    {
        lock (_lock)
        {
            _list.RemoveFirst();
        }
    }

    public void RemoveLast()
    {
        lock (_lock)
        {
            _list.RemoveLast();
        }
    }
}
