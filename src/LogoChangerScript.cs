/*
 * Shows the logo sprite and camera background color of the Content entry whose studio matches
 * StudioSettings.Instance. Once more than 3 seconds have passed, it loads the Menu scene.
 */
using UnityEngine;

public class LogoChangerScript : MonoBehaviour
{
    [System.Serializable]
    public class Content
    {
        [HideInInspector]
        public string name;
        [SerializeField] private StudioSettings.Studio studio;

        [SerializeField] private Sprite _sprite;
        [SerializeField] private Color _color;

        public string Name => name; 
        public StudioSettings.Studio Studio => studio;
        public Sprite sprite => _sprite;
        public Color color => _color;

        /// <summary>
        /// Copies the studio's enum name into the hidden name field.
        /// </summary>
        public void UpdateName()
        {
            name = studio.ToString();
        }
    }

    private StudioSettings settings;
    private float m_TimeToSwitch;

    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Camera camera;
    [SerializeField] private Content[] content;

    #region Unity Functions
    private void Start()
    {
        Set();
    }

    private void Update()
    {
        m_TimeToSwitch += Time.deltaTime;

        if (m_TimeToSwitch > 3.0f)
            SceneManagement.Load("Menu");
    }
    #endregion

    #region Custom Functions
    /// <summary>
    /// Returns without changing anything if there is no settings instance, no matching content, or
    /// no sprite renderer or camera.
    /// </summary>
    public void Set()
    {
        if (!settings)
            settings = StudioSettings.Instance;

        if (!settings)
            return;

        var c = GetContent(settings.studio);

        if (c == null || !spriteRenderer || !camera)
            return;

        spriteRenderer.sprite = c.sprite;
        this.camera.backgroundColor = c.color;
    }

    /// <summary>
    /// The same as Set(), but for a given studio, skipping the settings lookup.
    /// </summary>
    public void Set(StudioSettings.Studio studio)
    {
        var c = GetContent(studio);

        if (c == null || !spriteRenderer || !camera)
            return;

        spriteRenderer.sprite = c.sprite;
        this.camera.backgroundColor = c.color;
    }

    /// <summary>
    /// A linear search that returns the first entry with this studio, or null when none matches;
    /// any later duplicates are never returned.
    /// </summary>
    public Content GetContent(StudioSettings.Studio studio)
    {
        foreach(var c in content)
        {
            if (c.Studio == studio)
                return c;
        }

        return null;
    }
    #endregion
}
