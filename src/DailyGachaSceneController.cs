/*
 * Runs the daily gacha scene, where the player taps piñata boxes to open rewards. Start reads the
 * scene model, or a default with pack "1" and three boxes, and copies that pack's contents from
 * DataModel. Each entry whose item exists becomes an EarnedReward on a stack, and three or five
 * boxes are laid out. Each box's PinataObjectController reports taps through userTapOnBox. Enough
 * consecutive taps on one box pop a reward into it and explode it. When the stack is empty, the
 * scene sets its block flag, waits two seconds and leaves through OnBackButton, which proceeds
 * only while that flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static ServerUtilities;

public class DailyGachaSceneController : SceneController 
{
	public class Model : SceneModel 
    {
        public string dailyGachaPackId;
		public int pinatasAmount = 3;
        public string gachaSceneTextKey = string.Empty;
	}

	public UILabel titleLabel;
	public GameObject box1;
	public GameObject box2;
	public GameObject box3;
	public GameObject box4;
	public GameObject box5;

    public Transform box1of3Position;
    public Transform box2of3Position;
    public Transform box3of3Position;

    public Transform box1of5Position;
    public Transform box2of5Position;
    public Transform box3of5Position;
    public Transform box4of5Position;
    public Transform box5of5Position;

	public int _LIMIT_TAP_COUNTER = 3;	// Amount of taps required to open each box
	public bool _USE_GODOWN_ANIMATION = true;
	public int _AMUNT_OF_GACHAS_NEEDED_TO_USE_5_BOXES = 2;

	/// <summary>
	/// Counts consecutive taps on the box in _lastBoxTapped; a tap on a different box number
	/// restarts the count.
	/// </summary>
	private int _userTapCounter = 0;
	private int _lastBoxTapped = 0;

	/// <summary>
	/// Pop order is the reverse of the pack's content order, because _configureDailyGacha pushes
	/// entries in list order.
	/// </summary>
	private Stack<EarnedReward> _rewards = new Stack<EarnedReward>();			// Where rewards are stored temporary

	private List<DailyGachaContent> _gachaContents = new List<DailyGachaContent>();	// This contains daily gacha rewards

	private string _prizeObjectId = null;

	private Model model;

    private string _gachaSceneTextKey;

    private string[] _boxSkins = new string[] {	"atakactus",
												"batpig",
												"croc",
												"kraken",
												"pigulon",
												"yeti"};

    /// <summary>
    /// Set by _exitScene once no rewards remain; until then OnBackButton ignores every press, and
    /// getAllPinatasBlocked reports it.
    /// </summary>
    private bool _pinatasBlocked = false;

	private bool _useFivePinatas = false;

	// Use this for initialization
	void Start () 
	{
        // With no Model passed to the scene, a default is built with pack "1", three boxes and an
        // empty title key.
        model = sceneModel as Model;

        if(model == null) {
            model = new DailyGachaSceneController.Model();
            model.dailyGachaPackId = "1";
            model.pinatasAmount = 3;
            model.gachaSceneTextKey = string.Empty;
        }
        
        // Null when DataModel or its DailyGachaPacks table is missing; _configureDailyGacha and
        // _configureBoxes both accept null.
        _gachaContents = _getCahchaContents(model.dailyGachaPackId);

        // Only exactly 5 selects the five-box layout; any other amount, including 4, gives three
        // boxes.
        _useFivePinatas = (model.pinatasAmount == 5)? true : false;

        _gachaSceneTextKey = model.gachaSceneTextKey;

        _localizeLabels();

		// Rewards have to be on the stack before any tap, or the first explosion would find
		// nothing to pop.
		_configureDailyGacha(_gachaContents);

        // We config the boxes here 
		_configureBoxes(_gachaContents);

		// Moves the post-tutorial gacha sequence past step 4 locally, then reports the new step
		// name to the server with a handler that ignores the response.
		if( GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial4 ) {
			GachaPostTutorialState.Advance();
			Singleton<SessionManager>.instance.GachaNextStepPostTutorial(GachaPostTutorialState.CurrentStep.ToString(), new System.Action<BaseResponse>(resp => {}));
		}
	}


    private void _localizeLabels()
    {
        titleLabel.text = Localization.instance.Get(_gachaSceneTextKey);
    }

    private void _configureBoxes(List<DailyGachaContent> dailyGachasContents)
	{
		int amountOfGachaContainers = 0;

		if(dailyGachasContents == null) // this for testing porpuses
			amountOfGachaContainers = 3;
		else
			amountOfGachaContainers = dailyGachasContents.Count;

		if(_useFivePinatas)
		{
			// Each box first jumps to its target x while keeping its current y and z, then tweens
			// linearly for one second to the full target, so the visible motion is vertical only.
			if(_USE_GODOWN_ANIMATION) {

				box1.transform.localPosition =new Vector3(box1of5Position.localPosition.x, box1.transform.localPosition.y, box1.transform.localPosition.z);
				box2.transform.localPosition =new Vector3(box2of5Position.localPosition.x, box2.transform.localPosition.y, box2.transform.localPosition.z);
				box3.transform.localPosition =new Vector3(box3of5Position.localPosition.x, box3.transform.localPosition.y, box3.transform.localPosition.z);
				box4.transform.localPosition =new Vector3(box4of5Position.localPosition.x, box4.transform.localPosition.y, box4.transform.localPosition.z);
				box5.transform.localPosition =new Vector3(box5of5Position.localPosition.x, box5.transform.localPosition.y, box5.transform.localPosition.z);

				TweenPosition tween;

				tween = TweenPosition.Begin(box1, 1f, box1of5Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
				tween = TweenPosition.Begin(box2, 1f, box2of5Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
				tween = TweenPosition.Begin(box3, 1f, box3of5Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
				tween = TweenPosition.Begin(box4, 1f, box4of5Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
				tween = TweenPosition.Begin(box5, 1f, box5of5Position.localPosition);
				tween.method = UITweener.Method.Linear;

			} else {
				box1.transform.localPosition = box1of5Position.localPosition;
				box2.transform.localPosition = box2of5Position.localPosition;
				box3.transform.localPosition = box3of5Position.localPosition;
				box4.transform.localPosition = box4of5Position.localPosition;
				box5.transform.localPosition = box5of5Position.localPosition;
			}

		} else {
			if(_USE_GODOWN_ANIMATION) {
				
				box1.transform.localPosition =new Vector3(box1of3Position.localPosition.x, box1.transform.localPosition.y, box1.transform.localPosition.z);
				box2.transform.localPosition =new Vector3(box2of3Position.localPosition.x, box2.transform.localPosition.y, box2.transform.localPosition.z);
				box3.transform.localPosition =new Vector3(box3of3Position.localPosition.x, box3.transform.localPosition.y, box3.transform.localPosition.z);
				
				// The three-box layout hides boxes 4 and 5 in this branch.
				box4.SetActive(false);
				box5.SetActive(false);
				
				TweenPosition tween;
				
				tween = TweenPosition.Begin(box1, 1f, box1of3Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
				tween = TweenPosition.Begin(box2, 1f, box2of3Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
				tween = TweenPosition.Begin(box3, 1f, box3of3Position.localPosition);
				tween.method = UITweener.Method.Linear;
				
			} else {
				box1.transform.localPosition = box1of3Position.localPosition;
				box2.transform.localPosition = box2of3Position.localPosition;
				box3.transform.localPosition = box3of3Position.localPosition;
			}
		}

	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void userTapOnBox(int instanceId, PinataObjectController pinataController){
		_userTap(instanceId, pinataController);
	}

	/// <summary>
	/// Example with the limit at 3: taps on box 2, 2, 5, 5, 5 give counts 1, 2, then 1, 2, 3, and
	/// the third tap on box 5 explodes it. A further tap on box 5 reaches 4, which matches neither
	/// branch, so it does nothing.
	/// </summary>
	private void _userTap(int boxNumber, PinataObjectController pinataController){

		if(_lastBoxTapped!= boxNumber) { _userTapCounter = 0; }

		_userTapCounter ++;
		_lastBoxTapped = boxNumber;

		if(_userTapCounter == _LIMIT_TAP_COUNTER){

			// Here we set the reward text
			if( _rewards.Count > 0 ) {
				pinataController.setReward( _rewards.Pop() );
			}

			pinataController.OnExplode();
			// Started after every explosion; _exitScene itself decides whether the scene leaves.
			StartCoroutine(_exitScene());
		} else if (_userTapCounter < _LIMIT_TAP_COUNTER){

			pinataController.OnTap();
		}
	}

	private IEnumerator _exitScene()
	{		
		if (_rewards.Count > 0) { yield break; } // We don't want to exit if there are rewards to show 

		// The flag is set before the wait, so the OnBackButton call two seconds later gets through
		// its own check.
		_pinatasBlocked = true;

		yield return new WaitForSeconds(2f);

		OnBackButton();
	}

	/// <summary>
	/// Back presses are dropped until every reward has been handed out; after that the base
	/// SceneController handling runs.
	/// </summary>
	public override void OnBackButton() 
	{
		if (_pinatasBlocked == false) { return; }

		base.OnBackButton();
	}

	public bool getAllPinatasBlocked()
	{
		return _pinatasBlocked;
	}

	/// <summary>
	/// Returns null rather than an empty list when data is not loaded; an unknown pack id gives an
	/// empty list.
	/// </summary>
	private List<DailyGachaContent> _getCahchaContents(string dailyGachaId) {
		List<DailyGachaContent> ret = new List<DailyGachaContent>();

        if (DataModel.current == null || DataModel.current.DailyGachaPacks == null)
            return null;

		// We retreive the content of Daily gachas
		if(DataModel.current.DailyGachaPacks.ContainsKey(dailyGachaId))
		{
			foreach(DailyGachaContent dailyGachaContent in DataModel.current.DailyGachaPacks[dailyGachaId].Content)
			{
				ret.Add(dailyGachaContent);
			}
		}

		return ret;
	} 

	/// <summary>
	/// Entries whose ItemId is not in DataModel.current.Items are skipped, so the stack can hold
	/// fewer rewards than the pack has entries.
	/// </summary>
	private void _configureDailyGacha(List<DailyGachaContent> dailyGachaContent)
	{
        if (dailyGachaContent == null)
            return;

		foreach(DailyGachaContent aDailyGachaContent in dailyGachaContent)
		{
			EarnedReward earner = new EarnedReward();

            if (DataModel.current == null)
                return;

			if(DataModel.current.Items.ContainsKey(aDailyGachaContent.ItemId))
			{
				earner.itemId = aDailyGachaContent.ItemId;
				earner.amount = aDailyGachaContent.Amount;
				// The display name comes from the key "item_" plus the id, so item id 12 reads the
				// key "item_12".
				earner.itemName = Localization.instance.Get("item_" + aDailyGachaContent.ItemId);
				earner.type = EarnedReward.SIMPLE_REWARD;
				earner.spriteName = DataModel.current.Items[aDailyGachaContent.ItemId].SpriteName; // Daily Gacha does not need heroe's skin. It always uses the first one 
				
				_rewards.Push(earner);
			}
		}
	}
}
