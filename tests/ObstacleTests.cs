/*
 * Puts each obstacle and surface component into a small scene built by Scene, usually next to a
 * box tagged Player that has its own rigidbody. Each test advances time with Host and compares
 * positions, angles, velocity changes, tags or materials with values worked out from the
 * component's settings. Near checks vectors to within 0.05 and prints the actual value if the
 * check fails. Angle reads the local z Euler angle, which comes back in the 0 to 360 range, so
 * negative turns appear as 360 minus the amount.
 */
using GARVILIX.TeamName;
using UnityEngine;
using Xunit;

public class ObstacleTests : GameTest
{
    /// <summary>
    /// The box made by Scenes.Box supplies the BoxCollider that the slippery test reads; only the
    /// Rigidbody is added here.
    /// </summary>
    static Rigidbody Player(Vector3 at)
    {
        var player = Scenes.Box("Player", at, Vector3.one, "Player");
        return player.AddComponent<Rigidbody>();
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.05f, $"{actual}");

    static float Angle(GameObject go) => go.transform.localEulerAngles.z;

    [Fact]
    public void LowGravityLiftsAPlayerInsideUntilItLeaves()
    {
        Rigidbody rb = null;
        Scene(() =>
        {
            Scenes.Box("Zone", Vector3.zero, new Vector3(10f, 10f, 10f), trigger: true).AddComponent<LowGravity>().gravityLevel = 0.75f;
            rb = Player(Vector3.zero);
            // Mass 2 still gives the same velocity change, so the zone scales gravity's
            // acceleration rather than applying a fixed force.
            rb.mass = 2f;
        });
        Host.Run(0.1f);
        float before = rb.linearVelocity.y;
        Host.Step();
        // Inside the zone one 0.02 s step changes the velocity by -9.81 × 0.75 × 0.02 ≈ -0.147.
        Assert.Equal(-9.81f * 0.75f * 0.02f, rb.linearVelocity.y - before, 0.0001f);
        // One step lets the exit register. The step after that shows plain gravity, -9.81 × 0.02 ≈
        // -0.196.
        rb.position = new Vector3(20f, 0f, 0f);
        Host.Step();
        before = rb.linearVelocity.y;
        Host.Step();
        Assert.Equal(-9.81f * 0.02f, rb.linearVelocity.y - before, 0.0001f);
    }

    [Fact]
    public void SlipperySurfaceSwapsThePlayersMaterialWhileTouching()
    {
        Rigidbody rb = null;
        Scene(() =>
        {
            var ice = Scenes.Box("Ice", new Vector3(0f, -0.5f, 0f), new Vector3(10f, 1f, 10f)).AddComponent<SlipperySurface>();
            ice.slipperyMaterial = new PhysicsMaterial("Slippery");
            ice.normalMaterial = new PhysicsMaterial("Normal");
            // The player sits at y 0.5 on the ice's top face at y 0, so it is touching from the
            // first step.
            rb = Player(new Vector3(0f, 0.5f, 0f));
        });
        var collider = rb.GetComponent<BoxCollider>();
        Host.Run(0.1f);
        Assert.Equal("Slippery", collider.material.name);
        // Lifting the player to y 5 ends the contact, and one step later the collider is back on
        // the normal material.
        rb.position = new Vector3(0f, 5f, 0f);
        Host.Step();
        Assert.Equal("Normal", collider.material.name);
    }

    [Fact]
    public void MovingPlatformTravelsWaitsReturnsAndCarriesThePlayer()
    {
        GameObject lift = null, slide = null;
        Rigidbody rb = null, rider = null;
        Scene(() =>
        {
            lift = Scenes.Box("Lift", Vector3.zero, new Vector3(4f, 1f, 4f));
            lift.AddComponent<Rigidbody>().isKinematic = true;
            // Axis 1 makes the lift move along y. It covers its 2 units at 1 unit per second,
            // waits 0.5 s, then spends 2 s going back: 4.5 s in all, the sum of the run times
            // below.
            lift.AddComponent<MovingPlatform>().Set("distance", 2f).Set("stayLength", 0.5f).Set("axis", 1);
            slide = Scenes.Box("Slide", new Vector3(10f, 0f, 0f), new Vector3(4f, 1f, 4f));
            // The slide sets no axis and is turned 90° about y. It ends 2 units along world -z,
            // the direction its own x axis now points.
            slide.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            slide.AddComponent<Rigidbody>().isKinematic = true;
            slide.AddComponent<MovingPlatform>().Set("distance", 2f).Set("stayLength", 0.5f);
            rb = Player(new Vector3(0f, 1f, 0f));
            rider = Player(new Vector3(10f, 1f, 0f));
        });
        Host.Run(1f);
        Assert.Equal(1f, lift.transform.position.y, 0.05f);
        // The rider follows the lift: one unit above the lift's centre, it sits on the lift's top
        // face.
        Assert.Equal(2f, rb.position.y, 0.05f);
        Host.Run(1.1f);
        Near(new Vector3(0f, 2f, 0f), lift.transform.position);
        Near(new Vector3(10f, 0f, -2f), slide.transform.position);
        Near(new Vector3(10f, 1f, -2f), rider.position);
        Assert.Equal(3f, rb.position.y, 0.05f);
        Host.Run(0.3f);
        // Still exactly 2 at 2.4 s, because the lift is in its 0.5 s wait.
        Assert.Equal(2f, lift.transform.position.y);
        Host.Run(2.1f);
        Near(Vector3.zero, lift.transform.position);
        Assert.Equal(1f, rb.position.y, 0.05f);
    }

    [Fact]
    public void DroppingPlatformDropsOnceWhenThePlayerLands()
    {
        GameObject platform = null;
        Rigidbody rb = null;
        Scene(() =>
        {
            platform = Scenes.Box("Platform", Vector3.zero, new Vector3(4f, 1f, 4f));
            platform.AddComponent<DroppingPlatform>().Set("dropDistance", 2f).Set("dropSpeed", 2f);
            rb = Player(new Vector3(0f, 1f, 0f));
        });
        Host.Run(0.3f);
        Assert.Equal(-1.12f, platform.transform.position.y, 0.05f);
        Host.Run(0.3f);
        // The platform stops at its 2-unit drop distance and stays there. The player ends on it at
        // y -1, since the top face at -1.5 plus half the player's height gives -1.
        Assert.Equal(-2f, platform.transform.position.y);
        Host.Run(1f);
        Assert.Equal(-1f, rb.position.y, 0.01f);
        Assert.Equal(-2f, platform.transform.position.y);
    }

    [Fact]
    public void AxeSwingsAroundItsInitialZBySine()
    {
        GameObject axe = null;
        Scene(() =>
        {
            axe = new GameObject("Axe");
            axe.transform.localRotation = Quaternion.Euler(0f, 0f, 10f);
            axe.AddComponent<AxeSwing>();
        });
        Host.Run(0.5f);
        // The angle follows 10 + 30·sin(2t). At 0.5 s that is 10 + 30 sin 1.
        Assert.Equal(10f + 30f * Mathf.Sin(1f), Angle(axe), 0.05f);
        Host.Run(1.5f);
        // At 2 s, 10 + 30 sin 4 ≈ -12.7, which reads back as 347.3. Adding 360 to the formula
        // gives the same number.
        Assert.Equal(370f + 30f * Mathf.Sin(4f), Angle(axe), 0.05f);
    }

    [Fact]
    public void BuzzsawSpinsTravelsBackAndForthAndStartsItsLoop()
    {
        BuzzsawController saw = null;
        Scene(() =>
        {
            Scenes.Audio();
            saw = new GameObject("Saw").AddComponent<BuzzsawController>();
            saw.moveDistance = 1f;
        });
        Host.Run(0.3f);
        // 0.6 units after 0.3 s means 2 units per second, and 108° of yaw means 360° per second.
        Assert.Equal(0.6f, saw.transform.position.x, 0.01f);
        Assert.Equal(108f, saw.transform.eulerAngles.y, 0.1f);
        Assert.True(AudioManager.Instance.IsPlaying("SFX_Saws"));
        Host.Run(0.2f);
        // It reaches the 1-unit end at 0.5 s and is back near the start by 1 s.
        Assert.InRange(saw.transform.position.x, 0.99f, 1.05f);
        Host.Run(0.5f);
        Assert.InRange(saw.transform.position.x, -0.01f, 0.1f);
        // A hitch past the far end, then short frames: it heads back, once.
        Host.Step(0.6f);
        Host.Run(0.5f);
        Assert.InRange(saw.transform.position.x, -0.3f, -0.1f);
    }

    [Fact]
    public void HammerPausesRisesSafelyAndBangsDownAsAHazard()
    {
        GameObject hammer = null, head = null;
        Scene(() =>
        {
            hammer = new GameObject("Hammer");
            head = Scenes.Make("Head", hammer.transform);
            head.tag = "Hazard";
            hammer.AddComponent<HammerBehavior>().Set("objectToMakeSafe", head).Set("riseSpeed", 100f).Set("bangSpeed", 300f);
        });
        Host.Run(0.9f);
        // At 0.9 s the hammer is still waiting at rest and remains a hazard.
        Assert.Equal(0f, Angle(hammer));
        Assert.Equal("Hazard", head.tag);
        Host.Run(0.4f);
        Assert.Equal("Untagged", head.tag);
        // Rising turns z negative, so 360 minus the reading is how far it has lifted; the head is
        // not a hazard meanwhile.
        Assert.InRange(360f - Angle(hammer), 26f, 31f);
        for (int i = 0; i < 50 && head.CompareTag("Untagged"); i++)
        {
            Host.Step();
        }
        // The head becomes a hazard again at the top, 60° up, which reads as 300.
        Assert.Equal(300f, Angle(hammer), 0.05f);
        Host.Step();
        // One step of the bang at 300°/s × 0.02 s brings it 6° back down.
        Assert.Equal(306f, Angle(hammer), 0.05f);
        Host.Run(0.5f);
        Assert.Equal(0f, Angle(hammer), 0.05f);
        Assert.Equal("Hazard", head.tag);
        Host.Run(1f);
        // Within the next second a new cycle has started rising, and the head is safe again.
        Assert.Equal("Untagged", head.tag);
    }

    [Fact]
    public void LaserMovesBackAndForthAlongItsVector()
    {
        GameObject laser = null;
        Scene(() =>
        {
            laser = new GameObject("Laser");
            laser.transform.position = new Vector3(1f, 2f, 3f);
            laser.AddComponent<LaserMovement>().Set("moveVector", new Vector3(0f, 0f, 2f)).Set("moveDistance", 1f);
        });
        Host.Run(0.5f);
        // It covers the 2 units from z 3 to z 5 in 1 s, comes back in the next second, and then
        // repeats.
        Near(new Vector3(1f, 2f, 4f), laser.transform.position);
        Host.Run(0.5f);
        Near(new Vector3(1f, 2f, 5f), laser.transform.position);
        Host.Run(0.5f);
        Near(new Vector3(1f, 2f, 4f), laser.transform.position);
        Host.Run(0.5f);
        Near(new Vector3(1f, 2f, 3f), laser.transform.position);
        Host.Run(0.5f);
        Near(new Vector3(1f, 2f, 4f), laser.transform.position);
    }

    [Fact]
    public void SpikeTrapWaitsThenCyclesWarningExtendedAndRetracted()
    {
        Transform spikes = null;
        Scene(() =>
        {
            var trap = new GameObject("Trap");
            var pillar = Scenes.Make("Pillar", trap.transform).transform;
            pillar.localPosition = new Vector3(0f, 2f, 0f);
            spikes = Scenes.Make("Spikes", trap.transform).transform;
            // The spikes start at y 5 but are moved below the pillar top at 2 during the first
            // step.
            spikes.localPosition = new Vector3(0f, 5f, 0f);
            trap.AddComponent<SpikeTrap>().Set("spikePlatform", spikes).Set("pillarTop", pillar).Set("initialDelay", 0.5f);
        });
        // retracted 2 - 1.3, warning +0.4, extended +0.8
        float[] heights = { 0.7f, 0.7f, 0.9f, 1.5f, 1.1f, 0.7f, 0.9f };
        // The run lengths add up, so the checks fall at 0.02, 0.42, 0.77, 2.02, 3.02, 4.02 and
        // 4.27 s. The first two fall inside the 0.5 s initial delay, and each 0.9 catches the
        // spikes partway up toward the warning height.
        float[] times = { 0.02f, 0.4f, 0.35f, 1.25f, 1f, 1f, 0.25f };
        for (int i = 0; i < times.Length; i++)
        {
            Host.Run(times[i]);
            Assert.Equal(heights[i], spikes.localPosition.y, 0.05f);
        }
    }

    [Fact]
    public void SpikeFloorLaysUprightSpikesInAGridUnderItself()
    {
        Transform floor = null;
        Scene(() =>
        {
            var spike = Host.Prefab(() => new GameObject("Spike"));
            var grid = new GameObject("Floor").AddComponent<SpikeFloor>();
            grid.spikePrefab = spike;
            grid.rows = 2;
            grid.columns = 3;
            grid.spacing = 1.5f;
            floor = grid.transform;
            floor.position = new Vector3(1f, 0f, 2f);
        });
        Host.Step();
        Assert.Equal(6, floor.childCount);
        for (int i = 0; i < 6; i++)
        {
            var spike = floor.GetChild(i);
            // Children are laid out two at a time along z, then stepped along x. Child 3, for
            // example, is at (1 + 1.5, 0, 2 + 1.5) = (2.5, 0, 3.5).
            Near(new Vector3(1f + 1.5f * (i / 2), 0f, 2f + 1.5f * (i % 2)), spike.position);
            // Upright: each spike's forward axis points straight up.
            Near(Vector3.up, spike.forward);
        }
    }

    [Fact]
    public void RollingSpawnerRollsRocksAndLogsThatExpireAndLogsBreakOnThePlayer()
    {
        Scene(() =>
        {
            Scenes.Box("Ground", new Vector3(0f, -0.5f, 5f), new Vector3(10f, 1f, 20f));
            Scenes.Box("Player", new Vector3(0f, 1f, 3.5f), new Vector3(4f, 2f, 1f), "Player");
            var spawner = new GameObject("Spawner").AddComponent<RollingSpawner>();
            // The spawner itself sits at (5, 5, 5) while its spawnPoint is elsewhere, so the
            // checks below show spawns come from spawnPoint.
            spawner.transform.position = new Vector3(5f, 5f, 5f);
            spawner.spawnPoint = Scenes.Make("Point", null).transform;
            spawner.spawnPoint.position = new Vector3(0f, 0.5f, 0f);
            spawner.rockPrefab = Host.Prefab(() => new GameObject("Rock"));
            spawner.logPrefab = Host.Prefab(() => new GameObject("Log", typeof(Log)));
            spawner.spawnDirection = new Vector3(0f, 0f, 2f);
            spawner.spawnInterval = 1f;
            spawner.moveSpeed = 4f;
            spawner.lifetime = 0.8f;
        });
        Random.InitState(3); // rock, then log
        Host.Run(1.28f);
        var rock = Find<Rigidbody>();
        Assert.Equal("Rock(Clone)", rock.name);
        Assert.Equal(4f, rock.linearVelocity.z, 0.01f);
        Near(new Vector3(0f, 0.5f, 1f), rock.position);
        Host.Run(0.4f);
        // After another 0.4 s at 4 units/s it has only reached z 2, short of the player box that
        // starts at z 3.
        Assert.Equal(2f, rock.position.z, 0.01f);
        Host.Run(0.3f);
        // The rock is gone by about 2 s, its 0.8 s lifetime after appearing near the 1 s spawn.
        Assert.True(rock == null);
        Host.Run(0.3f);
        var log = Find<Rigidbody>();
        Assert.Equal("Log(Clone)", log.name);
        Near(new Vector3(0f, 0.5f, 1f), log.position);
        Host.Run(0.34f);
        // The log is gone 0.62 s after the rock check, sooner than its 0.8 s lifetime would allow,
        // because it breaks on reaching the player box.
        Assert.True(log == null);
    }
}
