/*
 * Keeps one scene-wide set of AudioSources behind a static instance and plays them at two shared
 * levels, musicValue and soundValue. Awake loads both levels from PlayerPrefs, and the slider
 * handlers save any new values. Most sources read a level only at the moment they are played, so a
 * change reaches them on their next call. The car engine methods move pitch one step per call, so
 * their effect builds over repeated calls, and StopRccCarSounds silences the three engine loops
 * once all of them have dropped low.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    /// <summary>
    /// These levels are read at call time by the methods that take a source's volume from them;
    /// Settings copies them into its sliders.
    /// </summary>
    public float musicValue, soundValue;

    public AudioSource gp,    				mm,     ss,   		    
						blastSound, 		enemyDieSound, 				
						enemyFireSound, 	buttonClickSound,			robotDeath, 
						cutScene, 			dialogueBox,				levelComplete, 	
						levelFail, 			stampSound,					carEngineStart,				
						carEngineSoundOn, 	carEngineSoundOff, 			carEngineSoundIdle,
						carCrash, 			carBrakes, 					carReverse,			
						painLittle, 		painBig, 					painDrown, 
						gasp, 				catchBreath,				die, 
						dieDrown, 			jumpfx,						enterBulletTimeFx,
						exitBulletTimeFx, 	hitMarker,					 
						sightsUpSnd,		sightsDownSnd;
					
	/// <summary>
	/// While playerDied is true, PlayEnemyFireSound plays nothing.
	/// </summary>
	public bool playerDied,levelCompleted;
	private void Awake()
    {
        // Each Awake overwrites instance, so callers reach the SoundManager that woke most
        // recently.
        instance = this;
        // The default of 1 keeps full volume until a value has been saved.
        musicValue = PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue, 1);
        soundValue = PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue, 1);
    }

    public void musicValueChanged(float val)
    {
        musicValue = val;
        PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, musicValue);
        // Only mm is updated here; gp and ss pick up the new level on their next Set call with
        // true.
        mm.volume = musicValue;
    }

    public void soundValueChanged(float val)
    {
        soundValue = val;
        // No source volume changes here; effects read soundValue when they are next played.
        PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, soundValue);
    }

    public void SetMainMenuMusic (bool check)
	{
		if (check)
		{
			mm.volume = musicValue;
			mm.Play();
		}
		else
		{
			mm.Pause();
		}
	}

	public void SetSelectionScreenMusic (bool check)
	{
		if (check)
		{
			ss.volume = musicValue;
			ss.Play();
		}
		else
		{
			ss.Pause();
		}
	}

	public void SetGp (bool check)
	{							
		if (check)
		{
			gp.volume = musicValue;
			gp.Play();
		}
		else
		{
			gp.Pause();
		}
	}

	public void PlayEnemyDieSound()
	{
		enemyDieSound.volume = soundValue;
		enemyDieSound.Play();
	}

	public void PlayBlastSound()
	{
		blastSound.volume = soundValue;
		blastSound.Play();
	}

	public void PlayEnemyFireSound()
	{
		if(!playerDied)
		{
			enemyFireSound.volume = soundValue;
			// A random pitch between 0.86 and 1 varies repeated shots.
			enemyFireSound.pitch = Random.Range(0.86f, 1f);
			// This guard keeps the scale below from dividing by zero, and with effects at 0 no
			// shot plays. The scale is 0.8 divided by the volume, so a soundValue of 0.5 gives
			// 1.6.
			if(enemyFireSound.volume > 0f)
			{
				enemyFireSound.PlayOneShot(enemyFireSound.clip,0.8f/enemyFireSound.volume);
			}
		}
	}

	public void PlayButtonClickSound()
	{
		buttonClickSound.volume = soundValue;
		buttonClickSound.Play();
	}

	public void PlayRobotDeathSound()
	{
		robotDeath.volume = soundValue;
		robotDeath.Play();
	}

	public void SetCutScene (bool check)
	{									
		if (check)
		{
			// The cut scene, level complete and level fail sounds use a fixed 0.8 whatever
			// soundValue is.
			cutScene.volume = 0.8f;
			cutScene.Play();
		}
		else
		{
			cutScene.Pause();
		}
	}

	public void PlayDialogueBoxSound()
	{
		dialogueBox.volume = soundValue;
		dialogueBox.Play();
	}

	public void PlayLevelCompleteSound()
	{
		levelComplete.volume = 0.8f;
		levelComplete.Play();
	}

	public void PlayLevelFailSound()
	{
		levelFail.volume = 0.8f;
		levelFail.Play();
	}

	public void SetEngineSoundOn (bool check)
	{
		carEngineSoundOn.volume = soundValue;
		if (!check)
		{
			// The step factor is deltaTime times 50 and Lerp clamps it to 1, so a frame of 0.02 s
			// or longer drops pitch straight to 0. A frame of 0.01 s moves it halfway, for example
			// from 1 to 0.5.
			carEngineSoundOn.pitch = Mathf.Lerp(carEngineSoundOn.pitch, 0, Time.deltaTime * 50);
		}
		else
		{
			if (!carEngineSoundOn.isPlaying)
			{
				// Starting the on loop stops the off and idle loops; the off and idle methods
				// start their own loop without stopping the others.
				carEngineSoundOn.Play();
				carEngineSoundOff.Stop();
				carEngineSoundIdle.Stop();
			}
		}
	}

	public void SetEngineSoundOff (bool check)
	{
		carEngineSoundOff.volume = soundValue;
		if (!check)
		{
			carEngineSoundOff.pitch = Mathf.Lerp(carEngineSoundOff.pitch, 0, Time.deltaTime * 50);
		}
		else
		{
			if (!carEngineSoundOff.isPlaying)
			{
				carEngineSoundOff.Play();
			}
		}
	}

	public void SetEngineSoundIdle (bool check)
	{
		carEngineSoundIdle.volume = soundValue;
		if (!check)
		{
			carEngineSoundIdle.pitch = Mathf.Lerp(carEngineSoundIdle.pitch, 0, Time.deltaTime * 50);
		}
		else
		{
			if (!carEngineSoundIdle.isPlaying)
			{
				carEngineSoundIdle.Play();
			}
		}
	}

	public void StopRccCarSounds()
	{
		// Stops the loops only when all three pitches are at or below 0.1, a level the false
		// branches of the three Set methods reach over repeated calls.
		if(carEngineSoundOn.pitch <= 0.1f && carEngineSoundOff.pitch <= 0.1f && carEngineSoundIdle.pitch <= 0.1f)
		{
			carEngineSoundOn.Stop();
			carEngineSoundOff.Stop();
			carEngineSoundIdle.Stop();
		}
	}

	public void SetEngineOnPitch(float _gasInput, float minEngineSoundPitch, float maxEngineSoundPitch, float engineRPM)
	{
		// An unassigned or destroyed source tests false here, so the pitch is left alone.
		if (carEngineSoundOn)
		{
			// engineRPM / 7000 is the inner Lerp position, clamped to 0..1. At 3500 the target is
			// halfway between the min and max pitch, and from 7000 up it is the max. The outer
			// Lerp then eases toward that target with the same per-frame factor.
			carEngineSoundOn.pitch = Mathf.Lerp(carEngineSoundOn.pitch, Mathf.Lerp(minEngineSoundPitch, maxEngineSoundPitch, engineRPM / 7000f), Time.deltaTime * 50);
		}
	}

	public void SetEngineOffPitch(float _gasInput, float minEngineSoundPitch, float maxEngineSoundPitch, float engineRPM)
	{
		if (carEngineSoundOff)
		{
			carEngineSoundOff.pitch = Mathf.Lerp(carEngineSoundOff.pitch, Mathf.Lerp(minEngineSoundPitch, maxEngineSoundPitch, engineRPM / 7000f), Time.deltaTime * 50);
		}
	}

	public void SetEngineIdlePitch(float _gasInput, float minEngineSoundPitch, float maxEngineSoundPitch, float engineRPM, float maxEngineRPM)
	{
		if (carEngineSoundIdle)
		{
			carEngineSoundIdle.pitch = Mathf.Lerp(carEngineSoundIdle.pitch, Mathf.Lerp(minEngineSoundPitch, maxEngineSoundPitch, engineRPM / 7000f), Time.deltaTime * 50);
		}
	}

	public void PlayCarReverseSound (bool check)
	{
		if (check)
		{
			carReverse.volume = soundValue;
			if (!carReverse.isPlaying)
			{
				carReverse.Play();
			}
		}
		else
		{
			carReverse.Stop();
		}
	}

	public void PlayCarEngineStartSound ()
	{
		carEngineStart.volume = soundValue;
		if (!carEngineStart.isPlaying)
		{
			carEngineStart.Play();
		}
	}

	public void PlayCarCrashSound ()
	{
		carCrash.volume = soundValue;
		
		if (!carCrash.isPlaying)
		{
			carCrash.Play();
		}
	}

	public void PlayCarBrakeSound (int direction, RCC_Settings RCCSettings, RCC_WheelCollider FrontLeftWheelCollider, RCC_WheelCollider FrontRightWheelCollider, float brake)
	{
		// Below 0.5 the brake volume is simply soundValue, whatever the direction or torque.
		if (soundValue < 0.5f)
		{
			carBrakes.volume = soundValue;
		}
		else
		{
			if (direction == 1)
			{
				// The volume is maxBrakeSoundVolume times the share of full front brake torque
				// times the front-left rpm over 50, each clamped to 0..1. For example, torques of
				// 500 and 500 with brake 1000 give 0.5, and an rpm of 25 gives 0.5, so the volume
				// is a quarter of the max.
				carBrakes.volume = Mathf.Lerp(0, RCCSettings.maxBrakeSoundVolume, Mathf.Clamp01((FrontLeftWheelCollider.wheelCollider.brakeTorque + FrontRightWheelCollider.wheelCollider.brakeTorque) / (brake * 2f)) * Mathf.Lerp(0f, 1f, FrontLeftWheelCollider.rpm / 50f));
			}
			else
			{
				carBrakes.volume = 0;
			}
		}
		// Play restarts the clip on every call, whichever branch set the volume.
		carBrakes.Play();
	}

	public void PlayPainLittle()
	{
		// PlayOneShot scales the clip by soundValue without changing the source's own volume, and
		// calls can overlap.
		painLittle.PlayOneShot(painLittle.clip, soundValue);
	}

	public void PlayPainBig()
	{
		painBig.PlayOneShot(painBig.clip, soundValue);
	}

	public void PlayPainDrown()
	{
		painDrown.PlayOneShot(painDrown.clip, soundValue);
	}

	public void PlayDie()
	{
		die.PlayOneShot(die.clip, soundValue);
	}

	public void PlayDieDrown()
	{
		dieDrown.PlayOneShot(dieDrown.clip, soundValue);
	}

	public void PlayEnterBulletTime()
	{
		enterBulletTimeFx.PlayOneShot(enterBulletTimeFx.clip, soundValue);
	}

	public void PlayExitBulletTime()
	{
		exitBulletTimeFx.PlayOneShot(exitBulletTimeFx.clip, soundValue);
	}

	public void PlayHitMarker()
	{
		hitMarker.PlayOneShot(hitMarker.clip, soundValue);
	}

	public void PlaySightUpSound()
	{
		sightsUpSnd.volume = soundValue;
		// Pitch follows Time.timeScale, so a timeScale of 0.5 plays the sound at half pitch.
		sightsUpSnd.pitch = 1f * Time.timeScale;
		sightsUpSnd.Play();
	}

	public void PlaySightDownSound()
	{
		sightsDownSnd.volume = soundValue;
		sightsDownSnd.pitch = 1f * Time.timeScale;
		sightsDownSnd.Play();
	}

	public void PlayStampSound()
	{
		stampSound.volume = soundValue;
		stampSound.Play();
	}
}
