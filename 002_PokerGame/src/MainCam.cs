/*
 * An empty MonoBehaviour; its Awake, Start and Update do nothing.
 */
using UnityEngine;

public class MainCam : MonoBehaviour {
	void Awake () {

	}
	void Start () {
	}
	
	void Update () {
	
	}
}
