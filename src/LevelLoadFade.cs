/*
 * Covers the screen with a texture or solid color, loads a level while it is fully covered, then
 * uncovers it and removes itself. Each static call builds a "Fade" object holding this component
 * and a GUITexture, then starts DoFade on it. DoFade keeps that object alive across the load so
 * the fade-in can finish in the new scene.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class LevelLoadFade : MonoBehaviour {
public static void FadeAndLoadLevel(object level, Texture2D fadeTexture, float fadeLength) {

	// A null texture falls back to an opaque white fade.
	if (fadeTexture == null) {
		FadeAndLoadLevel(level, Color.white, fadeLength);
		return;
	}
	

	GameObject fade = new GameObject("Fade");
	fade.AddComponent(typeof(LevelLoadFade));	
	fade.AddComponent(typeof(GUITexture));	
	
	fade.transform.position = new Vector3( 0.5f, 0.5f, 1000.0f );
	fade.guiTexture.texture = fadeTexture;
	
	
	fade.GetComponent<LevelLoadFade>().StartCoroutine(fade.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, false));
}

public static void FadeAndLoadLevel(object level, Color color, float fadeLength) {

	// This overload makes a one-pixel texture of the color and passes destroyTexture as true, so
	// DoFade destroys it when the fade ends.
	Texture2D fadeTexture = new Texture2D(1, 1);

	fadeTexture.SetPixel(0, 0, color);
	fadeTexture.Apply();

	
	GameObject fade = new GameObject("Fade");
	fade.AddComponent(typeof(LevelLoadFade));	
	fade.AddComponent(typeof(GUITexture));	
	

	
	fade.transform.position = new Vector3( 0.5f, 0.5f, 1000.0f );
	fade.guiTexture.texture = fadeTexture;
	
	// GUITexture created on the fly will only show up one frame unless we dont destroy it
	DontDestroyOnLoad(fadeTexture);
	
	fade.GetComponent<LevelLoadFade>().StartCoroutine(fade.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, true));
}

public virtual IEnumerator DoFade (object level, float fadeLength, bool destroyTexture) {
	DontDestroyOnLoad(gameObject);

	Color color = guiTexture.color;
	color.a = 0.0f;
	guiTexture.color = color;
	
	// Fade to texture
	float time = 0.0f;
	while (time < fadeLength)
	{
	
		time += Time.deltaTime;
		
		color = guiTexture.color;
	    // Alpha rises linearly: with fadeLength 2 and time 0.5, InverseLerp gives 0.25. A
	    // fadeLength of 0 skips the loop, so alpha jumps straight to 1.
	    color.a = Mathf.InverseLerp(0.0f, fadeLength, time);
	    guiTexture.color = color;
	    yield return null;	
	}
	
	color = guiTexture.color;
	color.a = 1.0f;
	guiTexture.color = color;
	yield return null;


	// A string loads by name; anything else is unboxed as an int index, so any other type throws.
	if (level is string)
		Application.LoadLevel((string)level);
	else
		Application.LoadLevel((int)level);

	

	// Fade in again
	time = 0.0f;
	while (time < fadeLength)
	{
		time += Time.deltaTime;
		
		
		color = guiTexture.color;
	    // Swapping the bounds reverses the ramp: time 0.5 of fadeLength 2 gives alpha 0.75.
	    color.a = Mathf.InverseLerp(fadeLength, 0.0f, time);
	    guiTexture.color = color;
	    yield return null;	
	}

	color = guiTexture.color;
	color.a = 0.0f;
	guiTexture.color = color;
	yield return null;


	// Destroy takes effect at the end of the frame, so guiTexture can still be read below. A
	// caller-supplied texture is never destroyed.
	Destroy(gameObject);
	if (destroyTexture)
		Destroy(guiTexture.texture);
}
}
