/*
 * Detects an obstacle in the direction the joystick is pushed by sweeping two boxes sized from the
 * parent walker's capsule. On each frame with a nonzero axis, the player's transform turns the
 * axis into a world direction and both casts run against layerMask. IsBouncing is true only when
 * both casts hit, and Normal then takes the lower cast's surface normal. The instance registers
 * itself in Locator in Awake, and Start gathers the player, the walker and the joystick.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public class BounceEffect : MonoBehaviour
{
    bool isBouncing;
    bool boxCollision;
    bool stairCollision;
    Vector3 normal = Vector3.zero;
    Vector3 lineEnd;
    Vector3 direction;
    RaycastHit boxHit;

    [SerializeField] float distance = 0.5f;
    [SerializeField] float offset;
    [SerializeField] LayerMask layerMask;

    Vector3 boxCastPosition = Vector3.zero;
    Vector3 boxCastSize = Vector3.zero;

    Vector3 stairboxCastPosition = Vector3.zero;
    Vector3 stairboxCastSize = Vector3.zero;

    Joystick joystick;
    FPSPlayer player;
    FPSRigidBodyWalker physics;

    public bool IsBouncing
    {
        get { return isBouncing; }
    }

    public float horizontal
    {
        get { return joystick.horizontalVirtualAxis.GetValue; }
    }

    public float vertical
    {
        get { return joystick.verticalVirtualAxis.GetValue; }
    }

    public Vector3 Axis
    {
        get { return new Vector3(horizontal, 0, vertical); }
    }

    public Vector3 position
    {
        get { return transform.position; }
    }

    public CapsuleCollider capsule
    {
        get { return physics.capsule; }
    }

    public Vector3 Normal
    {
        get { return normal; }
    }

    void Awake()
    {
        Locator.Add(this, true);    
    }

    void Start()
    {
        player = Locator.Get<FPSPlayer>();

        UIManager uiManager = Locator.Get<UIManager>();

        physics = GetComponentInParent<FPSRigidBodyWalker>();

        if (uiManager && uiManager.GamePlay)
        {
            joystick = uiManager.GamePlay.joystick;
        }
    }

    void Update()
    {
        // With the stick centred nothing is recomputed, so IsBouncing and Normal keep their last
        // values.
        if (Vector3.zero == Axis)
        {
            return;
        }

        direction = player.transform.TransformDirection(Axis);

        BoxCast();
        StairBoxCast();

        // The && skips the second StairBoxCast whenever BoxCast misses.
        isBouncing = BoxCast() && StairBoxCast();

        if (isBouncing)
        {
            normal = boxHit.normal;
        }
    }

    public bool BoxCast()
    {
        boxCastPosition = position + (Vector3.up * offset);
        // BoxCast takes half extents, so with height 2 and offset 0.2 the box spans 0.2 - 0.8 to
        // 0.2 + 0.8, that is -0.6 to 1.0 above position.
        var height = capsule.height / 2 - offset;

        boxCastSize = new Vector3(capsule.radius, height, capsule.radius);

        boxCollision = Physics.BoxCast(boxCastPosition, boxCastSize, direction, out boxHit, Quaternion.identity, distance, layerMask);

        return boxCollision;
    }

    public bool StairBoxCast()
    {
        float y = capsule.height / 2f;
        stairboxCastPosition = position + Vector3.up * y;

        y = capsule.height / 2f;
        stairboxCastSize = new Vector3(capsule.radius, y, capsule.radius);

        RaycastHit stairHit;

        // The box is centred at half height with half-height extents, so height 2 spans 0 to 2
        // above position, and it is swept twice as far as the lower box.
        stairCollision = Physics.BoxCast(stairboxCastPosition, stairboxCastSize, direction, out stairHit, Quaternion.identity, distance * 2f, layerMask);

        return stairCollision;
    }
}
