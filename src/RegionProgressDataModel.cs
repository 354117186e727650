/*
 * Holds only a region id; no parsing is defined for it.
 */
using LitJson;

public class RegionProgressDataModel
{
    public string id;

	public RegionProgressDataModel ()
	{
	} 

}
