// Stand-in for NGUI (Tasharen) UIDraggableCamera, in the modified form the game derives from
// (virtual Press/ConstrainToBounds/CalculateConstrainOffset, protected mMomentum): drags the camera,
// lets it coast on its momentum after release, then springs it back within bounds.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;

	protected Vector2 mMomentum = Vector2.zero;
	protected bool isPressed;

	public Vector2 currentMomentum
	{
		get { return mMomentum; }
		set { mMomentum = value; }
	}

	protected virtual void Start() { }

	// No widget bounds exist here; lists that know their extent override this.
	public virtual Vector3 CalculateConstrainOffset()
	{
		return Vector3.zero;
	}

	public virtual bool ConstrainToBounds(bool immediate)
	{
		Vector3 offset = CalculateConstrainOffset();
		if (offset.sqrMagnitude == 0f) return false;
		Vector3 world = transform.position - offset;
		Vector3 local = transform.parent != null ? transform.parent.InverseTransformPoint(world) : world;
		if (immediate) transform.localPosition = local;
		else SpringPosition.Begin(gameObject, local, 13f).ignoreTimeScale = true;
		return true;
	}

	public virtual void Press(bool isPressed)
	{
		this.isPressed = isPressed;
		if (isPressed)
		{
			mMomentum = Vector2.zero;
			SpringPosition sp = GetComponent<SpringPosition>();
			if (sp != null) sp.enabled = false;
		}
		else if (mMomentum.sqrMagnitude < 0.0001f)
		{
			ConstrainToBounds(false);
		}
	}

	public void Drag(Vector2 delta)
	{
		Vector2 offset = Vector2.Scale(delta, -scale);
		transform.localPosition += (Vector3)offset;
		mMomentum = Vector2.Lerp(mMomentum, offset, 0.5f);
	}

	// After release the camera travels the remaining momentum, most of it within a fraction of a second.
	void Update()
	{
		if (isPressed || mMomentum.sqrMagnitude < 0.0001f) return;
		Vector2 step = mMomentum * Mathf.Clamp01(Time.deltaTime * 9f);
		mMomentum -= step;
		transform.localPosition += (Vector3)step;
		if (mMomentum.sqrMagnitude < 0.0001f)
		{
			mMomentum = Vector2.zero;
			ConstrainToBounds(false);
		}
	}
}
