/*
 * Tilts a helicopter transform one degree per frame in pitch or roll and later levels it back.
 * Each tilt runs as a coroutine started by name, either directly through the public methods or on
 * the next Update through a request flag. The tilt records its direction in a flag that
 * ReturnToOriginalRotation reads to choose which way to step back. That coroutine clears all four
 * direction flags once pitch and roll reach zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingObjectAnimations : MonoBehaviour {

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
    /// Set by each tilt coroutine and left set after it ends, so leveling knows which way each axis
    /// was tilted.
    /// </summary>
    private bool frontTilt;
    private bool backTilt;
    private bool leftTilt;
    private bool rightTilt;

    /// <summary>
    /// One-shot requests read by Update; each is cleared before its coroutine starts, so it
    /// launches once per request.
    /// </summary>
    private bool startFrontTilt;
    private bool startBackTilt;
    private bool startLeftTilt;
    private bool startRightTilt;

    private bool returnToOriginalRotation;

    private void Update() {
        if (startFrontTilt) {
            startFrontTilt = false;
            StartCoroutine("FrontTilt");
        }
        if (startBackTilt) {
            startBackTilt = false;
            StartCoroutine("BackTilt");
        }
        if (startLeftTilt) {
            startLeftTilt = false;
            StartCoroutine("LeftTilt");
        }
        if (startRightTilt) {
            startRightTilt = false;
            StartCoroutine("RightTilt");
        }
        if (returnToOriginalRotation) {
            returnToOriginalRotation = false;
            StartCoroutine("ReturnToOriginalRotation");
        }
    }

    /// <summary>
    /// Coroutines are started by name so that StopCoroutine with the same string can end them.
    /// </summary>
    public void StartFrontTilt() {
        StartCoroutine("FrontTilt");
    }

    public void StartBackTilt() {
        StartCoroutine("BackTilt");
    }

    public void StartLeftTilt() {
        StartCoroutine("LeftTilt");
    }

    public void StartRightTilt() {
        StartCoroutine("RightTilt");
    }

    public void StopTilts() {
        StartCoroutine("ReturnToOriginalRotation");
    }

    IEnumerator BackTilt() {
        // 360 is level pitch written as a positive angle, so counting down tilts backward: with
        // backTiltDegrees 15 the pitch goes 360, 359 … 345 over 16 frames.
        int counter = 360;
        backTilt = true;
        // Yaw and roll are captured once here, so they stay at their starting values for the whole
        // back tilt.
        Vector3 vehicleEulerAngles = helicopterTransform.eulerAngles;
        
        while (true) {
            helicopterTransform.eulerAngles = new Vector3(counter, vehicleEulerAngles.y, vehicleEulerAngles.z);
            if(counter <= 360 - backTiltDegrees) {
                StopCoroutine("BackTilt");
            }
            else {
                counter--;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FrontTilt() {
        int counter = 0;
        frontTilt = true;
        

        while (true) {
            helicopterTransform.eulerAngles = new Vector3(counter, helicopterTransform.eulerAngles.y, helicopterTransform.eulerAngles.z);
            // The int counter is compared with a float limit, so a fractional limit rounds up:
            // 10.5 stops at 11.
            if (counter >= frontTiltDegrees) {
                StopCoroutine("FrontTilt");
            }
            else {
                counter++;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator LeftTilt() {
        int counter = 0;
        leftTilt = true;
        while (true) {
            helicopterTransform.eulerAngles = new Vector3(helicopterTransform.eulerAngles.x, helicopterTransform.eulerAngles.y, counter);
            if (counter >= sidesTiltDegrees) {
                StopCoroutine("LeftTilt");
            }
            else {
                counter++;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator RightTilt() {
        int counter = 360;
        rightTilt = true;
        while (true) {
            helicopterTransform.eulerAngles = new Vector3(helicopterTransform.eulerAngles.x, helicopterTransform.eulerAngles.y, counter);
            if (counter <= 360 - sidesTiltDegrees) {
                StopCoroutine("RightTilt");
            }
            else {
                counter--;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator ReturnToOriginalRotation() {
        bool stopX = false;
        bool stopY = false;
        bool stopZ = false;

        while (true) {
            Vector3 currentAngles = helicopterTransform.eulerAngles;

            // Front and left tilts step down toward 0; back and right tilts, stored near 360, step
            // up until the angle wraps and reads back near 0, then snap to exactly 0. If both
            // direction flags are set, the first branch wins.
            if(currentAngles.x > 1 && frontTilt) {
                currentAngles.x--;
            }
            else if(currentAngles.x > 1 && backTilt) {
                currentAngles.x++;
            }
            else {
                stopX = true;
                currentAngles.x = 0;
            }

            if(currentAngles.z > 1 && leftTilt) {
                currentAngles.z--;
            }
            else if (currentAngles.z > 1 && rightTilt) {
                currentAngles.z++;
            }
            else {
                stopZ = true;
                currentAngles.z = 0;
            }
            helicopterTransform.eulerAngles = currentAngles;

            // The direction flags are cleared only after both axes have snapped to zero.
            if (stopX && stopZ) {
                frontTilt = backTilt = leftTilt = rightTilt = false;
                StopCoroutine("ReturnToOriginalRotation");
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// AimToPlayer in FlyingObjectAttack subtracts this from the turret angle to offset the forward
    /// pitch.
    /// </summary>
    public float GetFrontTiltDegrees() {
        return frontTiltDegrees;
    }
}
