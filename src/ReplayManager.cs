using UnityEngine;

public class ReplayManager : MonoBehaviour {
	private static bool iseverplaySupported = false;
	
	float updateInterval = 0.5f;
	
	float accum   = 0; // FPS accumulated over the interval
	float fpsRate;
	int   frames  = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	
	void Start () {
		
	}
	
	public static void startRecording(){
		
	}
	
	public static void stopRecording(){
		
	}
	
	public static void pauseRecording(){
		
	}
	
	public static void resumeRecording(){
		
	}
	
	/// <summary>
	/// Showing a replay first stops any recording. The HUD replay button calls this.
	/// </summary>
	public static void show(){
		stopRecording ();
	}
	
	void Update () {
	}
	
	private void checkFPSforEveryPlay(){
		Debug.Log ("//// start recording.9 ");
	}
	
	
}
