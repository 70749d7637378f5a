/*
 * Keeps the object facing straight down, turned by offset, by rewriting its world rotation each
 * frame with a rotation fixed once in Start.
 */
using UnityEngine;

public class MirarAlPiso : MonoBehaviour {

	private Quaternion q;
	private Transform estaTransformacion;
	public Vector3 offset = new Vector3(90,0,0);
	
	void Start () {
		q = Quaternion.LookRotation(Vector3.down) * Quaternion.Euler(offset.x,offset.y,offset.z);
		estaTransformacion = transform;
		
	}

	// Update is called once per frame
	void Update () {
		estaTransformacion.rotation = q;
	}
}
