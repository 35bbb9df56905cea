/*
 * A grappling hook. When a ray from the camera hits a CanStep surface, the body is made kinematic
 * and pulled toward the hit point with growing momentum. On release, that momentum goes back to
 * physics as velocity. Input comes from the Y key or from pointer down and up on an object named
 * hook_button, which is searched for each frame until found and then wired once. While attached, a
 * LineRenderer draws the rope from the camera to the hit point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Hook : MonoBehaviour
{

    public Transform cam;
    public float speed;
    public LineRenderer LR;
    public AudioClip hook_sound;
    public UIButton hookButton;
    public GameObject smoke;
   
    bool fireHook = false;

    bool onlyOnce = true;

    RaycastHit hit;
    Rigidbody rb;

    /// <summary>
    /// True from a successful raycast until release, and it blocks new raycasts while set.
    /// </summary>
    bool attached;

    /// <summary>
    /// Not reset on attach, so a new pull starts from whatever momentum is left.
    /// </summary>
    float momentum;
    float step;

    GameObject HookObject;

   
    void activateHook()
    {
        if (hookButton == null)
        {
            GameObject buttonObject = FindObject("hook_button");
            if (buttonObject != null)
                hookButton = buttonObject.GetComponent<UIButton>();
        }
        if (hookButton != null)
        {
            hookButton.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Returns the first Transform with exactly this name among all loaded objects, inactive ones
    /// included, or null.
    /// </summary>
    GameObject FindObject(string name)
    {
        Transform[] trs = Resources.FindObjectsOfTypeAll<Transform>();
        Debug.LogFormat("Number of objects: {0}", trs.Length);
        for (var i = 0; i < trs.Length; i++)
        {
            if (trs[i].name == name)
            {
                Debug.LogFormat("{0} found", name);
                return trs[i].gameObject;
            }
        }
        Debug.LogFormat("{0} not found", name);
        return null;
    }
    
    void Awake()
    {
        activateHook();
    }

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        smoke.SetActive(false);
    }

    void Update()
    {
        if (HookObject == null)
        {
            HookObject = FindObject("hook_button");
            if (HookObject != null)
                hookButton = HookObject.GetComponent<UIButton>();
        }

        // onlyOnce makes SetListeners run a single time, on the first frame the button exists.
        if (onlyOnce && HookObject != null)
        {
            onlyOnce = false;
            SetListeners();
        }

        Debug.LogFormat("<color=blue><b>Hook: {0}</b></color>", fireHook);

        // fireHook stays true while the pointer is held, so the ray is cast every frame until it
        // hits.
        if ((Input.GetKeyDown(KeyCode.Y) || fireHook == true) && !attached)
        {
            Debug.LogFormat("<color=green><b>Hook Active</b></color>");
            if (Physics.Raycast(cam.position, cam.forward, out hit))
            {
                // Only CanStep-tagged hits attach; other hits and misses leave the state
                // unchanged.
                if (hit.transform.tag == "CanStep")
                {
                    AudioSource.PlayClipAtPoint(hook_sound, cam.position);
                    attached = true;

                    // Kinematic, so MoveTowards below drives the position without physics fighting
                    // it.
                    rb.isKinematic = true;
                    LR.enabled = true;

                    LR.SetPosition(1, hit.point);
                }
            }
        }

        if (Input.GetKeyUp(KeyCode.Y))
        {
            attached = false;
            rb.isKinematic = false;

            rb.velocity = cam.forward * momentum;

            LR.enabled = false;

            smoke.SetActive(false);
        }

        if (attached)
        {
            smoke.SetActive(true);
            // Momentum grows linearly with time held: at speed 10, holding for 1 s gives momentum
            // 10, which moves the body about 10*dt units per frame.
            momentum += Time.deltaTime * speed;
            step = momentum * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, hit.point, step);
            LR.SetPosition(0, cam.position);
        }

        if (!attached && momentum >= 0f)
        {
            smoke.SetActive(false);
            // Decays at half the build rate, so momentum of 10 built in 1 s takes 2 s to drain,
            // and decay stops once it falls below zero.
            momentum -= Time.deltaTime * speed / 2;
            step = 0;
            LR.enabled = false;
        }

    }


    public void ActiveFireHook()
    {
        fireHook = true;
    }

    /// <summary>
    /// Mirrors the Y key release: it restores physics and launches the body along the camera at the
    /// built momentum.
    /// </summary>
    public void DeactiveFireHook()
    {
        fireHook = false;

        attached = false;
        rb.isKinematic = false;

        rb.velocity = cam.forward * momentum;

        LR.enabled = false;

        smoke.SetActive(false);
    }

    public void SetListeners()
    {
        if (HookObject != null)
        {
            
            EventTrigger eventButtonDown = HookObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entryButtonDown = new EventTrigger.Entry();
            entryButtonDown.eventID = EventTriggerType.PointerDown;
            entryButtonDown.callback.AddListener((e) => ActiveFireHook());
            
            eventButtonDown.triggers.Add(entryButtonDown);

           
            EventTrigger eventButtonUp = HookObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entryButtonUp = new EventTrigger.Entry();
            entryButtonUp.eventID = EventTriggerType.PointerUp;
            entryButtonUp.callback.AddListener((e) => DeactiveFireHook());

            eventButtonUp.triggers.Add(entryButtonUp);
            
        }

    }

}
