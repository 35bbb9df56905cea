/*
 * Animates an on-screen counter toward the current BlockCurrency balance. Each frame Update reads
 * the target, and AnimateTextValue accelerates the shown value toward it, with one color and one
 * sound per run. UpdateTextSize grows the panel while gaining and shrinks it while spending, then
 * returns it to normal size once the value arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubePickupUI : MonoBehaviour
{
    bool playingSound = false;

    public Text label;
    public RectTransform panel;

    private float currentBalance;
    private float velocity;
    private float direction;
    private float targetBalance;
    private float textCurrentScale;

    private Color32 regularColor;

    public AudioClip EarningSound;
    public AudioClip SpendingSound;

    public float minScale = 1;
    public float maxScale = 3;

    [Header("Animation")]
    public float Acceleration = 50;
    public float scaleSpeed = 2.5f;

    public float textNormalScale = 1;
    public float textLargeScale = 2;
    public float textSmallScale = 0.5f;

    public Color32 EarningColor = Color.green;
    public Color32 SpendingColor = Color.red;

    public Vector2 labelScale
    {
        get { return panel.transform.localScale; }
        set { panel.transform.localScale = value; }
    }

    void OnEnable()
    {
        // Starting from the live balance means re-enabling shows it directly instead of counting
        // toward it from a stale value.
        currentBalance = BlockCurrency.Balance;
    }

    // Use this for initialization
    void Start()
    {
        regularColor = label.color;

        SetLabel(currentBalance);
        // Overwrites the inspector textNormalScale with the panel's current x scale, which becomes
        // the rest size.
        textNormalScale = textCurrentScale = labelScale.x;
    }

    public void SetLabel(float value)
    {
        label.text = "x " + ((int)value);
    }


    // Update is called once per frame
    void Update()
    {
        targetBalance = BlockCurrency.Balance;

        AnimateTextValue();
        UpdateTextSize();
    }

    void AnimateTextValue()
    {
        if (currentBalance != targetBalance)
        {
            direction = Mathf.Sign(targetBalance - currentBalance);

            // Speed keeps growing each frame: with Acceleration 50 and 0.02 s frames, velocity is
            // 1 after one frame and the value moves by 0.02.
            velocity += direction * Acceleration * Time.deltaTime;
            currentBalance += velocity * Time.deltaTime;

            // A sign flip means the step overshot the target, so the value snaps to it and color,
            // velocity and the sound flag are reset.
            bool directionChange = Mathf.Sign(targetBalance - currentBalance) != direction;
            if (directionChange)
            {
                currentBalance = targetBalance;
                velocity = 0;
                label.color = regularColor;

                playingSound = false;
            }
            else
            {
                AudioClip sound = null;

                if (direction == 1)
                {
                    label.color = EarningColor;
                    sound = EarningSound;
                }
                else
                {
                    label.color = SpendingColor;
                    sound = SpendingSound;
                }

                // playingSound limits the clip to one play per run until the target is reached.
                if (sound != null && gameObject.GetComponent<AudioSource>() != null && !playingSound)
                {
                    gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
                    playingSound = true;
                }
            }

            SetLabel(currentBalance);
        }
    }

    void UpdateTextSize()
    {
        float targetScale = textNormalScale;
        if (targetBalance > currentBalance) targetScale = textLargeScale;
        else if (targetBalance < currentBalance) targetScale = textSmallScale;

        // MoveTowards limits the change to scaleSpeed per second, e.g. going from 1 to 2 at 2.5
        // takes 0.4 s.
        float scale = Mathf.MoveTowards(textCurrentScale, targetScale, Time.deltaTime * scaleSpeed);

        if (scale != textCurrentScale)
        {
            textCurrentScale = scale;
            labelScale = Vector2.one * scale;
        }
    }
}
