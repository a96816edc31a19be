/*
 * Gives the current time as a saved reference time plus the milliseconds that Android's since-boot
 * counter has advanced since that reference was saved. Init must run before DateTimeNow returns a
 * meaningful value.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyDeviceTime : Singleton<MyDeviceTime> {
	private DateTime _dateTimeAtElaspedRealTime;
	private long _elaspedRealTime;

	protected MyDeviceTime() {}

	public void Init() {
		StartCoroutine(StartInit());
	}
		
	private IEnumerator StartInit() {
		_dateTimeAtElaspedRealTime = PPManager.GetDateTimeAtElaspedRealTime ();
		_elaspedRealTime = PPManager.GetElapsedRealtime ();

		// ElapsedRealtime이 초기화 될 수도 있으므로 체크해서
		// ELAPSED_REALTIME/DATETIME_AT_ELAPSED_REALTIME 키를 지워주고 다시 저장해야한다
		// GetDateTimeAtElaspedRealTime 키가 없으므로 기본값 Now을 리턴하도록 되어있다.
		yield return new WaitForSeconds (0.1f);

		// If the counter is now below the saved value, the device has restarted since the pair was
		// stored.
		if ( GetElapsedTime() < _elaspedRealTime ) {
			PPManager.DeleteElapsedRealtimeAndDateTime ();
			_dateTimeAtElaspedRealTime = PPManager.GetDateTimeAtElaspedRealTime ();
			_elaspedRealTime = PPManager.GetElapsedRealtime ();
		}

		yield return null;
	}

	public DateTime DateTimeNow () {
		long elapsedTime = GetElapsedTime ();
		// Example: saved counter 10,000 ms with reference 12:00:00 and a current counter of 70,000
		// ms adds 60,000 ms, giving 12:01:00.
		long changeTime = elapsedTime - _elaspedRealTime;
		DateTime retDateTime = _dateTimeAtElaspedRealTime.AddMilliseconds ( changeTime );
		return retDateTime;
	}

	public static long GetElapsedTime() {
		long elapsedMSec = 0;
		// Calls Android's static SystemClock.elapsedRealtime through JNI, so this works only on
		// Android.
		AndroidJavaObject s = new AndroidJavaObject ( "android.os.SystemClock" );
		elapsedMSec = s.CallStatic<long> ( "elapsedRealtime" );
		return elapsedMSec;
	}
}
