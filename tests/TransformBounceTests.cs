/*
 * Tests the bounce animation frame by frame with chosen frame lengths. It covers the start delay,
 * easing within each segment, pausing, stopping, restarting and rescaling the first segment.
 * Bounce builds the same two-segment path in a fresh world each time and counts done callbacks in
 * a field.
 */
using UnityEngine;
using Xunit;
using static World;

public class TransformBounceTests
{
    /// <summary>
    /// Each xUnit test gets a new class instance, so the count starts at 0 in every test.
    /// </summary>
    private int m_DoneCount;

    private TransformBounce Bounce()
    {
        Reset();
        var bounce = new GameObject("Bounce").AddComponent<TransformBounce>();
        // The path has two 1-second segments: linear to x 2, then QuadIn to y 2. Each value is
        // given absolutely, so the second segment only moves y.
        JsonUtility.FromJsonOverwrite(@"{""m_BounceValues"": [
            { ""TimeToBounce"": 1, ""Position"": { ""x"": 2, ""y"": 0, ""z"": 0 }, ""Easing"": ""Linear"" },
            { ""TimeToBounce"": 1, ""Position"": { ""x"": 2, ""y"": 2, ""z"": 0 }, ""Easing"": ""QuadIn"" } ] }", bounce);
        // The bounce starts after a 0.5 s delay, and every completion adds one to the done count.
        bounce.StartBounce(0.5f, () => m_DoneCount++);
        return bounce;
    }

    [Fact]
    public void TheItemFollowsEachEasedSegmentAfterTheDelayAndReportsDoneOnceAtTheEnd()
    {
        var item = Bounce().ItemToMove.transform;
        Frames(2, 0.25f);
        // x 0.5 is a quarter of the way along the linear first segment (2 × 0.25).
        Assert.Equal(0.5f, item.localPosition.x, 3);
        Frames(1, 1f);
        // One more second puts the clock 0.25 s into the QuadIn segment: 2 × 0.25² = 0.125.
        Assert.Equal(0.125f, item.localPosition.y, 3);
        Frames(3, 1f);
        Assert.Equal(2f, item.localPosition.y);
        Assert.Equal(1, m_DoneCount);
    }

    [Fact]
    public void PausingStopsTheClockAndStoppingDropsTheCallbacks()
    {
        var bounce = Bounce();
        PauseManager.Instance.IsPaused = true;
        Frames(10, 1f);
        Assert.False(bounce.IsUpdating);
        PauseManager.Instance.IsPaused = false;
        Frames(1, 1f);
        Assert.True(bounce.IsUpdating);
        // Stopping with true leaves the item at the final y of 2, and the done callback never
        // fires.
        bounce.StopBounce(true);
        Frames(3, 1f);
        Assert.Equal(0, m_DoneCount);
        Assert.Equal(2f, bounce.ItemToMove.transform.localPosition.y);
    }

    [Fact]
    public void AStartCancelsAPendingStartAndARunningBounce()
    {
        var bounce = Bounce();
        int starts = 0;
        // A start with no delay replaces the pending delayed start, and its start callback runs
        // once.
        bounce.StartBounce(0f, null, () => starts++);
        Frames(2, 0.25f);
        Assert.Equal(1, starts);
        // A new delayed start cancels the running bounce. The item goes back to x 0 and waits.
        bounce.StartBounce(1f);
        Frames(1, 0.5f);
        Assert.False(bounce.IsUpdating);
        Assert.Equal(0f, bounce.ItemToMove.transform.localPosition.x);
    }

    [Fact]
    public void ANewStartRescalesTheFirstSegmentTime()
    {
        var bounce = Bounce();
        // Starting from x 1 halves the first segment's distance to x 2, so its time drops from 1
        // to 0.5 s. The total is then 0.5 + 1 = 1.5.
        bounce.Initialize(new Vector3(1f, 0f, 0f), true);
        Assert.Equal(1.5f, bounce.TotalTime, 3);
        Assert.Equal(1f, bounce.StartPosition.x);
    }
}
