/*
 * Card deck model: ParseFromJson reads the _id and the hero card ids, and Clone gives an
 * independent copy.
 */
using System.Collections.Generic;
using LitJson;

public class Deck
{
	public string id;
	public List<string>  heroCardIds = new List<string>();
	
	public Deck ()
	{
	}
	
	public static Deck ParseFromJson (LitJson.JsonData json)
	{
		Deck model = new Deck();
		
		
		model.id = (string)json["_id"];
		
		
		LitJson.JsonData heros = json["heroes"].GetJsonData();
		for(int i=0; i<heros.Count; ++i)
		{
			// Null entries are kept as null, so each hero keeps its slot index.
			if (heros[i] != null)
			{
				model.heroCardIds.Add(heros[i].GetString());
			}
			else
			{
				model.heroCardIds.Add(null);
			}
		}
		
		return model;
	} 
	
	public Deck Clone()
	{
		Deck new_deck = new Deck();
		new_deck.id = id;
		new_deck.heroCardIds = new List<string>();
		// Copies the list, so editing the clone's slots leaves this deck unchanged.
		foreach (string heroCardId in this.heroCardIds)
		{
			new_deck.heroCardIds.Add(heroCardId);
		}
		return new_deck;
	}
	
}
