using UnityEngine;
using System.Collections.Generic;

public class renderIfList : MonoBehaviour {

		public List<string> levels;

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				bool allHaveKeys = true;
				foreach (string level in levels) {
						// Every level only needs to have a key, whatever its value; an empty list
						// always shows.
						if (!PlayerPrefs.HasKey (level)) {
								allHaveKeys = false;
						}
				}

				gameObject.SetActive (allHaveKeys);
		}
}
