/*
 * Plays the example's scenes by feeding command strings to Program.Start and Program.Run, then
 * checks the results through static lists, the UI singleton and whatever the game wrote to the
 * console. Play loads a scene and runs the opening commands in order. Run continues the same scene
 * after intermediate assertions. Select builds a click at a trooper's current position, so the
 * trooper can be reselected after it has moved. Sounds are checked as "♪ name" entries in the
 * captured output.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Each test plays one of the example's scenes with the example's own commands, then reads the scripts.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test's capture starts empty and
    /// only holds that test's output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
    }

    /// <summary>
    /// Order matters: the first click on a trooper selects it, and later clicks and presses add
    /// orders to that trooper's queue.
    /// </summary>
    static void Play(string scene, params string[] commands)
    {
        Program.Start(scene);
        Run(commands);
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>
    /// List.Find returns null when no trooper has the nick, so the callers that read transform
    /// would then throw.
    /// </summary>
    static Trooper Get(string nick)
    {
        return Trooper.trooperList.Find(t => t.nick == nick);
    }

    static string State(GameObject g)
    {
        return g.GetComponent<Animator>().state;
    }

    /// <summary>
    /// Invariant formatting keeps '.' as the decimal separator whatever the culture, so a trooper
    /// at x 10.25, z -3 gives "click 10.25 -3" and not "10,25". The position is read at call time,
    /// after any walking.
    /// </summary>
    static string Select(string nick)
    {
        return FormattableString.Invariant($"click {Get(nick).transform.position.x} {Get(nick).transform.position.z}");
    }

    static GameObject Alien { get { return GameObject.Find("alien"); } }

    /// <summary>
    /// Counts the instantiated "node" copies. In these tests there is one per queued order.
    /// </summary>
    static int Nodes { get { return SceneManager.objects.FindAll(g => g.name == "node(Clone)").Count; } }

    [Fact]
    public void MenuStartsTheLevelAndExitQuits()
    {
        Play("menu", "press _Start");
        Assert.Equal("level", SceneManager.activeScene);
        // Replays the menu, so Exit is pressed on a freshly loaded menu and not on the level.
        Play("menu", "press Exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ClickSelectsOneTrooperAtATime()
    {
        // The second click lands on Teodor, but Rambo stays selected. While a trooper is selected,
        // a click on another trooper queues an order (HELP in the next test) instead of switching
        // the selection.
        Play("level", "click 0 0", "click 2 0");
        Assert.True(Get("Rambo").selectionCircle.activeSelf);
        Assert.False(Get("Teodor").selectionCircle.activeSelf);
        Assert.Equal("Rambo", UI._UI.nick.text);
        Assert.Equal("Rambo_face", UI._UI.face.sprite.name);
        Assert.Equal("trooperPanelShow", State(UI._UI.trooperPanel));
        Assert.False(UI._UI.nowifi.activeSelf);
        Assert.Contains("♪ radio_open", output.ToString());
    }

    // A click over the UI (press StopAll) queues nothing; right clicks undo, then close the panel.
    [Fact]
    public void ClicksQueueOrdersByWhatTheyHit()
    {
        Play("level", "click 0 0", "click 2 0", "click 3 4", "click 25 20", "click 10 10", "press StopAll");
        // (?s) lets '.' cross newlines, so the five ADD lines must appear in exactly this order:
        // select, trooper, antenna, alien, ground.
        Assert.Matches("(?s)ADD : NEW.*ADD : HELP.*ADD : REPAIR.*ADD : ATTACK.*ADD : GO", output.ToString());
        Assert.Equal(5, Nodes);
        // Right clicks remove the newest order first, so GO goes first.
        Run("rclick");
        Assert.Contains("REMOVE : GO", output.ToString());
        Assert.Equal(4, Nodes);
        // Four clicks empty the remaining queue. The fifth, on an empty queue, hides the panel and
        // clears the selection.
        Run("rclick", "rclick", "rclick", "rclick", "rclick");
        Assert.Equal(0, Nodes);
        Assert.Equal("trooperPanelHidde", State(UI._UI.trooperPanel));
        Assert.False(Get("Rambo").selectionCircle.activeSelf);
    }

    [Fact]
    public void OnlineTrooperWalksItsOrdersAndWaitsOnSite()
    {
        // GO turns the queued nodes into orders and removes them, so none are left.
        Play("level", "click 0 0", "click 10 0", "press GO");
        Assert.Equal(0, Nodes);
        Assert.Equal("trooperPanelHidde", State(UI._UI.trooperPanel));
        Assert.Contains("♪ yes_sir", output.ToString());
        Run("wait 4");
        // A precision of 1 compares after rounding to one decimal place, which allows for small
        // stopping errors.
        Assert.Equal(10, Get("Rambo").transform.position.x, 1);
        Assert.Equal("troopers_walk", State(Get("Rambo").model));
        Run("wait 2");
        Assert.Equal("troopers_idle", State(Get("Rambo").model));
    }

    [Fact]
    public void StopStopAllAndCancel()
    {
        Play("level", "click 0 0", "click 20 0", "press GO", "click 2 0", "click 20 -4", "press GO", "wait 1");
        // Rambo has moved after a second of walking, so he is reselected where he is now.
        Run(Select("Rambo"), "press Stop");
        Vector3 rambo = Get("Rambo").transform.position;
        Run("press StopAll");
        Vector3 teodor = Get("Teodor").transform.position;
        // Nori is selected and given a ground order, and Cancel drops it. Nori stays at x 4 with
        // no nodes and no selection.
        Run("click 4 0", "click 10 10", "press Cancel", "wait 1");
        Assert.Equal(rambo, Get("Rambo").transform.position);
        // This proves Teodor had already left x 2 before StopAll, so the next assert checks a real
        // stop and not a trooper that never moved.
        Assert.NotEqual(2, teodor.x);
        Assert.Equal(teodor, Get("Teodor").transform.position);
        Assert.Equal(4, Get("Nori").transform.position.x);
        Assert.Equal(0, Nodes);
        Assert.False(Get("Nori").selectionCircle.activeSelf);
    }

    [Fact]
    public void AntennaAreaAndRadioTrooperKeepTroopersOnline()
    {
        Play("level");
        Assert.Equal(new[] { true, true, true, true }, Program.online.ToArray());
        Assert.Equal(1, GameObject.Find("antenna2").GetComponent<Antenna>().area.localScale.x);
        // Rambo walks to (-20,0) and the trooper at (6,0) walks to (6,-20). After 7 seconds only
        // the first entry has gone offline.
        Run("click 0 0", "click -20 0", "press GO", "click 6 0", "click 6 -20", "press GO", "wait 7");
        Assert.Equal(new[] { false, true, true, true }, Program.online.ToArray());
    }

    // Job 13's win too: the engineer repairs antenna2, which wins and calls the alien.
    [Fact]
    public void EngineerRepairsAntennaAndWins()
    {
        Play("level", "click 2 0", "click 30 0", "press GO", "wait 19");
        Antenna antenna = GameObject.Find("antenna2").GetComponent<Antenna>();
        Assert.True(antenna.active);
        // The count is 2 because one antenna already counts as on at the start (see the next
        // test). Repairing antenna2 adds the second.
        Assert.Equal(2, Antenna.activated);
        Assert.Equal("radio_on", State(antenna.gameObject));
        Assert.Contains("♪ connection", output.ToString());
        // The range shows the area is still growing from its starting scale of 1 after the repair.
        Assert.InRange(antenna.area.localScale.x, 1.1f, 5.9f);
        Assert.Equal(new Vector3(32, 0, 0), Alien.GetComponent<NavMeshAgent>().destination);
        Assert.True(UI._UI.congratulationsPanel.activeSelf);
    }

    [Fact]
    public void RepairingAnAntennaThatIsOnCountsItOnce()
    {
        // The antenna at (3,4) is already on, so repairing it plays the sound but leaves the count
        // at 1 and shows no win panel.
        Play("level", "click 2 0", "click 3 4", "press GO", "wait 12");
        Assert.Contains("♪ connection", output.ToString());
        Assert.Equal(1, Antenna.activated);
        Assert.False(UI._UI.congratulationsPanel.activeSelf);
    }

    [Fact]
    public void MedicHealsAndRevives()
    {
        Play("level");
        Get("Rambo").GetComponent<Health>().Damage(100, new Vector3(0, 0, 0));
        Assert.True(Get("Rambo").die);
        // Nori at (4,0) is sent to the dead Rambo at (0,0).
        Run("click 4 0", "click 0 0", "press GO", "wait 8");
        Assert.False(Get("Rambo").die);
        Assert.Equal(100, Get("Rambo").GetComponent<Health>().health);
        Assert.Equal("troopers_idle", State(Get("Rambo").model));
    }

    [Fact]
    public void AlienPatrolsItsHiddenRoute()
    {
        Play("level", "wait 3.2");
        Transform route = GameObject.Find("route").transform;
        Assert.False(route.GetChild(0).GetComponent<Renderer>().enabled);
        // After 3.2 seconds the alien is near x 34, and after 2.5 seconds more it is near x 26, so
        // it is moving along its route.
        Assert.InRange(Alien.transform.position.x, 33.5f, 35);
        Run("wait 2.5");
        Assert.InRange(Alien.transform.position.x, 25, 27);
    }

    // Job 12 too: each hit alarms, bleeds and sounds; a trooper at 0 health gets Die.
    [Fact]
    public void AlienKillsALoneTrooperAndGoesIdle()
    {
        // Rambo alone walks into the alien at (30,14). The alien wins, drops its route, goes idle
        // and ends with a speed of 3.5.
        Play("level", "click 0 0", "click 30 14", "press GO", "wait 15");
        Assert.True(Get("Rambo").die);
        Assert.Equal("trooper_dead", State(Get("Rambo").model));
        Assert.InRange(Alien.GetComponent<Health>().health, 1, 99);
        Assert.Null(Alien.GetComponent<Enemy>().route);
        Assert.Equal("alien_idle", State(Alien));
        Assert.Equal(3.5f, Alien.GetComponent<NavMeshAgent>().speed);
        Assert.True(SceneManager.objects.FindAll(g => g.name == "blood(Clone)").Count > 1);
        Assert.Contains("♪ alien_hurt", output.ToString());
        Assert.Contains("♪ death", output.ToString());
    }

    [Fact]
    public void SquadShootsTheAlienDead()
    {
        // All four troopers surround the alien at z 12, one x step apart.
        Play("level", "click 0 0", "click 28 12", "press GO", "click 2 0", "click 29 12", "press GO",
            "click 4 0", "click 30 12", "press GO", "click 6 0", "click 31 12", "press GO", "wait 20");
        Assert.Equal(0, Alien.GetComponent<Health>().health);
        Assert.Equal("alien_dead", State(Alien));
        Assert.Null(Alien.GetComponent<Enemy>());
        Assert.True(Alien.GetComponent<NavMeshAgent>().isStopped);
        Assert.All(Trooper.trooperList, t => Assert.False(t.die));
        Assert.NotEqual(Quaternion.identity, Get("Rambo").transform.rotation);
        Assert.NotNull(GameObject.Find("fire(Clone)"));
        Assert.Contains("Alien muere", output.ToString());
        // A repair that calls the dead alien still goes through.
        Run(Select("Teodor"), "click 30 0", "press GO", "wait 15");
        Assert.Equal(2, Antenna.activated);
        Assert.DoesNotContain("NullReferenceException", output.ToString());
    }

    [Fact]
    public void LosingMedicAndEngineerFailsThenRepeatAndExit()
    {
        // Teodor and Nori walk alone to the alien and die, which brings up the failure panel.
        Play("level", "click 2 0", "click 30 14", "press GO", "click 4 0", "click 30 14", "press GO", "wait 20");
        Assert.True(UI._UI.fracasoPanel.activeSelf);
        Run("press Repeat");
        Assert.False(UI._UI.fracasoPanel.activeSelf);
        // Repeat restores the dead Teodor, so the level has been started again.
        Assert.False(Get("Teodor").die);
        Run("press Exit");
        Assert.Equal("menu", SceneManager.activeScene);
    }

    [Fact]
    public void ScrapSoundsAndGoes()
    {
        Play("level", "click 2 0", "click 20 0", "press GO", "wait 5");
        Assert.Contains("♪ scrap", output.ToString());
        Assert.NotNull(GameObject.Find("scrap"));
        Run("wait 2");
        Assert.Null(GameObject.Find("scrap"));
    }

    [Fact]
    public void ShotRepairAndHealPlayTheirSounds()
    {
        Play("level", "click 4 0", "click 6 0", "press GO", "click 2 0", "click 30 0", "press GO",
            "click 0 0", "click 30 14", "press GO", "wait 12");
        Assert.Contains("♪ bandage", output.ToString());
        Assert.Contains("♪ wrench", output.ToString());
        Assert.Contains("♪ shot", output.ToString());
    }

    // Shift-clicks, clicks over the UI and clicks on nothing leave the unit where it was going.
    [Fact]
    public void ClickToMoveSendsTheUnit()
    {
        // Only the first plain click sets the destination. The shift click, the UI press and the
        // far-off click all leave the unit heading to (10,0,5).
        Play("clicktomove", "click 10 5", "click 0 0 shift", "press GO", "click 500 500", "wait 4");
        Assert.Equal(new Vector3(10, 0, 5), GameObject.Find("unit").transform.position);
    }

    [Fact]
    public void OfflineTrooperIgnoresGoAndStop()
    {
        Play("level", "click 0 0", "click 0 -30", "press GO", "wait 5");
        Run(Select("Rambo"));
        Assert.True(UI._UI.nowifi.activeSelf);
        // While Rambo is offline, Stop and the new GO are refused with a static sound. His
        // destination stays at z -30, and after 1 more second he is still between z -25 and -18 on
        // the way there.
        Run("press Stop", Select("Rambo"), "click 10 -10", "press GO", "wait 1");
        Assert.Contains("♪ static", output.ToString());
        Assert.Equal(-30, Get("Rambo").GetComponent<NavMeshAgent>().destination.z);
        Assert.InRange(Get("Rambo").transform.position.z, -25, -18);
    }

    [Fact]
    public void OnlyEngineerRepairsAndOnlyMedicHeals()
    {
        Play("level");
        Get("Teodor").GetComponent<Health>().Damage(100, new Vector3(0, 0, 0));
        // Teodor, the engineer, is dead. Rambo is sent to him and then to antenna2, but Rambo
        // neither heals nor repairs, so the count stays at 1.
        Run("click 0 0", "click 2 0", "click 30 0", "press GO", "wait 26");
        Assert.True(Get("Teodor").die);
        Assert.Equal(1, Antenna.activated);
        Assert.DoesNotContain("Curado", output.ToString());
    }

    [Fact]
    public void UnknownSceneLoadsNothing()
    {
        Play("level");
        // An unknown name leaves the running level and its four troopers in place.
        Play("nowhere");
        Assert.Equal("level", SceneManager.activeScene);
        Assert.Equal(4, Trooper.trooperList.Count);
    }
}
