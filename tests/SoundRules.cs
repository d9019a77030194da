/*
 * Tests SoundManager by running text commands through Run or setting its fields, then checking its
 * AudioSource properties or the printed log. Reload restarts the GamePlay scene so that values
 * saved to PlayerPrefs beforehand are read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// SoundManager's volumes, enemy fire, engine pitch, brakes and engine stop.
/// </summary>
public class SoundRules : GameTest
{
    /// <summary>
    /// Read on every access rather than cached, so after Reload a test sees whichever instance is
    /// current then.
    /// </summary>
    static SoundManager Sound { get { return SoundManager.instance; } }

    static void Reload()
    {
        // Tests that set PlayerPrefs call this afterwards, so a saved value is only checked once
        // the scene has loaded again.
        SceneManager.LoadScene("GamePlay");
        Run("wait 0");
    }

    [Fact]
    public void VolumesDefaultToOneAndFollowTheSavedValues()
    {
        Assert.Equal(1f, Sound.musicValue);
        Assert.Equal(1f, Sound.soundValue);
        PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, 0.2f);
        Reload();
        Assert.Equal(0.2f, Sound.mm.volume);
    }

    [Fact]
    public void EnemyFireIsHeardAtAFixedVolumeUnlessMutedOrThePlayerDied()
    {
        PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, 0.5f);
        // The effects value is 0.5, yet the expected volume is 0.8, so the saved value does not
        // set this volume.
        Reload();
        Run("soundManager PlayEnemyFireSound");
        Assert.Contains("sound enemyFireSound plays once at volume 0.8", Printed());
        // Each muting condition is tried on its own: playerDied is cleared before soundValue is
        // set to zero.
        Sound.playerDied = true;
        Run("soundManager PlayEnemyFireSound");
        Sound.playerDied = false;
        Sound.soundValue = 0;
        Run("soundManager PlayEnemyFireSound");
        Assert.DoesNotContain("enemyFireSound plays", Printed());
    }

    [Fact]
    public void EnginePitchStopsAtItsMaximumAboveSevenThousandRpm()
    {
        Run("soundManager SetEngineOffPitch 0 0.8 1.6 14000");
        Assert.Equal(1.6f, Sound.carEngineSoundOff.pitch, 3);
    }

    [Fact]
    public void BrakeVolumeFollowsTorqueAndRpmFromHalfTheSoundVolume()
    {
        Get<RCC_WheelCollider>("frontLeftWheel").rpm = 25;
        Get<WheelCollider>("frontLeftWheel").brakeTorque = 500;
        Get<WheelCollider>("frontRightWheel").brakeTorque = 500;
        Run("soundManager PlayCarBrakeSound 1 car frontLeftWheel frontRightWheel 1000");
        Assert.Equal(0.25f, Sound.carBrakes.volume, 3);
        // A first argument of -1 with the same wheels and torque is expected to silence the
        // brakes.
        Run("soundManager PlayCarBrakeSound -1 car frontLeftWheel frontRightWheel 1000");
        Assert.Equal(0f, Sound.carBrakes.volume);
        Sound.soundValue = 0.4f;
        Run("soundManager PlayCarBrakeSound 1 car frontLeftWheel frontRightWheel 1000");
        Assert.Equal(0.4f, Sound.carBrakes.volume);
    }

    [Fact]
    public void EngineSoundsStopOnlyWhenEveryPitchIsLow()
    {
        Run("soundManager SetEngineSoundOff true", "soundManager SetEngineSoundIdle true", "soundManager SetEngineSoundOn true");
        // The idle sound is still on here, so the stop call is expected to leave a sound playing.
        Run("soundManager SetEngineSoundOn false", "soundManager SetEngineSoundOff false", "soundManager StopRccCarSounds");
        Assert.True(Sound.carEngineSoundOn.isPlaying || Sound.carEngineSoundIdle.isPlaying);
        Run("soundManager SetEngineSoundIdle false", "soundManager StopRccCarSounds");
        Assert.False(Sound.carEngineSoundOn.isPlaying || Sound.carEngineSoundOff.isPlaying || Sound.carEngineSoundIdle.isPlaying);
    }
}
