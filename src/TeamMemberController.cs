/*
 * Controls one deck slot: it shows a hero's rendered character with its deck cost, or a
 * placeholder when empty, and on click asks its listener to remove the hero.
 */
using UnityEngine;

public class TeamMemberController : MonoBehaviour 
{
	public int idMember;

	public RenderCharacterController character;

	public GameObject noHero;

	public bool IsEmpty;

	public TowerEntityDefinition hero;

	public delegate void RemoveTeamMember (TowerEntityDefinition hero);

	public event RemoveTeamMember OnRemoveHeroItem;

	/// <summary>
	/// Set by the team screen once it has attached its remove handler, so the handler isn't added
	/// twice.
	/// </summary>
	public bool Suscribed;

	private UserProfile userProfile
	{
		get
		{
			return Singleton<UserProfileManager>.instance.userProfile;
		}
	}
		
	void Start () 
	{
		IsEmpty = true;
		Suscribed = false;
	}

	public void SetHero (TowerEntityDefinition _hero)
	{
		hero = _hero;
		character.gameObject.SetActive (true);
		RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig ();
		config.animationLoop = true;
		config.showDeckCost = true;
		character.Configure (hero, config);
		IsEmpty = false;
		noHero.SetActive (false);
	}

	public void UnSetHero ()
	{
		noHero.SetActive (true);
		character.gameObject.SetActive (false);
		IsEmpty = true;
	}

	/// <summary>
	/// Removal is refused with a popup while the deck holds minHereosOnTeam heroes or fewer; for
	/// example, with a minimum of 3 and 3 heroes, the slot keeps its hero. The "###" in the message
	/// is replaced with the minimum.
	/// </summary>
	public void OnClickHero()
	{
		int heroesNumInDeck = int.Parse( DataModel.current.GameParameters["minHereosOnTeam"].Value);
		Log.Debug("DataModel.current.GameParameters[minHereosOnTeam]:"+ heroesNumInDeck);
		if(heroesNumInDeck >=  userProfile.decks[userProfile.currentDeckId].heroCardIds.Count )
		{
			string strTitle = Localization.instance.Get("ok_minHeroesOnTeam_title");
			string strMessage = Localization.instance.Get("ok_minHeroesOnTeam_message").Replace("###",heroesNumInDeck.ToString());
			
			PopupManager.ShowPopup(StandardPopupDataModel.Ok(strTitle, strMessage));
		}else
		{
			UnSetHero ();
			if (OnRemoveHeroItem != null) 
			{
				OnRemoveHeroItem (hero);
			}
		}
	}
}
