/*
 * Tests the in-process singleton, pause and sound behaviour by creating GameObjects and components
 * directly and stepping frames by hand. Every object a test makes goes through Make, so Dispose
 * can destroy it and then run one frame for the destruction to take effect. Dispose also resets
 * the static Singleton flag, so state that is static and shared across tests starts clean each
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// GameManager, Singleton and SoundManager through their public calls, in this process.
/// </summary>
public class GameManagerTests : IDisposable
{
    /// <summary>
    /// Records every object created through Make so that Dispose can remove it even when an
    /// assertion fails part way through a test.
    /// </summary>
    readonly List<GameObject> made = new List<GameObject>();

    GameObject Make(string name, string tag = "Untagged")
    {
        // The GameManager tests pass the tag "GameManager"; other objects keep the default
        // "Untagged".
        GameObject go = new GameObject(name) { tag = tag };
        made.Add(go);
        return go;
    }

    /// <summary>
    /// Advances the game by count frames. Destruction and timed steps only show up after frames
    /// have run.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    public void Dispose()
    {
        // Destroy is deferred, so the frame run below is needed before the next test can see that
        // these objects are gone.
        made.ForEach(UnityEngine.Object.Destroy);
        Frames(1);
        // This flag is static and outlives each test. Resetting it keeps one test's teardown from
        // affecting Singleton lookups in the next test.
        Singleton<GameManager>.applicationIsQuitting = false;
    }

    [Fact]
    public void ASecondGameManagerIsDestroyedAndTheFirstKept()
    {
        GameManager first = Make("first", "GameManager").AddComponent<GameManager>();
        GameManager second = Make("second", "GameManager").AddComponent<GameManager>();
        Frames(1);
        // Assert.True and Assert.False here use Unity's bool conversion, which is false once an
        // object has been destroyed.
        Assert.True(first);
        Assert.False(second);
        Assert.Same(first, Singleton<GameManager>.Instance);
    }

    [Fact]
    public void SingletonGivesNullOnceTheLastGameManagerIsGone()
    {
        GameObject manager = Make("manager", "GameManager");
        manager.AddComponent<GameManager>();
        UnityEngine.Object.Destroy(manager);
        Frames(1);
        Assert.Null(Singleton<GameManager>.Instance);
    }

    [Fact]
    public void TimedStepsWaitWhileTheGameIsPaused()
    {
        GameManager manager = Make("manager", "GameManager").AddComponent<GameManager>();
        GameObject shine = Make("shine");
        ParticleEmitter emitter = shine.AddComponent<ParticleEmitter>();
        shine.AddComponent<AudioSource>();
        shine.AddComponent<EmitShineParticles>().EmitTheParticles();
        manager.PauseGame();
        Frames(60);
        Assert.True(emitter.emit);
        manager.UnPauseGame();
        Frames(13);
        Assert.False(emitter.emit);
    }

    [Fact]
    public void SoundManagerPlaysTracksOneShotsOneLoopAtATimeAndMutes()
    {
        SoundManager sound = Make("sound").AddComponent<SoundManager>();
        sound.inGameLoopAudioSource = Make("loop").AddComponent<AudioSource>();
        sound.gameBGSound = new AudioClip { name = "gameBGSound" };
        sound.buttonClickSound = new AudioClip { name = "buttonClickSound" };
        sound.mixing1Sound = new AudioClip { name = "mixing1Sound" };
        sound.pouring1Sound = new AudioClip { name = "pouring1Sound" };
        TextWriter console = Console.Out;
        StringWriter heard = new StringWriter();
        Console.SetOut(heard);
        try
        {
            sound.PlayBackgroundSound();
            sound.PlayButtonClickSound();
            sound.PlayMixingSound();
            sound.PlayPouringSound();
            sound.StopInGameLoop();
            sound.PlayMuteSound();
            sound.PlayButtonClickSound();
            sound.PlayUnMuteSound();
            sound.PlayButtonClickSound();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("sound: play gameBGSound\nsound: one-shot buttonClickSound\nsound: play mixing1Sound\nsound: stop mixing1Sound\nsound: play pouring1Sound\n"
            + "sound: stop pouring1Sound\nsound: one-shot buttonClickSound (muted)\nsound: one-shot buttonClickSound\n", heard.ToString());
        // The background track stays on the AudioSource of the manager's own object, not on the
        // separate loop source.
        Assert.Same(sound.gameBGSound, sound.GetComponent<AudioSource>().clip);
    }
}
