/*
 * Checks the player's gear scripts, one behaviour per test, by building a small scene with the
 * host, stepping frames with Host.Step or Host.Run, and asserting on animator state names,
 * transforms, UI fill, mesh vertices, velocities and log lines. Weapons builds the rig shared by
 * the arc and katana tests and keeps its two Animators in fields the tests read and drive.
 * Launcher wraps that rig in an ArcLauncher filled through Set, with a left-mouse-button action
 * that Host.Press fires. The spring test needs no scene and drives Spring_MLab directly.
 */
using GARVILIX.TeamName;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class GearTests : GameTest
{
    const string Click = "<Mouse>/leftButton";
    Animator katana, hand;

    /// <summary>
    /// Both objects are Animator children of FPV and the bare katana starts hidden. The state
    /// lengths fix when each animation ends: katana attack 0.5 s, hand attack 0.9 s.
    /// </summary>
    FPVManager Weapons()
    {
        var fpv = new GameObject("FPV").AddComponent<FPVManager>();
        fpv.KatanaObject = Scenes.Make("Katana", fpv.transform, typeof(Animator));
        fpv.KatanaWithHandObject = Scenes.Make("KatanaWithHand", fpv.transform, typeof(Animator));
        fpv.KatanaObject.SetActive(false);
        katana = fpv.KatanaObject.GetComponent<Animator>();
        hand = fpv.KatanaWithHandObject.GetComponent<Animator>();
        katana.state = "Katana_Idle";
        katana.stateLengths["Katana_Idle"] = 0.2f;
        katana.stateLengths["Katana_Attack"] = 0.5f;
        hand.stateLengths["Attack"] = 0.9f;
        return fpv;
    }

    ArcLauncher Launcher(GameObject projectile)
    {
        ArcLauncher arc = null;
        Scene(() => arc = new GameObject("Arc").AddComponent<ArcLauncher>().Set("fpvManager", Weapons())
            .Set("projectilePrefab", projectile).Set("ArcAttackInput", new InputAction("ArcAttack", InputActionType.Button, Click)));
        // Steps once after loading, so the scene has had a frame before a test presses the button.
        Host.Step();
        return arc;
    }

    /// <summary>
    /// The prefab moves at 10 units a second and lives 0.5 s.
    /// </summary>
    static GameObject Projectile() => Host.Prefab(() =>
        new GameObject("Arc", typeof(ArcMovement)).GetComponent<ArcMovement>().Set("moveSpeed", 10f).Set("lifeTime", 0.5f).gameObject);

    [Fact]
    public void ArcAttackSwingsLaunchesAProjectileAndReturnsToRest()
    {
        var arc = Launcher(Projectile());
        // Places the launcher at (0, 1, 0) facing along +x.
        arc.transform.SetPositionAndRotation(new Vector3(0f, 1f, 0f), Quaternion.Euler(0f, 90f, 0f));
        Host.Press(Click);
        Assert.Equal("Attack", hand.state);
        // Moves the hand off rest so the final assertion can see it put back at zero.
        hand.transform.localPosition = Vector3.one;
        // There is no projectile 0.06 s after the press but there is one by 0.12 s, so the launch
        // waits part way into the swing.
        Host.Run(0.06f);
        Assert.Null(Find<ArcMovement>());
        Host.Run(0.06f);
        var shot = Find<ArcMovement>().transform;
        var start = shot.position;
        Host.Run(0.2f);
        // Over 0.2 s at speed 10 the shot moves 2 along its up, ending at x 2.2 at the launcher's
        // height.
        Assert.True(Vector3.Distance(start + shot.up * 2f, shot.position) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(2.2f, 1f, 0f), shot.position) < 0.01f);
        Assert.Equal("Attack", hand.state);
        Host.Run(0.2f);
        Assert.Equal("Attack", hand.state);
        // At 0.94 s after the press, past the hand's 0.9 s attack, the hand is back at KWHidle
        // with its pose reset, and the 0.5 s shot is gone.
        Host.Run(0.42f);
        Assert.Equal("KWHidle", hand.state);
        Assert.Equal(Vector3.zero, hand.transform.localPosition);
        Assert.Null(Find<ArcMovement>());
    }

    [Fact]
    public void ArcAttackCooldownAndMissingPrefab()
    {
        var arc = Launcher(null);
        Host.Press(Click);
        Assert.Contains("Error: Projectile prefab is not assigned.", Host.Logs);
        // With no prefab the error is logged and no animation starts.
        Assert.Null(hand.state);
        arc.Set("projectilePrefab", Projectile());
        Host.Press(Click);
        Assert.Equal("Attack", hand.state);
        Host.Run(1f);
        // One second after launching, the cooldown still holds although the 0.9 s swing is over. A
        // press 0.04 s later goes through, so the cooldown ends between 1 and 1.04 s.
        Host.Press(Click);
        Assert.Contains("Arc attack is on cooldown!", Host.Logs);
        Assert.Equal("KWHidle", hand.state);
        Host.Run(0.04f);
        Host.Press(Click);
        Assert.Equal("Attack", hand.state);
    }

    [Fact]
    public void KatanaAttackShowsTheKatanaThenHidesItAtRest()
    {
        FPVManager fpv = null;
        Scene(() => fpv = Weapons());
        Host.Step();
        fpv.PerformKatanaAttack();
        Assert.True(fpv.KatanaObject.activeSelf);
        Assert.Equal("Katana_Attack", katana.state);
        // Moves and turns the katana off rest so the reset after the swing can be seen.
        katana.transform.localPosition = Vector3.one;
        katana.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
        Host.Run(0.4f);
        Assert.True(fpv.KatanaObject.activeSelf);
        // The 0.5 s attack ends between 0.4 and 0.6 s, when the katana is hidden and its local
        // pose set back to rest.
        Host.Run(0.2f);
        Assert.False(fpv.KatanaObject.activeSelf);
        Assert.Equal(Vector3.zero, katana.transform.localPosition);
        Assert.Equal(Quaternion.identity, katana.transform.localRotation);
    }

    [Fact]
    public void LungeBarEmptiesAndRefillsOverTheCooldown()
    {
        LungeCooldownBar bar = null;
        Image fill = null;
        Scene(() =>
        {
            fill = new GameObject("Fill").AddComponent<Image>();
            bar = new GameObject("Bar").AddComponent<LungeCooldownBar>().Set("cooldownFill", fill).Set("cooldownDuration", 1f);
        });
        Host.Step();
        Assert.True(bar.IsReady);
        // Starting empties the fill, and with a 1 s duration it is half full after 0.5 s.
        bar.StartCooldown();
        Assert.False(bar.IsReady);
        Assert.Equal(0f, fill.fillAmount);
        Host.Run(0.5f);
        Assert.Equal(0.5f, fill.fillAmount, 0.01f);
        // Restarting part way begins again from empty: after 0.46 s it is not ready, and by 0.52 s
        // it is ready and full.
        bar.StartCooldown();
        Host.Run(0.46f);
        Assert.False(bar.IsReady);
        Host.Run(0.06f);
        Assert.True(bar.IsReady);
        Assert.Equal(1f, fill.fillAmount);
        bar.StartCooldown();
        Host.Run(0.2f);
        // ResetCooldown ends a running cooldown at once and fills the bar.
        bar.ResetCooldown();
        Assert.True(bar.IsReady);
        Assert.Equal(1f, fill.fillAmount);
    }

    [Fact]
    public void TideLettersTiltAndLiftEachLetterEveryFrame()
    {
        TMP_Text text = null;
        Scene(() =>
        {
            text = new GameObject("Title").AddComponent<TMP_Text>();
            text.text = "Tide";
            new GameObject("Wave").AddComponent<TideLetters>().textMesh = text;
        });
        Host.Step();
        // The vertices are read from the canvas renderer's mesh, not text.mesh. Four letters give
        // four quads of four vertices.
        var v = text.canvasRenderer.mesh.vertices;
        Assert.Equal(16, v.Length);
        // Per quad: the centre keeps its x (i/4 + 0.5), so the letter is only lifted, and the lift
        // is non-zero. The bottom edge tilts by at most about 0.26, and the side stays 1 long, so
        // the quad is turned, not stretched.
        for (int i = 0; i < 16; i += 4)
        {
            var mid = (v[i] + v[i + 1] + v[i + 2] + v[i + 3]) / 4f;
            Assert.Equal(i / 4 + 0.5f, mid.x, 0.001f);
            Assert.InRange(Mathf.Abs(mid.y - 0.5f), 0.01f, 5f);
            Assert.InRange(Mathf.Abs(v[i + 3].y - v[i].y), 0.01f, 0.26f);
            Assert.Equal(1f, Vector3.Distance(v[i], v[i + 1]), 0.001f);
        }
        Host.Step();
        // The next frame moves the first vertex, so the wave is applied every frame.
        Assert.NotEqual(v[0], text.canvasRenderer.mesh.vertices[0]);
        // Spaces have no quad: "e" is moved by its own wave alone.
        text.text = "T e ";
        Host.Step();
        v = text.canvasRenderer.mesh.vertices;
        // Time is read after the step to recompute the expected lift of the quad of "e", v[4] to
        // v[7].
        float t = Time.unscaledTime;
        Assert.Equal(8, v.Length);
        Assert.Equal(Mathf.Sin(t * 2f + 1f + Mathf.PerlinNoise(0.6f, t * 0.3f)) * 5f, (v[4].y + v[5].y + v[6].y + v[7].y) / 4f - 0.5f, 0.001f);
    }

    [Fact]
    public void FollowerStaysAtTargetPlusOffset()
    {
        Transform target = null, follower = null;
        Scene(() =>
        {
            target = new GameObject("Target").transform;
            follower = new GameObject("Follower").AddComponent<FollowWithOffset>()
                .Set("target", target).Set("offset", new Vector3(0f, 2f, -3f)).transform;
        });
        Host.Step();
        // With the target at the origin the follower sits at the offset. One step after the target
        // moves to (5, 1, 0), the follower is at (5, 3, -3).
        Assert.Equal(new Vector3(0f, 2f, -3f), follower.position);
        target.position = new Vector3(5f, 1f, 0f);
        Host.Step();
        Assert.Equal(new Vector3(5f, 3f, -3f), follower.position);
    }

    [Fact]
    public void HiddenOnWebGLOnly()
    {
        GameObject desktop = null;
        Scene(() => desktop = new GameObject("Desktop", typeof(HideOnPlatform)));
        Host.Step();
        // The platform is switched after the desktop object has had a step. That object stays
        // active, so only the one made afterwards is hidden, and the platform is not checked every
        // frame.
        Application.platform = RuntimePlatform.WebGLPlayer;
        var web = new GameObject("Web", typeof(HideOnPlatform));
        Host.Step();
        Assert.True(desktop.activeSelf);
        Assert.False(web.activeSelf);
    }

    [Fact]
    public void FreezeZeroesTheVelocityEachFrame()
    {
        YourMovementScript mover = null;
        Scene(() =>
        {
            mover = new GameObject("Mover").AddComponent<YourMovementScript>();
            mover.rb = mover.gameObject.AddComponent<Rigidbody>();
        });
        // Gravity gives a falling velocity within 0.1 s. Freezing zeroes it on every step, and
        // unfreezing lets it fall again.
        Host.Run(0.1f);
        Assert.True(mover.rb.linearVelocity.y < 0f);
        mover.freeze = true;
        Host.Step();
        Assert.Equal(Vector3.zero, mover.rb.linearVelocity);
        Host.Step();
        Assert.Equal(Vector3.zero, mover.rb.linearVelocity);
        mover.freeze = false;
        Host.Step();
        Assert.True(mover.rb.linearVelocity.y < 0f);
    }

    [Fact]
    public void SpringStepsTowardItsTargetAndResetKeepsItsSettings()
    {
        var spring = new Spring_MLab();
        spring.SetStrength(100f);
        spring.SetDamper(10f);
        spring.SetTarget(1f);
        // The second pass repeats the same numbers, which shows Reset zeroed value and velocity
        // but kept strength, damper and target.
        for (int run = 0; run < 2; run++)
        {
            // First step: velocity = 100 × (1 − 0) × 0.01 = 1, and value = 1 × 0.01 = 0.01.
            spring.Update(0.01f);
            Assert.Equal(0.01f, spring.Value, 0.00001f);
            // velocity 1 + (99 - 10) x 0.01
            spring.Update(0.01f);
            Assert.Equal(0.0289f, spring.Value, 0.00001f);
            spring.Reset();
            Assert.Equal(0f, spring.Value);
        }
    }
}
