/*
 * Plays an atlas frame sequence on the inherited quad through a coroutine. After delay, frames
 * advance by MiniGameRealTime elapsed time so a pass takes duration seconds. Stop ends the current
 * pass, though with loop set the next pass sets playing true again. destroyOnComplete hands the
 * object to ParticlePool after each pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TexturePackerAnimation : TexturePackerSprite{

	public bool playOnStart = true;
    public bool loop = true;

	public bool destroyOnComplete = true;
	
	public float duration = 1f;
	public float delay = 0f;
    private float waitTime = 0f;
	
	private bool playing = false;

	protected override void Start ()
	{
		base.Init();
		if(playOnStart){
	 		Play();
		}
	}

	public void Play(){
        StartCoroutine(Animate());
	}

	public void Stop(){
		playing = false;
	}
	
	private IEnumerator Animate(){
        yield return StartCoroutine(MiniGameRealTime.instance.wait(delay));
        do{
            int actualFrame = 0;
            float animationTime = 0f;
            base.RenderFrame(actualFrame);
            playing = true;
            // The frame counter advances by at most one per yield, so a large time jump is caught
            // up over several frames.
            while(actualFrame < dataObject.frameCount && playing){
                yield return null;
                animationTime += MiniGameRealTime.instance.deltaTime;
                // Frame from the elapsed fraction: duration 1, 10 frames and 0.35 s elapsed give
                // frame 3.
                int newFrame = (int) Mathf.Floor(animationTime / duration * dataObject.frameCount);
                if(newFrame == actualFrame){
                    continue;
                }
                ++actualFrame;
                if(actualFrame < dataObject.frameCount){
                    base.RenderFrame(actualFrame);
                }
            }
            if(destroyOnComplete){
                ParticlePool.DestroyParticle(gameObject);
            } 
        }while(loop);

	}
}
