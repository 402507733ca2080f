/*
 * Flashes a full-screen red overlay each time the "damage-taken" event fires. Start registers the
 * listener with EventManager.Instance, so that manager's Awake must already have run. Start also
 * stretches the image over its parent and makes it fully transparent. Each flash is a coroutine
 * that fades alpha up and then back down.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DamageEffect : MonoBehaviour
{
    [SerializeField] private float flashDuration = 0.2f;
    [SerializeField] private float maxOpacity = 0.5f;
    [SerializeField] private Image effect;

    void Start()
    {
        EventManager.Instance.AddEventListener("damage-taken", FlashRed);
        if (effect != null)
        {
            effect.color = new Color(1f, 0f, 0f, 0f);
            effect.rectTransform.anchorMin = Vector2.zero;
            effect.rectTransform.anchorMax = Vector2.one;
            effect.rectTransform.offsetMin = Vector2.zero;
            effect.rectTransform.offsetMax = Vector2.zero;
        }
    }
    
    public void FlashRed()
    {
        // A call made while a flash is still running starts a second coroutine, and both write the
        // color every frame.
        StartCoroutine(FlashRoutine());
    }

    private IEnumerator FlashRoutine()
    {
        float timeElapsed = 0f;
        // Each half lasts flashDuration / 2. With 0.2 and maxOpacity 0.5, alpha is 0.25 after 0.05
        // s. Lerp clamps its fraction, so the last frame's overshoot stops exactly at maxOpacity.
        while (timeElapsed < flashDuration / 2)
        {
            timeElapsed+= Time.deltaTime;
            float newOpacity = Mathf.Lerp(0f, maxOpacity, timeElapsed / (flashDuration / 2));
            effect.color = new Color(1f, 0f, 0f, newOpacity);
            yield return null;
            
        }
        timeElapsed = 0f;
        while (timeElapsed < flashDuration / 2)
        {
            timeElapsed+= Time.deltaTime;
            float newOpacity = Mathf.Lerp(maxOpacity, 0f, timeElapsed / (flashDuration / 2));
            effect.color = new Color(1f, 0f, 0f, newOpacity);
            yield return null;
            
        }
    }
}
