/*
 * Turns joystick and keyboard input into rigidbody velocity in the object's local frame. Update
 * mirrors the on-screen joystick into the UI input manager's direction flags. FixedUpdate adds
 * input speed only while the body moves slower than requested, and during a grounded bounce it
 * reflects the input off the bounce surface instead.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Movement : MonoBehaviour
{
    bool jump;
    bool dashing;

    Transform currentTransform;

    Joystick joystick;

    BounceEffect bounce;

    UIInputManager inputManager;

    [ReadOnly]
    public float speed;

    [SerializeField, ReadOnly]
    Rigidbody _rigidbody;

    FPSRigidBodyWalker physics;

    public Vector3 velocity { get => _rigidbody.velocity; set => _rigidbody.velocity = value; }

    public class Axis
    {
        public static float Horizontal
        {
            // Sums the virtual-input axis with the keyboard axis scaled by a static multiplier;
            // the setter changes only that multiplier, so setting 0 ignores the keyboard while
            // joystick input still counts.
            get => CrossPlatformInputManager.GetAxis("Horizontal") + Input.GetAxis("Horizontal") * horizontal;
            set => horizontal = value;
        }

        public static float Vertical
        {
            get => CrossPlatformInputManager.GetAxis("Vertical") + Input.GetAxis("Vertical") * vertical;
            set => vertical = value;
        }

        public static Vector3 Both(float y) => new Vector3(Horizontal, y, Vertical);

        static float horizontal = 1;
        static float vertical = 1;
    }

    public static bool JumpButton
    {
        get => CrossPlatformInputManager.GetButton("Jump");
    }

    void Start()
    {
        physics = Locator.Get<FPSRigidBodyWalker>();
        bounce = Locator.Get<BounceEffect>();
        joystick = FindObjectOfType<Joystick>();

        inputManager = FindObjectOfType<UIInputManager>();
    }

    void Update()
    {
        InputControls();
    }

    private void FixedUpdate()
    {
        if (!bounce.IsBouncing && !dashing)
        {
            // With no input the target is zero, so VectorClamp returns the current velocity
            // unchanged.
            var move_controller = TransformDirection(Axis.Both(0) * speed);
            velocity = VectorClamp(velocity, move_controller);
        }
        else if (bounce.IsBouncing)
        {
            if (physics.grounded)
            {
                // Reflecting about the bounce normal turns input that points into the surface into
                // a push away from it.
                Vector3 bounce_dir = Vector3.Reflect(TransformDirection(Axis.Both(0)), bounce.Normal) * speed;
                velocity = VectorClamp(velocity, bounce_dir);
            }
        }
        else
        {
            velocity = VectorClamp(velocity, transform.forward * speed);
        }
    }

    private void InputControls()
    {
        // A 0.05 dead zone; within each axis the two flags are exclusive, and both clear inside
        // the dead zone.
        if (joystick.verticalVirtualAxis.GetValue > 0.05)
        {
            inputManager.getForward = true;
            inputManager.getBack = false;
        }
        else if (joystick.verticalVirtualAxis.GetValue < -0.05)
        {
            inputManager.getForward = false;
            inputManager.getBack = true;
        }
        else
        {
            inputManager.getForward = false;
            inputManager.getBack = false;
        }

        if (joystick.horizontalVirtualAxis.GetValue > 0.05)
        {
            inputManager.getRight = true;
            inputManager.getLeft = false;
        }
        else if (joystick.horizontalVirtualAxis.GetValue < -0.05)
        {
            inputManager.getRight = false;
            inputManager.getLeft = true;
        }
        else
        {
            inputManager.getRight = false;
            inputManager.getLeft = false;
        }
    }

    public void Jump()
    {
        if (JumpButton && !jump)
        {
            velocity += Vector3.up * 10;
            jump = true;
        }

        // The flag clears only when vertical velocity is exactly zero, so no second jump can start
        // while rising or falling.
        if (velocity.y == 0) jump = false;
    }

    Vector3 VectorClamp(Vector3 current, Vector3 target)
    {
        // Adds target only while current is slower. For example, current (0,0,2) and target
        // (0,0,5) give (0,0,7), and the next step returns (0,0,7) unchanged. Vertical speed counts
        // toward the magnitude too.
        if (current.magnitude >= target.magnitude) return current;
        return current + target;
    }

    Vector3 TransformDirection(Vector3 value)
    {
        return transform.TransformDirection(value);
    }
}
