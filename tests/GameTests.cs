/*
 * Runs the game through Session, whose Do takes a typed command such as click, hold, release,
 * press, slide or wait and returns a text report that each test searches for substrings. The
 * Player and Enemy helpers look their objects up anew on each access, so they follow the scene
 * after a reload. Some tests reach static game state such as LevelManager.instance,
 * AudioManager.instance and Time.timeScale, which is why parallel runs are turned off.
 */
using System.Linq;
using AI;
using Example;
using Flow;
using Objects;
using PlayerAssembly;
using SharedInLevels;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new run of the game through the start program's scenes and typed lines.
/// Warehouse: packages ahead (+z) and to the right, ammo to the left, the door and a bubble-wrap tile
/// behind, an enemy 40 m ahead with a tile on its way. The intro locks the controls for 3 s.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Resets the static skip flag on every call before the menu click starts the level, so a later
    /// call without skipIntro brings the intro back.
    /// </summary>
    static Session Play(string level, bool skipIntro = false)
    {
        var session = new Session();
        UtilityFunctions.skipStartScene = skipIntro;
        session.Do("click " + level);
        return session;
    }

    static Player Player => Object.FindObjectOfType<Player>();
    static EnemyAI Enemy => Object.FindObjectOfType<EnemyAI>();

    /// <summary>
    /// Holds the look input through one second, so the turn is degrees times sensitivity once
    /// controls are on, and returns the report taken on release.
    /// </summary>
    static string Turn(Session s, float degrees)
    {
        s.Do($"hold look {degrees} 0");
        s.Do("wait 1");
        return s.Do("release look");
    }

    [Fact]
    public void MainMenuButtonsLoadTheirLevelsAndQuit()
    {
        Assert.Contains("buttons: Play | Quit | Warehouse | Office", new Session().Do("wait 0"));
        Assert.Contains("level: Office", Play("Office").Do("wait 0"));
        Assert.Contains("level: LevelComplete", Play("Play").Do("wait 0"));
        var session = new Session();
        session.Do("click Quit");
        Assert.True(session.quit);
    }

    [Fact]
    public void IntroFadesAndLocksControlsOnlyOnTheFirstLoad()
    {
        Session s = Play("Warehouse");
        Assert.Contains("sounds: Ambient, Voice Over 1", s.Do("hold move 0 1"));
        // At 2.9 s the 3 s lock still holds, so the held move has left the player at the start.
        Assert.Contains("Black Screen | Logo", s.Do("wait 2.9"));
        Assert.Contains("player: (0.0, 1.0, 0.0)", s.Do("wait 0"));
        // By 4.0 s about 1 s of movement at 4 m/s has passed, near 4 m, so only more than 3 is
        // required.
        s.Do("wait 1.1");
        Assert.True(Player.transform.position.z > 3f);
        string faded = s.Do("wait 1.1");
        Assert.DoesNotContain("Black Screen", faded);
        Assert.Contains("Voice Over 2", faded);

        s = Play("Warehouse", skipIntro: true);
        s.Do("hold move 0 1");
        string later = s.Do("wait 1");
        Assert.DoesNotContain("Black Screen", later);
        Assert.DoesNotContain("Voice Over", later);
        Assert.Contains("player: (0.0, 1.0, 4.0)", later);
    }

    [Fact]
    public void MoveAndLookFollowSensitivityOnlyWhilePlayerControlsAreOn()
    {
        Session s = Play("Warehouse");
        // The first turn falls in the intro lock and leaves the facing at 0; after 3 s the same
        // input turns the full 90, and with sensitivity 2 it later turns 180, from 90 to 270.
        Assert.Contains("facing 0 degrees", Turn(s, 90f));
        s.Do("wait 2");
        Assert.Contains("facing 90 degrees", Turn(s, 90f));
        s.Do("press pause");
        Assert.Contains("Sensitivity 2.00", s.Do("slide Sensitivity 2"));
        s.Do("click Resume");
        Assert.Contains("facing 270 degrees", Turn(s, 90f));
        // Facing 270, the right side points along +z, so 1 s strafing right at 4 m/s ends at z 4.
        s.Do("hold move 1 0");
        s.Do("wait 1");
        Assert.Equal(4f, Player.transform.position.z, 3);
    }

    [Fact]
    public void InteractingWithAPackageInViewCollectsIt()
    {
        Session s = Play("Warehouse");
        s.Do("wait 3");
        // At 45 degrees no package is in view, so interact leaves the count at 0/2; turning back
        // faces the package ahead.
        Assert.DoesNotContain("Interaction Prompt", Turn(s, 45f));
        Assert.Contains("Packages \"0/2\"", s.Do("press interact"));
        Turn(s, -45f);
        string collected = s.Do("press interact");
        Assert.Contains("Packages \"1/2\"", collected);
        Assert.Contains("Package Pickup", collected);
    }

    [Fact]
    public void CollectingEveryPackageOpensTheDoorToTheWinningScreenAndBackToTheMenu()
    {
        Session s = Play("Warehouse");
        s.Do("wait 3");
        s.Do("press interact");
        // The door is behind and stays closed while a package remains; turning -90 from 180 faces
        // the second package on the right.
        Turn(s, 180f);
        Assert.Contains("log: Closed", s.Do("press interact"));
        Turn(s, -90f);
        string last = s.Do("press interact");
        Assert.Contains("log: The door can be opened!", last);
        Assert.Contains("Exit Prompt", Turn(s, 90f));
        string won = s.Do("press interact");
        Assert.Contains("log: Opened", won);
        Assert.Contains("screen: Winning Screen(Clone)", won);
        Assert.Contains("sounds: Ambient, Win", won);
        Assert.DoesNotContain("Timer", won);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("screen: Main Menu", s.Do("click Main Menu"));
        // Reloading from the menu in the same run shows no black screen, so the intro plays only
        // on the first load.
        Assert.DoesNotContain("Black Screen", s.Do("click Warehouse"));
    }

    [Fact]
    public void ShotsSpendAmmoAfterTheCooldownAndSlowTheEnemyHit()
    {
        Session s = Play("Warehouse");
        s.Do("wait 3");
        s.Do("press interact");
        Assert.Contains("Ammo \"5/6\"", s.Do("press fire"));
        Assert.Equal(0.6f, Enemy.agent.speed, 3);
        // Half the cooldown is left after 0.25 s, so it lasts 0.5 s; a shot now spends nothing,
        // one after 0.25 s more does.
        Assert.Contains("Shot Cooldown 50%", s.Do("wait 0.25"));
        Assert.Contains("Ammo \"5/6\"", s.Do("press fire"));
        s.Do("wait 0.25");
        Assert.Contains("Ammo \"4/6\"", s.Do("press fire"));
    }

    [Fact]
    public void AmmoGivesOneSpareMagazineWhichAnEmptyMagazineLoads()
    {
        Session s = Play("Warehouse");
        s.Do("wait 3");
        Turn(s, -90f);
        string picked = s.Do("press interact");
        Assert.Contains("Spare Magazine", picked);
        Assert.Contains("Ammo Pickup", picked);
        // A second ammo pickup spawned while a spare is held is not taken and stays in the scene,
        // so only one spare magazine is kept.
        LevelManager.instance.SpawnAmmos(new[] { Object.FindObjectOfType<InteractableManager>().ammoSpawnPoints[0] }.ToList());
        s.Do("wait 1.1");
        Assert.DoesNotContain("Ammo Pickup", s.Do("press interact"));
        Assert.NotNull(Object.FindObjectOfType<Ammo>());
        for (int i = 0; i < 6; i++)
        {
            s.Do("press fire");
            s.Do("wait 0.5");
        }
        Assert.Contains("Ammo \"0/6\" | Spare Magazine", s.Do("wait 0"));
        // Six shots 0.5 s apart emptied the magazine; firing empty loads the spare, giving 6/6
        // instead of a shot.
        string loaded = s.Do("press fire");
        Assert.Contains("Ammo \"6/6\"", loaded);
        Assert.DoesNotContain("Spare Magazine", loaded);
    }

    [Fact]
    public void BubbleWrapPopsUnderThePlayerAndSpeedsThemUp()
    {
        Session s = Play("Warehouse");
        s.Do("wait 3");
        s.Do("hold move 0 -1");
        string popped = s.Do("wait 0.25");
        Assert.Contains("Bubble Pop", popped);
        Assert.True(Player.currentPluriballImpulseTime > 1.5f);
        s.Do("wait 0.25");
        // Half a second at the plain 4 m/s would reach only z -2, so -3.75 shows the pop's boost.
        Assert.Equal(-3.75f, Player.transform.position.z, 3);
        var tile = Object.FindObjectsOfType<BubbleWrapTile>()[0];
        Assert.Empty(tile.GetComponents<BoxCollider>());
        Assert.Equal(0.9f, tile.transform.localScale.x, 3);
        s.Do("wait 5");
        Assert.Single(Object.FindObjectsOfType<BubbleWrapTile>());
    }

    [Fact]
    public void TheEnemySlowsOnBubbleWrapWithItsMoveSpeedAndCatchesThePlayer()
    {
        Session s = Play("Warehouse");
        s.Do("wait 5");
        Animator animator = Enemy.GetComponent<Animator>();
        Assert.Equal(1.5f, animator.GetFloat("Move Speed"), 2);
        // Between 5 s and 12.5 s the enemy reaches the tile on its way and Move Speed drops from
        // 1.5 to 0.6, recovering 3 s later.
        string slowed = s.Do("wait 7.5");
        Assert.Contains("Bubble Pop", slowed);
        Assert.Equal(0.6f, animator.GetFloat("Move Speed"), 2);
        s.Do("wait 3");
        Assert.Equal(1.5f, animator.GetFloat("Move Speed"), 2);
        string caught = s.Do("wait 20");
        Assert.Contains("screen: Losing Screen(Clone)", caught);
        Assert.Contains("Loss Reason \"You got caught!\"", caught);
        Assert.DoesNotContain("Timer", caught);
    }

    [Fact]
    public void TheTimerCountsDownToTheLosingScreen()
    {
        Session s = Play("Office");
        Assert.Contains("Timer \"02:00\"", s.Do("wait 60.5"));
        // Still no loss at 179.5 s but lost by 181 s, so the time limit falls between them.
        Assert.DoesNotContain("Losing", s.Do("wait 119"));
        string lost = s.Do("wait 1.5");
        Assert.Contains("Loss Reason \"Time ran out!\"", lost);
        Assert.Contains("sounds: Ambient, Lose", lost);
    }

    [Fact]
    public void PauseFreezesTimeAndSoundsAndResumeGivesControlsBackOnlyAfterTheIntro()
    {
        Session s = Play("Warehouse");
        s.Do("wait 1");
        string paused = s.Do("press pause");
        Assert.Contains("Pause Panel", paused);
        Assert.Contains("sounds: Ambient\n", paused);
        Assert.Contains("Timer \"03:00\"", s.Do("wait 5"));
        Assert.Contains("Voice Over 1", s.Do("click Resume"));
        s.Do("hold move 0 1");
        // Paused time does not count toward the 3 s lock: 1 s before plus 1 s after makes 2, so
        // the held move still does nothing.
        Assert.Contains("player: (0.0, 1.0, 0.0)", s.Do("wait 1"));
        s.Do("wait 1");
        s.Do("press pause");
        // After 3 s of unpaused play, pausing and resuming hands the controls back, and 1 s then
        // covers 4 m.
        s.Do("click Resume");
        Assert.Contains("player: (0.0, 1.0, 4.0)", s.Do("wait 1"));
    }

    [Fact]
    public void VolumeSlidersSetTheMixerInDecibelsAndTheNextLevelLoadsThem()
    {
        Session s = Play("Warehouse");
        s.Do("press pause");
        s.Do("slide Master Volume 0.1");
        AudioMixer mixer = Object.FindObjectsOfType<AudioSource>()[0].outputAudioMixerGroup.audioMixer;
        mixer.GetFloat("masterVolume", out float volume);
        // Slider 0.1 gives 20·log10(0.1) = -20 dB.
        Assert.Equal(-20f, volume, 3);
        // Resetting the mixer to 0 dB by hand shows that loading the next level sets -20 dB again
        // itself.
        mixer.SetFloat("masterVolume", 0f);
        Assert.Contains("screen: Main Menu", s.Do("click Main Menu"));
        s.Do("click Office");
        mixer.GetFloat("masterVolume", out volume);
        Assert.Equal(-20f, volume, 3);
    }

    [Fact]
    public void SpawnedPackagesPlayTheNextVoiceLineUntilTheLinesRunOut()
    {
        Session s = Play("Warehouse");
        s.Do("wait 3");
        Transform close = Object.FindObjectOfType<InteractableManager>().packageSpawnPoints[0];
        // Moving the first package spawn point 1 m in front of the player puts each spawned
        // package within reach of interact.
        close.position = new Vector3(0f, 1.5f, 1f);
        string[] heard = Enumerable.Range(0, 3).Select(i =>
        {
            LevelManager.instance.SpawnPackage(close);
            s.Do("wait 0.1");
            return s.Do("press interact");
        }).ToArray();
        Assert.Contains("Package Voice 1", heard[0]);
        Assert.Contains("Package Voice 2", heard[1]);
        // Splitting on the phrase counts its occurrences; two means the third pickup started no
        // new voice line, while the counter stays at 0/2.
        Assert.Equal(2, heard[2].Split("Package Voice").Length - 1);
        Assert.Contains("Packages \"0/2\"", heard[2]);
    }

    [Fact]
    public void AudioManagerPlaysLoopsAndRandomClipsAndStopsPausesAndResumesThem()
    {
        Session s = Play("Warehouse", skipIntro: true);
        // 500 samples at 1000 Hz make a 0.5 s clip, so at 1.25 s only the looping copy remains.
        AudioClip clip = AudioClip.Create("Hum", 500, 1, 1000, false);
        AudioManager.instance.PlaySoundClipLoop3D(clip, Player.transform);
        AudioManager.instance.PlayRandomSoundClip3D(new[] { clip }, Player.transform);
        Assert.Contains("sounds: Ambient, Hum, Hum", s.Do("wait 0.25"));
        Assert.Contains("sounds: Ambient, Hum\n", s.Do("wait 1"));
        // Pausing, playing and stopping all keep the ambient sound, while the hum goes, comes back
        // and goes.
        AudioManager.instance.PauseAllSounds();
        Assert.Contains("sounds: Ambient\n", s.Do("wait 0"));
        AudioManager.instance.PlayAllSounds();
        Assert.Contains("sounds: Ambient, Hum\n", s.Do("wait 0"));
        AudioManager.instance.StopAllSounds();
        Assert.Contains("sounds: Ambient\n", s.Do("wait 0"));
    }
}
