/*
 * Starts the particle object hidden, then shows it, hides it, or shows it and hides it after a
 * delay. Delayed steps run as coroutines hosted on EntityParticleFactory.instance and wait through
 * MiniGameRealTime.instance.wait.
 */
using UnityEngine;
using System.Collections;

public class EntityParticle : MonoBehaviour
{
	#region Function Component Event Part
			public EntityParticle()
	{
		


	}
	public void Awake()
	{
        // Hiding on Awake keeps the particle invisible until a show call.
        gameObject.SetActive(false);
	}
	

	#endregion // Function Component Event Part
	



	#region Function ----Main------------------Part

	#endregion // Function ----Main------------------Part

	#region Function ----Member----------------Part




    public void ShowParticleAndHideWithDelay(float delaySeconds)
    {
        if (gameObject == null)
        {
            return;
        }
        // A non-positive delay does nothing here, whereas HideParticle treats it as an immediate
        // hide.
        if (delaySeconds <= 0f)
        {
            return;
        }
        // An already visible particle is skipped, so a running show-and-hide cycle is not
        // restarted or extended.
        if (gameObject.activeInHierarchy)
        {
            return;
        }
        EntityParticleFactory.instance.StartCoroutine(AutoHideCoroutine(delaySeconds));
    }

    IEnumerator AutoHideCoroutine(float delaySeconds)
    {
        //显示
        gameObject.SetActive(true);

        //稍等后隐藏
        yield return StartCoroutine(MiniGameRealTime.instance.wait(delaySeconds));
        // Unity's overloaded equality reports destroyed objects as null, so a particle destroyed
        // during the wait is left untouched.
        if (this == null || gameObject == null)
        {
            //被释放了，不再后续操作
            yield break;
        }
        gameObject.SetActive(false);
    }

    public void ShowParticle()
    {
        if (gameObject == null)
        {
            return;
        }
        if (gameObject.activeInHierarchy)
        {
            return;
        }
        gameObject.SetActive(true);
    }

    public void HideParticle(float delaySeconds)
    {
        if (this == null || gameObject == null)
        {
            return;
        }
        // A delay of 0.5 hides the particle after half a second, while 0 or a negative value hides
        // it at once.
        if (delaySeconds > 0f)
        {
            EntityParticleFactory.instance.StartCoroutine(HideParticleCoroutine(delaySeconds));
        }
        else
        {
            gameObject.SetActive(false);
        }
       
    }


    IEnumerator HideParticleCoroutine(float delaySeconds)
    {
        //稍等后隐藏
        yield return StartCoroutine(MiniGameRealTime.instance.wait(delaySeconds));
        if (this == null || gameObject == null)
        {
            //被释放了，不再后续操作
            yield break;
        }
        gameObject.SetActive(false);
    }


	#endregion // Function ----Member----------------Part
	

}
