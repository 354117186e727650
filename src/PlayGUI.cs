using UnityEngine;

/// <summary>
/// Debug panel: each button plays the animation named by its label on every listed transform.
/// </summary>
public class PlayGUI : MonoBehaviour {
	public Transform[] transforms;
	public GUIContent[] GUIContents;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		GUILayout.BeginVertical("box");
		for(int i = 0; i < GUIContents.Length ; i++){
			if(GUILayout.Button(GUIContents[i])){
				foreach(Transform transform in transforms){
					transform.animation.Play(GUIContents[i].text);
				}
			}
		}
		GUILayout.EndVertical();
	}
}
