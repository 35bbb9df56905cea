/*
 * Probes ahead of a character, in the joystick's direction, for a wall and a step, using two
 * linecasts against a layer mask. Set must run first to bind the transform, the capsule and the
 * joystick. Update then turns the joystick axes into a world direction and refreshes the Wall and
 * Step flags. The step probe's length scales with the capsule's current height relative to its
 * height at Set, so a shorter capsule gives a shorter probe.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class ForwardCollision {
    [SerializeField]
    LayerMask layerMask;

    [SerializeField]
    float wallHeight = 1;
    [SerializeField]
    float wallDistance = 1;

    [SerializeField]
    float stepHeight = 1;
    [SerializeField]
    float stepDistance = .5f;
    [SerializeField]
    float stepOffset = 0.05f;

    bool wall = false;
    public bool Wall { get { return wall; } }

    Vector3 wallLineStart = Vector3.zero;
    Vector3 wallLineEnd = Vector3.zero;

    bool step = false;
    public bool Step { get { return step; } }

    Vector3 stepLineStart = Vector3.zero;
    Vector3 stepLineEnd = Vector3.zero;

    float capsuleStartHeight;
    /// <summary>
    /// For example, a capsule 2 tall at Set and 1 tall now gives 0.5.
    /// </summary>
    public float capsuleHeightNormalize { get { return capsule.height / capsuleStartHeight; } }

    public float horizontal {  get {
            // Throws if Set found no UIManager or GamePlay, because joystick is then never
            // assigned.
            return joystick.horizontalVirtualAxis.GetValue;
        }
    }

    public float vertical {
        get {
            return joystick.verticalVirtualAxis.GetValue;
        }
    }

    Vector3 direction;
    CapsuleCollider capsule;

    Joystick joystick;

    public Vector3 Axis {
        get {
            return new Vector3(horizontal,0,vertical);
        }
    }

    Transform transform;

    public Vector3 position {
        get {
            return transform.position;
        }
    }

    public void Set (Transform transform, CapsuleCollider capsule) {
        this.transform = transform;
        this.capsule = capsule;

        capsuleStartHeight = this.capsule.height;
        UIManager UI = Locator.Get<UIManager>();
        if (UI && UI.GamePlay) {
            joystick = UI.GamePlay.joystick;
        }
    }

    public void Update () {
        // The direction keeps the input's magnitude, so with no input both probes shrink: the wall
        // line has zero length and the step line starts right at the position.
        direction = transform.TransformDirection(Axis);

        WallDetection();
        StepDetection();
    }

    public bool WallDetection () {
        // The line starts wallHeight above the position and runs wallDistance along the direction;
        // for example, full forward input with distance 1 reaches 1 unit ahead.
        wallLineStart = position + Vector3.up * wallHeight;
        wallLineEnd = wallLineStart + direction * wallDistance;
        RaycastHit hit;

        wall = Physics.Linecast(wallLineStart, wallLineEnd, out hit, layerMask);

        return wall;
    }

    public bool StepDetection () {
        // The line drops straight down from a point stepDistance ahead of the position along the
        // input direction.
        stepLineStart = position + direction * stepDistance;

        // For example, stepHeight 1, offset 0.05 and an unchanged capsule give a 0.95-unit drop.
        // Step is true when a masked collider lies within that drop.
        float h = (stepHeight - stepOffset) * capsuleHeightNormalize;
        stepLineEnd = stepLineStart + Vector3.down * h;

        RaycastHit hit;

        step = Physics.Linecast(stepLineStart, stepLineEnd, out hit, layerMask);

        return step;
    }
}
