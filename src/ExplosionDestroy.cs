using System.Collections;
using UnityEngine;

public class ExplosionDestroy : MonoBehaviour
{
    [SerializeField]
    private float secondsToDestroy;

    private void OnEnable()
    {
        //Start destroying the object
        StartCoroutine("DestroyExplosion");
    }

    // Use this for initialization
    private void Start()
    {
        //Start destroying the object
        StartCoroutine("DestroyExplosion");
    }

    #region Methods

    //This function just destroys the object, but is applied for the pooling system.
    //So, instead of destroy the object, we just deactivate it.
    private IEnumerator DestroyExplosion()
    {
        yield return new WaitForSeconds(secondsToDestroy);

        gameObject.SetActive(false);
    }

    #endregion Methods
}
