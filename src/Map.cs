/*
 * Holds helpers that draw a flat-coloured rectangle with IMGUI; each builds a 1x1 texture in the
 * given colour and installs it as the skin's box background, which also applies to every later
 * GUI.Box.
 */
using UnityEngine;

public class Map : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
	}
	
	
	void DrawQuad(Rect position, Color color) {
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0,0,color);
        texture.Apply();
        GUI.skin.box.normal.background = texture;
        GUI.Box(position, GUIContent.none);
    }
	
	void DrawCircle(Rect position, Color color) {
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0,0,color);
        texture.Apply();
        GUI.skin.box.normal.background = texture;
        GUI.Box(position, GUIContent.none);
    }
}
