using UnityEngine;
using Xunit;

// One class, so that the tests take the static stand-in engine in turn.
public class LevelTests
{
    private readonly Level level = new Level();

    private void Play(params string[] commands)
    {
        foreach (var command in commands)
            level.Play(command);
    }

    // The cursor over world (x, y): 60 pixels a unit from the screen's centre.
    private void Aim(float x, float y) => Play($"mouse {400 + 60 * x} {300 + 60 * y}");

    private float IndicatorAngle => level.Indicator.transform.localEulerAngles.z;

    [Fact]
    public void FireSendsABulletTowardTheMouseOncePerCooldown()
    {
        // The cursor sits at world (1.5, 1), which is 45° from the spawn point (0.5, 0); 10 × sin
        // 45° gives the expected 7.07.
        Aim(1.5f, 1);
        // The second fire comes 7 frames after the first and must be refused; the fire after "wait
        // 0.7" comes 50 frames after the first and must succeed.
        Play("fire", "wait 0.1", "fire");
        var bullet = Assert.Single(Level.Bullets);
        Assert.Equal(0.5f, bullet.transform.position.x);
        Assert.Equal(7.07f, bullet.GetComponent<Rigidbody2D>().velocity.y, 0.01f);
        Play("wait 0.7", "fire");
        Assert.Equal(2, Level.Bullets.Length);
    }

    [Fact]
    public void FourthShotExplodesTheOldest()
    {
        // Three shots 55 frames apart (the fire frame plus 54 waited), so the fourth fire below
        // makes the first bullet the oldest of four.
        Play("fire", "wait 0.9", "fire", "wait 0.9", "fire", "wait 0.9");
        var oldest = Level.Bullets[0];
        Play("fire", "wait 0.7");
        Assert.False(oldest.GetComponent<Rigidbody2D>().simulated);
        Assert.False(oldest.GetComponent<Collider2D>().enabled);
        Assert.InRange(oldest.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        Play("wait 0.8");
        Assert.DoesNotContain(oldest, Level.Bullets);
    }

    [Fact]
    public void IndicatorTurnsToTheAimWithinItsRange()
    {
        Aim(1, 1);
        // 45° is the direction of (1, 1) from the shooter at the origin, inside the 10°–80° range.
        Assert.Equal(45f, IndicatorAngle, 0.01f);
        Aim(1, -1);
        // Directions below the x axis come out between 180° and 360°, and the indicator holds at
        // minAngle for them.
        Assert.Equal(315f, level.Shooter.GetAngle(), 0.01f);
        Assert.Equal(10f, IndicatorAngle);
        // About 174°, above maxAngle; (1, 0.1) below is about 6°, under minAngle.
        Aim(-1, 0.1f);
        Assert.Equal(80f, IndicatorAngle);
        Aim(1, 0.1f);
        Assert.Equal(10f, IndicatorAngle);
        Aim(0, 0);
        Assert.Equal(default, level.Shooter.GetPath());
    }

    [Fact]
    public void AreaIsTintedByIsOn()
    {
        level.Area.IsOn = true;
        // "wait 0.02" is a single frame.
        Play("wait 0.02");
        Assert.Equal(194f / 255f, level.Area.GetComponent<SpriteRenderer>().color.g);
        level.Area.IsOn = false;
        Play("wait 0.02");
        Assert.Equal(91f / 255f, level.Area.GetComponent<SpriteRenderer>().color.g);
    }

    [Fact]
    public void AreaSetsGravityOnStayAndExit()
    {
        level.Area.IsOn = true;
        Play("fire", "stay bullet", "stay box");
        var bullet = Level.Bullets[0].GetComponent<Rigidbody2D>();
        Assert.Equal((0f, -1f), (bullet.gravityScale, level.Box.gravityScale));
        level.Area.IsOn = false;
        Play("stay bullet", "stay box");
        Assert.Equal((1f, 1f), (bullet.gravityScale, level.Box.gravityScale));
        Play("exit bullet", "exit box");
        Assert.Equal((0f, -1f), (bullet.gravityScale, level.Box.gravityScale));
        level.Box.gameObject.tag = "Crate";
        // With another tag, the stay leaves the box at the -1 that the exit above set, even though
        // the area is off.
        Play("stay box");
        Assert.Equal(-1f, level.Box.gravityScale);
    }

    [Fact]
    public void TimeSwitchTogglesTheAreaEveryInterval()
    {
        // Interval 3 is 180 frames: 2.9 s runs 174 frames, and 0.2 s more brings the total to 186.
        Play("wait 2.9");
        Assert.False(level.Area.IsOn);
        Play("wait 0.2");
        Assert.True(level.Area.IsOn);
    }

    [Fact]
    public void DisplayShowsTheCounter()
    {
        Play("wait 1");
        Assert.Equal(level.Switch.counter.ToString(), level.Timer.text);
    }

    [Fact]
    public void GoalShowsTheWinCanvasOnceForABullet()
    {
        Play("fire", "hit box");
        Assert.Equal(0, Level.WinCanvases);
        Play("hit bullet", "hit bullet");
        Assert.Equal(1, Level.WinCanvases);
    }
}
