/*
 * Records the object's position when it wakes; the per-frame update does nothing.
 */
using UnityEngine;


public class Camerafallow : MonoBehaviour
{

	public Transform target;

	private float x;
	private float y;
	public float speed = 5;
	private Vector3 vec_target;

	void Awake()
	{
		vec_target = transform.position;
	}



	void Update()
	{

	}

}
