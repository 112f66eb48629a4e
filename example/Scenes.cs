// The host's part: builds the scenes in code, with the public fields set as Unity's inspector would set them.
// Missing art and sound are blank placeholders: named sprites and clips.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and registers it by name, so a loaded scene gets its objects from the
/// method listed here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene names map to their builders. LoadScene accepts only names in this table and logs an
    /// error for any other name. The frame loop runs the builder after it has removed every object
    /// of the old scene.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["menu"] = Menu;
        SceneManager.scenes["level"] = Level;
        SceneManager.scenes["clicktomove"] = ClickToMove;
    }

    /// <summary>
    /// Each new GameObject adds itself to SceneManager.objects. The position is set before the
    /// parent, and the parent setter keeps the world position, so x and z are world coordinates,
    /// not offsets. For example, a waypoint made at 25, 20 under a route at 30, 20 stores the
    /// offset -5, 0. Every object made here starts at height 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.position = new Vector3(x, 0, z);
        if (parent)
            g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// The radius is in local units and grows with the object's scale on x. The antenna area below
    /// has radius 1 and scale 6, so it reaches 6.
    /// </summary>
    static void Sphere(GameObject g, float radius, bool isTrigger)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = isTrigger;
    }

    /// <summary>
    /// One blank clip for each name, returned as an array because the script fields hold arrays.
    /// </summary>
    static AudioClip[] Clips(params string[] names)
    {
        return Array.ConvertAll(names, n => new AudioClip(n));
    }

    // The ground, a camera looking down on it and the event system.
    static void Ground()
    {
        GameObject ground = Make("ground");
        // The box is 1 high and centred at -0.5, so its top face is at height 0, where the bodies
        // stand. Its 100 by 100 size covers x and z from -50 to 50.
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        GameObject camera = Make("Main Camera");
        // The camera's downward ray starts at height 50, above every collider, so a click finds
        // the topmost non-trigger collider under the pointer.
        camera.transform.position = new Vector3(0, 50, 0);
        camera.AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
    }

    static void Menu()
    {
        // The menu has no camera, so a click there casts no ray and only the pressed buttons reach
        // Menu.
        Make("Menu").AddComponent<Menu>();
    }

    static void ClickToMove()
    {
        Ground();
        GameObject unit = Make("unit");
        unit.AddComponent<NavMeshAgent>();
        unit.AddComponent<ClickToMove>();
    }

    static void Level()
    {
        Ground();
        // The UI comes first: its Awake clears the lists that troopers and antennas fill.
        GameObject uiObject = Make("UI");
        UI ui = uiObject.AddComponent<UI>();
        uiObject.AddComponent<AudioSource>();
        ui.yesSir = Clips("yes_sir");
        ui.radioOpen = new AudioClip("radio_open");
        ui.estatica = new AudioClip("static");
        ui.botones = Clips("button");
        ui.congratulationsPanel = Make("congratulationsPanel");
        ui.fracasoPanel = Make("fracasoPanel");
        ui.nowifi = Make("nowifi");
        // Find skips inactive objects, so nowifi cannot be found by name until it is shown.
        ui.nowifi.SetActive(false);
        ui.trooperPanel = Make("trooperPanel");
        ui.trooperPanel.AddComponent<Animator>();
        ui.face = Make("face").AddComponent<Image>();
        ui.nick = Make("nick").AddComponent<Text>();
        // Instantiate copies only the name, tag and place, so each order node becomes a bare
        // object named "node(Clone)", which Print counts.
        ui.nodePrefab = Make("node");
        ui.nodeSprite = new[] { new Sprite("node") };
        // One blood and one fire object are shared by all the troopers and the alien.
        GameObject blood = Make("blood"), fire = Make("fire");

        MakeTrooper("Rambo", Trooper.Trooper_type.soldier, 0, blood, fire);
        MakeTrooper("Teodor", Trooper.Trooper_type.engineer, 2, blood, fire);
        MakeTrooper("Nori", Trooper.Trooper_type.medic, 4, blood, fire);
        Trooper radio = MakeTrooper("Pikk", Trooper.Trooper_type.radio, 6, blood, fire);
        // The area is parented to the radio trooper so that it moves with him. It is a trigger
        // with a world radius of 4.
        GameObject radioArea = Make("area", 6, 0, radio.gameObject);
        Sphere(radioArea, 4, true);
        radioArea.AddComponent<AntennaArea>();

        GameObject route = Make("route", 30, 20);
        route.AddComponent<Route>();
        // The waypoints become the route's children in this order. The alien starts on the first
        // one.
        Make("waypoint", 25, 20, route).AddComponent<Renderer>();
        Make("waypoint", 35, 20, route).AddComponent<Renderer>();
        GameObject alien = Body("alien", 25, 20, "enemy", "alien_hurt", "alien_death", blood);
        alien.AddComponent<Animator>();
        alien.AddComponent<Enemy>().route = route.transform;
        // Overlap adds both radii, so the alien sees a trooper within 5 + 0.5 = 5.5. At the start
        // the nearest trooper, Pikk at 6, 0, is about 27.6 away.
        Sight(alien, 5, "trooper");

        // antenna1's area reaches 6 + 0.5 from 3, 4. That covers all four troopers at the start;
        // Pikk, the farthest, is 5 away.
        MakeAntenna("antenna1", 3, 4, true, alien);
        MakeAntenna("antenna2", 30, 0, false, alien);

        GameObject scrap = Make("scrap", 15, 0);
        Sphere(scrap, 0.5f, true);
        scrap.AddComponent<AudioSource>().clip = new AudioClip("scrap");
        // The scrap is a small trigger at 15, 0 that plays its clip through its own AudioSource.
        scrap.AddComponent<Chatarra>();
    }

    // A living body: a collider, Health, a NavMeshAgent and an AudioSource.
    static GameObject Body(string name, float x, float z, string tag, string hurt, string death, GameObject blood)
    {
        // The tag is what Vision compares with its targetTag. The non-trigger sphere lets a
        // click's raycast stop on the body.
        GameObject g = Make(name, x, z, null, tag);
        Sphere(g, 0.5f, false);
        Health health = g.AddComponent<Health>();
        health.herido = Clips(hurt);
        health.muerte = Clips(death);
        health.bloodPrefab = blood;
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<AudioSource>();
        return g;
    }

    static void Sight(GameObject g, float radius, string targetTag)
    {
        // The sight sphere sits at its owner's position, so its offset is zero and it follows the
        // owner.
        GameObject sight = Make("vision", g.transform.position.x, g.transform.position.z, g);
        Sphere(sight, radius, true);
        sight.AddComponent<Vision>().targetTag = targetTag;
    }

    static Trooper MakeTrooper(string nick, Trooper.Trooper_type type, float x, GameObject blood, GameObject fire)
    {
        GameObject g = Body(nick, x, 0, "trooper", "hurt", "death", blood);
        Trooper t = g.AddComponent<Trooper>();
        t.type = type;
        t.nick = nick;
        t.face = new Sprite(nick + "_face");
        t.firePrefab = fire;
        // The Animator sits on the model, and Play sends each event method to the model's object.
        // That object also carries SoundEvents and the AudioSource, so the shot, repair and heal
        // sounds are received there.
        t.model = Make("model", x, 0, g);
        Animator animator = t.model.AddComponent<Animator>();
        // The shoot state lasts 0.5 s; every other state falls back to 1 s.
        animator.clipLength["shoopers_shoot"] = 0.5f;
        animator.events["shoopers_shoot"] = "DisparoSound";
        animator.events["troopers_repair"] = "RepairSound";
        animator.events["troopers_heal"] = "CurarSound";
        SoundEvents sounds = t.model.AddComponent<SoundEvents>();
        sounds.disparos = Clips("shot");
        sounds.arreglar = Clips("wrench");
        sounds.curar = Clips("bandage");
        t.model.AddComponent<AudioSource>();
        t.selectionCircle = Make("selectionCircle", x, 0, g);
        t.firePosition = Make("firePosition", x, 0, g).transform;
        // A trooper sees targets tagged enemy within 8 + 0.5.
        Sight(g, 8, "enemy");
        return t;
    }

    static void MakeAntenna(string name, float x, float z, bool active, GameObject alien)
    {
        GameObject g = Make(name, x, z, null, "antenna");
        // A non-trigger body, so clicks can hit the antenna.
        Sphere(g, 0.5f, false);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        Antenna antenna = g.AddComponent<Antenna>();
        antenna.active = active;
        antenna.conexion = new AudioClip("connection");
        // The alarm list holds only the alien.
        antenna.enemyAlarm = new[] { alien.transform };
        // The area's scale is the antenna's full radius.
        GameObject area = Make("area", x, z, g);
        // With the radius of 1, the world radius is 6. Print reports this scale on x as the
        // antenna's area.
        area.transform.localScale = new Vector3(6, 6, 6);
        Sphere(area, 1, true);
        area.AddComponent<AntennaArea>();
        antenna.area = area.transform;
    }
}
