/*
 * Tilts a helicopter transform one degree per frame and then levels it again. Each public Start
 * method launches a coroutine by name. That coroutine steps a counter toward its limit on the X
 * (pitch) or Z (roll) Euler angle and writes the angle every frame until the limit is reached. The
 * coroutines record which tilts were used in four flags, and ReturnToOriginalRotation reads them
 * to pick the direction in which to step each axis back to zero. helicopterTransform must be set,
 * in the inspector or by Start, before any tilt runs.
 */
using System.Collections;
using UnityEngine;

public class HelicopterAnimations : MonoBehaviour
{
    [Tooltip("The helicopter object transform, the one that contains the animation")]
    [SerializeField]
    private Transform helicopterTransform;

    [Tooltip("Maximum angle value (degrees) for the front tilt animation (while flying in straight line)")]
    [SerializeField]
    private float frontTiltDegrees;

    [Tooltip("Maximum angle value (degrees) for the back tilt animation (while taking off")]
    [SerializeField]
    private float backTiltDegrees;

    [Tooltip("Maximum angle value (degrees) for the sides tilt animation (while moving left or right")]
    [SerializeField]
    private float sidesTiltDegrees;

    /// <summary>
    /// Each flag is set by its tilt coroutine and read by ReturnToOriginalRotation to choose a
    /// direction; an axis whose flag is unset is snapped straight to zero.
    /// </summary>
    private bool frontTilt, backTilt, leftTilt, rightTilt;

    /// <summary>
    /// The lookup by object name runs only when the inspector field was left empty.
    /// </summary>
    private void Start()
    {
        //If the reference to the heli is null
        if (!helicopterTransform)
        {
            //then find the obj in the scene named "Helicopter_anim"
            helicopterTransform = GameObject.Find("Helicopter_anim").transform;
        }
    }

    #region Methods

    public void StartFrontTilt()
    {
        StartCoroutine("FrontTilt");
    }

    public void StartBackTilt()
    {
        StartCoroutine("BackTilt");
    }

    public void StartLeftTilt()
    {
        StartCoroutine("LeftTilt");
    }

    public void StartRightTilt()
    {
        StartCoroutine("RightTilt");
    }

    public void StopTilts()
    {
        StartCoroutine("ReturnToOriginalRotation");
    }

    /// <summary>
    /// Counts down from 360, so with backTiltDegrees 12 the pitch steps 360, 359 … 348, which is a
    /// 12-degree backward tilt in Unity's 0–360 range. Y and Z are read once here and held fixed
    /// for the whole tilt.
    /// </summary>
    private IEnumerator BackTilt()
    {
        var counter = 360;
        backTilt = true;
        var lastAngleReference = helicopterTransform.eulerAngles;

        while (true)
        {
            helicopterTransform.eulerAngles =
                new Vector3(counter, lastAngleReference.y, lastAngleReference.z);

            // Stopping by name means the loop is not resumed after the yield below, so the limit
            // angle just written stays in place.
            if (counter <= 360 - backTiltDegrees)
            {
                //Stop
                StopCoroutine("BackTilt");
            }

            else
            {
                counter--;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Counts up from 0, so with frontTiltDegrees 20 the pitch runs 0 to 20 over 21 frames. Y and Z
    /// are re-read each frame, unlike in BackTilt.
    /// </summary>
    private IEnumerator FrontTilt()
    {
        var counter = 0;
        frontTilt = true;

        while (true)
        {
            helicopterTransform.eulerAngles =
                new Vector3(counter, helicopterTransform.eulerAngles.y, helicopterTransform.eulerAngles.z);

            if (counter >= frontTiltDegrees)
            {
                //Stop
                StopCoroutine("FrontTilt");
            }

            else
            {
                counter++;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator LeftTilt()
    {
        var counter = 0;
        leftTilt = true;

        while (true)
        {
            helicopterTransform.eulerAngles =
                new Vector3(helicopterTransform.eulerAngles.x, helicopterTransform.eulerAngles.y, counter);

            if (counter >= sidesTiltDegrees)
            {
                StopCoroutine("LeftTilt");
            }

            else
            {
                counter++;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Mirrors LeftTilt on the Z axis by counting down from 360. With sidesTiltDegrees 12 it stops
    /// at 348.
    /// </summary>
    private IEnumerator RightTilt()
    {
        var counter = 360;
        rightTilt = true;

        while (true)
        {
            helicopterTransform.eulerAngles =
                new Vector3(helicopterTransform.eulerAngles.x, helicopterTransform.eulerAngles.y, counter);

            if (counter <= 360 - sidesTiltDegrees)
            {
                StopCoroutine("RightTilt");
            }
            else
            {
                counter--;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator ReturnToOriginalRotation()
    {
        var stopX = false;
        var stopZ = false;

        while (true)
        {
            var localheliAngle = helicopterTransform.eulerAngles;

            // A front tilt wins if both pitch flags are set. From 20 the pitch steps down to 1,
            // and then the else branch snaps it to 0. From 348 it climbs toward 360, where Unity
            // wraps the angle to near 0, and that value falls into the else branch.
            if (localheliAngle.x > 1 && frontTilt)
            {
                localheliAngle.x--;
            }
            else if (localheliAngle.x > 1 && backTilt)
            {
                localheliAngle.x++;
            }
            else
            {
                stopX = true;
                localheliAngle.x = 0;
            }

            // Z follows the same rule: a left roll counts down, while a right roll counts up
            // through 360.
            if (localheliAngle.z > 1 && leftTilt)
            {
                localheliAngle.z--;
            }
            else if (localheliAngle.z > 1 && rightTilt)
            {
                localheliAngle.z++;
            }
            else
            {
                stopZ = true;
                localheliAngle.z = 0;
            }

            helicopterTransform.eulerAngles = localheliAngle;

            // The flags are cleared only once both axes have been snapped to zero.
            if (stopX && stopZ)
            {
                frontTilt = backTilt = leftTilt = rightTilt = false;
                StopCoroutine("ReturnToOriginalRotation");
            }

            yield return new WaitForEndOfFrame();
        }
    }

    #endregion Methods

    #region Getters

    /// <summary>
    /// Returns the configured maximum, not the current pitch.
    /// </summary>
    public float GetFrontTiltDegrees()
    {
        return frontTiltDegrees;
    }

    #endregion Getters

    #region SetUp

    /// <summary>
    /// Replaces the inspector limits with fixed values: 20 degrees of forward pitch, 12 back and 12
    /// of roll.
    /// </summary>
    public void SetUpHelicopterAnimations()
    {
        frontTiltDegrees = 20f;
        backTiltDegrees = 12f;
        sidesTiltDegrees = 12f;
    }

    #endregion SetUp
}
