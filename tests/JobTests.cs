/*
 * Plays the game's scenes as xunit facts. The constructor sends Engine output into a per-test log
 * and starts the host; Run then feeds command lines such as wait, goto and press through Host.Run.
 * The assertions read back logged lines, object states, colours and transforms. Get and Door look
 * objects up by name through Host.Find, so every check depends on scene object names staying as
 * they are. Most tests begin with "wait 9", which IntroWakesThePlayer shows is long enough for the
 * intro to hand control to the active Player.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using FingerSnap;
using MyUtility;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through the host's typed commands; the stand-in's
// state is static, so they run one at a time.
public class JobTests
{
    /// <summary>
    /// Holds every line Engine.Output receives; xunit builds a new instance for each test, so each
    /// test starts with an empty log.
    /// </summary>
    readonly List<string> log = new List<string>();

    public JobTests()
    {
        // Set before Host.Start so that anything printed while starting is captured too.
        Engine.Output = log.Add;
        Host.Start();
    }

    void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    int Logged(string line)
    {
        // The match is on the whole suffix: a line ending "] play Door" counts for "play Door",
        // but one ending "] play Door_Lock" does not.
        return log.Count(l => l.EndsWith("] " + line));
    }

    static T Get<T>(string name)
    {
        // Host.Find returns null for a missing object, as the Assert.Null checks show, so a wrong
        // name fails here with a NullReferenceException.
        return Host.Find(name).GetComponent<T>();
    }

    static FingerSnap.DoorState Door(string name)
    {
        return Get<DoorControl>(name).State;
    }

    [Fact]
    public void IntroWakesThePlayer()
    {
        Run("wait 1");
        Assert.Equal(1, Logged("play Event (loop)"));
        Assert.True(Host.Find("IntroCamera").transform.position.y > 2.9f);
        // During the intro the Player is inactive, then after nine seconds in all it is active and
        // the intro objects are gone.
        Assert.False(Host.Find("Player").activeSelf);
        Run("wait 8");
        Assert.True(Host.Find("Player").activeInHierarchy);
        Assert.True(Host.Find("Set").activeInHierarchy);
        Assert.Null(Host.Find("IntroCamera"));
        Assert.Null(Host.Find("EventPivot"));
        Assert.Null(Host.Find("EventPivot2"));
    }

    [Fact]
    public void SnapSendsTheSonarWaveAndEndsIt()
    {
        Run("wait 9", "goto SonarText");
        Assert.True(Get<Text>("SonarMessage").enabled);
        Run("press Snap");
        Assert.Equal(1, Logged("animator Arm: Snap"));
        // From the press, the sounds and the white flash come by 0.75 s, the sonar is on at 0.85 s
        // and it has ended by 3.35 s, with the wall's material restored.
        Run("wait 0.75");
        Assert.Equal(1, Logged("play Snap"));
        Assert.Equal(1, Logged("play Sensor"));
        Color flash = Get<Image>("ScreenFade").color;
        Assert.True(flash.r == 1 && flash.a > 0.5f);
        Run("wait 0.1");
        Assert.True(Get<ActionController>("Player").IsSonar);
        Assert.Equal("Sonar", Get<Renderer>("Wall").material.name);
        Assert.True(Host.Find("Sonar").transform.localScale.x > 0);
        Run("wait 2.5");
        Assert.False(Get<ActionController>("Player").IsSonar);
        Assert.Equal("Stone", Get<Renderer>("Wall").material.name);
        Assert.Equal(0, Host.Find("Sonar").transform.localScale.x);
    }

    [Fact]
    public void SnapWaitsForTheSonarTextAndForTheLastSnap()
    {
        // A snap before reaching SonarText gives no arm animation; afterwards a press 1 s after an
        // accepted one is ignored, while a press 3.3 s after it is accepted.
        Run("wait 9", "press Snap", "wait 1");
        Assert.Equal(0, Logged("animator Arm: Snap"));
        Run("goto SonarText", "goto Player", "press Snap", "wait 1", "press Snap", "wait 2");
        Assert.Equal(1, Logged("animator Arm: Snap"));
        Run("wait 0.3", "press Snap");
        Assert.Equal(2, Logged("animator Arm: Snap"));
    }

    [Fact]
    public void DoorOpensAndClosesAgain()
    {
        Run("wait 9", "goto Door", "press Action");
        Assert.Equal(1, Logged("play Door"));
        Run("wait 2.1");
        Assert.Equal(FingerSnap.DoorState.Open, Door("Door"));
        // An open door's yaw is expected near 120 degrees.
        Assert.InRange(Host.Find("Door").transform.eulerAngles.y, 119f, 122f);
        Run("press Action", "wait 2.1");
        Assert.Equal(FingerSnap.DoorState.Close, Door("Door"));
        // eulerAngles wraps into 0 to 360, so a closed door may read about 359.9; DeltaAngle turns
        // that into about -0.1 before the one-decimal comparison.
        Assert.Equal(0f, Mathf.DeltaAngle(Host.Find("Door").transform.eulerAngles.y, 0), 1);
    }

    [Fact]
    public void LockedDoorOnlyPlaysTheLockSoundAndItsTextHidesOnLeaving()
    {
        // The door text appears near the locked door and hides again once the player moves to the
        // other door.
        Run("wait 9", "goto LockedDoor", "wait 0.1");
        Assert.True(Get<Text>("DoorText").enabled);
        Run("press Action", "wait 2.1");
        Assert.Equal(1, Logged("play Door_Lock"));
        Assert.Equal(0, Logged("play Door_Wood"));
        Assert.Equal(FingerSnap.DoorState.Lock, Door("LockedDoor"));
        Run("goto Door");
        Assert.False(Get<Text>("DoorText").enabled);
    }

    [Fact]
    public void KeyUnlocksItsDoorBehindThePausedKeyPanel()
    {
        Run("wait 9", "goto Key", "press Action", "wait 1.2");
        Assert.Equal(1, Logged("play GETKEY"));
        Assert.Equal(1, Logged("play ITEMGET"));
        Assert.Null(Host.Find("Key"));
        Assert.Equal(FingerSnap.DoorState.Close, Door("LockedDoor"));
        Assert.True(Get<Pausable>("Pausable").pausing);
        Assert.False(Get<ActionController>("Player").enabled);
        // Compared after rounding to whole units: the key panel's image sits at y 300 while
        // paused.
        Assert.Equal(300, Host.Find("ItemImage").transform.position.y, 0);
        Run("press Action", "wait 1");
        Assert.False(Get<Pausable>("Pausable").pausing);
        Assert.True(Get<ActionController>("Player").enabled);
        Assert.False(Get<Image>("ItemImage").enabled);
        Run("goto LockedDoor", "press Action", "wait 2.1");
        Assert.Equal(FingerSnap.DoorState.Open, Door("LockedDoor"));
    }

    [Fact]
    public void KeysAndDoorsArePairedByIndex()
    {
        Run("wait 9");
        KeyAndDoorManager manager = Get<KeyAndDoorManager>("KeyAndDoorManager");
        // A second door and key are appended at index 1 so that holding secondKey unlocks only
        // secondDoor and leaves LockedDoor at index 0 locked.
        DoorControl secondDoor = new GameObject("SecondDoor").AddComponent<DoorControl>();
        Key secondKey = new GameObject("SecondKey").AddComponent<Key>();
        manager.doors.Add(secondDoor);
        manager.keys.Add(secondKey);
        Run("wait 0.1");
        secondDoor.State = FingerSnap.DoorState.Lock;
        secondKey.State = FingerSnap.KeyState.Hold;
        Run("wait 0.1");
        Assert.Equal(FingerSnap.DoorState.Close, secondDoor.State);
        Assert.Equal(FingerSnap.DoorState.Lock, Door("LockedDoor"));
        Assert.Null(Host.Find("SecondKey"));
        // The held key is destroyed and dropped from the list, leaving only the scene's original
        // key.
        Assert.Equal(new[] { "Key" }, manager.keys.Select(k => k.name));
    }

    [Fact]
    public void GlassBreaksAndGoes()
    {
        Run("wait 9", "goto Glass", "wait 0.1");
        Assert.Null(Host.Find("GlassPlane"));
        // Reaching the glass swaps GlassPlane for a GlassSplit child, and ten seconds later the
        // whole glass is gone.
        Assert.Equal("GlassSplit", Host.Find("Glass").transform.GetChild(0).name);
        Run("wait 10");
        Assert.Null(Host.Find("Glass"));
        Assert.Null(Host.Find("GlassSplit"));
    }

    [Fact]
    public void EnemyThatSeesThePlayerCatchesThem()
    {
        Run("wait 9", "wait 3");
        // Compared as strings because Vector3.ToString rounds to two decimals, so tiny float drift
        // does not fail the check.
        Assert.Equal(new Vector3(0, 3, -60).ToString(), Host.Find("Enemy").transform.position.ToString());
        Run("goto EnemySpot");
        // Polls in 0.1 s steps until the attack is logged, so the test does not depend on exactly
        // how long the enemy's approach takes.
        while (Logged("animator Enemy: Attack") == 0)
        {
            Run("wait 0.1");
        }
        Assert.Equal(1, Logged("stop Event"));
        Assert.Equal(1, Logged("play Attack"));
        Transform camera = Camera.main.transform, face = Host.Find("EnemyFacePoint").transform;
        Run("wait 0.1");
        // A dot product above 0.99 between two unit vectors means the camera points within about
        // 8.1 degrees of the enemy's face, since acos(0.99) is about 8.1 degrees.
        Assert.True(Vector3.Dot(camera.forward, Vector3.Normalize(face.position - camera.position)) > 0.99f);
        Run("wait 0.6");
        Assert.Equal(1, Logged("scene GameOver loaded"));
    }

    [Fact]
    public void StepTrapFadesToGameOver()
    {
        Run("wait 9", "goto Step", "wait 1");
        Assert.Equal(0, Logged("scene GameOver loaded"));
        // One second into the trap's fade the alpha is midway, and the GameOver scene loads by 2.1
        // s.
        Assert.InRange(Get<Image>("ScreenFade").color.a, 0.3f, 0.7f);
        Run("wait 1.1");
        Assert.Equal(1, Logged("scene GameOver loaded"));
    }

    [Fact]
    public void ThreeTuningForksOpenTheirDoor()
    {
        Run("wait 9", "goto SonarText");
        foreach (string fork in new[] { "One", "Two", "Three" })
        {
            Assert.Equal(0, Logged("play KeyJanna"));
            // Waiting 3.3 s before each snap keeps it past the interval that
            // SnapWaitsForTheSonarTextAndForTheLastSnap shows a second snap must wait.
            Run("goto TuningFork " + fork, "wait 3.3", "press Snap", "wait 0.1");
            Assert.True(Get<TuningFork>("TuningFork " + fork).GetIsStart());
        }
        Run("wait 3.3");
        // These snaps near the forks play no Sensor sound, and only the third fork leads to
        // KeyJanna and the open ForkDoor.
        Assert.Equal(0, Logged("play Sensor"));
        Assert.Equal(1, Logged("play KeyJanna"));
        Assert.Equal(FingerSnap.DoorState.Open, Door("ForkDoor"));
    }

    [Fact]
    public void GameOverFadesInThenLeadsToTheTitle()
    {
        // Starts directly in the GameOver scene instead of the scene the constructor began.
        Engine.Begin("GameOver");
        Run("wait 1.1");
        Assert.Equal(1, Get<Image>("YesMan").color.a);
        Assert.True(Get<Text>("GameOverText").color.a < 1);
        Run("wait 1");
        Assert.Equal(1, Get<Text>("GameOverText").color.a);
        Run("wait 4.5");
        // At 6.6 s the screen is mostly faded but Title is not yet loaded; it loads by 7.2 s.
        Assert.Equal(0, Logged("scene Title loaded"));
        Assert.True(Get<Image>("ScreenFade").color.a > 0.7f);
        Run("wait 0.6");
        Assert.Equal(1, Logged("scene Title loaded"));
    }

    [Fact]
    public void EscapeQuitsAndTheCursorIsConfined()
    {
        Run("wait 0.1");
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Run("press Escape");
        Assert.Equal(1, Logged("quit"));
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void FadeStartedInsideAnotherFadesEndTakesEffect()
    {
        bool done = false;
        ScreenFadeManager fade = ScreenFadeManager.Instance;
        // The FadeIn started from FadeOut's completion callback must take over: after 0.1 s the
        // image is opaque black, after 0.2 s it is clear and the inner callback has run.
        fade.FadeOut(0.1f, Color.white, () => fade.FadeIn(0.1f, Color.black, () => done = true));
        Run("wait 0.1");
        Assert.Equal(Color.black.ToString(), fade.image.color.ToString());
        Run("wait 0.1");
        Assert.Equal(0, fade.image.color.a);
        Assert.True(done);
    }

    [Fact]
    public void PausableEnablesAgainOnlyWhatItDisabled()
    {
        Run("wait 9");
        // The door is disabled by hand before pausing, so it must still be disabled after
        // unpausing, while the enemy that pausing disabled comes back.
        Get<DoorControl>("Door").enabled = false;
        Get<Pausable>("Pausable").pausing = true;
        Run("wait 0.1");
        Assert.False(Get<EnemyController>("Enemy").enabled);
        Get<Pausable>("Pausable").pausing = false;
        Run("wait 0.1");
        Assert.True(Get<EnemyController>("Enemy").enabled);
        Assert.False(Get<DoorControl>("Door").enabled);
    }
}
