/*
 * Shakes the main camera box for duration seconds when activated, or when F is pressed. Each frame
 * it sets a random local offset inside a sphere of radius maxIntensity, scaled by shakeCurve at
 * the elapsed fraction; the default curve fades from 1 to 0, giving half the offset at mid-shake.
 */
using UnityEngine;
using System.Collections;

public class CameraShaker : DirectorAssist {
	
	public AnimationCurve shakeCurve 	= AnimationCurve.Linear(0, 1, 1, 0);
	public float duration;
	public float maxIntensity;
	
	private float startTime;
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.F)) {
			Activate();
		}	
	}
	
	public override void Activate() {
		base.Activate();
		
		StartCoroutine(Shake());
	}
	
	private IEnumerator Shake() {
		startTime = Time.time;
		
		while (isActive) {
			yield return 0;
			
			float accumulatedTime = Time.time - startTime;
			
			Director.instance.mainCameraBox.localPosition 	= Random.insideUnitSphere * maxIntensity * shakeCurve.Evaluate(accumulatedTime / duration);
			
			if (accumulatedTime >= duration) {
				Deactivate();
			}
		}
	}
}
