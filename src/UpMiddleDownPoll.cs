/*
 * Once the object's right edge is left of "DestroyPoint", shifts it right by twice its x scale.
 * For example, an object with scale 10 at x 0 moves to x 20.
 */
using UnityEngine;

public class UpMiddleDownPoll : MonoBehaviour 
{
	private GameObject DestroyPoint;

	void Start () 
	{
		DestroyPoint = GameObject.Find ("DestroyPoint");
	}

	void Update () 
	{
		if(transform.position.x + transform.localScale.x/2 < DestroyPoint.transform.position.x)
		{
			transform.position = new Vector3(transform.position.x + transform.localScale.x*2, transform.position.y,transform.position.z);
		}
	}
}
