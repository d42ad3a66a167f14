/*
 * Checks the scripts' behaviour on the start's scene: the constructor rebuilds it, plays one frame
 * so that the active scripts have had Start, and puts both drawings in Drawing. Each test then
 * drives frames through Trace, Play, Step and the mouse buttons, and reads the results from
 * Example's statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Example;
using static SymbolDrawing.SymbolsState;
using static UnityEngine.Engine;

// One class, so the tests run one at a time: each begins a new scene with the start's builder.
public class ScriptTests
{
    public ScriptTests()
    {
        Build();
        Step(Frame);
        drawing.State = chargeDrawing.State = Drawing;
    }

    /// <summary>
    /// The points still left to trace: enabled colliders under the drawing, three on a fresh one.
    /// </summary>
    static int Armed(SymbolDrawing drawing) => drawing.GetComponentsInChildren<Collider>().Count(c => c.enabled);

    [Fact]
    public void TracingEveryPointRaisesTheBarrier()
    {
        Trace(drawing, 3);
        Assert.Equal(Active, drawing.State);
        Assert.False(drawing.SymbolImage.enabled);
        Assert.Empty(drawing.GetComponentsInChildren<Collider>());
        Assert.True(barrier.gameObject.activeSelf);
    }

    [Fact]
    public void BarrierFallsAfterItsLifetime()
    {
        Trace(drawing, 3);
        // Brackets the lifetime by 0.1 s on each side.
        Play(barrier.Lifetime - 0.1f);
        Assert.True(barrier.gameObject.activeSelf);
        Play(0.2f);
        Assert.False(barrier.gameObject.activeSelf);
        Assert.Equal(Drawing, drawing.State);
        Assert.Equal(3, Armed(drawing));
    }

    [Fact]
    public void ChargeFallsOnceAttackedPastZeroAndRechargeRefillsIt()
    {
        // Starts from zero, so the next assertion shows that tracing fills the charge.
        charge.Charge = 0;
        Trace(chargeDrawing, 3);
        Assert.Equal(charge.MaxCharge, charge.Charge);
        charge.AttackSymbol(1);
        charge.Recharge();
        Assert.Equal(charge.MaxCharge, charge.Charge);
        charge.AttackSymbol(charge.MaxCharge + 1);
        Assert.False(charge.gameObject.activeSelf);
        Assert.Equal(Drawing, chargeDrawing.State);
    }

    [Fact]
    public void ExplosionKillsLayer11EnemiesAfterAQuarterSecond()
    {
        circle.boom = true;
        Play(0.2f);
        Assert.True(circle.Explosion.activeSelf);
        Assert.All(enemies, enemy => Assert.True(enemy));
        // Moved to layer 11 only after the first boom and with boom set again; at 0.3 s in all it
        // is still expected to stand.
        enemies[2].layer = 11;
        circle.boom = true;
        Play(0.1f);
        Assert.Equal(new bool[] { false, false, true }, enemies.Select(enemy => (bool)enemy));
    }

    [Fact]
    public void PointAndGoClosesInThenDriftsSideways()
    {
        Transform mover = pointAndGo.transform;
        float z = mover.position.z;
        Step(Frame);
        Assert.Equal(z - pointAndGo.speed * Frame, mover.position.z, 4);
        pointAndGo.SetTarget(new Vector3(1, 5, 2));
        // The target keeps the mover's own y, 0.243, not the given 5.
        Assert.Equal(new Vector3(1, 0.243f, 2), pointAndGo.target);
        mover.position = new Vector3(1, 0.243f, 4);
        Step(Frame);
        Assert.Equal(new Vector3(0, 0, -1), mover.forward);
        // The expected x is 0.996: a drift of 0.004 in one 0.02 s frame.
        Assert.Equal(1 - Frame / 5, mover.position.x, 4);
    }

    [Fact]
    public void PulseAlphaWritesTheLerpedAlpha()
    {
        Assert.Equal(Mathf.Lerp(pulse.min, pulse.max, 0.3f), pulse.GetComponent<Renderer>().material.GetColor("_Color").a);
        // Runs five frames, with played at 0 through 0.08, so 0.1 s more, matching the step from
        // 0.3 to 0.4.
        Play(0.09f);
        Assert.Equal(Mathf.Lerp(pulse.min, pulse.max, 0.4f), pulse.GetComponent<Renderer>().material.GetColor("_Color").a, 4);
    }

    [Fact]
    public void NothingIsTracedWithTheButtonUpOrARayThatMisses()
    {
        mouseButtons[0] = true;
        // Unaimed, forward is (0, 0, 1) from the origin, and each point lies 2 off that line, past
        // the 0.5 radius, so nothing is traced.
        Step(Frame);
        Assert.Equal(3, Armed(drawing));
        mouseButtons[0] = false;
        Aim(drawing, 0);
        Step(Frame);
        Assert.Equal(3, Armed(drawing));
        mouseButtons[0] = true;
        // Three frames held on one point leave the drawing in Drawing.
        Play(0.05f);
        Assert.Equal(Drawing, drawing.State);
    }

    [Fact]
    public void ToleranceTwoActivatesWithOnePointLeft()
    {
        drawing.tolerance = 2;
        Trace(drawing, 2);
        Assert.Equal(Active, drawing.State);
    }

    [Fact]
    public void ActivatingOneDrawingRearmsAnotherPartlyTraced()
    {
        // In one frame the first drawing traces a point, then the second turns Active on its first.
        chargeDrawing.tolerance = 3;
        Aim(drawing, 0);
        Trace(chargeDrawing, 1);
        Assert.Equal(Active, chargeDrawing.State);
        Assert.Equal(3, Armed(drawing));
    }

    [Fact]
    public void UnkwonHidesTheImageAndThePoints()
    {
        // No frame is played, so the assertions rest on the State setter alone.
        drawing.State = Unkwon;
        Assert.False(drawing.SymbolImage.enabled);
        Assert.Empty(drawing.GetComponentsInChildren<Collider>());
    }
}
