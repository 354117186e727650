/*
 * Spine component that drives a skeleton from an AnimationState on track 0. Initialize builds the
 * state from the skeleton data asset and starts _animationName when set; each UpdateSkeleton
 * advances the state by scaled time and applies it before the base update.
 */
using Spine;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer)), ExecuteInEditMode]
public class SkeletonAnimation : SkeletonComponent {

	public bool loop;

	public AnimationState state;
	public string _animationName;

	/// <summary>
	/// The getter reports what track 0 is playing, which can differ from _animationName once that
	/// animation has ended. The setter ignores an unchanged name, clears the track on null or
	/// empty, and otherwise starts the animation with the current loop flag.
	/// </summary>
	public string animationName {
		get {
			TrackEntry current = state.GetCurrent(0);
			return current == null ? null : current.Animation.Name;
		}
		set {
			if (_animationName == value) return;
			_animationName = value;
			if (value == null || value.Length == 0)
				state.ClearTrack(0);
			else
				state.SetAnimation(0, value, loop);
		}
	}

	public override void Initialize () {
		// Guarding on Initialized keeps repeat calls from replacing the state and restarting the
		// animation.
		if (Initialized) return;
		base.Initialize();
		state = new AnimationState(skeletonDataAsset.GetAnimationStateData());
		if (_animationName != null && _animationName.Length > 0)
			state.SetAnimation(0, _animationName, loop);
	}

	public override void UpdateSkeleton (float deltaTime) {
		// The state is advanced by deltaTime times timeScale and applied to the skeleton before
		// base.UpdateSkeleton runs.
		state.Update(deltaTime * timeScale);
		state.Apply(skeleton);
		base.UpdateSkeleton(deltaTime);
	}
}
