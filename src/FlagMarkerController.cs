/*
 * Drives one quest marker on the map by switching between a pending flag and a passed flag,
 * starting their Animator states, and showing a trophy sprite and button. IsNextQuest and
 * RecentlyPassed do all their work before their coroutine's first yield, so the change takes
 * effect inside the StartCoroutine call.
 */
using UnityEngine;
using TouchScript.Layers;
using TouchScript.Gestures;
using System.Collections;

public class FlagMarkerController : MonoBehaviour
{
	public GameObject flagPending;
	public GameObject flagPassed;
	public UIButton button;
	public UISprite trophy;
	public bool isAnimated;

	private Animator animator;

	public void SetTrophy(string trophy)
	{
		this.trophy.spriteName = trophy;
		// MarkAsChanged makes the widget redraw with the new sprite name before it is shown.
		this.trophy.MarkAsChanged();
		this.trophy.enabled = true;
	}

	/// <summary>
	/// Passing false only hides the passed flag; the button and trophy keep their current state.
	/// </summary>
	public void ChangeStatus(bool enable)
	{
		flagPassed.SetActive(enable);
		if(enable)
		{
			animator = flagPassed.GetComponent<Animator>();
			animator.enabled = true;
			animator.Play("FlagIdle");
			button.enabled = enable;
			trophy.gameObject.SetActive(enable);
		}
	}

	/// <summary>
	/// Animated shows the pending flag playing FlagNew, hides the passed flag and enables the
	/// button; otherwise the passed flag shows and the button is disabled.
	/// </summary>
	public void IsNextQuest(bool animated)
	{
		isAnimated = animated;
		button.enabled = animated;
		StartCoroutine(IsNextQuestCoroutine(animated));
	}
	
	private IEnumerator IsNextQuestCoroutine(bool animated)
	{
		flagPassed.SetActive(!animated);
		flagPending.SetActive(animated);
		
		
		if(animated)
		{
			animator = flagPending.GetComponent<Animator>();
			animator.enabled = true;
			animator.Play("FlagNew");
		}
		yield return new WaitForEndOfFrame();
	}

	public void RecentlyPassed(bool animated)
	{
		StartCoroutine(RecentlyPassedCoroutine(animated));
	}


	private IEnumerator RecentlyPassedCoroutine(bool animated)
	{
		flagPassed.SetActive(animated);

		if(animated)
		{
			animator = flagPassed.GetComponent<Animator>();
			animator.enabled = true;
			animator.Play("FlagNew");
		}
		yield return new WaitForEndOfFrame();
	}


}
