// Stand-in for iTween, the tweening package. A tween is an iTween component added to the target
// object that advances each frame with Time.deltaTime and, when done, sends its "oncomplete"
// message to the tweened object and removes itself. Argument names are matched without regard to
// case, as iTween does. Only the members the game's scripts call.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private float time;
    private float elapsed;
    private float startAlpha;
    private float endAlpha;
    private string onComplete;

    /// <summary>
    /// Fades the alpha of the target's renderer material colour to "alpha" over "time" seconds.
    /// </summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Hashtable lowered = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            lowered[((string)entry.Key).ToLowerInvariant()] = entry.Value;
        }
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.time = Convert.ToSingle(lowered["time"]);
        tween.endAlpha = Convert.ToSingle(lowered["alpha"]);
        tween.onComplete = (string)lowered["oncomplete"];
        if (target.renderer)
        {
            tween.startAlpha = target.renderer.material.color.a;
        }
    }

    public virtual void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        if (gameObject.renderer)
        {
            Color color = gameObject.renderer.material.color;
            color.a = Mathf.Lerp(startAlpha, endAlpha, t);
            gameObject.renderer.material.color = color;
        }
        if (t >= 1f)
        {
            if (onComplete != null)
            {
                gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
            }
            Destroy(this);
        }
    }
}
