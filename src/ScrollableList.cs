/*
 * Keeps a list that scrolls on one axis, with rows built only near the visible area. The transform
 * this component moves is the camera, and row i sits at slot centre (i+0.5)*rowSize under
 * itemsNode, on negative y for vertical lists or positive x for horizontal ones. Each LateUpdate
 * works out the visible index range from orthographic size and scale. It recycles rows that leave
 * that range and places rows that enter it. GotoPosition jumps to a clamped position, drops all
 * rows, and repeats itself two LateUpdates later.
 */
using System.Collections.Generic;
using UnityEngine;


public class ScrollableList : UIDraggableCamera {
	public Transform rowPrefab;
	public GameObject itemsNode;
	public float rowSize = 1f;

	/// <summary>
	/// Half-open range [rowFirstIndex, rowLastIndex) of instantiated rows; rowInstances holds
	/// exactly those rows in index order.
	/// </summary>
	protected int rowFirstIndex, rowLastIndex;
	protected List<Transform> rowInstances = new List<Transform>();
	/// <summary>
	/// Recycled rows, reused by AddInstance before any new prefab instance is made.
	/// </summary>
	protected Queue<Transform> reuseInstances = new Queue<Transform>();
	protected System.Action<Transform, int> configureInstance;
	protected int listLength = 0;

	/// <summary>
	/// NaN means no jump is pending; otherwise LateUpdate replays GotoPosition with this value.
	/// </summary>
	protected float requestedPosition = float.NaN;

	public enum Orientation
	{
		Vertical,
		Horizontal,
	}

	public Orientation _orientation;

	public Orientation orientation
	{
		get { return _orientation; }
	}

	/// <summary>
	/// Extra space before the first row, added into both the scroll bounds and
	/// CalculateConstrainOffset.
	/// </summary>
	protected float topOffset = 0;

	protected override void Start()
	{
		base.Start();

		scale = orientation == Orientation.Horizontal ? Vector2.right : Vector2.up;
	}

	/// <summary>
	/// The body is empty, so every Log call in this class produces no output.
	/// </summary>
	protected void Log(string format, params object[] args)
	{
	}

	/// <summary>
	/// Only stores the length; rows on screen are rebuilt when the visible range changes or
	/// ReloadData runs.
	/// </summary>
	public virtual void SetListLength (int length)
	{
		listLength = length;
	}

	public void SetRowSize (float size)
	{
		rowSize = size;
	}

	public void SetConfigureInstanceDelegate (System.Action<Transform, int> configure)
	{
		configureInstance = configure;
	}

	public void SetTopOffset (float offset)
	{
		topOffset = offset;
	}

	public List<Transform> GetRowInstances()
	{
		return rowInstances;
	}

	public void GotoTop()
	{
		// The huge value is clamped down to the upper scroll bound by CalculateConstrainedPos.
		GotoPosition (100000);
	}
 
	public virtual void GotoRow (int row, bool animated = false)
	{
		// Targets the row centre: with row 3 and rowSize 2, pos is -7, or 7 for a horizontal list.
		float pos = -row * rowSize - rowSize/2;
		if(orientation == Orientation.Horizontal)
		{
			pos *= -1;
		}
		if (animated) {
			GotoPositionAnimated (pos);
		} else {
			GotoPosition (pos);
		}

	}
	
	/// <summary>
	/// Tweens to the clamped position over 0.4 s; unlike GotoPosition, it leaves rows and the
	/// pending request untouched.
	/// </summary>
	public void GotoPositionAnimated (float y)
	{
		Vector3 newLocalPos;
		if(_orientation == Orientation.Vertical)
		{
			newLocalPos = CalculateConstrainedPos (new Vector3 (transform.localPosition.x, y, transform.localPosition.z));
		} else 
		{
			newLocalPos = CalculateConstrainedPos (new Vector3 (y, transform.localPosition.y, transform.localPosition.z));
		}
		
		iTween.MoveTo (gameObject, iTween.Hash ("position", newLocalPos, "isLocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeInOutSine));
	}

	public void GotoPosition (float y)
	{
		Log ("GotoPosition({0})", y);
		Vector3 newLocalPos;

		if(_orientation == Orientation.Vertical)
		{
			newLocalPos = CalculateConstrainedPos (new Vector3 (transform.localPosition.x, y, transform.localPosition.z));
		} else 
		{
			newLocalPos = CalculateConstrainedPos (new Vector3 (y, transform.localPosition.y, transform.localPosition.z));
		}

		transform.localPosition = newLocalPos;
		// Nearest row index, clamped to 0..listLength-1; for example, y -6.2 with rowSize 2 gives
		// 3.1, which rounds to 3.
		var newRow = Mathf.RoundToInt (Mathf.Clamp (-y / rowSize, 0, Mathf.Max (0, listLength - 1)));
		// All rows are recycled and the range collapses to the new row, so LateUpdate rebuilds
		// around it.
		foreach (var row in rowInstances) {
			RecycleRow (row);
		}
		rowInstances = new List<Transform> ();
		rowFirstIndex = rowLastIndex = newRow;
		// Momentum and the spring are stopped so neither pulls the list away after the jump.
		mMomentum = Vector2.zero;

		var spring = GetComponent<SpringPosition>();
		if(spring != null) spring.enabled = false;

		// Arms the replay; when LateUpdate replays, this is set again, and LateUpdate then resets
		// it to NaN.
		requestedPosition = y;
		firstFrame = 0;
	}

	public float GetPosition()
	{
		return _orientation == Orientation.Vertical ? transform.localPosition.y : transform.localPosition.x;
	}

	/// <summary>
	/// Half the visible extent in local units: orthographicSize is half the view height, widened by
	/// aspect for horizontal lists.
	/// </summary>
	public float ViewableSize()
	{
		if (_orientation == Orientation.Vertical) {
			return camera.orthographicSize / transform.lossyScale.y;
		} else 
		{
			return camera.orthographicSize * camera.aspect / transform.lossyScale.x;
		}
	}

	public virtual Vector3 CalculateConstrainedPos (Vector3 wantedLocalPosition)
	{
		var camSize = ViewableSize ();
		Log (
			"ConstrainToBounds says camSize {0} from orthoSize {1} and scale {2} with {3} rows",
			camSize,
			camera.orthographicSize,
			transform.lossyScale.y,
			listLength);

		float minLocalPos, maxLocalPos;

		var listSize = listLength * rowSize;

		// Vertical example: camSize 5 and 20 rows of size 1 give a range of -15 to -5.
		if(this._orientation == Orientation.Vertical)
		{
			maxLocalPos = -camSize + topOffset;
			minLocalPos = camSize - listSize;
		} else 
		{
			// A horizontal list that fits inside the full view width has both bounds pinned to its
			// midpoint.
			if(2 * camSize >= listSize)
			{
				maxLocalPos = listSize/2;
				minLocalPos = listSize/2;
			} else
			{
				maxLocalPos = -camSize + listSize;
				minLocalPos = camSize - topOffset;
			}
		}
		
		float newLocalPos = 0;
		if(_orientation == Orientation.Vertical)
		{
			newLocalPos = wantedLocalPosition.y;
		} else 
		{
			newLocalPos = wantedLocalPosition.x;
		}

		Log ("pos min " + minLocalPos);
		Log ("pos max " + maxLocalPos);

		if (newLocalPos < minLocalPos) {
			Log (
				"ConstrainToBounds says pos {0} is < limit {1} (cam {2})",
				newLocalPos, minLocalPos, camSize);

			newLocalPos = minLocalPos;
		}
		// The maximum is applied after the minimum, so when min exceeds max on a short list, the
		// position ends at max.
		if (newLocalPos > maxLocalPos) {
			Log (
				"ConstrainToBounds says pos {0} is > limit {1} (cam {2})",
				newLocalPos, maxLocalPos, camSize);

			newLocalPos = maxLocalPos;
		}
		Log ("Assigned localPosition {0}", newLocalPos);
		if(_orientation == Orientation.Vertical)
		{
			return new Vector3 (wantedLocalPosition.x, newLocalPos, wantedLocalPosition.z);
		} else {
			return new Vector3 (newLocalPos, wantedLocalPosition.y, wantedLocalPosition.z);
		}
	}
	
	protected void RecycleRow (Transform row)
	{
		var localPosition = row.localPosition.x;
		var movePos = row.localPosition.y;

		if (orientation == Orientation.Horizontal) {
			movePos = 800;
		} else {
			localPosition = 800;
		}

		row.localPosition = new Vector3 (localPosition, movePos, row.localPosition.z);

		reuseInstances.Enqueue (row);
	}


	public virtual void ReloadData(int listLength)
	{
		foreach(var row in rowInstances)
		{
			RecycleRow(row);
		}
		this.listLength = listLength;
		rowInstances.Clear();
		// Collapses the range to the row at the current local y, so LateUpdate rebuilds with the
		// new length.
		rowFirstIndex = rowLastIndex = Mathf.RoundToInt (Mathf.Clamp (-transform.localPosition.y / rowSize, 0, Mathf.Max (0, listLength - 1)));
	}

	/// <summary>
	/// Returns zero when the camera is off screen; otherwise returns the NGUI offset that fits the
	/// list span, from topOffset to its end, inside the viewport corners.
	/// </summary>
	public override Vector3 CalculateConstrainOffset ()
	{
		var vis = camera.IsOnScreen ();
		if (!vis)
			return Vector3.zero;

		var cr = new Vector3 (camera.rect.xMin * Screen.width, camera.rect.yMin * Screen.height, 0f);
		var br = new Vector3 (camera.rect.xMax * Screen.width, camera.rect.yMax * Screen.height, 0f);

		cr = camera.ScreenToWorldPoint (cr);
		br = camera.ScreenToWorldPoint (br);


		Vector3 absA, absB;

		if (_orientation == Orientation.Vertical) {
			absA = transform.parent.TransformPoint (new Vector3 (0, -rowSize * listLength, 0));
			absB = transform.parent.TransformPoint (new Vector3 (0, topOffset, 0));
		} else 
		{
			absA = transform.parent.TransformPoint (new Vector3 (-topOffset, 0, 0));
			absB = transform.parent.TransformPoint (new Vector3 (rowSize * listLength, 0, 0));
		}


		var rect = NGUIMath.ConstrainRect (absA, absB, cr, br);

		return rect;
	}
	
	/// <summary>
	/// Reuses a queued row or instantiates the prefab, then places and scales it and links child
	/// drag handles. configureInstance is called last, so it sees the final placement.
	/// </summary>
	protected virtual Transform AddInstance (int i)
    {
		Transform row=null;

		if (reuseInstances.Count > 0) {
			row = reuseInstances.Dequeue ();
		} else {
			row = Instantiate (rowPrefab) as Transform;
		}

		var localPosX = rowPrefab.localPosition.x;
		var localPosY = rowPrefab.localPosition.y;

		if (orientation == Orientation.Vertical) {
			localPosY = -i * rowSize - rowSize/2;
		} else 
		{
			localPosX = i * rowSize + rowSize/2;
		}

		row.parent = itemsNode.transform;
		row.localPosition = new Vector3 (localPosX, localPosY, rowPrefab.localPosition.z);
		row.localScale = rowPrefab.localScale;

		foreach (var childDrag in row.GetComponentsInChildren<UIDragCamera>()) {
			childDrag.draggableCamera = this;
		}

	

		// Rows added while the list is inactive have their children deactivated too.
		if (!gameObject.activeInHierarchy) {
			row.gameObject.SetChildrenActiveRecursively (false);
		}

		if (configureInstance != null) {
			configureInstance (row, i);
		}

		return row;
	}

    protected int firstFrame = 0;

	protected virtual void LateUpdate()
    {

        if (!float.IsNaN(requestedPosition))
        {
            firstFrame++;
            Log("LateUpdate({0})", firstFrame);
            if (firstFrame == 2)
            {
                GotoPosition(requestedPosition);
                requestedPosition = float.NaN;
            }
        }


        Vector3 scaleXYZ = transform.lossyScale;
        // Half the visible extent per axis; for horizontal lists the sign flips, so leftTop and
        // rightBottom swap on x.
        Vector3 distXYZ = new Vector3(1 / (scaleXYZ.x), 1 / (scaleXYZ.y), 1 / (scaleXYZ.z)) * camera.orthographicSize;
		if(_orientation == Orientation.Horizontal)
		{
			distXYZ.x *= camera.aspect;
			distXYZ *= -1;
		}

		Vector3 leftTop 		=  transform.localPosition - distXYZ;
		Vector3 rightBottom 	=  transform.localPosition + distXYZ;

		int newRowFirstIndex, newRowLastIndex;
		if(_orientation == Orientation.Vertical)
		{
			// Example: camera y -10, half extent 5, rowSize 1 gives first floor(5) = 5 and last
			// ceil(15 + 2) = 17.
			newRowFirstIndex = Mathf.FloorToInt (Mathf.Clamp (-rightBottom.y / rowSize, 0, listLength));
			newRowLastIndex = Mathf.CeilToInt (Mathf.Clamp (-leftTop.y / rowSize+2, 0, listLength));
		} else {
			newRowFirstIndex = Mathf.FloorToInt (Mathf.Clamp (rightBottom.x / rowSize-1, 0, listLength));
			newRowLastIndex = Mathf.CeilToInt (Mathf.Clamp (leftTop.x / rowSize+1, 0, listLength));
		}

		if (newRowFirstIndex == rowFirstIndex && newRowLastIndex == rowLastIndex) {
			return;
		}

		// Removals stop once the range is empty and run before additions, so rows recycled here
		// can be reused below in the same frame.
		while (rowFirstIndex < newRowFirstIndex && rowFirstIndex < rowLastIndex) {
			// Remove element from start of list

			var row = rowInstances [0];
			RecycleRow (row);
			rowInstances.RemoveAt (0);
			rowFirstIndex++;
		}

		while (rowLastIndex > newRowLastIndex && rowLastIndex > rowFirstIndex) {
			// Remove element from end of list
			int removeIndex = rowInstances.Count - 1;
			var row = rowInstances [removeIndex];
			RecycleRow (row);
			rowInstances.RemoveAt (removeIndex);
			rowLastIndex--;
		}

		// The index is decremented before inserting at the front, which keeps rowInstances in
		// index order.
		while (rowFirstIndex > newRowFirstIndex) {
			// Add element to start of list
			rowFirstIndex--;
			rowInstances.Insert (0, AddInstance (rowFirstIndex));
		}

		while (rowLastIndex < newRowLastIndex) {
			// Add element to end of list
			rowInstances.Add (AddInstance (rowLastIndex));
			rowLastIndex++;
		}
	}
}
