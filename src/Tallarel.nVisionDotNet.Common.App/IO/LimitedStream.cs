/*
 * Wraps another stream and checks Write and SetLength against maxBytes before passing them on.
 * Reads, seeks, flushes and the position go straight through. When the check fails nothing reaches
 * the inner stream and StreamSizeLimitExceededException is thrown. Disposing disposes the inner
 * stream only when leaveOpen is false.
 */
namespace Tallarel.nVisionDotNet.Common.App.IO;

/// <summary>
/// Writes through to another stream and refuses to let it grow past a size limit.
/// </summary>
public sealed class LimitedStream(Stream inner, long maxBytes, bool leaveOpen = false) : Stream
{
    public override bool CanRead => inner.CanRead;
    public override bool CanSeek => inner.CanSeek;
    public override bool CanWrite => inner.CanWrite;
    public override long Length => inner.Length;

    public override long Position
    {
        get => inner.Position;
        set => inner.Position = value;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        EnsureRoom(count);
        inner.Write(buffer, offset, count);
    }

    public override void SetLength(long value)
    {
        // A length equal to maxBytes is allowed.
        if (value > maxBytes) throw new StreamSizeLimitExceededException(maxBytes);
        inner.SetLength(value);
    }

    public override int Read(byte[] buffer, int offset, int count) => inner.Read(buffer, offset, count);
    public override long Seek(long offset, SeekOrigin origin) => inner.Seek(offset, origin);
    public override void Flush() => inner.Flush();

    protected override void Dispose(bool disposing)
    {
        if (disposing && !leaveOpen) inner.Dispose();
        base.Dispose(disposing);
    }

    private void EnsureRoom(int count)
    {
        // The check uses the position where the write starts, not the current Length. At position
        // 90 with a limit of 100, a 10-byte write passes and an 11-byte write throws.
        if (inner.Position + count > maxBytes) throw new StreamSizeLimitExceededException(maxBytes);
    }
}

public sealed class StreamSizeLimitExceededException(long maxBytes)
    : IOException($"The stream may not grow past {maxBytes} bytes.")
{
    public long MaxBytes { get; } = maxBytes;
}
