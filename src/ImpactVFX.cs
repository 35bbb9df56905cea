using UnityEngine;

/// <summary>
/// Destroy the VFX object when it is not needed anymore
/// </summary>
public class ImpactVFX : MonoBehaviour {
    
	private ParticleSystem ps;

	// Use this for initialization
	void Start ()
	{
        ps = transform.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (ps && !ps.IsAlive())
        {
            Destroy(this.gameObject);
        }         
	}
}
