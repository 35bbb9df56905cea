/*
 * While isScaling is set, grows and shrinks this transform's scale between its starting x size and
 * MaxSize. The original signs of x and y are kept.
 */
using UnityEngine;

public class PingPongScaler : MonoBehaviour
{
    public bool bIs2DObject;

	float MinX;
	
	bool xIsNegative;
	bool yIsNegative;

    [Header("Check for custom minimum size")]
    [SerializeField]
    bool customMinSize;
    [SerializeField]
    float customMin;
	
	public float MaxSize = 2f;
	public float ScaleTime = 1f;
	public bool isScaling = true; //control when to scale

	public void Start ()
	{

		// Only the size of x is used as the minimum. The signs are stored so Update can restore a
		// mirrored scale. customMin replaces MinX after this sign handling.
		MinX = transform.localScale.x;

		if (MinX < 0f)
		{
			xIsNegative = true;
			MinX *= -1f;
		}

		if (transform.localScale.y < 0f)
		{
			yIsNegative = true;
		}

        if (customMinSize)
        {
            MinX = customMin;
        }
	}

	void Update ()
	{
		if (isScaling) //scale
		{
			// Calculate our current scale
			float newScale = MinX + Mathf.PingPong(Time.time/ScaleTime, MaxSize - MinX);
			
			// Assign our fancy new scale
			transform.localScale = new Vector3(newScale * (xIsNegative ? -1 : 1), newScale * (yIsNegative ? -1 : 1), (bIs2DObject ? 1 : newScale));
		}
	}
}
