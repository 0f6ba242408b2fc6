using UnityEngine;

public class FPSTest : MonoBehaviour {

	private float updateInterval = 0.5f;

	float accum = 0;
	int frames = 0;

	float fpsRate;

	float totalTime = 0f;
	float timeleft ;

	void Start()
	{
		Application.targetFrameRate = 60;

		timeleft = updateInterval;
	}
	void Update()
	{

		timeleft -= Time.deltaTime;
		// Frame rate per frame is scaled by time scale and averaged over each half-second
		// interval, e.g. 30 frames at 0.0167 s each give about 60 FPS.
		accum += Time.timeScale/Time.deltaTime;
		frames++;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			fpsRate = accum / frames;
			GetComponent<UILabel>().text = "FPS = " + fpsRate.ToString("f2");

			//CHECK FPS VALUE
			if(fpsRate<30f)
			{
				// Low-rate time grows by the interval's length, so more than 2 s of low readings
				// run the check.
				totalTime+=updateInterval;
				if(totalTime>2f)
				{
					checkFPSforEveryPlay();
				}
			}
			else
			{
				totalTime = 0f;
			}

			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}

	}

	void checkFPSforEveryPlay(){
	}
}
