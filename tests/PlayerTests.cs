/*
 * Checks the player's abilities inside the level: walking and sprinting with field of view and
 * footsteps, mouse look, lunge, grapple, arcs from JumpToPosition, trampoline bounces, the coyote
 * window and jetpack fuel. Tests set the Input fields or press keys through Host, advance time,
 * and read the rigidbody, the PlayerCamera angles or UI values. Source uses reflection to pull the
 * AudioSource for a named sound out of AudioManager's private sounds array, so playback and pitch
 * can be checked.
 */
using System.Reflection;
using GARVILIX.TeamName;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    static AudioSource Source(string name)
    {
        var field = typeof(AudioManager).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Instance);
        return System.Array.Find((Sound[])field.GetValue(AudioManager.Instance), s => s.name == name).source;
    }

    [Fact]
    public void WalkAndSprintCapTheSpeedEaseTheFovAndPlayFootsteps()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var cam = Find<Camera>();
        var steps = Source("SFX_Footsteps");
        Input.move = new Vector2(0f, -1f);
        Host.Run(0.3f);
        // Backward input moves the player along -x, because the default yaw of 90 faces +x.
        // Walking tops out just under 5.
        Assert.InRange(-rb.linearVelocity.x, 4.5f, 5.01f);
        Assert.True(steps.isPlaying);
        Assert.Equal(1f, steps.pitch);
        Input.move = Vector2.zero;
        Host.Step();
        // Stopping the body by hand lets the next step show footsteps ending once the player is
        // still.
        rb.linearVelocity = Vector3.zero;
        Host.Step();
        Assert.False(steps.isPlaying);
        Input.move = new Vector2(0f, -1f);
        Input.sprint = true;
        Host.Run(1f);
        Assert.InRange(-rb.linearVelocity.x, 7.5f, 8.01f);
        // Sprinting raises the cap to 8, eases the field of view from 40 to 45 and raises the
        // footstep pitch to 1.6.
        Assert.Equal(45f, cam.fieldOfView, 0.1f);
        Assert.Equal(1.6f, steps.pitch);
        Input.sprint = false;
        Host.Run(1f);
        Assert.Equal(40f, cam.fieldOfView, 0.1f);
    }

    [Fact]
    public void LookTurnsBySensitivityHoldsPitchAndLevelsOrientation()
    {
        Level();
        var look = Find<PlayerCamera>();
        // CheckpointManager's default rotation
        Assert.Equal((90f, 90f), (look.xRotation, look.yRotation));
        Input.look = new Vector2(1f, 1f);
        Host.Run(0.2f);
        Assert.Equal((70f, 110f), (look.xRotation, look.yRotation));
        // Pitch 70 looks steeply down: the forward y is -sin 70° ≈ -0.9397.
        Assert.Equal(-0.9397f, look.transform.forward.y, 3);
        Assert.Equal(110f, look.orientation.eulerAngles.y, 3);
        // Orientation takes only the yaw, so its forward stays level.
        Assert.Equal(0f, look.orientation.forward.y, 3);
        Input.look = new Vector2(0f, 100f);
        Host.Step();
        // Pitch is clamped to ±90 however large the input.
        Assert.Equal(-90f, look.xRotation);
        Input.look = new Vector2(0f, -100f);
        Host.Step();
        Assert.Equal(90f, look.xRotation);
    }

    [Fact]
    public void LungePushesAlongTheLookOncePerGrounding()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var look = Find<PlayerCamera>();
        look.xRotation = -30f;
        look.yRotation = 0f;
        // Starts the player in the air at y 8, so no landing gives the lunge back during the test.
        rb.position = new Vector3(0f, 8f, 0f);
        Host.Run(0.2f);
        Input.move = new Vector2(1f, 0f);
        Host.Step();
        Host.Press("<Keyboard>/e");
        Assert.True(AudioManager.Instance.IsPlaying("SFX_Lunge"));
        Assert.True(Find<Camera>().fieldOfView > 41f);
        Host.Run(0.3f);
        Assert.True(rb.linearVelocity.y > 1f && rb.linearVelocity.z > 1f);
        // The lunge follows the look, up and along +z, and x stays exactly 0 even with sideways
        // input held.
        Assert.Equal(0f, rb.linearVelocity.x);
        Assert.True(Find<Camera>().fieldOfView > 49f);
        Host.Run(0.3f);
        Host.Press("<Keyboard>/e");
        // A second press before landing does nothing, so gravity stays on. After the regain event
        // the lunge works again and turns gravity off.
        Assert.True(rb.useGravity);
        EventManager.Instance.EmitEvent("player-regain-lunge");
        Host.Press("<Keyboard>/e");
        Assert.False(rb.useGravity);
    }

    [Fact]
    public void GrapplePullsTowardTheLookedAtBoxUntilAPressEndsIt()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var look = Find<PlayerCamera>();
        Scenes.Box("Near", new Vector3(0f, 1.6f, 6f), new Vector3(4f, 4f, 1f));
        Scenes.Box("Far", new Vector3(0f, 1.6f, -15f), new Vector3(4f, 4f, 1f));
        float Pull(float yaw, bool press = true)
        {
            look.xRotation = 0f;
            look.yRotation = yaw;
            Host.Step();
            float z = rb.position.z;
            if (press) Host.Press("<Mouse>/rightButton");
            Host.Run(0.2f);
            return rb.position.z - z;
        }
        Assert.True(Pull(0f) > 1.5f);
        Assert.True(Pull(0f, false) > 1.5f);
        // A press while pulling ends the grapple, so the player does not move.
        Assert.Equal(0f, Pull(0f));
        // The far box is 15 units behind. A press facing it starts no pull.
        Assert.Equal(0f, Pull(180f));
        Assert.True(Pull(0f) > 0.15f);
    }

    [Fact]
    public void JumpToPositionArcsAfterATenthOfASecondAndLandsAtTheTarget()
    {
        var player = Level();
        var rb = player.GetComponent<Rigidbody>();
        var pm = player.GetComponent<PlayerMovement>();
        var target = player.transform.position + new Vector3(10f, 0f, 0f);
        pm.JumpToPosition(target, 2f);
        Host.Run(0.08f);
        Assert.True(rb.linearVelocity.x < 1f);
        Host.Step();
        Assert.Equal(7.83f, rb.linearVelocity.x, 2);
        // With apex height 2, vy = √(2 · 9.81 · 2) ≈ 6.26. Rise and fall each take about 0.639 s,
        // 1.277 s in all, so vx = 10 / 1.277 ≈ 7.83.
        Assert.Equal(6.26f, rb.linearVelocity.y, 2);
        Host.Run(1.2f);
        Assert.True(pm.activeGrapple);
        Host.Run(0.1f);
        // The flag clears about 1.28 s after launch, the flight time worked out above.
        Assert.False(pm.activeGrapple);
        Assert.True(Vector3.Distance(target, rb.position) < 0.2f);
        Host.Run(2f);
        // After landing the player may slide on, but by less than one unit past the target.
        Assert.InRange(rb.position.x - target.x, 0f, 1f);
    }

    [Fact]
    public void TrampolineLaunchesUpAndRegainsDoubleJumpAndLunge()
    {
        var rb = Level().GetComponent<Rigidbody>();
        int jumps = 0, lunges = 0;
        EventManager.Instance.AddEventListener("player-regain-double-jump", () => jumps++);
        EventManager.Instance.AddEventListener("player-regain-lunge", () => lunges++);
        rb.position = new Vector3(16f, 1.15f, 0f);
        rb.linearVelocity = new Vector3(0f, -5f, 0f);
        Host.Run(0.04f);
        Assert.True(rb.linearVelocity.y > 8f);
        // One bounce launches upward and emits each regain event once.
        Assert.Equal((1, 1), (jumps, lunges));
    }

    [Fact]
    public void TrampolineDoesNotBounceAgainWithinHalfASecond()
    {
        var rb = Level().GetComponent<Rigidbody>();
        int bounces = 0;
        EventManager.Instance.AddEventListener("player-regain-lunge", () => bounces++);
        void Land()
        {
            rb.position = new Vector3(16f, 3f, 0f);
            Host.Step();
            rb.position = new Vector3(16f, 1f, 0f);
            rb.linearVelocity = Vector3.zero;
            Host.Step();
        }
        Land();
        Host.Run(0.2f);
        Land();
        Assert.Equal(1, bounces);
        // A second landing 0.2 s later neither bounces nor counts. Landing again after a further
        // 0.3 s does both.
        Assert.True(rb.linearVelocity.y < 1f);
        Host.Run(0.3f);
        Land();
        Assert.Equal(2, bounces);
    }

    [Fact]
    public void CoyoteWindowEndsTheGroundJumpAfterMaxCoyoteFrames()
    {
        float JumpOnStep(int step)
        {
            Host.Reset();
            var rb = Level().GetComponent<Rigidbody>();
            // Disabling the jetpack keeps held jump from turning into thrust. Removing the box
            // collider removes the ground, so the player falls from the start.
            Find<Jetpack>().enabled = false;
            Object.Destroy(Find<BoxCollider>().gameObject);
            Host.Run(0.02f * step);
            Input.jump = true;
            Host.Run(0.04f);
            return rb.linearVelocity.y;
        }
        // maxCoyoteFrames 5: jumpForce 6, then doubleJumpForce 5
        Assert.Equal(5.8f, JumpOnStep(4), 1);
        Assert.Equal(4.8f, JumpOnStep(5), 1);
    }

    [Fact]
    public void JetpackFuelBarDrainsWhileThrustingAndRefillsOnLanding()
    {
        Level();
        var fill = Find<JetpackFuelBar>().GetComponent<Image>();
        Input.jump = true;
        Host.Run(0.5f);
        // Holding jump in the air thrusts the jetpack and drains part of the fuel. Three seconds
        // after letting go the bar is full again.
        Assert.InRange(fill.fillAmount, 0.5f, 0.95f);
        Input.jump = false;
        Host.Run(3f);
        Assert.Equal(1f, fill.fillAmount);
    }
}
