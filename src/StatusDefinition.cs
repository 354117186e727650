/*
 * Builds a runtime status definition from a skillStatus record. Effect and amount are shared by
 * reference. The asset block is copied field by field into a new statusAsset. Duration and ticks
 * are taken from the amount only when non-zero, so both stay 0 when the record has no amount.
 */
using LitJson;

public class StatusDefinition
{
	public string id;
	public statusEffect effectDefinition;
	public statusAmount amountDefinition;
	public statusAsset assetDefinition;
    public float duration;
    public int ticks;
	
	public StatusDefinition(skillStatus status)
    {
        this.id = status.Id;
        
        if(status.Effect != null)
        {
            this.effectDefinition = status.Effect;
        }
        if(status.Amount != null)
        {
            this.amountDefinition = status.Amount;
        }
        if (status.Asset != null)
        {
            // Prefab names missing from the record stay null in the copy, and the effects read a
            // null DamagePrefab as no particle through IsNullOrEmpty.
            assetDefinition = new statusAsset();
            if (status.Asset.SelfPrefab != null)
            {
                assetDefinition.SelfPrefab = status.Asset.SelfPrefab;
            }
            if(status.Asset.TargetPrefab != null)
            {
                assetDefinition.TargetPrefab = status.Asset.TargetPrefab;
            }
            if (status.Asset.DamagePrefab != null)
            {
                assetDefinition.DamagePrefab = status.Asset.DamagePrefab;
            }
        }
        if (status.Amount != null)
        {
            if (status.Amount.Duration != 0)
            {
                this.duration = status.Amount.Duration;
            }
            if (status.Amount.Ticks != 0)
            {
                this.ticks = status.Amount.Ticks;
            }
        }
    }
}
