/*
 * A persistent, single full-screen fader registered with Locator; any later instance destroys
 * itself in Awake. FadeIn blocks clicks through the raycaster and fades the image from clear to
 * fadeInColor, then runs its action. FadeOut starts at fadeOutColor and fades to clear, unblocks
 * clicks, then runs its action. Fade chains the two, so the given work runs while the screen is
 * covered.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIFader : MonoBehaviour
{
    private static UIFader instance;

    [SerializeField]
    private float speed;

    [SerializeField]
    private Color fadeInColor;

    [SerializeField]
    private Color fadeOutColor;

    [SerializeField]
    private Image image;

    [SerializeField, ReadOnly]
    private GraphicRaycaster graphicRaycaster;

    private UnityAction fadeInAction;
    private UnityAction fadeOutAction;

    private Coroutine fadeInCoroutine;
    private Coroutine fadeOutCoroutine;

    private void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        graphicRaycaster = GetComponent<GraphicRaycaster>();

        // Survives scene loads so it can cover a scene change started from its callback.
        DontDestroyOnLoad(gameObject);
        graphicRaycaster.enabled = false;
        Locator.Add(this, true);
    }

    public void Fade(UnityAction action)
    {
        UnityAction endAction = () =>
        {
            FadeOut(action);
        };

        FadeIn(endAction);
    }

    public void Fade(UnityAction fadeInAction, UnityAction fadeOutAction)
    {
        UnityAction callBack = () =>
        {
            fadeInAction();
            FadeOut(fadeOutAction);
        };

        FadeIn(callBack);
    }

    public void FadeIn(UnityAction action)
    {
        // While a fade-in is running, another call is ignored, including its action.
        if (fadeInCoroutine != null) { return; }

        graphicRaycaster.enabled = true;
        this.fadeInAction = action;
        fadeInCoroutine = StartCoroutine(IE_FadeIn());
    }

    public void FadeOut(UnityAction action)
    {
        if (fadeOutCoroutine != null) { return; }

        this.fadeOutAction = action;
        fadeOutCoroutine = StartCoroutine(IE_FadeOut());
    }

    private IEnumerator IE_FadeIn()
    {
        image.color = Color.clear;
        // speed must be positive, or the color never reaches the target and the loop never ends.
        while (image.color != fadeInColor)
        {
            FadeColor(fadeInColor);
            yield return null;
        }

        // Cleared before the action runs, so the action can start a new fade.
        fadeInCoroutine = null;

        if (fadeInAction != null)
        {
            fadeInAction();
        }

    }

    private IEnumerator IE_FadeOut()
    {
        image.color = fadeOutColor;
        while (image.color != Color.clear)
        {
            FadeColor(Color.clear);
            yield return null;
        }

        graphicRaycaster.enabled = false;
        fadeOutCoroutine = null;

        if (fadeOutAction != null)
        {
            fadeOutAction();
        }
    }

    /// <summary>
    /// Each channel moves at most deltaTime times speed per frame. For example, speed 2 at 60 fps
    /// moves about 0.033 per frame, so alpha 0 to 1 takes about 30 frames. Scaled deltaTime stalls
    /// the fade when timeScale is 0.
    /// </summary>
    private void FadeColor(Color target)
    {
        float r = image.color.r;
        float g = image.color.g;
        float b = image.color.b;
        float a = image.color.a;

        r = Mathf.MoveTowards(r, target.r, Time.deltaTime * speed);
        g = Mathf.MoveTowards(g, target.g, Time.deltaTime * speed);
        b = Mathf.MoveTowards(b, target.b, Time.deltaTime * speed);
        a = Mathf.MoveTowards(a, target.a, Time.deltaTime * speed);

        image.color = new Color(r, g, b, a);
    }
}
