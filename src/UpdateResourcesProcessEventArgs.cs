/*
 * Event arguments that report resource update progress as total and finished file counts and total
 * and finished sizes. Everything is set through the constructor or Fill and reset through Clear.
 */
using GameFramework.Event;

public sealed class UpdateResourcesProcessEventArgs : GameEventArgs
{
    /// <summary>
    /// EventId comes from the type's hash code, so every instance reports the same Id for the
    /// duration of a run.
    /// </summary>
    public static readonly int EventId = typeof(UpdateResourcesProcessEventArgs).GetHashCode();
    public UpdateResourcesProcessEventArgs(int needUpdateCount, int currentUpdatedCount, long needUpdateSize, long currentUpdatedSize)
    {
        NeedUpdateResourcesTotalCount = needUpdateCount;
        CurrentUpdatedResourcesTotalCount = currentUpdatedCount;
        NeedUpdateResourcesTotalSize = needUpdateSize;
        CurrentUpdatedResourcesTotalSize = currentUpdatedSize;
    }

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public int NeedUpdateResourcesTotalCount
    {
        get;
        private set;
    }

    public int CurrentUpdatedResourcesTotalCount
    {
        get;
        private set;
    }

    public long NeedUpdateResourcesTotalSize
    {
        get;
        private set;
    }

    public long CurrentUpdatedResourcesTotalSize
    {
        get;
        private set;
    }

    /// <summary>
    /// Zeroes all four values so that a recycled instance carries no stale progress.
    /// </summary>
    public override void Clear()
    {
        NeedUpdateResourcesTotalCount = 0;
        CurrentUpdatedResourcesTotalCount = 0;
        NeedUpdateResourcesTotalSize = 0L;
        CurrentUpdatedResourcesTotalSize = 0L;
    }

    /// <summary>
    /// Copies all four values from another instance and returns this one, so the call can be
    /// chained.
    /// </summary>
    public UpdateResourcesProcessEventArgs Fill(UpdateResourcesProcessEventArgs e)
    {
        NeedUpdateResourcesTotalCount = e.NeedUpdateResourcesTotalCount;
        CurrentUpdatedResourcesTotalCount = e.CurrentUpdatedResourcesTotalCount;
        NeedUpdateResourcesTotalSize = e.NeedUpdateResourcesTotalSize;
        CurrentUpdatedResourcesTotalSize = e.CurrentUpdatedResourcesTotalSize;

        return this;
    }
}
