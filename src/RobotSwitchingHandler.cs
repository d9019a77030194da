using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RobotSwitchingHandler : MonoBehaviour {
	public delegate void RobotSwitching(bool check);
	private static RobotSwitching mn;
	/// <summary>
	/// The backing delegate is static, so handlers stay attached across instances until they are
	/// removed.
	/// </summary>
	public static event RobotSwitching SetRobotControls
	{
		add { mn = (RobotSwitching)Delegate.Combine(mn, value); }
		remove { mn = (RobotSwitching)Delegate.Remove(mn, value); }
	}

	public void ChangedToCar()
	{
		// Car mode passes true and ChangedToFps passes false; with no subscribers nothing is
		// raised.
		if (mn != null)
		{
			mn(true);
		}
	}
	public void ChangedToFps()
	{
		if (mn != null)
		{
			mn(false);
		}
	}
}
