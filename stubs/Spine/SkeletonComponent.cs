// Stand-in for the spine-unity SkeletonComponent (late 2013, with the game's alwaysAnimate): holds
// the skeleton built from its data asset and updates it each frame; builds no mesh, draws nothing.
using Spine;
using UnityEngine;

public class SkeletonComponent : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	[System.NonSerialized] public Skeleton skeleton;
	public float timeScale = 1f;
	public bool alwaysAnimate;

	public bool Initialized
	{
		get { return skeleton != null; }
	}

	public virtual void Initialize()
	{
		if (Initialized) return;
		skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData());
	}

	// Bones keep their setup pose: there is no world transform to compute for drawing.
	public virtual void UpdateSkeleton(float deltaTime) { }

	void Awake()
	{
		if (skeletonDataAsset != null) Initialize();
	}

	void Update()
	{
		if (!Initialized)
		{
			if (skeletonDataAsset == null) return;
			Initialize();
		}
		UpdateSkeleton(Time.deltaTime);
	}
}
