/*
 * Exercises the gas and missile hazards. Each test builds a scene of boxes, triggers and prefabs,
 * moves a gravity-free player body in or out of trigger volumes by setting its position, runs
 * frames, and asserts on segment widths, the Volume weight, damage events, spawned missiles and
 * log lines. Take counts missiles by switching off each one it finds, so calls in a row count only
 * what spawned between them. In the turret test, missiles and explosions are looked for among the
 * turret's children.
 */
using System.Collections.Generic;
using System.Linq;
using GARVILIX.TeamName;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class HazardTests : GameTest
{
    /// <summary>
    /// Gravity is off so the tagged player box stays where a test puts it.
    /// </summary>
    static Rigidbody Player(Vector3 at)
    {
        var rb = Scenes.Box("Player", at, Vector3.one, "Player").AddComponent<Rigidbody>();
        rb.useGravity = false;
        return rb;
    }

    static Transform Segment(Transform root, float duration, float width)
    {
        var segment = Scenes.Make("Segment", root, typeof(GasSegment));
        segment.GetComponent<GasSegment>().duration = duration;
        // The width set here is the one the segment grows to.
        segment.transform.localScale = new Vector3(width, 1f, 1f);
        return segment.transform;
    }

    static IEnumerable<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);

    // Counts the live T objects made since the last call, switching them off.
    static int Take<T>() where T : Component
    {
        int n = 0;
        // The loop ends only because Find skips objects that are switched off. Each one found is
        // turned off, so later calls count only new ones.
        for (T c; (c = Find<T>()) != null; n++) c.gameObject.SetActive(false);
        return n;
    }

    [Fact]
    public void GasSegmentsGrowTheirWidthOneAfterAnother()
    {
        Transform a = null, b = null;
        Scene(() =>
        {
            var root = new GameObject("Gas", typeof(GasRoot)).transform;
            a = Segment(root, 1f, 4f);
            b = Segment(root, 0.5f, 2f);
        });
        // Segment a (1 s, width 4) is half grown at 0.5 s, while b waits hidden at zero width.
        Host.Run(0.5f);
        Assert.Equal(2f, a.localScale.x, 0.1f);
        Assert.False(b.gameObject.activeSelf);
        Assert.Equal(0f, b.localScale.x);
        // At 1.26 s a is full, and b has grown for 0.26 s of its 0.5 s: 2 × 0.26 / 0.5 ≈ 1.
        Host.Run(0.76f);
        Assert.Equal(4f, a.localScale.x, 0.1f);
        Assert.True(b.gameObject.activeSelf);
        Assert.Equal(1f, b.localScale.x, 0.1f);
        Host.Run(0.5f);
        Assert.Equal(2f, b.localScale.x, 0.1f);
    }

    [Fact]
    public void GasDamagesEveryMaxGasTimeInsideAndFadesTheVolume()
    {
        Rigidbody player = null;
        Volume volume = null;
        Scene(() =>
        {
            new GameObject("EventManager", typeof(EventManager));
            Scenes.Box("Gas", Vector3.zero, new Vector3(4f, 4f, 4f), trigger: true).AddComponent<GasTrigger>();
            new GameObject("Nose").AddComponent<Nose>().Set("maxGasTime", 1f);
            volume = new GameObject("Volume", typeof(Volume), typeof(GasEffectListener)).GetComponent<Volume>();
            // The player starts at x 10, outside the 4-unit gas box, which spans −2 to 2.
            player = Player(new Vector3(10f, 0f, 0f));
        });
        int hits = 0;
        Host.Step();
        // Added after the first frame to count damage events.
        EventManager.Instance.AddEventListener("damage-taken", () => hits++);
        Assert.Equal(0f, volume.weight);
        player.position = Vector3.zero;
        // Half a second inside lifts the weight to 0.5. By 1.4 s there has been one hit and the
        // weight is full.
        Host.Run(0.5f);
        Assert.Equal(0.5f, volume.weight, 0.03f);
        Host.Run(0.9f);
        Assert.Equal(1, hits);
        Assert.Equal(1f, volume.weight);
        player.position = new Vector3(10f, 0f, 0f);
        // Leaving fades the weight back by half in 0.5 s.
        Host.Run(0.5f);
        Assert.Equal(0.5f, volume.weight, 0.03f);
        player.position = Vector3.zero;
        // After re-entering, the second hit comes between 0.9 and 1.1 s, so the damage timer
        // starts over on entry even though the volume had only faded to half.
        Host.Run(0.9f);
        Assert.Equal(1, hits);
        Host.Run(0.2f);
        Assert.Equal(2, hits);
        player.position = new Vector3(10f, 0f, 0f);
        // After 1.1 s outside the weight has faded to 0.
        Host.Run(1.1f);
        Assert.Equal(0f, volume.weight);
    }

    [Fact]
    public void TestSpawnerFiresPairsAtStartAndEachIntervalWhilePlayerInside()
    {
        Rigidbody player = null;
        Scene(() =>
        {
            Scenes.Audio();
            player = Player(new Vector3(10f, 0f, 0f));
            var missile = Host.Prefab(() => new GameObject("Missile", typeof(Rigidbody), typeof(GuidedMissile)));
            Scenes.Box("Spawner", Vector3.zero, new Vector3(4f, 4f, 4f), "MissileLauncher", true)
                .AddComponent<MissileSpawnerTest>().Set("missilePrefab", missile).Set("spawningTime", 0.5f);
        });
        Host.Step();
        // The first frame fires a pair even though the player is outside, plays the missile sound,
        // and logs no missing sound.
        Assert.Equal(2, Take<GuidedMissile>());
        Assert.True(AudioManager.Instance.IsPlaying("SFX_MissileSound"));
        Assert.DoesNotContain(Host.Logs, l => l.EndsWith("not found"));
        // With the player outside, a second passes with no missiles.
        Host.Run(1f);
        Assert.Equal(0, Take<GuidedMissile>());
        player.position = Vector3.zero;
        // 1.1 s inside with a 0.5 s interval gives two more pairs.
        Host.Run(1.1f);
        Assert.Equal(4, Take<GuidedMissile>());
        player.position = new Vector3(10f, 0f, 0f);
        Host.Run(1f);
        Assert.Equal(0, Take<GuidedMissile>());
    }

    [Fact]
    public void TurretFiresSteeringMissilesThatExplodeOnImpact()
    {
        Rigidbody player = null;
        MissileSpawner turret = null;
        Scene(() =>
        {
            Scenes.Audio();
            Scenes.Box("Ground", new Vector3(0f, -0.5f, 0f), new Vector3(60f, 1f, 60f));
            // The player is inside the 16 × 10 × 16 launcher box, on its +x side.
            player = Player(new Vector3(6f, 1f, 0f));
            var fx = Host.Prefab(() => new GameObject("Boom"));
            var missile = Host.Prefab(() =>
            {
                var m = Scenes.Box("Missile", Vector3.zero, Vector3.one * 0.2f, trigger: true);
                m.AddComponent<Rigidbody>().useGravity = false;
                m.AddComponent<GuidedMissile>().Set("explotion_FX", fx).Set("stopTrackingDistance", 3f).Set("maxLifeTime", 2f);
                return m;
            });
            var launcher = Scenes.Box("Launcher", Vector3.zero, new Vector3(16f, 10f, 16f), "MissileLauncher", true);
            turret = launcher.AddComponent<MissileSpawner>().Set("missilePrefab", missile).Set("spawningTime", 0.5f)
                .Set("missileBase", Scenes.Make("Base", launcher.transform).transform);
        });
        Host.Run(0.5f);
        var first = Find<GuidedMissile>().transform;
        Assert.Equal(new Vector3(0.15f, 1.6f, 0.3f), first.position);
        Assert.True(Find<AudioManager>().IsPlaying("SFX_MissileSound"));
        // The base has turned toward the player on +x.
        Assert.True(turret.missileBase.forward.x > 0.8f);
        var up = first.up;
        Host.Run(0.5f);
        // The first missile's up changes while it flies, so it is steering.
        Assert.True(Vector3.Distance(up, first.up) > 0.1f);
        var second = Children(turret.transform).Last();
        Host.Run(0.2f);
        up = first.up;
        Host.Run(1f);
        // Later its up no longer changes, so it has stopped turning.
        Assert.Equal(up, first.up);
        // Uses == null rather than Assert.Null because a destroyed object compares equal to null
        // through UnityEngine.Object's == while the variable still holds it.
        Assert.True(second == null);
        Assert.Contains("Player hit by missile", Host.Logs);
        // Explosions are made under the turret, and this one is near the player, past x 4.
        var boom = Children(turret.transform).First(t => t.name == "Boom(Clone)" && t.position.x > 4f);
        Host.Run(0.4f);
        Assert.True(first == null);
        var used = Host.Logs.Where(l => l.StartsWith("Missile Spawning")).Select(l => l.Split("Used: ")[1]);
        // The logged spawn offsets go through four points, right then left at each of two heights,
        // and the fifth is the first again.
        Assert.Equal(new[] { "(0.30, 3.20, 0.60)", "(-0.30, 3.20, 0.60)", "(0.30, 2.55, 0.60)", "(-0.30, 2.55, 0.60)", "(0.30, 3.20, 0.60)" }, used);
        Host.Run(1.6f);
        Assert.True(boom == null);
        // With the player under the ground, missiles aiming at it hit the ground, and none ends
        // below y 0.
        player.position = new Vector3(6f, -3f, 0f);
        Host.Run(1.5f);
        Assert.Contains("Missile hit ground", Host.Logs);
        Assert.All(Children(turret.transform).Where(t => t.name == "Missile(Clone)"), t => Assert.True(t.position.y > 0f));
    }
}
