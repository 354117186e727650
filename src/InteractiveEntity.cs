/*
 * Wraps a placed interactive object. The factory gives it a type string and a render child holding
 * a Rock, TNT or Cannon. Taps first notify the UIManager and are then routed, by that type, to the
 * matching component.
 */
using UnityEngine;

public class InteractiveEntity : Entity {
	
	public InteractiveEntityDefinition _definition;
	
	public MonoBehaviour 				interactiveComponent;
	
	public GameObject 	render;
	
	private string type;

	private Tile _tile;
	public Tile tile
	{
		get { return _tile; }
		set
		{
			_tile = value;
			// Assigning a tile also occupies it with this entity.
			_tile.Occupy(this);
		}
	}

	public override void OnTap()
	{
		// type must be set through setType before any tap, since Equals is called on it directly.
		if(type.Equals("Rock"))
		{
			DisposableSingleton<UIManager>.instance.onInteractiveObjectTapped(this);
			render.GetComponentInChildren<Rock>().onTap();
		}
		else if(type.Equals("TNT"))
		{
			DisposableSingleton<UIManager>.instance.onInteractiveObjectTapped(this);
			render.GetComponentInChildren<TNT>().onTap();
		}
		else if(type.Equals("CannonLeft") || type.Equals("CannonRight") || type.Equals("CannonUp") || type.Equals("CannonDown"))
		{
			DisposableSingleton<UIManager>.instance.onInteractiveObjectTapped(this);
			render.GetComponentInChildren<Cannon>().onTap();
		}
		else if(type.Equals("CannonUpPigulon"))
		{
			DisposableSingleton<UIManager>.instance.onInteractiveObjectTapped(this);
			render.GetComponentInChildren<Cannon>().onTap();
		}
		else
		{
			Log.Error("Trying to tap an unknown interactive element:{0}", type);
		}
	}

	public override void OnUnTap()
	{
		if(type.Equals("TNT"))
		{
			render.GetComponentInChildren<TNT>().OnUnTap();
		}
	}

	public void setType(string id) {
		this.type = id;
	}

	public string getType() {
		return this.type;
	}

	public virtual void onUse() {
		
	}
}
