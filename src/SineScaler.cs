/*
 * Makes a UI element pulse by setting its RectTransform scale each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SineScaler : MonoBehaviour
{
    public float rate;
    public float midScale;
    public float ratio;

    private RectTransform tr;
    private Vector2 scale;
    private void Start()
    {
        tr = GetComponent<RectTransform>();
    }

    private void Update()
    {
        // Because sin runs from -1 to 1, the scale moves between midScale / ratio and midScale *
        // ratio over a period of 2π / rate seconds: midScale 1 and ratio 1.2 give 0.83 to 1.2.
        float scaleFactor = midScale * Mathf.Pow(ratio, Mathf.Sin(Time.time * rate));
        scale = scaleFactor * Vector2.one;
        tr.localScale = scale;
    }

    private void PingPong()
    {
        transform.localScale = Mathf.PingPong(Time.time * rate, ratio) * Vector3.one;
    }
}
