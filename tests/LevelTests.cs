/*
 * Tests the level pieces (player entrance, zombie spawner, enemy death, distance-based enemy
 * culling, HUD text and the GameManager kill counts) by building objects, stepping frames and
 * asserting on positions, activity, Text values and GameManager's static fields. Those static
 * fields carry over between tests, so each test that reads them sets them first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void PlayerEntranceWalksToPointBAtItsSpeedAndStopsOnIt()
    {
        FPSPlayer player = Scene.Player(Vector3.zero);
        PlayerEntrance entrance = player.gameObject.AddComponent<PlayerEntrance>();
        entrance.speed = 4;
        entrance.pointB = Scene.Make("Point B", new Vector3(0, 0, 6)).transform;
        // At speed 4, one second moves the player to z=4 (checked to 2 decimals), and the second
        // second stops it on point B at 6 rather than going on to 8.
        Scene.Run(1);
        Assert.Equal(4, player.transform.position.z, 2);
        Scene.Run(1);
        Assert.Equal(6, player.transform.position.z);
    }

    [Fact]
    public void TheSpawnerMakesItsCountOfZombiesAtItsPosition()
    {
        Instantiate spawner = Scene.Make("Spawner", new Vector3(5, 0, 5)).AddComponent<Instantiate>();
        spawner._zombie = Scene.Make("Zombie", Vector3.zero).transform;
        spawner._Instantiate_Zombies = 3;
        Host.Step(Scene.Frame);
        // The template zombie sits at the origin, so counting only objects at x=5 counts the three
        // spawned copies and not the template.
        Assert.Equal(3, Host.objects.Count(g => g.name == "Zombie" && g.transform.position.x == 5));
    }

    [Fact]
    public void TheSecondShotKillsTheEnemyWhichDropsItsGunCountsAsAKillAndFreesItsCover()
    {
        Scene.CoverPoints(new Vector3(2, 0, 0));
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, Scene.Player(new Vector3(0, 0, -30)).transform);
        ThrowWeapon thrower = enemy.GetComponent<ThrowWeapon>();
        Host.Step(Scene.Frame);
        GameManager._enemiesKilled = 0;
        GameManager._enemiesToBeKilled = 3;
        // The enemy is given cover point 0 so the test can check that death frees it.
        enemy.GetComponent<EnemyCover>().SetCoverPoint(0);
        enemy.SendMessage("ApplyDamage", 60f);
        Assert.Equal("hit1", Clip(enemy));
        // Two hits of 60 kill it; the third hit lands on a dead enemy and must not count as a
        // second kill. That is why _enemiesKilled ends at 1 and _enemiesToBeKilled drops only from
        // 3 to 2.
        enemy.SendMessage("ApplyDamage", 60f);
        enemy.SendMessage("ApplyDamage", 60f);
        Assert.Equal("die", Clip(enemy));
        Assert.Equal(1, GameManager._enemiesKilled);
        Assert.Equal(2, GameManager._enemiesToBeKilled);
        Assert.False(EnemiesCoverPointsManager.instance.allPoints[0].occupied);
        Assert.False(enemy.colliderss.activeSelf);
        // A dead enemy can't be woken, and its nav agent no longer moves it.
        enemy.GotActive();
        Assert.False(enemy.amIActive());
        enemy.navMeshAgent.SetDestination(new Vector3(5, 0, 0));
        Host.Step(Scene.Frame);
        Assert.Equal(0, enemy.transform.position.x);

        GameObject gun = Host.objects.Single(g => g.name == "Dropped gun" && g.activeSelf);
        Assert.True(Near(gun.transform.position, enemy.transform.position));
        // The dropped gun starts at the enemy's position with a speed of 8 (to 3 decimals), and it
        // is destroyed within 30 s.
        Assert.Equal(8, gun.GetComponent<Rigidbody>().velocity.magnitude, 3);
        // Dropping hides the held weapon and shows otherObject and wireless.
        Assert.False(thrower.disableWeapon.activeSelf);
        Assert.True(thrower.otherObject.activeSelf && thrower.wireless.activeSelf);
        Scene.Run(30);
        Assert.False(gun);
    }

    [Fact]
    public void IdleEnemiesShowOnlyNearThePlayerAndTheDeadComeBackWhenThePlayerIsFar()
    {
        Transform player = Scene.Player(new Vector3(0, 0, 50)).transform;
        EnemyAI enemy = Scene.Enemy("Enemy", Vector3.zero, player);
        // The controller shows and hides the enemy's parent, not the enemy itself.
        GameObject entry = enemy.transform.parent.gameObject;
        Scene.Make("Controller", Vector3.zero).AddComponent<EnemiesController>().enemies = new[] { entry };
        Host.Step(Scene.Frame);
        // At 150 units an idle enemy is hidden, and at 50 it is shown again.
        player.position = new Vector3(0, 0, 150);
        Host.Step(Scene.Frame);
        Assert.False(entry.activeSelf);
        player.position = new Vector3(0, 0, 50);
        Host.Step(Scene.Frame);
        Assert.True(entry.activeSelf);
        // An active enemy stays shown even when the player is 150 units away.
        enemy.GotActive();
        player.position = new Vector3(0, 0, 150);
        Host.Step(Scene.Frame);
        Assert.True(entry.activeSelf);

        player.position = new Vector3(0, 0, 50);
        // The enemy is moved and turned before it dies, so the later asserts prove its position
        // and rotation are reset on respawn.
        enemy.transform.position = new Vector3(3, 0, 3);
        enemy.transform.eulerAngles = new Vector3(0, 90, 0);
        enemy.SendMessage("ApplyDamage", 100f);
        // Four seconds after death the entry is hidden, and it comes back only once the player is
        // far away.
        Scene.Run(4);
        Assert.False(entry.activeSelf);
        player.position = new Vector3(0, 0, 150);
        Host.Step(Scene.Frame);
        Assert.True(entry.activeSelf);
        // On respawn the enemy is back at the origin, facing yaw 0, idle, unlocked, inactive, with
        // colliders on, and it can be killed again.
        Assert.True(Near(enemy.transform.position, Vector3.zero));
        Assert.Equal(0, enemy.transform.eulerAngles.y, 3);
        Assert.Equal("idle", Clip(enemy));
        Assert.False(enemy.anim.locked);
        Assert.False(enemy.amIActive());
        Assert.True(enemy.colliderss.activeSelf);
        enemy.SendMessage("ApplyDamage", 100f);
        Assert.Equal("die", Clip(enemy));
    }

    [Fact]
    public void TheHudShowsEnemiesLeftAndKilledAndTheGunsBullets()
    {
        GameObject gun = Scene.Make("Gun", Vector3.zero);
        gun.tag = "gun";
        WeaponBehavior weapon = gun.AddComponent<WeaponBehavior>();
        gun.AddComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent = weapon;
        weapon.bulletsLeft = 7;
        weapon.ammo = 21;
        GameObject hud = Scene.Make("HUD", Vector3.zero);
        EnemyText kills = hud.AddComponent<EnemyText>();
        kills.Totl_enemy = hud.AddComponent<Text>();
        kills.Remiang_enemy = Scene.Make("Left", Vector3.zero).AddComponent<Text>();
        bultstext bullets = hud.AddComponent<bultstext>();
        bullets.remaining_bult = Scene.Make("Bullets", Vector3.zero).AddComponent<Text>();
        bullets.Totl_bult = Scene.Make("Ammo", Vector3.zero).AddComponent<Text>();
        // Remiang_enemy shows _enemiesToBeKilled and Totl_enemy shows _enemiesKilled, the reverse
        // of what the names might suggest.
        GameManager._enemiesToBeKilled = 4;
        GameManager._enemiesKilled = 2;
        Host.Step(Scene.Frame);
        Assert.Equal("4", kills.Remiang_enemy.text);
        Assert.Equal("2", kills.Totl_enemy.text);
        Assert.Equal("7", bullets.remaining_bult.text);
        Assert.Equal("21", bullets.Totl_bult.text);
        // The gun object is tagged "gun" and carries the PlayerWeapons that the enemy HUD ends up
        // referencing.
        Assert.Same(gun.GetComponent<PlayerWeapons>(), kills._plyweapons);
    }

    [Fact]
    public void TheLevelStartsWithNoKillsAndTheNextGroupShowsAtTheFifthKill()
    {
        // Nonzero starting values prove that the GameManager resets the kill count and both flags
        // on its first frame.
        GameManager._enemiesKilled = 9;
        GameManager._PlayCOtrol = GameManager._levelload = true;
        Scene.Make("Game manager", Vector3.zero).AddComponent<GameManager>();
        enemysecltion2n next = Scene.Make("Next", Vector3.zero).AddComponent<enemysecltion2n>();
        next.enemies = Scene.Make("Group", Vector3.zero);
        next.enemies.SetActive(false);
        Host.Step(Scene.Frame);
        Assert.Equal(0, GameManager._enemiesKilled);
        Assert.False(GameManager._PlayCOtrol || GameManager._levelload);
        GameManager._enemiesKilled = 4;
        Host.Step(Scene.Frame);
        Assert.False(next.enemies.activeSelf);
        // The next group stays hidden at 4 kills and shows at 5.
        GameManager._enemiesKilled = 5;
        Host.Step(Scene.Frame);
        Assert.True(next.enemies.activeSelf);
    }
}
