using UnityEngine;

/// <summary>
/// Stops and restarts game time: moving coins, the timer, tweens and waiting coroutines.
/// </summary>
public class Pauser
{
	public static void Pause()
	{
		Time.timeScale = 0f;
	}

	public static void Resume()
	{
		Time.timeScale = 1f;
	}
}
