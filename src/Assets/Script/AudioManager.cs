/*
 * Central sound player: Awake caches three AudioSources from this object and its first two
 * children, and each public Play method puts a clip on one of them and starts it. Most effects
 * share the main source, so starting one cuts off whatever was playing there. Loop and volume
 * settings carry over between calls unless a method sets them.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip BatterySoundEffect;
    public AudioClip CoolentEnginOilSoundEffect;
    public AudioClip EnginePressureClip;
    public AudioClip StarCreateClip;
    public AudioClip StarShakeClip;
    public AudioClip PressureFillClip;
    public AudioClip HammerSoundClip;
    public AudioClip GarbageBinClip;
    public AudioClip ToolBoxClip;
    public AudioClip SpongeClip;
    public AudioClip ClothClip;
    public AudioClip ScrewAirGunClip;
    public AudioClip BufferMachineClip;
    public AudioClip ShutterSoundClip;
    public AudioClip TyreExplosionClip;
    public AudioClip VaccumeClip;
    public AudioClip SprayPaintClip;
    public AudioClip OpenPaintMenuClip;

    public AudioClip flashSound;
    public AudioClip FuelRefillClip;

    public AudioClip EngineSoundClip;
    /// <summary>
    /// Shared by most Play methods, so only one of their clips plays at a time. Loop and volume
    /// stay as the last caller left them.
    /// </summary>
    AudioSource MainAudioSource;
    AudioSource GameMusicSource;
    /// <summary>
    /// A second source so the star, shake and paint-menu sounds can play without stopping the main
    /// clip.
    /// </summary>
    AudioSource StarAudioSource;
    void Awake()
    {
        MainAudioSource = GetComponent<AudioSource>();
        // Child order matters: child 0 must hold the star source and child 1 the music source. A
        // missing child or AudioSource makes these lookups fail.
        StarAudioSource = transform.GetChild(0).GetComponent<AudioSource>();
        GameMusicSource = transform.GetChild(1).GetComponent<AudioSource>();
    }
    /// <summary>
    /// Gives callers direct access to the main source so they can query or adjust it.
    /// </summary>
    public AudioSource AudiosourceMain()
    {
        return MainAudioSource;
    }
    /// <summary>
    /// Loop is left untouched here, so after a looping effect such as the engine sound this clip
    /// also loops until StopPlayinSound runs.
    /// </summary>
    public void PlaybatteryChargeSound()
    {
        MainAudioSource.clip = BatterySoundEffect;
        MainAudioSource.Play();
    }
    /// <summary>
    /// Keeps looping until StopPlayinSound runs or another Play method replaces the clip.
    /// </summary>
    public void PlayEnginOilCoolentSoundEffect()
    {
        MainAudioSource.loop = true;
        MainAudioSource.clip = CoolentEnginOilSoundEffect;
        MainAudioSource.Play();
    }

    public void PlayEnginePressureEffect()
    {
        MainAudioSource.loop = true;
        MainAudioSource.clip = EnginePressureClip;
        MainAudioSource.Play();
    }
    public void PlayCreatStarEffect()
    {
        MainAudioSource.loop = false;
        StarAudioSource.clip = StarCreateClip;
        StarAudioSource.Play();
    }
    public void PlayOpenPaintMenuEffect()
    {
        MainAudioSource.loop = false;
        StarAudioSource.clip = OpenPaintMenuClip;
        StarAudioSource.Play();
    }
    /// <summary>
    /// Restarts the star source, cutting off a star-create or paint-menu clip that is still playing
    /// there.
    /// </summary>
    public void PlayCreatShakeEffect()
    {
        StarAudioSource.clip = StarShakeClip;
        StarAudioSource.Play();
    }
    /// <summary>
    /// Loop is not set here, so this clip inherits whatever loop setting the main source last had.
    /// </summary>
    public void PlayCreatACEffect()
    {
        MainAudioSource.clip = PressureFillClip;
        MainAudioSource.Play();
    }
    public void PlayGarbageSound()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = GarbageBinClip;
        MainAudioSource.Play();
    }
    public void PlayHammerSound()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = HammerSoundClip;
        MainAudioSource.Play();
    }
    public void PlayEngineSound()
    {
        MainAudioSource.loop = true;
        // No method here resets volume, so every later main-source clip also plays at half volume.
        MainAudioSource.volume = 0.5f;
        MainAudioSource.clip = EngineSoundClip;
        MainAudioSource.Play();
    }
    public void PlayToolBoxSound()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = ToolBoxClip;
        MainAudioSource.Play();
    }
    public void PlayTyreExplodinSoud()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = TyreExplosionClip;
        MainAudioSource.Play();
    }
    public void PlayVaccumeSound()
    {
        MainAudioSource.loop = true;
        MainAudioSource.clip = VaccumeClip;
        MainAudioSource.Play();
    }
    public void PlaySpongeSound()
    {
        MainAudioSource.loop = true;
        MainAudioSource.clip = SpongeClip;
        MainAudioSource.Play();
    }
    public void PlayShutterSound()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = ShutterSoundClip;
        MainAudioSource.Play();
    }
    /// <summary>
    /// Like PlayClothSound, this leaves loop as the previous call set it.
    /// </summary>
    public void PlaySprayPaintSound()
    {
        MainAudioSource.clip = SprayPaintClip;
        MainAudioSource.Play();
    }
    public void PlayClothSound()
    {
        MainAudioSource.clip = ClothClip;
        MainAudioSource.Play();
    }
    public void PlayScrewAirGunSound()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = ScrewAirGunClip;
        MainAudioSource.Play();
    }
    public void PlayBufferMachieneSound()
    {
        MainAudioSource.loop = true;
        MainAudioSource.clip = BufferMachineClip;
        MainAudioSource.Play();
    }
    public void StopPlayinSound()
    {
        // Clearing loop stops the battery, pressure-fill, spray and cloth sounds, which never set
        // loop themselves, from looping on their next play.
        MainAudioSource.loop = false;
        MainAudioSource.Stop();
    }
    public void PlayRefuelingSound()
    {
        MainAudioSource.loop = false;
        MainAudioSource.clip = FuelRefillClip;
        MainAudioSource.Play();
    }
    public void PlayFlashSound()
    {
        // PlayOneShot layers the flash over the current clip instead of replacing it, and leaves
        // clip and loop unchanged.
        MainAudioSource.PlayOneShot(flashSound);
    }

    /// <summary>
    /// Checks the main source only; sounds on the star source are not counted.
    /// </summary>
    public bool IsClipPlaying()
    {
        if (MainAudioSource.isPlaying)
            return true;
        else
            return false;
    }
}
