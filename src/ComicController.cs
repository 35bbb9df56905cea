using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComicController : MonoBehaviour {
    private UIManager managerUI;
    private Animator m_Anim;
    //// The time between the last child decay and the activation of the next child
    public float m_TimeBetweenSlides;
    //// The AudioSource that will play the comic music
    public AudioSource m_Music;
    ////The array of texts that will appear on the balloons
    public string[] texts;
    ////The array of balloons
    public GameObject[] m_Comics;
    ////The array of children on the comics
    public GameObject[] m_ComicImages;

    //// When the comics canvas is first activated, the script will deactivate all childs,
    //// To assure that every comic will be inactive and then start the coroutine.
    public void  OnEnable() {
        if (!managerUI)
            managerUI = Locator.Get<UIManager>();
        for (int i=0; i < m_ComicImages.Length; i++) {
            m_ComicImages[i].SetActive(false);
        }
        StartCoroutine (StartComics());
        m_Music.Play ();
        m_Anim = GetComponent<Animator>();
        ////Retrieve the texts from the array
        for (int i=0; i < m_Comics.Length; i++) {
            m_Comics[i].GetComponentInChildren <Text>().text = texts[i];
        }

    }
    IEnumerator StartComics()
    {
        yield return new WaitForSeconds (0.3f);

        for (int i = 0; i < m_ComicImages.Length; i++) {
            m_ComicImages[i].SetActive(true);
            foreach(Transform child in m_ComicImages[i].transform) {
                            child.gameObject.SetActive(true);
                yield return new WaitForSeconds(m_TimeBetweenSlides);
            }
            yield return new WaitForSeconds(.5f);
            for (int j = 0; j < m_Comics.Length; j++) {
                m_Comics [j].GetComponent <Animator> ().SetBool("endFrame", true);
            }
            m_Anim.SetBool("endComics", true);
            yield return new WaitForSeconds(1f);
        }
        changeLevel ();
    }
    //// After the last comic is completed, the script will load Level 1 
    //// and deactivate this canvas, also, to prevent any garbage from appearing, it will deactivate every child.
    public void changeLevel() {
        this.gameObject.SetActive(false);
        for (int i = 0; i < m_ComicImages.Length; i++) {
            foreach (Transform child in m_ComicImages[i].transform) {
                child.gameObject.SetActive(false);
            }
        }
        if (managerUI)
            managerUI.Loader.LoadAsync("Level1");
    }
}
