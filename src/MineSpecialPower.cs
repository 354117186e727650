/*
 * Drops a mine on a free road tile. Update previews the placement in green or red. Apply makes
 * this object's MineEntity the tile's occupant, swaps the icon for the mine model and starts the
 * shared consume-and-timer flow.
 */
using UnityEngine;
using System.Collections;

public class MineSpecialPower : SpecialPower
{
	public GameObject mine;
	public GameObject icon;
	
	private void Start()
	{
		// Overrides the definition's duration, so SelfDestruct waits 999 before calling End.
		duration = 999;
	}
	
	public override void Init()
	{
		rangeDetector.Configure(1.5f, true, Color.green);
		rangeDetector.HideRangeObject();
	}
	
	/// <summary>
	/// There is no yield before the end, so StartCoroutine runs all of this at once inside Apply.
	/// </summary>
	IEnumerator MineObstacle(Tile tile)
	{
		tile.Occupy(this.gameObject.GetComponent<MineEntity>());
		(tile.occupantEntity as MineEntity).tile = tile;
		(tile.occupantEntity as MineEntity).Configure();
		yield break;
	}
	
	public override void Apply()
	{
		Tile tile = DisposableSingleton<Scenario>.instance.GetTile(Grid.WorldPosToTileCoord(this.transform.position));
		
		if (tile == null) 
		{
			// With no tile under the power, it is destroyed through End without being consumed.
			End();
			return;
		}
		if (tile.isRoad && !tile.isOccupiedByEntity) 
		{
			// Advances the tutorial only while it is unfinished and at step Quest322.
			if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone &&TutorialState.CurrentStep == TutorialState.Step.Quest322)
				TutorialState.Advance();
			StartCoroutine (MineObstacle(tile));
		}
		else
		{
			End();
			return;
		}
		
		Destroy(icon);
		mine.SetActive(true);
		if(rangeDetector != null){
			rangeDetector.DestroyRangeIndicator();
		}
		base.Apply();
	}
	
	public void Update()
	{
		Tile tile = DisposableSingleton<Scenario>.instance.GetTile(Grid.WorldPosToTileCoord(this.transform.position));
		if(tile != null && tile.isRoad && !tile.isOccupiedByEntity){
			rangeDetector.ChangeTileIndicatorColor(Color.green);
		}else{
			rangeDetector.ChangeTileIndicatorColor(Color.red);
		}
	}
}
