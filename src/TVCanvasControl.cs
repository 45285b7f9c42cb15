/*
 * Resolution(f) copies f into the linked TV_Effect's _resolution field.
 */
using UnityEngine;

public class TVCanvasControl : MonoBehaviour {
	public TV_Effect _tv;
		
	void Start () {
		
	}
	
	
	void Update () {
		
	}
	
	public void Resolution(float f){
		_tv._resolution = f;
	}
}
