/*
 * Reads the Android device's milliseconds since boot, sleep included, from
 * android.os.SystemClock.elapsedRealtime through the Java bridge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SystemUpTime
{
	static long GetDeviceUpTime()
	{
		long deviceUpTime = 0;
		using (AndroidJavaClass systemClock = new AndroidJavaClass("android.os.SystemClock"))
		{
			deviceUpTime = systemClock.CallStatic<long>("elapsedRealtime");
		}
		return deviceUpTime;
	}
	public static long GetSystemUpTime()
	{
		return GetDeviceUpTime();
	}
}
