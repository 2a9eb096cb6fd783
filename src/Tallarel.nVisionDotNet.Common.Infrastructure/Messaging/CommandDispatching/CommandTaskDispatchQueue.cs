/*
 * Buffers command tasks for dispatch and keeps a count per partition key beside the queue, so
 * callers can read a partition's size without scanning the queue. Dequeuing skips tasks whose
 * partition key is in an excluded set, and each enqueue or successful dequeue adjusts the matching
 * count.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.nVisionDotNet.Common.App.Collections;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandTaskDispatchQueue
{
    private readonly ConcurrentConditionalQueue<CommandTask> _queue = new();
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, int> _partitionCount = new();

    public void Enqueue(CommandTask item)
    {
        _queue.Enqueue(item);
        UpdatePartitionCount(item.PartitionKey, 1);
    }

    public void Enqueue(IReadOnlyCollection<CommandTask> items)
    {
        _queue.Enqueue(items);

        // Counts are added once per key. An empty collection changes nothing.
        foreach (var group in items.GroupBy(x => x.PartitionKey))
        {
            UpdatePartitionCount(group.Key, group.Count());
        }
    }

    public bool TryDequeue(IReadOnlyCollection<string> excludedPartitionKeys, [MaybeNullWhen(false)] out CommandTask result)
    {
        // The predicate leaves tasks of excluded partitions queued. When no task matches, nothing
        // is removed and the counts stay untouched.
        if (!_queue.TryDequeue(x => !excludedPartitionKeys.Contains(x.PartitionKey), out result))
        {
            return false;
        }

        UpdatePartitionCount(result.PartitionKey, -1);
        
        return true;
    }

    public void Clear()
    {
        _queue.Clear();
        _partitionCount.Clear();
    }

    public IReadOnlyList<CommandTask> GetReadOnlyList()
    {
        return _queue.GetReadOnlyList();
    }

    public IReadOnlyDictionary<string, int> CountPerPartitionKey()
    {
        return _partitionCount.AsReadOnly();
    }

    public bool Any(string partitionKey)
    {
        return _partitionCount.TryGetValue(partitionKey, out var count) && count > 0;
    }

    public int Count(string partitionKey)
    {
        return _partitionCount.TryGetValue(partitionKey, out var count) ? count : 0;
    }

    public int Count()
    {
        return _queue.Count();
    }

    private void UpdatePartitionCount(string partitionKey, int addValue)
    {
        var newValue = _partitionCount.AddOrUpdate(partitionKey, addValue, (_, count) => count + addValue);

        // A key is dropped when its count reaches zero, so the dictionary holds only partitions
        // with queued tasks. Removing only the pair (key, 0) keeps a count that a concurrent
        // enqueue has just raised. For example, with 2 queued tasks, two dequeues give 1 and then
        // 0, and the key is removed.
        if (newValue == 0)
        {
            _partitionCount.TryRemove(new(partitionKey, 0));
        }
    }
}
