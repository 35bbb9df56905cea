/*
 * Rotates the held weapon to follow the camera with lagging sway, roll and walk or sprint bob.
 * Each frame it picks sway strengths from running, zoom, reload and melee state, scaled by the
 * weapon's own multipliers. It then measures how far the camera turned past smoothed copies of its
 * angles, writes clamped offsets to the ironsights component and sets the gun's local rotation.
 * playerObj and cameraObj must be assigned before Start.
 */
using UnityEngine;

public class GunSway : MonoBehaviour
{
    //component reference variables
    FPSRigidBodyWalker FPSWalkerComponent;
    Ironsights IronsightsComponent;
    Weapon WeaponBehaviorComponent;

    HorizontalBob HorizontalBob;

    FPSPlayer FPSPlayerComponent;

    [HideInInspector]
    public GameObject cameraObj;
    [HideInInspector]
    public GameObject playerObj;
    [HideInInspector]
    public GameObject weaponObj;
    //cached variables
    Transform myTransform;
    /// <summary>
    /// SmoothDampAngle state for the smoothed angles; it must persist across frames.
    /// </summary>
    float dampVelocity1;
    float dampVelocity2;
    float dampVelocity6;
    Vector3 targetRotation;
    Vector3 targetRotation2;
    float targetRotationRoll;
    float zAxis1;
    float zAxis2;

    [HideInInspector]
    public float localSide;
    float localRaise;
    float localRoll;
    float rollSpeed;

    //settings
    float dampSpeed = 0.001f;
    float swingAmt = 0.035f;
    float swingSpeed = 9.0f;
    float gunBobRoll = 10.0f;
    float gunBobYaw = 16.0f;

    public float swayAmount = 1.0f;
    public float rollSwayAmount = 1.0f;
    public float walkBobYawAmount = 1.0f;
    public float walkBobRollAmount = 1.0f;
    public float sprintBobYawAmount = 1.0f;
    public float sprintBobRollAmount = 1.0f;

    void Start()
    {
        myTransform = transform;

        // get the object's components
        FPSWalkerComponent = playerObj.GetComponent<FPSRigidBodyWalker>();
        IronsightsComponent = playerObj.GetComponent<Ironsights>();
        HorizontalBob = playerObj.GetComponent<HorizontalBob>();
        FPSPlayerComponent = playerObj.GetComponent<FPSPlayer>();

        // Amounts are limited to 0..1, then the walk amounts scale the starting bob once; e.g.
        // walkBobYawAmount 0.5 starts gunBobYaw at 8.
        walkBobYawAmount = Mathf.Clamp01(walkBobYawAmount);
        walkBobRollAmount = Mathf.Clamp01(walkBobRollAmount);
        sprintBobYawAmount = Mathf.Clamp01(sprintBobYawAmount);
        sprintBobRollAmount = Mathf.Clamp01(sprintBobRollAmount);

        gunBobRoll *= walkBobRollAmount;
        gunBobYaw *= walkBobYawAmount;

        //I have weaponsetting component instead of aim to use the amounts set in each weapon specifically. 
        WeaponBehaviorComponent = FPSPlayerComponent.WeaponBehaviorComponent;
    }

    void Update()
    {
        // skip if the timescale is stopped or the weapon is missing

        WeaponBehaviorComponent = FPSPlayerComponent.WeaponBehaviorComponent;
        if (!WeaponBehaviorComponent)
            return;

        // This also guards the divisions by Time.deltaTime below.
        if (Time.timeScale > 0 && Time.deltaTime > 0)
        {
            if (FPSWalkerComponent.canRun)
            {
                //if running, reduce sway.
                swingAmt = (0.02f * swayAmount) * WeaponBehaviorComponent.swayAmountUnzoomed;
                swingSpeed = ((0.000025f) * swayAmount) * WeaponBehaviorComponent.swayAmountUnzoomed;
                rollSpeed = (0f * rollSwayAmount) * WeaponBehaviorComponent.swayAmountUnzoomed;

                // Bob ramps at 60 degrees per second toward the sprint limits; the check comes
                // before the step, so it can overshoot by one step.
                if (gunBobYaw < (12 * sprintBobYawAmount))
                    gunBobYaw += 60f * Time.deltaTime;

                if (gunBobRoll < (15 * sprintBobRollAmount))
                    gunBobRoll += 60f * Time.deltaTime;
            }
            else
            {
                // With walk amount 1, yaw starts at 16 and falls past -16 in about half a second.
                // Roll only drops while above its walk limit.
                if (gunBobYaw > -(16 * walkBobYawAmount))
                    gunBobYaw -= 60f * Time.deltaTime;

                if (gunBobRoll > (15 * walkBobRollAmount))
                    gunBobRoll -= 60f * Time.deltaTime;

                // Reloading or a melee swing falls back to full unzoomed sway even while zoomed.
                if (!FPSPlayerComponent.zoomed || IronsightsComponent.reloading || WeaponBehaviorComponent.meleeSwingDelay != 0)
                {
                    swingAmt = (0.035f * swayAmount) * WeaponBehaviorComponent.swayAmountUnzoomed;
                    swingSpeed = (0.00015f * swayAmount) * WeaponBehaviorComponent.swayAmountUnzoomed;
                    rollSpeed = (0.025f * rollSwayAmount) * WeaponBehaviorComponent.swayAmountUnzoomed;
                }
                else
                    //This one is when zoomed and neither reloading nor swinging a melee weapon.
                {
                    swingAmt = (0.025f * swayAmount) * WeaponBehaviorComponent.swayAmountZoomed;
                    swingSpeed = ((0.0001f) * swayAmount) * WeaponBehaviorComponent.swayAmountZoomed;
                    rollSpeed = (0.075f * rollSwayAmount) * WeaponBehaviorComponent.swayAmountZoomed;
                }
            }

            //the movements
            zAxis1 = Camera.main.transform.localEulerAngles.z;
            zAxis2 = cameraObj.transform.localEulerAngles.z;
            targetRotation.x = cameraObj.transform.localEulerAngles.x;
            targetRotation.y = cameraObj.transform.localEulerAngles.y;
            // Eases the main camera's roll toward cameraObj's by at most deltaTime/16 degrees per
            // frame.
            targetRotation.z = Mathf.MoveTowardsAngle(zAxis1, zAxis2, Time.deltaTime / 16);

            // Dividing by deltaTime turns the per-frame turn into a rate, and the sign makes the
            // gun trail the turn. For example, 2 degrees in a 1/60 s frame with swingSpeed 0.00015
            // gives about -0.018, inside the ±0.035 clamp. localSide keeps the unclamped value.
            localSide = Mathf.DeltaAngle(targetRotation2.y, targetRotation.y) * -(swingSpeed / Time.deltaTime);
            IronsightsComponent.side = Mathf.Clamp(localSide, -swingAmt, swingAmt);

            localRaise = Mathf.DeltaAngle(targetRotation2.x, targetRotation.x) * (swingSpeed / Time.deltaTime);
            IronsightsComponent.raise = Mathf.Clamp(localRaise, -swingAmt, swingAmt);

            // Eases toward the yaw lead over the slower targetRotationRoll; rollSpeed is zero
            // while running, so the roll fades out then.
            localRoll = Mathf.LerpAngle(localRoll, Mathf.DeltaAngle(targetRotationRoll, targetRotation.y) * -rollSpeed * 3, Time.deltaTime * 5);

            // These lagged copies update only after side, raise and roll are computed, so those
            // are measured against the previous frame; the tiny dampSpeed keeps them close behind.
            targetRotation2.x = Mathf.SmoothDampAngle(targetRotation2.x, targetRotation.x, ref dampVelocity1, dampSpeed);
            targetRotation2.y = Mathf.SmoothDampAngle(targetRotation2.y, targetRotation.y, ref dampVelocity2, dampSpeed);
            targetRotationRoll = Mathf.SmoothDampAngle(targetRotationRoll, targetRotation.y, ref dampVelocity6, 0.075f);

            // Bob is scaled by HorizontalBob.dampOrg, and lean subtracts 10 degrees of roll per
            // unit of leanPos.
            myTransform.localEulerAngles = new Vector3(targetRotation.x, targetRotation.y + HorizontalBob.dampOrg * gunBobYaw, targetRotation.z + localRoll + HorizontalBob.dampOrg * -gunBobRoll - (FPSWalkerComponent.leanPos * 10));   //script to remotely control the gun pivot
        }
    }
}
