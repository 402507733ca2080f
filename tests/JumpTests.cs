using UnityEngine;
using Xunit;

public class JumpTests : GameTest
{
    // Jump pressed for one step, then let go.
    static float Tap(Rigidbody rb)
    {
        Input.jump = true;
        Host.Step();
        Input.jump = false;
        Host.Step();
        return rb.linearVelocity.y;
    }

    [Fact]
    public void GroundJumpThenOneAirJumpAndTheRegainEventGivesItBack()
    {
        var rb = Level().GetComponent<Rigidbody>();
        // jumpForce 6 less a step of gravity and ground drag, then doubleJumpForce 5
        Assert.InRange(Tap(rb), 5f, 6f);
        Host.Run(0.3f);
        Assert.InRange(Tap(rb), 4.5f, 5f);
        Host.Run(0.6f);
        Assert.True(Tap(rb) < 0f);
        EventManager.Instance.EmitEvent("player-regain-double-jump");
        Assert.InRange(Tap(rb), 4.5f, 5f);
    }
}
