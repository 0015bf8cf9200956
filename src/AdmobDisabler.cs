/*
 * On iPhone players the admobANDROIDtarget object and its children are deactivated, on Android the
 * admobIOStarget one; on any other platform both stay active.
 */
using UnityEngine;

[System.Serializable]
public class AdmobDisabler : MonoBehaviour {
	
	
	public GameObject admobIOStarget; 
	public GameObject admobANDROIDtarget; 

	
	// Use this for initialization
	
	
	
	public virtual void  Start() {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {

		admobANDROIDtarget.SetActiveRecursively(false);

	}

	else if (Application.platform == RuntimePlatform.Android) {

		admobIOStarget.SetActiveRecursively(false);

	}
	}
	

}
