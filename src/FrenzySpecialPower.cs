/*
 * Places a status on the tower under this power's tile. Update colors the tile indicator green
 * only over a tower, and red otherwise. Apply adds the status and then hands over to the shared
 * SpecialPower flow. End removes that same status when the duration runs out.
 */
using UnityEngine;

public class FrenzySpecialPower : SpecialPower
{	
	/// <summary>
	/// Kept from Apply so End can remove exactly the status that was added.
	/// </summary>
	CharacterEntity entity;
	Status status;
	
	public override void Init()
	{
		rangeDetector.Configure(1.5f, true, Color.green);
		rangeDetector.HideRangeObject();
	}
	
	public override void Apply()
	{
		Tile tile = DisposableSingleton<Scenario>.instance.GetTile(Grid.WorldPosToTileCoord(this.transform.position));

		if (tile == null)
		{
			return;
		}
		// A tile without a tower cancels the use: the indicator and panel are hidden and
		// base.Apply is never reached, so no cooldown, charge or timed End starts.
		if(tile.isOccupiedByEntity && tile.occupantEntity is TowerEntity)
		{
			entity = tile._occupantEntity as CharacterEntity;
			
			if(entity == null) {
				return;
			}
			status = DisposableSingleton<StatusFactory>.instance.AddStatus(entity, "status_3");
		}
		else
		{
			if(rangeDetector != null){
			rangeDetector.DestroyRangeIndicator();
			}
			this.gameObject.GetComponent<UIPanel>().enabled = false;
			return;
		}
		this.gameObject.GetComponent<UIPanel>().enabled = false;
		if(rangeDetector != null){
			rangeDetector.DestroyRangeIndicator();
		}
		base.Apply();
	}
	
	public void Update()
	{
		Tile tile = DisposableSingleton<Scenario>.instance.GetTile(Grid.WorldPosToTileCoord(this.transform.position));
		if(tile != null && tile.isOccupiedByEntity && tile.occupantEntity is TowerEntity){
			rangeDetector.ChangeTileIndicatorColor(Color.green);
		}else{
			rangeDetector.ChangeTileIndicatorColor(Color.red);
		}
	}
	
	protected override void End()
	{
		DisposableSingleton<StatusFactory>.instance.RemoveStatus(entity, status);
		base.End();
	}
}
