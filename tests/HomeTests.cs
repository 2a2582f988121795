/*
 * Loads the home scene or the wash scene with no moves, then calls the persistent
 * CarGameMainController directly. Example.Host.Frames moves time on between calls. One test runs
 * the AudioManager sound methods; the other moves to the next level and back home. It checks that
 * level singletons appear and vanish while the main controller stays one and the same instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HomeTests
{
    [Fact]
    public void SoundEffectsPlayOnTheMainControllersSources()
    {
        Game.Play(0, "");
        AudioManager audio = CarGameMainController.instance_.MainAudioManager();
        AudioSource main = audio.GetComponent<AudioSource>();
        // The star effect has its own source on child 0, apart from the main source.
        AudioSource star = audio.transform.GetChild(0).GetComponent<AudioSource>();

        audio.PlayEngineSound();
        Assert.Equal(audio.EngineSoundClip, main.clip);
        Assert.True(main.loop);
        Assert.True(audio.IsClipPlaying());
        // After three seconds the looping engine sound must still be playing.
        Example.Host.Frames(3f);
        Assert.True(audio.IsClipPlaying());
        audio.StopPlayinSound();
        Assert.False(main.loop);
        Assert.False(audio.IsClipPlaying());

        audio.PlayCreatStarEffect();
        Assert.Equal(audio.StarCreateClip, star.clip);
        Assert.True(star.isPlaying);
        // IsClipPlaying reports only the main source, so the star effect playing does not count.
        Assert.False(audio.IsClipPlaying());

        audio.PlayHammerSound();
        audio.PlayFlashSound();
        // The flash sound does not replace the hammer clip on the main source.
        Assert.Equal(audio.HammerSoundClip, main.clip);
        // The extra 0.1 seconds lets the hammer clip finish without looping.
        Example.Host.Frames(audio.HammerSoundClip.length + 0.1f);
        Assert.False(audio.IsClipPlaying());
    }

    [Fact]
    public void NextLevelUnloadsTheLevelButKeepsTheMainController()
    {
        Game.Play(1, "");
        CarGameMainController main = CarGameMainController.instance_;
        GameObject wash = CarWashMainControler._inst.gameObject;

        main.LoadNextLevel();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // Unity's bool conversion is false for a destroyed object, so this checks the wash level
        // was unloaded.
        Assert.False(wash);
        Assert.True(EngineManager.instance_);
        Assert.Same(main, CarGameMainController.instance_);

        main.HomeButtonFunction();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(EngineManager.instance_);
        Assert.Same(main, CarGameMainController.instance_);
        // FindObjectsOfTypeAll also finds inactive objects, so a copy made by reloading home would
        // fail this check.
        Assert.Single(Resources.FindObjectsOfTypeAll<CarGameMainController>());
    }
}
