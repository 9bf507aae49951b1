using UnityEngine;

[System.Serializable]
public class flickerLight : MonoBehaviour
{
	//tweakables
	public bool lightActive;
	public float minFlickerSpeed = .05f;
	public float maxFlickerSpeed = .1f;
	public float minLightIntensity = .8f;
	public float maxLightIntensity = 1.5f;
	public bool randomSpeed = true;
	public bool smoothFade = true;
	
	//necessary vars
	private float lastChange;
	private bool brighten = true;
	private float correction;
	
	// Update is called once per frame
	public virtual void  Update (){
		//if active
		if(lightActive)
		{
			// randomSpeed wins over smoothFade. It picks a new random intensity every frame.
			if(randomSpeed)
			{
				//if light is flickering randomly
				light.intensity = Random.Range(minLightIntensity, maxLightIntensity);
			}
			else if(smoothFade)
			{
				//if light uses a smooth fading in/out rather than popping
				if(brighten)
					light.intensity =  light.intensity + maxLightIntensity / maxFlickerSpeed * Time.deltaTime;
				else
					light.intensity =  light.intensity - maxLightIntensity / maxFlickerSpeed * Time.deltaTime;
				
				// The rate is maxLightIntensity / maxFlickerSpeed per second (defaults: 1.5 / 0.1
				// = 15/s). Direction flips at either bound, with up to one frame of overshoot.
				if(light.intensity >= maxLightIntensity)
					brighten = false;
				if(light.intensity <= minLightIntensity)
					brighten = true;
			}
			else
			{
				//at the start of a flicker, set it bright
				if(Time.time < lastChange + minFlickerSpeed)
					light.intensity = maxLightIntensity;
				
				//after that, set it dark
				if(Time.time > lastChange + minFlickerSpeed)
					light.intensity = minLightIntensity;
				
				//reset the timer and flag correction variable for the next flicker if the timer has elapsed the max set
				if(Time.time > lastChange + maxFlickerSpeed - correction)
				{
					// correction is how far past the period this frame landed, and it shortens the
					// next period. E.g. reset at 0.117 with period 0.1 gives correction 0.017, so
					// the next reset comes 0.083 s later.
					correction = Time.time - (lastChange + maxFlickerSpeed - correction);
					lastChange = Time.time;
				}					
			}
		}
	}
}
