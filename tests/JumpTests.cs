using GARVILIX.TeamName;
using UnityEngine;
using Xunit;

public class JumpTests : GameTest
{
    [Fact]
    public void GroundJumpThenOneAirJumpOnAFreshPress()
    {
        var rb = Level().GetComponent<Rigidbody>();
        Find<Jetpack>().enabled = false;
        Input.jump = true;
        Host.Run(0.3f);
        Assert.True(rb.position.y > 1.5f);
        float rising = rb.linearVelocity.y;
        Host.Step();
        Assert.True(rb.linearVelocity.y < rising);
        Input.jump = false;
        Host.Step();
        Input.jump = true;
        Host.Run(0.04f);
        Assert.True(rb.linearVelocity.y > 4f);
        Input.jump = false;
        Host.Step();
        float falling = rb.linearVelocity.y;
        Input.jump = true;
        Host.Run(0.04f);
        Assert.True(rb.linearVelocity.y < falling);
    }
}
