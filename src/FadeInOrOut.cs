/*
 * Covers the screen with a one-colour GUITexture overlay and animates its alpha. The static
 * FadeAndLoadLevel builds a one-pixel texture, reuses or creates a root object named FadeInOut
 * carrying this component and a GUITexture, and runs DoFade there as a coroutine. A false fadeIn
 * raises alpha from 0 to fadeAlpha; a true one lowers it to 0, then destroys the object and its
 * texture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FadeInOrOut : MonoBehaviour
{
    public static void FadeAndLoadLevel(System.Object fadeIn, Color color, float fadeLength, float fadeDelay)
    {
        // Overload that fades to or from full opacity by passing a fadeAlpha of 1.
        FadeAndLoadLevel(fadeIn, color, fadeLength, fadeDelay, 1.0f);
    }

    /// <summary>
    /// Reuses a root-level "FadeInOut" object if one exists, freeing its old texture; otherwise it
    /// creates the overlay. Either way the overlay gets a new one-pixel texture of the colour.
    /// </summary>
    public static void FadeAndLoadLevel(System.Object fadeIn, Color color, float fadeLength, float fadeDelay, float fadeAlpha)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, color);
        texture.Apply();

        GameObject containerObject = null;

        if (GameObject.Find("/FadeInOut"))
        {
            containerObject = GameObject.Find("/FadeInOut");
            Destroy(containerObject.guiTexture.texture);
        }
        else
        {
            containerObject = new GameObject("FadeInOut");
            containerObject.AddComponent(typeof(FadeInOrOut));
            containerObject.AddComponent(typeof(GUITexture));

            // GUITexture positions are viewport-relative, so 0.5, 0.5 centres the overlay; the
            // large z places it in front of other GUITextures.
            containerObject.transform.position = new Vector3(0.5f, 0.5f, 1000);
        }
        containerObject.guiTexture.texture = texture;

        DontDestroyOnLoad(texture);
        (containerObject.GetComponent(typeof(FadeInOrOut)) as FadeInOrOut).StartCoroutine((containerObject.GetComponent(typeof(FadeInOrOut)) as FadeInOrOut).DoFade(fadeIn, fadeLength, fadeDelay, true, fadeAlpha));
    }

    public virtual IEnumerator DoFade(System.Object fadeIn, float fadeLength, float fadeDelay, bool destroyTexture, float fadeAlpha)
    {
        DontDestroyOnLoad(gameObject);

        // fadeIn is an untyped object converted with the Boo runtime's truth rules, so non-bool
        // values are accepted; exactly one of the two branches below runs.
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(fadeIn))
        {
            float time = 0.0f;

            Color startColor = guiTexture.color;
            startColor.a = 0.0f;
            guiTexture.color = startColor;

            yield return new WaitForSeconds(fadeDelay);

            while (time < fadeLength)
            {
                time += Time.deltaTime;

                Color color = guiTexture.color;
                // Alpha changes at fadeAlpha per fadeLength seconds: with fadeAlpha 1, fadeLength
                // 2 and a 0.02 s frame it grows 0.01 per frame.
                color.a = guiTexture.color.a + fadeAlpha / fadeLength * Time.deltaTime;
                guiTexture.color = color;

                yield return null;
            }

            // The last frame can overshoot or undershoot, so alpha is set to fadeAlpha exactly.
            Color endColor = guiTexture.color;
            endColor.a = fadeAlpha;
            guiTexture.color = endColor;

            yield return null;
        }

        if (Boo.Lang.Runtime.RuntimeServices.ToBool(fadeIn))
        {
            float time = 0.0f;

            Color startColor = guiTexture.color;
            startColor.a = fadeAlpha;
            guiTexture.color = startColor;

            yield return new WaitForSeconds(fadeDelay);

            while (time < fadeLength)
            {
                time += Time.deltaTime;

                Color color = guiTexture.color;
                color.a = (guiTexture.color.a - fadeAlpha / fadeLength * Time.deltaTime);
                guiTexture.color = color;

                yield return null;
            }

            Color endColor = guiTexture.color;
            endColor.a = 0;
            guiTexture.color = endColor;

            yield return null;

            Destroy(gameObject);
            if (destroyTexture)
            {
                Destroy(guiTexture.texture);
            }
        }
    }

    public virtual void Main()
    {
    }
}
