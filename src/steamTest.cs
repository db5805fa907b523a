/*
 * When the ball or box enters, it sets every Steam achievement, deletes the saved mapX and loads
 * Map0.
 */
using UnityEngine;
using Steamworks;

public class steamTest : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
		
		void OnTriggerEnter(Collider other) {
				if (other.gameObject.name == "ball" || other.gameObject.name == "box") {
						
						getAllAchievements ();
						
					// Removes mapX, the map position that portal.cs saves when a level is entered.
					PlayerPrefs.DeleteKey("mapX");
						Application.LoadLevel ("Map0");
				}
		}
		
		void getAllAchievements() {
				
				if (SteamManager.Initialized) {
						string name = SteamFriends.GetPersonaName ();
						
						// Only when SteamManager.Initialized is true, sets each achievement by
						// name for indexes 0 up to GetNumAchievements minus one.
						for (uint i = 0; i < SteamUserStats.GetNumAchievements (); i++) {
								SteamUserStats.SetAchievement (SteamUserStats.GetAchievementName (i));
						}
						
				}
		}
}
