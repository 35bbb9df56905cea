/*
 * Shows weapons as a 3D carousel: the selected weapon sits at the origin with the diffuse
 * material, and its immediate neighbours sit beside it, drawn transparent; all others are hidden.
 * Set rebuilds this layout at once from selectedWeaponIndex. Swipes animate the change through
 * coroutines that move up to four weapons per frame, and the scrolling flag drops new swipes until
 * the animation ends. After each change, onWeaponSelected receives the centred weapon.
 */
using UnityEngine;
using System.Collections;

public class WeaponWorldSpacePage : MonoBehaviour
{
    public delegate void OnWeaponSelected(UIWeapon selected);
    /// <summary>
    /// Invoked by Set and at the end of each scroll animation with the centred weapon.
    /// </summary>
    public OnWeaponSelected onWeaponSelected;

    [SerializeField]    private int selectedWeaponIndex;
                                  private bool scrolling;
    [SerializeField] private float scrollTime;
    [SerializeField] private Vector3 spacing;

    [SerializeField] private Material    diffuse;
    [SerializeField] private Material    transparent;

    [SerializeField] private UISwipe    swipe;

    [SerializeField] private UIWeapon[] weapon;

    public int          Count { get { return weapon.Length; } }
    public UIWeapon[] WeaponUpgrade { get { return weapon; } }

    public int SelectedWeaponIndex { get { return selectedWeaponIndex; } }
    public UIWeapon     Selected        { get { return WeaponUpgrade[selectedWeaponIndex]; } }
    
    private void OnValidate()
    {
        // Runs in the editor when inspector values change, so the layout previews there too.
        Set();
    }

    private void Start()
    {
        Set();
        UIWeaponUpgradeScreen screen = Finder.Get<UIWeaponUpgradeScreen>();
        screen.UpdateSelectedWeapon(Selected);
    }

    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled page ignores swipes and
        // handlers do not stack when it is re-enabled.
        swipe.onSwipeLeft  += ScrollLeft;
        swipe.onSwipeRight += ScrollRight;
    }

    private void OnDisable()
    {
        swipe.onSwipeLeft  -= ScrollLeft;
        swipe.onSwipeRight -= ScrollRight;
    }

    public void Set()
    {
        selectedWeaponIndex = IndexUtility.Clamp(weapon, selectedWeaponIndex);

        for (int i = 0; i < weapon.Length; i++)
        {
            // Every weapon is hidden first, so only the centre and its two neighbours end up
            // visible.
            weapon[i].ActiveLock();
            weapon[i].SetActive(false);
        }

        SetCenterWeapon();
        SetLeftWeapon();
        SetRightWeapon();
        
        if(null != onWeaponSelected)
            onWeaponSelected(weapon[selectedWeaponIndex]);
    }

    public void SetCenterWeapon()
    {
        LocalPosition(selectedWeaponIndex, Vector3.zero);
        SetDiffuse(Selected);
		Selected.SetActive(true);
    }

    public void SetLeftWeapon()
    {
        if (IndexUtility.Left(weapon, selectedWeaponIndex, 1))
        {
            int i = selectedWeaponIndex - 1;
            SetTransparent(weapon[i]);
            weapon[i].SetActive(true);
            
            // Neighbours sit at negative z with x mirrored; for example, spacing (2, 0, 1) puts
            // the left weapon at (-2, 0, -1).
            LocalPosition(i, new Vector3(-spacing.x, spacing.y, -spacing.z));
        }
    }

    public void SetRightWeapon()
    {
        if (IndexUtility.Right(weapon, selectedWeaponIndex, 1))
        {
            int i = selectedWeaponIndex + 1;
            SetTransparent(weapon[i]);
            weapon[i].SetActive(true);

            LocalPosition(i, new Vector3(spacing.x, spacing.y, -spacing.z));
        }
    }

    public void MoveLeft()
    {
        // Unlike swipes, MoveLeft and MoveRight jump without animation and clamp at the ends, so
        // at the first or last weapon they simply rebuild the same layout.
        selectedWeaponIndex = Mathf.Max(selectedWeaponIndex - 1, 0);
        Set();
    }

    public void MoveRight()
    {
        selectedWeaponIndex = Mathf.Min(selectedWeaponIndex + 1, IndexUtility.Last(weapon));
        Set();
    }

    public             void SetTransparent(UIWeapon value)
    {
        value.SetMaterial(transparent);
    }

    public             void SetDiffuse(UIWeapon value)
    {
        value.SetMaterial(diffuse);
    }

    public             Vector3 LocalPosition(int i)               { return weapon[i].localPosition; }
    public             void LocalPosition(int i, Vector3 value) { weapon[i].localPosition = value;  }
    public             void LocalPosition(int i, float x, float y, float z) { weapon[i].localPosition = new Vector3(x, y, z);  }

    public             void Move(int i, Vector3 target)
    {
        // The step is Time.deltaTime / scrollTime, which is 1/scrollTime units per second; with
        // scrollTime 0.25 a weapon moves 4 units per second, so the duration grows with spacing.
        LocalPosition(i, Vector3.MoveTowards(LocalPosition(i), target, Time.deltaTime / scrollTime));
    }

    public             void Move(UIWeapon value, Vector3 target)
    {
        value.localPosition = Vector3.MoveTowards(value.localPosition, target, Time.deltaTime / scrollTime);
    }

    private void ScrollLeft()
    {
        // A left swipe brings the right neighbour to the centre, so it needs one to exist.
        if (scrolling || !IndexUtility.Right(weapon, selectedWeaponIndex, 1))
            return;

        StartCoroutine(IE_ScrollLeft());
    }

    private void ScrollRight()
    {
        if (scrolling || !IndexUtility.Left(weapon, selectedWeaponIndex, 1))
            return;

        StartCoroutine(IE_ScrollRight());
    }

    private IEnumerator IE_ScrollLeft()
    {
        scrolling = true;
        int index = selectedWeaponIndex;

        // The four weapons are captured before the index changes; rightWeapon is read unguarded
        // because ScrollLeft starts this coroutine only after IndexUtility.Right passes.
        UIWeapon leftWeapon = IndexUtility.Left(weapon, index, 1) ? weapon[index - 1] : null;
        UIWeapon   current  = Selected;
        UIWeapon   rightWeapon  = weapon[index + 1];
        UIWeapon   farRight = IndexUtility.Right(weapon, index, 2) ? weapon[index + 2] : null;

        if (null != farRight)
        {
            farRight.localPosition = new Vector3(2.0f * spacing.x, spacing.y, -spacing.z);
            farRight.SetActive(true);
        }

        // The incoming weapon turns diffuse at the start, while the outgoing one turns transparent
        // only after the motion ends.
        SetDiffuse(rightWeapon);

        // The exact comparison ends the loop because MoveTowards returns the target itself once it
        // is within one step.
        while (rightWeapon.localPosition != Vector3.zero)
        {
            if (null != leftWeapon)
                Move(leftWeapon, new Vector3(-2.0f * spacing.x, spacing.y, -spacing.z));

            Move(current,       new Vector3(-spacing.x, spacing.y, -spacing.z));
            Move(rightWeapon,       Vector3.zero);

            if (null != farRight)
                Move(farRight,  new Vector3(spacing.x, spacing.y, -spacing.z));

            yield return null;
        }

        SetTransparent(current);

        if (null != leftWeapon)
            leftWeapon.SetActive(false);

        selectedWeaponIndex = Mathf.Min(index + 1, weapon.Length);
        
        scrolling = false;

        if(null != onWeaponSelected)
            onWeaponSelected(Selected);
    }

    private IEnumerator IE_ScrollRight()
    {
        scrolling = true;

        int index = selectedWeaponIndex;

        // Mirror of IE_ScrollLeft: the left neighbour moves to the centre, the current weapon
        // moves right, and the right neighbour exits at twice the spacing.
        UIWeapon rightWeapon    = IndexUtility.Right(weapon, index, 1) ? weapon[index + 1] : null;
        UIWeapon   current  = Selected;
        UIWeapon   leftWeapon   = weapon[index - 1];
        UIWeapon   farLeft  = IndexUtility.Left(weapon, index, 2) ? weapon[index - 2] : null;

        if (null != farLeft)
        {
            farLeft.localPosition = new Vector3(-2.0f * spacing.x, spacing.y, -spacing.z);
            farLeft.SetActive(true);
        }

        SetDiffuse(leftWeapon);

        while (leftWeapon.localPosition != Vector3.zero)
        {
            if(null != rightWeapon)
                Move(rightWeapon, new Vector3(2.0f * spacing.x, spacing.y, -spacing.z));

            Move(current,       new Vector3(spacing.x, spacing.y, -spacing.z));
            Move(leftWeapon, Vector3.zero);
   
            if (null != farLeft)
                Move(farLeft, new Vector3(-spacing.x, spacing.y, -spacing.z));

            yield return null;
        }
  
        SetTransparent(current);

        if (null != rightWeapon)
            rightWeapon.SetActive(false);

        selectedWeaponIndex = Mathf.Min(index - 1, weapon.Length);

        scrolling = false;

        if(null != onWeaponSelected)
            onWeaponSelected(Selected);
    }
}
