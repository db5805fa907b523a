using UnityEngine;

public class HideIf : MonoBehaviour {

	// Use this for initialization
	public string target;
	public string target2;
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		// Hidden only when both keys exceed zero; an inactive object stops updating, so it stays
		// hidden.
		gameObject.SetActive( PlayerPrefs.GetInt(target)<=0 || !(PlayerPrefs.GetInt(target2)>0) ) ;
		
	}
}
