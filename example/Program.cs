using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: runs the main menu, then builds a level and steps about 45 seconds of it, printing what
/// the scripts log and, each second, the enemies, the player and the HUD.
/// </summary>
static class Program
{
    static void Main()
    {
        Menu();
        Host.Clear();
        Level();
    }

    static void Menu()
    {
        Console.WriteLine("== Main menu");
        Playmenue menu = Scene.Menu();
        Image sound = menu.menuButtons.transform.GetChild(0).GetComponent<Image>();
        Action show = () => Console.WriteLine("buttons " + menu.menuButtons.activeSelf + ", quit dialog " + menu.quitDialog.activeSelf
            + ", level screen " + menu._levelscreen.activeSelf + ", sound sprite " + sound.sprite.name + ", paused " + AudioListener.pause);
        Scene.Run(0.2f);
        show();
        foreach (string step in new[] { "Back", "Back", "Sound", "Play", "Back" })
        {
            Console.WriteLine("-- " + step);
            if (step == "Back") Host.keys.Add(KeyCode.Escape);
            if (step == "Sound") menu.SoundButtonClick();
            if (step == "Play") menu.PlayButtonClick();
            Scene.Run(Scene.Frame);
            show();
        }
        menu.share();
        menu.rateus();
    }

    static void Level()
    {
        Console.WriteLine("== Level");
        FPSPlayer player = Scene.Player(new Vector3(0, 0, 30));
        PlayerEntrance entrance = player.gameObject.AddComponent<PlayerEntrance>();
        entrance.speed = 3;
        entrance.pointB = Scene.Make("Point B", new Vector3(0, 0, 8)).transform;
        player.gameObject.AddComponent<Pickable>();
        Scene.Make("Game manager", Vector3.zero).AddComponent<GameManager>();
        GameManager._enemiesToBeKilled = 2;
        Instantiate spawner = Scene.Make("Zombie spawner", new Vector3(-40, 0, 40)).AddComponent<Instantiate>();
        spawner._zombie = Scene.Make("Zombie", new Vector3(-60, 0, 60)).transform;
        spawner._Instantiate_Zombies = 3;
        Scene.Box(Scene.Make("Wall", new Vector3(-2, 1, 6)), new Vector3(3, 4, 0.5f));
        Scene.CoverPoints(new Vector3(-4, 0, -1), new Vector3(5, 0, -1));
        Scene.Sound();

        EnemyAI first = Scene.Enemy("Enemy 1", Vector3.zero, player.transform, new Vector3(3, 0, 0), new Vector3(3, 0, 4), new Vector3(-3, 0, 4));
        EnemyAI second = Scene.Enemy("Enemy 2", new Vector3(0, 0, -12), player.transform);
        foreach (EnemyAI enemy in new[] { first, second })
        {
            enemy.GetComponent<EnemyAttack>().bulletsPerClip = enemy.GetComponent<EnemyAttack>().bulletsLeft = 3;
            enemy.GetComponent<EnemyAttack>().damage = 10;
        }
        EnemiesController controller = Scene.Make("Enemies controller", Vector3.zero).AddComponent<EnemiesController>();
        controller.enemies = new[] { first.transform.parent.gameObject, second.transform.parent.gameObject };
        controller.respawnDistance = 40;

        GameObject gun = Scene.Make("Gun", Vector3.zero);
        gun.tag = "gun";
        PlayerWeapons weapons = gun.AddComponent<PlayerWeapons>();
        weapons.CurrentWeaponBehaviorComponent = gun.AddComponent<WeaponBehavior>();
        weapons.CurrentWeaponBehaviorComponent.bulletsLeft = 30;
        weapons.CurrentWeaponBehaviorComponent.ammo = 90;
        GameObject hud = Scene.Make("HUD", Vector3.zero);
        EnemyText kills = hud.AddComponent<EnemyText>();
        kills.Totl_enemy = Scene.Make("Killed", Vector3.zero, hud.transform).AddComponent<Text>();
        kills.Remiang_enemy = Scene.Make("Left", Vector3.zero, hud.transform).AddComponent<Text>();
        bultstext bullets = hud.AddComponent<bultstext>();
        bullets.remaining_bult = Scene.Make("Bullets", Vector3.zero, hud.transform).AddComponent<Text>();
        bullets.Totl_bult = Scene.Make("Ammo", Vector3.zero, hud.transform).AddComponent<Text>();
        enemysecltion2n nextGroup = hud.AddComponent<enemysecltion2n>();
        nextGroup.enemies = Scene.Make("Next group", new Vector3(0, 0, -60));
        nextGroup.enemies.SetActive(false);

        Action report = () => Console.WriteLine(string.Format("t={0:F0} {1} | {2} | player {3} hp {4} | HUD killed {5} left {6} bullets {7}/{8}",
            Time.time, Describe(first), Describe(second), player.transform.position, player.hitPoints,
            kills.Totl_enemy.text, kills.Remiang_enemy.text, bullets.remaining_bult.text, bullets.Totl_bult.text));

        Scene.Run(22, report);
        Console.WriteLine("-- the player shoots Enemy 1");
        for (int shot = 0; shot < 2; shot++)
        {
            first.SendMessage("ApplyDamage", 60f);
            first.SendMessage("OnParticleCollision");
            Console.WriteLine("Enemy 1 hit: " + first.GetComponent<Animation>().playing + ", health " + first.GetComponent<EnemyHealth>().health);
            Scene.Run(1, report);
        }
        GameObject dropped = GameObject.FindGameObjectWithTag("weapon");
        Console.WriteLine("dropped gun at " + dropped.transform.position + ", velocity " + dropped.GetComponent<Rigidbody>().velocity);
        Console.WriteLine("-- an item is pickable; the pick-up button is touched");
        player.pickableitem = true;
        Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(0.7f * Screen.width, 0.4f * Screen.height), phase = TouchPhase.Began } };
        Scene.Run(Scene.Frame);
        Input.touches = new Touch[0];
        Console.WriteLine("useHold " + player.InputComponent.useHold);
        Console.WriteLine("-- the player walks away");
        entrance.speed = 8;
        entrance.pointB.position = new Vector3(0, 0, 60);
        Scene.Run(10, report);
    }

    static string Describe(EnemyAI enemy)
    {
        if (!enemy.gameObject.activeInHierarchy) return enemy.name + " hidden";
        return enemy.name + " " + enemy.transform.position + " " + enemy.GetComponent<Animation>().playing
            + (enemy.amIActive() ? " active " : " ") + enemy.GetComponent<EnemyCover>().coverStatus + " bullets " + enemy.enemyAttack.bulletsLeft;
    }
}
