/*
 * Loading screen that shows one randomly chosen element and fills a bar and label from an async
 * scene load. LoadAsync activates the object, starts the load and a coroutine that fills the bar.
 * When the bar reaches 100 or the object goes inactive, the coroutine hides the screen and fires
 * onLoaded. Listeners are cleared after each firing, so they run once. While active, the screen is
 * a BackButton popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILoading : MonoBehaviour, IPopup
{
    [SerializeField] private Text loadingLabel;
    [SerializeField] private Slider loadingBar;
    [SerializeField] private GameObject[] element;
    private int elementIndex;
    private UIManager managerUI;
    private Coroutine loadingCoroutine;
    private AsyncOperation asyncOperation;
    private UnityEvent onLoaded = new UnityEvent();
    private UnityEvent onClose = new UnityEvent();

    private void Awake()
    {
        Locator.Add<UILoading>(this);
    }

    private void Start()
    {
        managerUI = Locator.Get<UIManager>();
        if(managerUI == null)
        {
            return;
        }
        // Gives UIManager this bar and label; this is skipped when no UIManager is registered.
        managerUI.m_TipSlider = loadingBar;
        managerUI.m_LoadingText = loadingLabel;
    }

    private void OnEnable()
    {
        BackButton.AddPopup(this);
        if (element == null || element.Length == 0)
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so the index is valid; OnDisable
        // hides the same index.
        elementIndex = Random.Range(0, element.Length);
        element[elementIndex].SetActive(true);
    }

    private void OnDisable()
    {
        if (element != null && element.Length > 0)
        {
            element[elementIndex].SetActive(false);
        }
        BackButton.RemovePopup(this);
        OnCloseInvoke();
    }

    public void RemovePopup()
    {
        // Back action: a level goes to LevelSelect, Tutorial and LevelSelect go to Menu, and any
        // other scene does nothing.
        if (SceneManagement.IsLevel)
        {
            SceneManagement.Load("LevelSelect");
        }
        else if (SceneManagement.Name == "Tutorial" || SceneManagement.Name == "LevelSelect")
        {
            SceneManagement.Load("Menu");
        }
    }

    public void LoadAsync(string sceneName)
    {
        // Activate first, because StartCoroutine needs an active object and the loop exits once it
        // is inactive.
        gameObject.SetActive(true);
        asyncOperation = SceneManagement.LoadAsync(sceneName);
        if (loadingCoroutine != null)
        {
            StopCoroutine(loadingCoroutine);
        }
        loadingBar.value = 0;
        InternalLoadAsync();
    }

    public void LoadAsync(string sceneName, UnityAction call)
    {
        LoadAsync(sceneName);
        onLoaded.AddListener(call);
        InternalLoadAsync();
    }

    public void AddOnClose(UnityAction call)
    {
        onClose.AddListener(call);
    }

    private void InternalLoadAsync()
    {
        loadingCoroutine = StartCoroutine(IE_LoadAsync());
    }

    private IEnumerator IE_LoadAsync()
    {
        float to = 0;
        float time = 0;

        while (loadingBar.value < 100 && gameObject.activeSelf)
        {
            // Dividing by .5 makes time reach 1 after half a second, and Lerp clamps it. For
            // example, progress 0.6 at 0.25 s gives a bar of 30 while the label already reads 60%.
            time += Time.deltaTime / .5f;
            to = asyncOperation.progress * 100;
            SetLoadingBar(0, to, time);
            loadingLabel.text = string.Format("Loading {0}%", Mathf.RoundToInt(to));   
            yield return null;
        }
        // Deactivating runs OnDisable at once, so onClose listeners fire before onLoaded ones.
        gameObject.SetActive(false);
        OnLoadedInvoke();
    }

    private void SetLoadingBar(float from, float to, float time)
    {
        loadingBar.value = Mathf.Lerp(from, to, time);
    }

    private void OnLoadedInvoke()
    {
        if (onLoaded == null)
        {
            return;
        }
        onLoaded.Invoke();
        onLoaded.RemoveAllListeners();
    }

    private void OnCloseInvoke()
    {
        if(onClose ==null)
        {
            return;
        }
        onClose.Invoke();
        onClose.RemoveAllListeners();
    }
}
