using UnityEngine;

public class LerpTransform : MonoBehaviour {
	
	public Transform objetivo;
	// Use this for initialization
	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () 
	{
		transform.position = Vector3.Lerp(transform.position, objetivo.position, Time.deltaTime * 3);
	}
}
