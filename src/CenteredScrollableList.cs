/*
 * Keeps a ScrollableList snapped so that one row, the target index, sits at a fixed position, and
 * turns each drag release (current position plus momentum) into a new target index. The
 * targetIndex setter is where the index is clamped and pageChanged is raised. ConstrainToBounds
 * converts that index into a position, either at once or through a SpringPosition. Start, GotoRow,
 * ReloadData and SetListLength all reassign the index and snap. GetPage and ReadyCenterPosition
 * read the page back from the vertical position so callers can poll for changes.
 */
using UnityEngine;

public class CenteredScrollableList: ScrollableList
{
    public int offset;
    public float traslation = 0.5f;
    public delegate void PageChangedHandler(int pageIndex);
    public event PageChangedHandler pageChanged;
    public float momentumMultiplier = 10;
    

    private int _targetIndex;
    private int targetIndex
    {
        get{ return _targetIndex; }
        set{
            // The range shrinks by CalculateOffset at both ends; for example, listLength 10 and
            // offset 2 give [2, 7]. Every assignment raises pageChanged, even if the value is
            // unchanged.
            _targetIndex = Mathf.Clamp(value, 0 + CalculateOffset(), listLength - 1 - CalculateOffset() );
            if(pageChanged!=null) pageChanged(_targetIndex);
        }
    }

	private int selectedIndex;

    

	// Use this for initialization
	protected override void Start () 
	{
	    // Assigning the field to itself applies the clamp and fires pageChanged before the snap.
	    targetIndex = _targetIndex;
        ConstrainToBounds(true);
	}

    private int CalculateOffset()
    {
        // Caps offset at half the length so the clamp range stays ordered for short lists:
        // listLength 3 and offset 5 give 1, so the range is [1, 1].
        return Mathf.Min(offset, listLength / 2);
    }


    override public void GotoRow(int row, bool animated = false)
    {
        base.GotoRow(row, false);
        targetIndex = row;
        ConstrainToBounds(true);
    }
    
    override public void ReloadData(int listLength){
        base.ReloadData(listLength);
         
        // Re-clamps the kept index against the new length, then snaps to it.
        targetIndex = _targetIndex;
        ConstrainToBounds(true);
    }

    override public void SetListLength(int length){
        base.SetListLength (length);
        targetIndex = _targetIndex;
        ConstrainToBounds(true);
    }
    
    override public void Press(bool isPressed)
    {
        base.Press(isPressed);
        
        float middlePoint = 0f;
        if(orientation == Orientation.Vertical){
            // Scroll distance of the row centre: y = -350, rowSize 100 and traslation 0.5 give
            // 300, which is row 3.
            middlePoint = - transform.localPosition.y - rowSize*traslation;
        }else{
            middlePoint = transform.localPosition.x - rowSize*traslation;
        }
        
        if(isPressed == false)
        {
			Vector2 invertDirection = orientation == Orientation.Vertical? Vector2.right : Vector2.up;
            Vector2 myDirection = orientation == Orientation.Vertical? Vector2.up : Vector2.right;
			
            Vector2 myMomentum = mMomentum;
            myMomentum.Scale(myDirection);
			Vector2 invertMomentum = mMomentum;
			invertMomentum.Scale (invertDirection);
            // Momentum along the scroll axis above 8 is replaced by its direction times
            // momentumMultiplier. The cross-axis part is kept.
            if(myMomentum.magnitude > 8f){
            	mMomentum = invertMomentum + myMomentum.normalized * momentumMultiplier;
            }
			
			float distance = orientation == Orientation.Vertical? mMomentum.y : -mMomentum.x;
		    // For example, middlePoint 300, distance 10 and multiplier 10 give (300 - 100) / 100,
		    // which is row 2.
		    targetIndex = Mathf.RoundToInt((middlePoint - distance*momentumMultiplier )  / rowSize);

            targetIndex = Mathf.Clamp(targetIndex, 0, listLength - 1);
            currentMomentum = currentMomentum.normalized;
        }
    }

    override public bool ConstrainToBounds(bool immediate)
    {
        
        Vector3 constrainedVectorPos = this.transform.localPosition;
        if(orientation == Orientation.Vertical){
            // For example, targetIndex 3, traslation 0.5 and rowSize 100 give y = -350. Horizontal
            // lists use +x with the same formula.
            constrainedVectorPos.y = (-1)*(targetIndex + traslation)* rowSize;
        }else{
            constrainedVectorPos.x = ((targetIndex + traslation ))* rowSize;
        }

        if (immediate)
        {
            transform.localPosition = constrainedVectorPos;
        }
        else
        {
            // The animated path springs toward the target with strength 15 and ignores time scale.
            SpringPosition sp = SpringPosition.Begin(gameObject, constrainedVectorPos, 15f);
            sp.ignoreTimeScale = true;
        }
        return true;
    }

    public void SetPage(int index){
        targetIndex = index;
        float newPosY = (-1)*(targetIndex+0.5f)* rowSize;
        this.transform.localPosition = new Vector3(transform.localPosition.x, newPosY, transform.localPosition.z);    
        
    }
    public int GetPage(){
        // Inverse of the vertical formula in ConstrainToBounds; y = -350 with rowSize 100 gives
        // 3.5 - 0.5, which is page 3.
        float yPos = -transform.localPosition.y/rowSize - traslation ;
        return Mathf.RoundToInt(yPos);
    }

    public bool ReadyCenterPosition()
    {
        if(isPressed == true)
            return false;

		// Returns true once per new page, and only while not pressed with the page in [0,
		// listLength-1]. selectedIndex remembers the last page reported.
		if(selectedIndex != GetPage() && GetPage() >= 0 && GetPage() <= listLength-1)
			{
            selectedIndex = GetPage();
				return true;
		}
        return false;
    }    
	
	
}
