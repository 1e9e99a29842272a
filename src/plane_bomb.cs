/*
 * On any collision, spawns the Detonator prefab at its position and destroys itself.
 */
using UnityEngine;

public class plane_bomb : MonoBehaviour 
{
	public GameObject Detonator;
	
	void OnCollisionEnter(Collision collision)    
	{
		Instantiate(Detonator, transform.position, Quaternion.identity) ;
		Destroy (gameObject) ;
	}
}
