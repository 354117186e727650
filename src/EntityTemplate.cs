/*
 * Plain holder of template data whose localization keys append _name or _description to id.
 */
using LitJson;

public class EntityTemplate{
	public string id;
	public string assetName;
	public string affinityId;

	public string particlesId;

	public EntityTemplate(){
		
	}
	
	public string localizedName
	{
		get {
			return id + "_name";
		}
	}
	
	public string localizedDescription
	{
		get {
			return id + "_description";
		}
	}
}
