/*
 * Wires a tank's components to the scene when SetTankReferences is called. The player Rigidbody
 * goes to GetVelocity, the player object to TankStateController, and the CubePickupManager to
 * TankAIController.
 */
using UnityEngine;

public class GetTankReferences : MonoBehaviour {

	[SerializeField] private          GetVelocity            _gv;
	[SerializeField] private TankStateController          _tsc;
	[SerializeField] private    TankAIController        _taic;
	
	public void SetTankReferences()
	{
		_gv = GetComponent<GetVelocity>();
		// The state and AI controllers are looked up on child index 1, not on this object.
		_tsc = transform.GetChild (1).gameObject.GetComponent<TankStateController>();
		_taic = transform.GetChild (1).gameObject.GetComponent<TankAIController>();
		
		Debug.Log("Setting Tank References");

		GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
		for(int i = 0; i < gos.Length; i++)
		{
			Debug.LogFormat("name: {0}, index: {1}", gos[i].name, i);

		}
		// Uses the second Player-tagged object, so at least two must exist; which one counts as
		// second follows the order FindGameObjectsWithTag returns.
		Rigidbody player = gos[1].GetComponent<Rigidbody>();

		if (_gv != null)
		{
		    _gv.player = player;
		}
		else
		{
			Debug.Log ("GetVelocity component not found");
		}
		if (_tsc != null)
		{
			_tsc.player = gos[1];
		}
		else
		{
			Debug.Log ("TankStateController component not found");
		}
		if (_taic != null)
		{
			_taic.CubeManager = GameObject.Find ("CubePickupManager").GetComponent<CubePickupManager> ();
		}
		else
		{
			Debug.Log ("Tank AI Controller component not found");
		}
	}
}
