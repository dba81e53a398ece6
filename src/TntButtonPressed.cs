/*
 * Shows stateTextures[1] while the mouse is held over an object named "_tnt" and stateTextures[0]
 * once it is released. While the mouse is held elsewhere, the texture stays as it was.
 */
using UnityEngine;


public class TntButtonPressed : MonoBehaviour {

	public Texture2D[] stateTextures;
	RaycastHit hitInfo;
	Ray ray;

	void Start () {
		GetComponent<Renderer>().material.mainTexture = stateTextures[0];
	}
	

	void Update () {
		checkPressed ();
	}

	void checkPressed(){
				if(Input.GetMouseButton(0)){
						ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray,out hitInfo)){
								switch(hitInfo.transform.gameObject.name){
								case "_tnt":
										GetComponent<Renderer>().material.mainTexture = stateTextures[1];
										break;
								}
						}
				}else{
			GetComponent<Renderer>().material.mainTexture = stateTextures[0];
		}
	}
}
