/*
 * Broadcasts a control-mode change through a static event: ChangedToCar raises it with true and
 * ChangedToFps with false. Because the delegate is static, every subscriber hears it, whichever
 * instance raises it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RobotSwitchingHandler : MonoBehaviour {
	public delegate void RobotSwitching(bool check);
	private static RobotSwitching setRobotControlsHandlers;
	public static event RobotSwitching SetRobotControls
	{
		add { setRobotControlsHandlers = (RobotSwitching)Delegate.Combine(setRobotControlsHandlers, value); }
		remove { setRobotControlsHandlers = (RobotSwitching)Delegate.Remove(setRobotControlsHandlers, value); }
	}

	public void ChangedToCar()
	{
		// With no subscribers the delegate field is null, so nothing is raised.
		if (setRobotControlsHandlers != null)
		{
			setRobotControlsHandlers(true);
		}
	}
	public void ChangedToFps()
	{
		if (setRobotControlsHandlers != null)
		{
			setRobotControlsHandlers(false);
		}
	}
}
