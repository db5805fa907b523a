/*
 * Each frame counts how many of the listed level names have a saved key and shows "count / total";
 * the entry "blank1" also counts when the key "blank" exists, so it can add two.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CompletionBanner : MonoBehaviour {

	
	int count;
	public int total=20;
	public List<string> levels;
	

	
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
		count=0;
		foreach ( string level in levels )
		{
			if( level == "blank1" && PlayerPrefs.HasKey("blank"))
			{
				count++;
			}
			if( PlayerPrefs.HasKey(level)) 
			{
				count++;
			}
		}
		GetComponent<Text>().text = string.Empty + count + " / " + total;
	}
}
