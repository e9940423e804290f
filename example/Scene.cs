using System;
using UnityEngine;

/// <summary>
/// The host's part that a scene file would hold: builds the level's objects in code, joined as the
/// scripts expect them, and steps frames.
/// </summary>
public static class Scene
{
    public const float Frame = 1 / 30f;

    public static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.transform.parent = parent;
        return go;
    }

    public static Collider Box(GameObject go, Vector3 size, int layer = 0)
    {
        go.layer = layer;
        Collider box = go.AddComponent<Collider>();
        box.size = size;
        return box;
    }

    public static FPSPlayer Player(Vector3 position)
    {
        GameObject go = Make("Player", position);
        go.tag = "Player";
        Box(go, new Vector3(1, 2, 1));
        FPSPlayer player = go.AddComponent<FPSPlayer>();
        player.InputComponent = go.AddComponent<InputControl>();
        return player;
    }

    // An enemy as the first child of its EnemiesController entry, its collider on layer 13.
    public static EnemyAI Enemy(string name, Vector3 position, Transform player, params Vector3[] wayPoints)
    {
        GameObject go = Make(name, position, Make(name + " entry", position).transform);
        Box(go, new Vector3(1, 2, 1), 13);
        go.AddComponent<Animation>();
        AnimationController anim = go.AddComponent<AnimationController>();
        anim.idle = Clip("idle");
        anim.walk = Clip("walk");
        anim.run = Clip("run");
        anim.fire = Clip("fire");
        anim.reload = Clip("reload");
        anim.hit1 = Clip("hit1");
        anim.die = Clip("die");
        go.AddComponent<NavMeshAgent>();
        EnemyAI ai = go.AddComponent<EnemyAI>();
        ai.Player = player;
        ai.colliderss = Make("Colliders", position, go.transform);
        EnemyPatrol patrol = go.AddComponent<EnemyPatrol>();
        patrol.patrol = true;
        patrol.waypointStayTime = 1;
        patrol.wayPoints = Array.ConvertAll(wayPoints, p => Make("Waypoint", p));
        go.AddComponent<EnemySight>();
        EnemyAttack attack = go.AddComponent<EnemyAttack>();
        attack.Player = player;
        attack.bulletTracer = Make("Tracer", position, go.transform).AddComponent<ParticleEmitter>();
        attack.muzzle = Make("Muzzle", position, go.transform);
        attack.muzzle.SetActive(false);
        attack.fireSound = Clip<AudioClip>("fire");
        go.AddComponent<EnemyCover>();
        go.AddComponent<EnemyHealth>().bodyTime = 3;
        ThrowWeapon thrower = go.AddComponent<ThrowWeapon>();
        thrower.weapon = Make("Dropped gun", Vector3.zero);
        thrower.weapon.tag = "weapon";
        thrower.weapon.AddComponent<Rigidbody>();
        thrower.weapon.SetActive(false);
        thrower.gunInstantiatePoint = go.transform;
        thrower.applyForce = true;
        thrower.disableWeapon = Make("Held gun", position, go.transform);
        thrower.otherObject = Make("Body parts", position, go.transform);
        thrower.otherObject.SetActive(false);
        thrower.wireless = Make("Wireless", position, go.transform);
        thrower.wireless.SetActive(false);
        go.AddComponent<EnemyHit>();
        return ai;
    }

    // A cover point at each position, its safe point one unit behind (-z) and its firing point one
    // unit ahead.
    public static void CoverPoints(params Vector3[] points)
    {
        GameObject manager = Make("Cover points", Vector3.zero);
        Transform all = Make("Points", Vector3.zero, manager.transform).transform;
        foreach (Vector3 p in points)
        {
            Transform point = Make("Cover point", p, all).transform;
            Make("Safe point", p - Vector3.forward, point);
            Make("Firing point", p + Vector3.forward, point);
        }
        manager.AddComponent<EnemiesCoverPointsManager>();
    }

    public static void Sound()
    {
        GameObject go = Make("Sound", Vector3.zero);
        go.AddComponent<AudioSource>();
        go.AddComponent<PlaySound>();
    }

    // The main menu: its screens, and the sound button as menuButtons' child.
    public static Playmenue Menu()
    {
        GameObject canvas = Make("Menu", Vector3.zero);
        Playmenue menu = canvas.AddComponent<Playmenue>();
        menu._levelscreen = Make("Level screen", Vector3.zero, canvas.transform);
        menu.quitDialog = Make("Quit dialog", Vector3.zero, canvas.transform);
        menu.menuButtons = Make("Menu buttons", Vector3.zero, canvas.transform);
        Make("soundOnButton", Vector3.zero, menu.menuButtons.transform).AddComponent<UnityEngine.UI.Image>();
        menu.SoundOn = Clip<Sprite>("SoundOn");
        menu.SoundOff = Clip<Sprite>("SoundOff");
        return menu;
    }

    public static AnimationClip Clip(string name)
    {
        return Clip<AnimationClip>(name);
    }

    public static T Clip<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    // Steps frames for the given seconds, calling each (if any) after every whole second.
    public static void Run(float seconds, Action each = null)
    {
        for (float end = Time.time + seconds - Frame / 2; Time.time < end;)
        {
            float before = Time.time;
            Host.Step(Frame);
            if (each != null && (int)Time.time > (int)before) each();
        }
    }
}
