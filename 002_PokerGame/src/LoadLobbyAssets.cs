/*
 * An empty MonoBehaviour; its Awake, Start and Update do nothing.
 */
using UnityEngine;

public class LoadLobbyAssets : MonoBehaviour {

	Texture2D unityTexture;

	void Awake () {

	}


	void Start () {
	
	}
	
	void Update () {
	
	}

}
