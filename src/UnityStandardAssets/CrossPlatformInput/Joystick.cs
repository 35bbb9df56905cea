/*
 * Moves an on-screen stick to wherever the player touches and turns the knob's drag offset into
 * horizontal and vertical axis values. A press moves both the base and the knob to the touch
 * point. A drag keeps the knob within radius of the base, and a release puts both back at their
 * starting place. The radius is re-read from the slider every frame. CreateVirtualAxes must run
 * before dragging, since it sets the axis flags and creates the axes that UpdateVirtualAxes writes
 * to.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public enum AxisOption
        {
            Both, // Use both
            OnlyHorizontal, // Only horizontal
            OnlyVertical // Only vertical
        }

        /// <summary>
        /// When true, UpdateVirtualAxes still computes the offset but writes nothing to either
        /// axis.
        /// </summary>
        public bool deactivate;

        public CrossPlatformInputManager.VirtualAxis horizontalVirtualAxis; // Reference to the joystick in the cross platform input
        public CrossPlatformInputManager.VirtualAxis verticalVirtualAxis; // Reference to the joystick in the cross platform input

        /// <summary>
        /// Set from the slider in Start and Update, so the serialized value is replaced in the
        /// first frame.
        /// </summary>
        [SerializeField] private int radius = 100;
        [SerializeField] private string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
        [SerializeField] private string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
        [SerializeField] AxisOption axesToUse = AxisOption.Both; // The options for the axes that the joystick will use

        [SerializeField] Transform bottom;
        [SerializeField] Transform top;
        [SerializeField] Slider sliderRadius;
        [SerializeField] Image[] graphic;
        Vector3 newTopPosition; // Dinamic position of Top
        Vector3 bottomPosition; // Joystick center 
        Vector3 startBottomPosition; // Default position of the joystick center
        Vector3 startTopScale; // Default scale of the Top

        /// <summary>
        /// Both flags stay false until CreateVirtualAxes runs, so before then drags move the
        /// graphics but feed no axis.
        /// </summary>
        bool use_x; // Toggle for using the x axis
        bool use_y; // Toggle for using the Y axis

        public CrossPlatformInputManager.VirtualAxis hVirtualAxis
        {
            get { return horizontalVirtualAxis; }
        }

        public CrossPlatformInputManager.VirtualAxis vVirtualAxis
        {
            get { return verticalVirtualAxis; }
        }

        void Start()
        {
            // Kept so that a release can bring the base back here after a press has moved it.
            startBottomPosition = bottomPosition = bottom.position;
            UpdateRadiusFromSlider();
            startTopScale = top.localScale;
        }

        void Update()
        {
            // Polled every frame, so slider changes take effect without any callback.
            UpdateRadiusFromSlider();
        }

        public void OnPointerDown(PointerEventData data)
        {
            OnTopDown(data.position);
            // The base moves to the touch point along with the knob, so every press starts at zero
            // offset.
            OnBottomDown(data.position);
        }

        public void OnDrag(PointerEventData data)
        {
            OnTopDrag(data.position);

            UpdateVirtualAxes(top.position);
        }


        public void OnPointerUp(PointerEventData data)
        {
            // The base must be reset first, so bottom.position equals startBottomPosition below
            // and both axes get exactly zero.
            OnBottomUp();
            OnTopUp();

            UpdateVirtualAxes(startBottomPosition);
        }

        void OnTopDown(Vector3 position)
        {
            newTopPosition = position;
            top.position = position;
        }

        void OnTopDrag(Vector3 position)
        {
            newTopPosition = position;
            // Limits the offset from the base to radius, e.g. radius 100 and a drag 300 right give
            // an offset of 100 right.
            newTopPosition = Vector3.ClampMagnitude(newTopPosition - bottomPosition, radius);
            top.position = bottom.position + newTopPosition;
        }

        void OnTopUp()
        {
            top.position = bottom.position;
            top.localScale = startTopScale;
        }

        void OnBottomDown(Vector3 position)
        {
            bottomPosition = position;
            bottom.position = bottomPosition;
        }

        void OnBottomUp()
        {
            bottomPosition = startBottomPosition;
            bottom.position = startBottomPosition;
            bottom.localScale = Vector3.one;   
        }

        public void UpdateRadiusFromSlider()
        {
            // Gives (20 - slider value) * 10, e.g. value 0 gives 200, value 10 gives 100 and value
            // 19 gives 10.
            radius = ((19-(int)sliderRadius.value)+1);
            radius = radius * 100 / 10;

        }

        void UpdateVirtualAxes(Vector3 value)
        {
            // Negating x and dividing by radius yields (knob - base) / radius per axis, e.g.
            // radius 100 with the knob 50 right and 100 up gives 0.5 and 1. The clamp keeps both
            // within -1 to 1.
            var delta = bottom.position - value;
            delta.y = -delta.y;
            delta /= radius;

            if (!deactivate)
            {
                if(use_x)
                {
                    horizontalVirtualAxis.Update(-delta.x);
                }

                if(use_y)
                {
                    verticalVirtualAxis.Update(delta.y);
                }
            }
        }

        public void CreateVirtualAxes()
        {
            // set axes to use
            use_x = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            use_y = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

            // create and register new axes based on axes to use
            if (use_x)
            {
                horizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(horizontalVirtualAxis);
            }
            if (use_y)
            {
                verticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(verticalVirtualAxis);
            }
        }
        public void SetColor(Color color)
        {
            // Null entries are skipped, so gaps in the graphic array do not stop the rest from
            // being recoloured.
            if (graphic == null) return;
            foreach (var image in graphic)
            {
                if (null==image) continue;
                image.color=color;
            }
        }
    }
}
