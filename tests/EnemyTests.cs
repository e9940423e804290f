/*
 * Tests the enemy behaviour by building a small scene with Scene, advancing simulated time with
 * Host.Step and Scene.Run, and then checking positions, the current animation clip, activation
 * state, cover-point occupancy and Host.log. Most tests step one frame after building the scene
 * and before driving the enemy, and a later assert often depends on the timing of earlier ones.
 * The helpers Clip, Near and Until read the playing clip, compare positions with a tolerance, and
 * run frames until a condition holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void AnimationControllerPlaysEachClipFallsBackToIdleAndKeepsItsClipWhileLocked()
    {
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, Scene.Player(new Vector3(0, 0, -50)).transform);
        Host.Step(Scene.Frame);
        // Each AnimationType value is expected to play a clip whose name equals the enum member's
        // name, so renaming either side breaks this loop.
        foreach (AnimationType type in Enum.GetValues(typeof(AnimationType)))
        {
            enemy.anim.UpdateAnimation(type);
            Assert.Equal(type.ToString(), Clip(enemy));
        }
        // 99 matches no enum member, so the controller has to fall back to "idle" rather than keep
        // the last clip or throw.
        enemy.anim.UpdateAnimation((AnimationType)99);
        Assert.Equal("idle", Clip(enemy));
        // While locked is set, requests are ignored, so the clip stays "idle" even though run is
        // asked for.
        enemy.anim.locked = true;
        enemy.anim.UpdateAnimation(AnimationType.run);
        Assert.Equal("idle", Clip(enemy));
    }

    [Fact]
    public void PatrolWalksToEachWaypointInTurnAndIdlesThere()
    {
        Transform player = Scene.Player(new Vector3(0, 0, -50)).transform;
        // The route corners are 2 units apart at a walking speed of 2, which is what the timings
        // below are built around.
        Vector3[] route = { new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2) };
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, player, route);
        // An enemy with no route is expected to leave patrol switched off.
        EnemyAI lost = Scene.Enemy("No route", new Vector3(100, 0, 0), player);
        // Reaching (2,0,0) from the origin takes about 1 s of walking, so by 1.5 s the enemy is
        // there and idling.
        Scene.Run(1.5f);
        Assert.True(Near(enemy.transform.position, route[0]));
        Assert.Equal("idle", Clip(enemy));
        Assert.False(lost.GetComponent<EnemyPatrol>().patrol);
        // z between 0.5 and 1.5 one second later means it walked only part of that second toward
        // (2,0,2), which allows for the idle pause at the waypoint.
        Scene.Run(1);
        Assert.Equal("walk", Clip(enemy));
        Assert.Equal(2, enemy.navMeshAgent.speed);
        Assert.InRange(enemy.transform.position.z, 0.5f, 1.5f);
        Scene.Run(1);
        Assert.True(Near(enemy.transform.position, route[1]));
        // From (2,0,2) to (0,0,2) is 2 units, about 1 s of walking plus the pause.
        Scene.Run(2);
        Assert.True(Near(enemy.transform.position, route[2]));
        // The route wraps: the last leg back to route[0] is about 2.83 units, roughly 1.4 s at
        // speed 2 plus the pause.
        Scene.Run(2.5f);
        Assert.True(Near(enemy.transform.position, route[0]));
    }

    [Fact]
    public void EnemySeesThePlayerAheadUnlessAWallIsInBetweenAndWakesWhenThePlayerIsClose()
    {
        Transform player = Scene.Player(new Vector3(0, 0, 30)).transform;
        // A single waypoint at its own position keeps the enemy in place while sight is probed.
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, player, Vector3.zero);
        EnemySight sight = enemy.GetComponent<EnemySight>();
        Host.Step(Scene.Frame);
        // (3,0,8) is about 8.54 units away and ahead, inside both range and view angle.
        player.position = new Vector3(3, 0, 8);
        Assert.True(sight.isPlayerInsight());
        // Straight ahead but 12 units away is rejected, so the sight range lies between about 8.54
        // and 12.
        player.position = new Vector3(0, 0, 12);
        Assert.False(sight.isPlayerInsight());
        // (8,0,-3) is also about 8.54 units away but off to the side and behind, so this case
        // fails on the view angle, not on distance.
        player.position = new Vector3(8, 0, -3);
        Assert.False(sight.isPlayerInsight());
        // The box at z=4, between the enemy and the player, has to block the line-of-sight check
        // even though distance and angle pass.
        GameObject wall = Scene.Make("Wall", new Vector3(0, 1, 4));
        Scene.Box(wall, new Vector3(4, 4, 0.5f));
        player.position = new Vector3(0, 0, 8);
        Assert.False(sight.isPlayerInsight());
        UnityEngine.Object.Destroy(wall);

        // A player 2 units behind the enemy is out of view, yet the enemy wakes; being close is
        // enough. Waking turns patrol off and sets listenDistance to 100.
        player.position = new Vector3(0, 0, -2);
        Host.Step(Scene.Frame);
        Assert.True(enemy.amIActive());
        Assert.False(enemy.GetComponent<EnemyPatrol>().patrol);
        Assert.Equal(100, enemy.listenDistance);
        // After Die, GotActive must not wake the enemy again.
        enemy.SendMessage("Die");
        enemy.GotActive();
        Assert.False(enemy.amIActive());
    }

    [Fact]
    public void AnAlarmWakesEnemiesInItsRadiusOneASecondAndDamageWakesTheListedOnes()
    {
        // The player at z=-500 is far enough away that only the alarm can wake these enemies.
        Transform player = Scene.Player(new Vector3(0, 0, -500)).transform;
        EnemyAI first = Scene.Enemy("First", Vector3.zero, player);
        EnemyAI near = Scene.Enemy("Near", new Vector3(5, 0, 0), player);
        EnemyAI farther = Scene.Enemy("Farther", new Vector3(15, 0, 0), player);
        EnemyAI outside = Scene.Enemy("Outside", new Vector3(30, 0, 0), player);
        Host.Step(Scene.Frame);
        // Waking one enemy spreads outward with a delay. Near (5 units) wakes after about 1 s,
        // farther (15 units) a second later, and outside (30 units) never.
        first.GotActive();
        Assert.False(near.amIActive());
        Scene.Run(1.1f);
        Assert.True(near.amIActive());
        Assert.False(farther.amIActive());
        Scene.Run(1);
        Assert.True(farther.amIActive());
        Scene.Run(3);
        Assert.False(outside.amIActive());
        // Once the spread is over, no coroutine owned by an EnemyAI may still be running.
        Assert.DoesNotContain(Host.routines, r => r.owner is EnemyAI);

        // ActivateEnemy wakes every object in its list when damaged, whatever its distance, which
        // is how outside finally wakes.
        ActivateEnemy alarm = Scene.Make("Alarm", Vector3.zero).AddComponent<ActivateEnemy>();
        alarm.enemy = new[] { outside.gameObject };
        alarm.SendMessage("ApplyDamage", 10f);
        Assert.True(outside.amIActive());
    }

    [Fact]
    public void AnActiveEnemyRunsToThePlayerAndStopsAtAttackDistanceButNotBeyondListenDistance()
    {
        // Far sits 175 units from the player, beyond the listen distance of 100, so it must stay
        // put and log why.
        Transform player = Scene.Player(new Vector3(0, 0, 25)).transform;
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, player);
        EnemyAI far = Scene.Enemy("Far", new Vector3(0, 0, 200), player);
        Host.Step(Scene.Frame);
        enemy.GotActive();
        far.GotActive();
        Scene.Run(1);
        Assert.Equal("run", Clip(enemy));
        // After 1 s of running from the origin, z lies between 1.5 and 2.1.
        Assert.InRange(enemy.transform.position.z, 1.5f, 2.1f);
        Scene.Run(8);
        // With the player at z=25, the enemy stops at about z=15, 10 units short of the player.
        Assert.InRange(enemy.transform.position.z, 15f, 15.1f);
        Assert.Equal(200, far.transform.position.z);
        Assert.Contains(Host.log, l => l.StartsWith("Can't listen as distance is"));
    }

    [Fact]
    public void AnAttackingEnemyTakesTheFreeCoverPointNearestItselfAndRunsToItsFiringPoint()
    {
        FPSPlayer player = Scene.Player(new Vector3(0, 0, 8));
        Scene.Sound();
        // Point 1 at (7,0,-1) is about 1.41 from the enemy at (6,0,0), point 2 at (6,0,-2) is 2
        // and point 0 is about 7.8, so point 1 is the nearest free point.
        Scene.CoverPoints(new Vector3(0, 0, 5), new Vector3(7, 0, -1), new Vector3(6, 0, -2));
        EnemyAI enemy = Scene.Enemy("Enemy", new Vector3(6, 0, 0), player.transform);
        Host.Step(Scene.Frame);
        CoverPoint[] points = EnemiesCoverPointsManager.instance.allPoints;
        points[2].occupied = true;
        enemy.GotActive();
        Until(() => enemy.GetComponent<EnemyCover>().coverStatus == CoverStatus.Fire);
        Assert.True(points[1].occupied);
        Assert.False(points[0].occupied);
        Scene.Run(0.5f);
        // The firing point sits 1 unit in +z from cover point (7,0,-1), toward the player.
        Assert.True(Near(enemy.transform.position, new Vector3(7, 0, 0)));
        points[2].occupied = false;
        // From (6,0,-3), point 2 is 1 unit away and point 1 about 2.24, so a new search switches
        // to point 2 and releases point 1.
        enemy.transform.position = new Vector3(6, 0, -3);
        enemy.GetComponent<EnemyCover>().FindAndHideUnderCover();
        Scene.Run(2);
        Assert.True(points[2].occupied && !points[1].occupied);
        Assert.True(Near(enemy.transform.position, new Vector3(6, 0, -1)));
    }

    [Fact]
    public void WithNoFreeCoverPointTheEnemyKeepsSearchingAndTakesTheFirstThatFrees()
    {
        FPSPlayer player = Scene.Player(new Vector3(0, 0, 8));
        Scene.Sound();
        Scene.CoverPoints(new Vector3(-4, 0, 0), new Vector3(4, 0, 0));
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, player.transform);
        Host.Step(Scene.Frame);
        CoverPoint[] points = EnemiesCoverPointsManager.instance.allPoints;
        // With every point taken, the search has to log and leave coverStatus at None instead of
        // picking an occupied point.
        points[0].occupied = points[1].occupied = true;
        enemy.GotActive();
        Scene.Run(1);
        Assert.Contains("No Cover Point Found!Cover points", Host.log);
        Assert.Equal(CoverStatus.None, enemy.GetComponent<EnemyCover>().coverStatus);
        // The search keeps repeating, so freeing point 1 is enough for the enemy to take it
        // without another GotActive.
        points[1].occupied = false;
        Until(() => enemy.GetComponent<EnemyCover>().coverStatus == CoverStatus.Fire);
        Assert.True(points[1].occupied);

        // The second half uses an empty point list. The player 8 units ahead is within sight, so
        // the enemy wakes on its own and the search logs the same message.
        Host.Clear();
        Scene.CoverPoints();
        enemy = Scene.Enemy("Enemy", Vector3.zero, Scene.Player(new Vector3(0, 0, 8)).transform);
        Scene.Run(1);
        Assert.True(enemy.amIActive());
        Assert.Contains("No Cover Point Found!Cover points", Host.log);
    }

    [Fact]
    public void AtItsFiringPointTheEnemyShootsThePlayerOneShotADelayThenReloadsUnderCover()
    {
        FPSPlayer player = Scene.Player(new Vector3(0, 0, 8));
        Scene.Sound();
        Scene.CoverPoints(new Vector3(6, 0, -1));
        EnemyAI enemy = Scene.Enemy("Enemy", new Vector3(6, 0, -3), player.transform);
        EnemyAttack attack = enemy.GetComponent<EnemyAttack>();
        // A two-bullet clip makes the reload cycle quick to reach, and a damage of 10 lets each
        // hit show as exactly 10 hit points.
        attack.bulletsLeft = attack.bulletsPerClip = 2;
        attack.damage = 10;
        Host.Step(Scene.Frame);
        enemy.GotActive();
        Until(() => enemy.GetComponent<EnemyCover>().coverStatus == CoverStatus.Fire);
        // For 0.7 s after reaching Fire, the enemy plays "fire" but has not hit yet. The next
        // Until allows 0.2 s, so the first shot lands between about 0.7 and 0.9 s.
        Scene.Run(0.7f);
        Assert.Equal(100, player.hitPoints);
        Assert.Equal("fire", Clip(enemy));
        Until(() => player.hitPoints == 90, 0.2f);
        // A shot shows the muzzle flash, emits one tracer particle and plays the fire sound, and
        // the flash is gone again 0.15 s later.
        Assert.True(attack.muzzle.activeSelf);
        Assert.Equal(1, attack.bulletTracer.emitted);
        Assert.Contains(Host.log, l => l.StartsWith("PlayClipAtPoint fire"));
        Scene.Run(0.15f);
        Assert.False(attack.muzzle.activeSelf);
        // While firing, the enemy turns to face the player to within 3 degrees.
        Assert.True(Vector3.Angle(enemy.transform.forward, player.transform.position - enemy.transform.position) < 3);

        // An empty clip sends the enemy back to Safe cover, where it plays "reload".
        Until(() => attack.bulletsLeft == 0);
        Until(() => enemy.GetComponent<EnemyCover>().coverStatus == CoverStatus.Safe);
        Host.Step(Scene.Frame);
        Assert.Equal("reload", Clip(enemy));
        // Reload takes between 1.3 and 1.6 s. The clip count stays 0 until the end and then
        // refills to bulletsPerClip, 2 here.
        Scene.Run(1.3f);
        Assert.Equal("reload", Clip(enemy));
        Assert.Equal(0, attack.bulletsLeft);
        Scene.Run(0.3f);
        Assert.Equal(2, attack.bulletsLeft);
        Until(() => enemy.GetComponent<EnemyCover>().coverStatus == CoverStatus.Fire);
    }

    [Fact]
    public void ABarrelInTheLineOfFireIsDestroyedAndTheEnemyFiresAgain()
    {
        FPSPlayer player = Scene.Player(new Vector3(0, 0, 8));
        Scene.Sound();
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, player.transform);
        // The barrel's child cube at z=4.1 sits on the line from the enemy to the player at z=8.
        GameObject barrel = Scene.Make("Barrel", new Vector3(0, 1, 4.1f));
        Scene.Box(Scene.Make("Cube", barrel.transform.position, barrel.transform), Vector3.one);
        Host.Step(Scene.Frame);
        enemy.enemyAttack.FireOneShot();
        Host.Step(Scene.Frame);
        // Assert.False on a GameObject is true once Unity has destroyed it. One FireOneShot call
        // destroys the barrel, and the hit points and bullet count afterwards show the player was
        // hit too.
        Assert.False(barrel);
        Assert.Equal(40, player.hitPoints);
        Assert.Equal(28, enemy.enemyAttack.bulletsLeft);
    }

    [Fact]
    public void ParticleCollisionIsLogged()
    {
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, Scene.Player(new Vector3(0, 0, -50)).transform);
        Host.Step(Scene.Frame);
        // OnParticleCollision is expected to log "Collision" as its latest entry.
        enemy.SendMessage("OnParticleCollision");
        Assert.Equal("Collision", Host.log.Last());
    }
}
