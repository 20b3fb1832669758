using UnityEngine;


/// <summary>
/// Shows the average frames per second over each updateInterval seconds of real time.
/// </summary>
public class Fps : MonoBehaviour {
	public float updateInterval = 0.5f;
	private float accum   = 0;
	private int   frames  = 0;
	private float   timeleft;
	
	void Start() {	
		// The time scale is reset to 1 because the frame-rate sum divides by deltaTime.
		Time.timeScale = 1.0f;
		
		if( !guiText )
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	
	void Update() {
		
		timeleft -= Time.deltaTime;
		
		// Dividing timeScale by deltaTime gives the frame rate for this one frame, which is then
		// averaged over the frames in the interval.
		accum += Time.timeScale/Time.deltaTime;
		
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			
			guiText.text = "" + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
		
		
		
	}
}
