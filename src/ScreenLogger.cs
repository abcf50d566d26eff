/*
 * Shows temporary debug text on screen. The first Log call creates a host object carrying this
 * component, each message stays listed for delay seconds, and OnGUI draws the list plus a trailing
 * banner line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenLogger : MonoBehaviour {
	private static ScreenLogger _instance;
	private List<string> msgs = new List<string>();
	public float delay = 5f;
	public int x = 30;
	public int y = 30;
	public int width = 1000;
	public int height = 200;
	private GUIStyle style = new GUIStyle {
		normal = new GUIStyleState {
			textColor = Color.white
		},
		fontSize = 20
	};
	
	public static void Log(string msg) {
		instance.writeMsg(msg);		
	}
	
	private static ScreenLogger instance {
		get {
			if(_instance == null) {
				GameObject obj = new GameObject("screenLogger");
				
				_instance = obj.AddComponent<ScreenLogger>();
			}
			
			return _instance;
		}
	}
	
	private void writeMsg(string msg) {
		StartCoroutine(doWrite(msg));
	}
	
	private IEnumerator doWrite(string msg) {
		msgs.Add(msg);
		yield return new WaitForSeconds(delay);
		msgs.Remove(msg);
	}
	
	void OnGUI() {
		int line = 0;
		foreach(string msg in msgs) {
			// y acts as line spacing, not a top offset: the first message sits at 0, the next at
			// y, and so on.
			GUI.Label(new Rect(x, y * line, width, height), msg, style);
			line++;
		}
		
		GUI.Label(new Rect(x, y * line, width, height), "Showing Screen Logger", style);
	}
}
