/*
 * Turns pointer and touch input into map actions. Each frame, unless a popup is open, Update first
 * tracks fingers. With two or more fingers it reports pinch open or close through onPinch.
 * Otherwise it routes the primary pointer's press, hold and release to OnTouchStart, OnTouchStay
 * and OnTouchEnd. A press that moves past maxTapDistance becomes a drag, which moves draggedTower
 * or draggedSpecialPower or pans through onDrag, and a quick still release becomes a Tap that
 * selects an entity. Towers placed by drag or by click pass a tutorial check, analytics, purchase
 * through Arsenal, an achievement event and tutorial advancing, and then the tower fields and
 * _towerWasOnOccupableTileAtLeastOneTime are cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : DisposableSingleton<InputManager>
{
	#region Properties
	public Camera mainCamera;
	public Camera uiCamera;
	/// <summary>
	/// Set true in OnTouchStart only when the press missed every collider under the UI camera.
	/// Camera panning and taps need it true, and each finishing branch of OnTouchEnd sets it back
	/// to false.
	/// </summary>
	public bool touchStartedOnMap = false;

	/// <summary>
	/// Becomes true in OnTouchStay once the pointer has moved maxTapDistance from the press point.
	/// While it is true, CheckMultiTouch will not start a pinch.
	/// </summary>
	private bool _isDragging = false;
	public bool isDragging
	{
		get
		{
			return _isDragging;
		}
	}

	private bool _screenInputLocked = false;
	/// <summary>
	/// Wraps _screenInputLocked. When set, CameraDrag and Tap return early, but tower and
	/// special-power drags still follow the pointer.
	/// </summary>
	public bool screenDragLocked
	{
		get { return _screenInputLocked; }
		set { _screenInputLocked = value; }
	}

	/// <summary>
	/// Smaller of screen width and height, read once in Start. Pointer positions are divided by it,
	/// so maxTapDistance is a fraction of the short side: on 1920x1080 it is 1080, and 0.07 is
	/// about 75.6 pixels.
	/// </summary>
	private float minScreenDimension;

	private Collider floorCollider;
	/// <summary>
	/// Press position divided by minScreenDimension; each hold frame compares the current
	/// normalized position against it.
	/// </summary>
	private Vector3 firstFingerStartPosNormalized;
	private float firstFingerStartTime;
	/// <summary>
	/// Last pointer position in camera units from CalculateCameraPoint, so each onDrag call reports
	/// only the movement since the previous frame.
	/// </summary>
	private Vector2 lastDragFingerPosition;

	/// <summary>
	/// In seconds: a release counts as a tap only if it comes before firstFingerStartTime plus this
	/// value.
	/// </summary>
	public float maxTapTime = 0.35f;
	public float maxTapDistance = 0.07f;

	// Multitouch data
	private int firstFingerId = -1;
	
	/// <summary>
	/// -1 means no finger is assigned; CheckMultiTouch resets both ids to -1 only when no touches
	/// remain.
	/// </summary>
	private int secondFingerId = -1;
	
	/// <summary>
	/// Set once two touches are seen while not dragging. It stays true until every finger lifts, so
	/// Update skips the single-pointer handlers even after one of the two fingers is raised.
	/// </summary>
	private bool isUsingMultipleFingers = false;

	/// <summary>
	/// Screen-pixel position where each finger was first recorded. Pinches are measured against the
	/// gap between these starting points, not against the previous frame.
	/// </summary>
	private Vector2 firstFingerInitialPos;
	
	private Vector2 secondFingerInitialPos;

	private Vector3 draggingOffset
	{
		get
		{
			return new Vector3(0f, 0f, 0f) * Screen.height;
		}
	}

	/// <summary>
	/// Moves the pointer up by 16% of screen height before converting to world space, so a dragged
	/// tower shows above the finger; on a 1080-pixel-high screen that is 172.8 pixels.
	/// </summary>
	private Vector3 draggingOffsetHero
	{
		get
		{
			return new Vector3(0f, 0.16f, 0f) * Screen.height;
		}
	}

	private Vector3 draggingOffsetSpecialPower
	{
		get
		{
			return new Vector3(0f, 0.16f, 0f) * Screen.height;
		}
	}

	/// <summary>
	/// Tower that follows the pointer while dragging; OnTouchEnd hands it to PlaceTower, and
	/// CancelInputFunctions destroys it.
	/// </summary>
	public TowerEntity draggedTower = null;
	/// <summary>
	/// Tower waiting for a press: OnTouchStart moves it to the pressed point and calls
	/// PlaceClickedTower.
	/// </summary>
	public TowerEntity clickedTower = null;

	private bool _towerWasOnOccupableTileAtLeastOneTime = false;
	public bool towerWasOnOccupableTileAtLeastOneTime 
	{
		get { 
			return _towerWasOnOccupableTileAtLeastOneTime; 
		}
		set { 
			_towerWasOnOccupableTileAtLeastOneTime = value; 
		}
	}
	private Tile previousBuildableTile = null;

	/// <summary>
	/// Follows the pointer while dragging and is applied on release through PlaceSpecialPower.
	/// </summary>
	public SpecialPower draggedSpecialPower = null;

	/// <summary>
	/// Tap compares against this so that tapping the already selected entity does nothing; Tap
	/// assigns it only for interactive entities.
	/// </summary>
	public Entity selectedEntity = null;
	public bool overBuyTowerButton = false;
	
	#endregion

	#region Events
	/// <summary>
	/// Receives the per-frame pointer movement in camera units while panning the map.
	/// </summary>
	public delegate void DragHandler(Vector2 delta);

	/// <summary>
	/// True when the two fingers are farther apart than at the start, false when they are closer.
	/// </summary>
	public delegate void PinchHandler(bool isPinchOpen);
	
	public event DragHandler onDrag;
	
	/// <summary>
	/// Raised on every frame the gap change stays past 100 pixels, not once per gesture.
	/// </summary>
	public event PinchHandler onPinch;

	public delegate void ToggleZoomHandler();
	public event ToggleZoomHandler onToggleZoom;
	#endregion

	private void Start()
	{
		// Caches the floor collider that Tap raycasts against.
		floorCollider = Grid.instance.collider;
		minScreenDimension = Mathf.Min(Screen.height, Screen.width);
		Input.multiTouchEnabled = true;
	}

	private void Update()
	{
		// An open popup suspends all handling, including finger tracking, so finger ids keep their
		// values until the popups close.
		if (PopupManager.PopupCount > 0)
			return;

		// Runs first so this frame's choice between pinch and single pointer uses the current
		// touch count.
		CheckMultiTouch();

		if (isUsingMultipleFingers)
		{
			ProcessPinch();
		}
		else
		{
			// Unity's queries for mouse button 0 also follow the first touch on touch screens by
			// default, so one path serves both.
			if (Input.GetMouseButtonDown(0))
			{
				OnTouchStart();
			}
			else if (Input.GetMouseButton(0))
			{
				OnTouchStay();
			}
		
			// Checked apart from the press and hold branch so a press and release in the same
			// frame still reach OnTouchEnd.
			if (Input.GetMouseButtonUp(0))
			{
				OnTouchEnd();
			}
		}
	}

	private void CheckMultiTouch()
	{
		// No touches, need to invalidate finger and pinch
		if (Input.touchCount == 0)
		{
			firstFingerId = -1;
			secondFingerId = -1;
			
			isUsingMultipleFingers = false;
		}
		// We only have one finger, so we're not pinching
		else if (Input.touchCount == 1 && firstFingerId == -1 && secondFingerId == -1)
		{
			// The first finger is claimed only when both ids are free, and it stays assigned until
			// all touches end.
			firstFingerId = Input.touches[0].fingerId;
			firstFingerInitialPos = Input.touches[0].position;
		}
		// We currently have multiple or uninitialized fingers, so we're trying to pinch
		else if (Input.touchCount >= 2)
		{
			// A drag already in progress blocks pinching, so a second finger landing mid-drag
			// leaves the single-pointer drag running.
			if (isDragging)
				return;

			isUsingMultipleFingers = true;
			
			if (firstFingerId == -1)
			{
				firstFingerId = Input.touches[0].fingerId;
				firstFingerInitialPos = Input.touches[0].position;
			}
			if (secondFingerId == -1)
			{
				// Takes the first touch whose id differs from the first finger. For example, with
				// a first finger id of 0 and touches 0 and 2, the second finger becomes 2.
				foreach (Touch touch in Input.touches)
				{
					if (touch.fingerId != firstFingerId)
					{
						secondFingerId = touch.fingerId;
						secondFingerInitialPos = touch.position;
						break;
					}
				}
			}
		}
	}

	private void ProcessPinch()
	{
		if (Input.touchCount < 2)
			return;

		Touch? finger0 = null;
		Touch? finger1 = null;
		
		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId == firstFingerId)
			{
				finger0 = touch;
			}
			else if (touch.fingerId == secondFingerId)
			{
				finger1 = touch;
			}
		}
		// If either tracked finger is no longer present, nothing is reported this frame.
		if (!finger0.HasValue || !finger1.HasValue)
			return;

		Vector2 initialDif = firstFingerInitialPos - secondFingerInitialPos;
		
		Vector2 currentDif = finger0.Value.position - finger1.Value.position;

		// Positive when the fingers have spread apart. For example, an initial gap of 200 pixels
		// and a current gap of 350 gives 150, so onPinch(true) is raised; a current gap of 150
		// gives -50, which raises nothing.
		float diff = currentDif.magnitude - initialDif.magnitude;


		if (diff > 100 && onPinch != null)
		{
			onPinch(true);
		}
		else if (diff < -100 && onPinch != null)
		{
			onPinch(false);
		}
	}

	private void OnTouchStart()
	{
		// Any physics hit on the UI camera's ray counts as a UI press. The method then returns
		// without resetting the drag flag or the press time.
		Ray uiRay = uiCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit uiHit = new RaycastHit();
		
		if (Physics.Raycast(uiRay, out uiHit))
		{
			touchStartedOnMap = false;
			return;
		}
		else
		{
			touchStartedOnMap = true;
		}

		_isDragging = false;
		
		firstFingerStartTime = Time.time;
		firstFingerStartPosNormalized = Input.mousePosition / minScreenDimension;
		
		Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();

		if (clickedTower != null)
		{
			// Scaling by (1,0,1) sets the world point's y to zero, putting the tower at ground
			// height directly under the press with no offset.
			clickedTower.gameObject.transform.localPosition = Vector3.Scale(Vector3.one - Vector3.up, mainCamera.ScreenToWorldPoint(Input.mousePosition));

			UIManager.instance.PreviewMode(false);

			PlaceClickedTower();

			// Cleared so the matching release is not handled as a tap or a camera pan.
			touchStartedOnMap = false;
		}
	}
	
	private void OnTouchStay()
	{
		// A tower drag has priority, then a special power; camera panning happens only when the
		// press began on the map.
		if (_isDragging)
		{
			if (draggedTower != null)
			{
				TowerDrag(Input.mousePosition);
			}
			else if (draggedSpecialPower != null)
			{
				SpecialPowerDrag(Input.mousePosition);
			}
			else if (touchStartedOnMap)
			{
				CameraDrag(Input.mousePosition);
			}
		}
		else
		{
			Vector3 firstFingerNormalizedPos = Input.mousePosition / minScreenDimension;
			
			// Example: a press at normalized (0.5,0.3) and a current position of (0.55,0.35) are
			// about 0.0707 apart, which is at least 0.07, so dragging starts. Nothing moves on the
			// frame the threshold is crossed.
			if (Vector3.Distance(firstFingerStartPosNormalized, firstFingerNormalizedPos) >= maxTapDistance)
			{
				_isDragging = true;
				
				// Seeding the last position here makes the first onDrag delta start from where the
				// drag began, not from the press point.
				lastDragFingerPosition = CalculateCameraPoint(Input.mousePosition);
			}
		}
	}
	
	private void OnTouchEnd()
	{
		// Drag tower
		if (draggedTower != null)
		{
			// Preview mode is switched off here only when no clicked tower is pending.
			if (clickedTower == null) {
				UIManager.instance.PreviewMode(false);
			}
			PlaceTower();
			
			_isDragging = false;

			touchStartedOnMap = false;
		}
		// Drag Special Power
		else if (draggedSpecialPower != null)
		{
			PlaceSpecialPower();
			
			_isDragging = false;
			
			touchStartedOnMap = false;
		}
		else if (!touchStartedOnMap || _isDragging)
		{
			// Reached by releases after a camera drag or by presses that began on the UI. Only the
			// non-drag case, meaning a UI press, runs the drag-mode tutorial check.
			bool wasDragging = _isDragging;
			_isDragging = false;
			
			touchStartedOnMap = false;

			if (!wasDragging) {
				theTutorialWillBeReversed();
			}
		}
		else if (Time.time < firstFingerStartTime + maxTapTime)
		{
			Tap(Input.mousePosition);
			
			_isDragging = false;
			
			touchStartedOnMap = false;
		}
	}

	/// <summary>
	/// Returns true when it reverses a tutorial step. It acts only in click mode (draggTowerOn
	/// false), while the tutorial is unfinished, at step Quest12 or Quest110. If clickedTower is
	/// missing or not on the x/z pair chosen for that step, the tower is destroyed and cleared and
	/// the tutorial is reversed.
	/// </summary>
	bool theClickTutorialWillBeReversed()
	{
		bool action = false;
		if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn) {
			return action;
		}
		
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest12 || TutorialState.CurrentStep == TutorialState.Step.Quest110)
			{
				int x = 0;
				int z = 0;
				TutorialElementController element1 = GameObject.Find("Quest1_1").GetComponent<TutorialElementController>();
				TutorialElementController element2 = GameObject.Find("Quest1_2").GetComponent<TutorialElementController>();
				if (TutorialState.CurrentStep == TutorialState.Step.Quest12)
				{
					x = 5;
					z = 3;
					element1 = GameObject.Find("Quest1_1").GetComponent<TutorialElementController>();
					element2 = GameObject.Find("Quest1_2").GetComponent<TutorialElementController>();
				}
				if (TutorialState.CurrentStep == TutorialState.Step.Quest110)
				{
					x = 6;
					z = 3;
					element1 = GameObject.Find("Quest1_9").GetComponent<TutorialElementController>();
					element2 = GameObject.Find("Quest1_10").GetComponent<TutorialElementController>();
				}
				
				if (clickedTower == null || clickedTower.tile == null || clickedTower.tile.point.x != x || clickedTower.tile.point.z != z)
				{
					if (clickedTower != null)
					{
						Destroy(clickedTower.gameObject);
						_towerWasOnOccupableTileAtLeastOneTime = false;
					}
					clickedTower = null;
					// element1 is subscribed before Reverse and element2 after it, so only
					// element1 can receive a StepChanged raised during Reverse.
					TutorialState.StepChanged += new TutorialState.StepChangedHandler(element1.OnTutorialStepChanged);
					TutorialState.Reverse();
					TutorialState.StepChanged += new TutorialState.StepChangedHandler(element2.OnTutorialStepChanged);
					action = true;
				}
			}
		}
		return action;
	}

	/// <summary>
	/// Drag-mode twin of theClickTutorialWillBeReversed, acting only when draggTowerOn is true and
	/// checking draggedTower. When OnTouchEnd calls it with draggedTower null at those steps, the
	/// reversal always happens.
	/// </summary>
	bool theTutorialWillBeReversed()
	{
		bool action = false;
		if (!Singleton<UserProfileManager>.instance.userProfile.draggTowerOn) {
			return action;
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest12 || TutorialState.CurrentStep == TutorialState.Step.Quest110)
			{
				int x = 0;
				int z = 0;
				TutorialElementController element1 = GameObject.Find("Quest1_1").GetComponent<TutorialElementController>();
				TutorialElementController element2 = GameObject.Find("Quest1_2").GetComponent<TutorialElementController>();
				if (TutorialState.CurrentStep == TutorialState.Step.Quest12)
				{
					x = 5;
					z = 3;
					element1 = GameObject.Find("Quest1_1").GetComponent<TutorialElementController>();
					element2 = GameObject.Find("Quest1_2").GetComponent<TutorialElementController>();
				}
				if (TutorialState.CurrentStep == TutorialState.Step.Quest110)
				{
					x = 6;
					z = 3;
					element1 = GameObject.Find("Quest1_9").GetComponent<TutorialElementController>();
					element2 = GameObject.Find("Quest1_10").GetComponent<TutorialElementController>();
				}
				
				if (draggedTower == null || draggedTower.tile == null || draggedTower.tile.point.x != x || draggedTower.tile.point.z != z)
				{
					if (draggedTower != null)
					{
						Destroy(draggedTower.gameObject);
						_towerWasOnOccupableTileAtLeastOneTime = false;
					}
					draggedTower = null;
					TutorialState.StepChanged += new TutorialState.StepChangedHandler(element1.OnTutorialStepChanged);
					TutorialState.Reverse();
					TutorialState.StepChanged += new TutorialState.StepChangedHandler(element2.OnTutorialStepChanged);
					action = true;
				}
			}
		}
		return action;
	}

	/// <summary>
	/// For step Quest113, reports TUT_STEP_14 with a code from "1" to "3" picked by the dragged
	/// tower's tile, or "0" when no listed tile matches. When the last reported step is
	/// TUT_STEP_24, it reports TUT_STEP_25 with a code from "1" to "6".
	/// </summary>
	void SendAnalytics()
	{
		string character = "0";
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone ) 
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest113 && draggedTower.tile != null)
			{
				if (draggedTower.tile.point.x == 5 && draggedTower.tile.point.z == 4)
				{
					character = "1";
				}
				else if (draggedTower.tile.point.x == 7 && draggedTower.tile.point.z == 4)
				{
					character = "2";
				}
				else if (draggedTower.tile.point.x == 7 && draggedTower.tile.point.z == 3)
				{
					character = "3";
				}
				Reporting.StepSpecificCharacter( Reporting.TUT_STEP_14, character );
			}
		}
		
		if( Reporting.GetLastStep() == Reporting.TUT_STEP_24 && draggedTower.tile != null ) 
		{
			if (draggedTower.tile.point.x == 4 && draggedTower.tile.point.z == 3)
			{
				character = "1";
			}
			else if (draggedTower.tile.point.x == 5 && draggedTower.tile.point.z == 3)
			{
				character = "2";
			}
			else if (draggedTower.tile.point.x == 4 && draggedTower.tile.point.z == 2)
			{
				character = "3";
			}
			else if (draggedTower.tile.point.x == 5 && draggedTower.tile.point.z == 2)
			{
				character = "4";
			}
			else if (draggedTower.tile.point.x == 7 && draggedTower.tile.point.z == 3)
			{
				character = "5";
			}
			else if (draggedTower.tile.point.x == 8 && draggedTower.tile.point.z == 3)
			{
				character = "6";
			}
			Reporting.StepSpecificCharacter( Reporting.TUT_STEP_25, character );
		}
	}

	/// <summary>
	/// Same tile-to-code reporting as SendAnalytics, but read from clickedTower.
	/// </summary>
	void SendAnalyticsByClick()
	{
		string character = "0";
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone ) 
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest113 && clickedTower.tile != null)
			{
				if (clickedTower.tile.point.x == 5 && clickedTower.tile.point.z == 4)
				{
					character = "1";
				}
				else if (clickedTower.tile.point.x == 7 && clickedTower.tile.point.z == 4)
				{
					character = "2";
				}
				else if (clickedTower.tile.point.x == 7 && clickedTower.tile.point.z == 3)
				{
					character = "3";
				}
				Reporting.StepSpecificCharacter( Reporting.TUT_STEP_14, character );
			}
		}
		
		if( Reporting.GetLastStep() == Reporting.TUT_STEP_24 && clickedTower.tile != null ) 
		{
			if (clickedTower.tile.point.x == 4 && clickedTower.tile.point.z == 3)
			{
				character = "1";
			}
			else if (clickedTower.tile.point.x == 5 && clickedTower.tile.point.z == 3)
			{
				character = "2";
			}
			else if (clickedTower.tile.point.x == 4 && clickedTower.tile.point.z == 2)
			{
				character = "3";
			}
			else if (clickedTower.tile.point.x == 5 && clickedTower.tile.point.z == 2)
			{
				character = "4";
			}
			else if (clickedTower.tile.point.x == 7 && clickedTower.tile.point.z == 3)
			{
				character = "5";
			}
			else if (clickedTower.tile.point.x == 8 && clickedTower.tile.point.z == 3)
			{
				character = "6";
			}
			Reporting.StepSpecificCharacter( Reporting.TUT_STEP_25, character );
		}
	}

	void PlaceClickedTower()
	{
		// The tutorial check runs before purchase. If it reverses the step, it has already
		// destroyed and cleared the tower.
		if (theClickTutorialWillBeReversed()) {
			return;
		}
		
		SendAnalyticsByClick();
		
		// A failed purchase destroys the tower and clears the click state, so none of the steps
		// below run.
		if (!Arsenal.instance.BuyTower(clickedTower))
		{
			Destroy(clickedTower.gameObject);
			clickedTower = null;
			_towerWasOnOccupableTileAtLeastOneTime = false;
			return;
		}

		// The tower-count achievement is sent for every bought hero.
		Dictionary<string, int> actionsCount = new Dictionary<string, int>();
		actionsCount.Add(InformationAchievementElement.distinctiveElement.countTower.ToString(), 1);

		StackEventAchievement eventSucces = new StackEventAchievement(clickedTower.characterDefinition.templateId,
		                                                              InformationAchievementElement.posibleTargetType.hero.ToString(),
		                                                              Singleton<CurrentGame>.instance.currentRegionDefinition.id,
		                                                              Level.instance.getLevelId(),
		                                                              actionsCount);
		Singleton<AchievementsListener>.instance.AddEventAchievementTostack(eventSucces);

		string environmentPowerID = clickedTower.tile.environmentPowerID;
		// A non-empty environmentPowerID on the tower's tile adds that status to the new tower.
		if(!string.IsNullOrEmpty(environmentPowerID))
		{
			StatusFactory.instance.AddStatus(clickedTower, environmentPowerID);
		}

		// Each check reads CurrentStep again. If Advance moves onto a step checked further down,
		// that step is advanced in the same call too.
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest12)
			{
				TutorialState.Advance();
			}
		}
		
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest110)
			{
				TutorialState.Advance();
			}
		}
		
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest113)
			{
				TutorialState.Advance();
			}
		}
		
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest26)
			{
				TutorialState.Advance();
			}
		}

		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest261)
			{
				TutorialState.Advance();
			}
		}
		
		clickedTower = null;
		
		_towerWasOnOccupableTileAtLeastOneTime = false;
	}

	/// <summary>
	/// Same sequence as PlaceClickedTower, but a failed purchase only destroys the tower and still
	/// falls through to clear the fields at the end.
	/// </summary>
	void PlaceTower()
	{
		if (theTutorialWillBeReversed()) {
			return;
		}

		SendAnalytics();

		if (!Arsenal.instance.BuyTower(draggedTower))
		{
			Destroy(draggedTower.gameObject);
		}
		else {
			Dictionary<string, int> actionsCount = new Dictionary<string, int>();
			actionsCount.Add(InformationAchievementElement.distinctiveElement.countTower.ToString(), 1);
			
			StackEventAchievement eventSucces = new StackEventAchievement(draggedTower.characterDefinition.templateId,
			                                                              InformationAchievementElement.posibleTargetType.hero.ToString(),
			                                                              Singleton<CurrentGame>.instance.currentRegionDefinition.id,
			                                                              Level.instance.getLevelId(),
			                                                              actionsCount);
			Singleton<AchievementsListener>.instance.AddEventAchievementTostack(eventSucces);

			string environmentPowerID = draggedTower.tile.environmentPowerID;
			if(!string.IsNullOrEmpty(environmentPowerID))
			{
				StatusFactory.instance.AddStatus(draggedTower, environmentPowerID);
			}

			if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest12)
				{
					TutorialState.Advance();
				}
			}

			if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest110)
				{
					TutorialState.Advance();
				}
			}

			if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest113)
				{
					TutorialState.Advance();
				}
			}
			
			if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest26)
				{
					TutorialState.Advance();
				}
			}

			if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest261)
				{
					TutorialState.Advance();
				}
			}
		}

		draggedTower = null;
		
		_towerWasOnOccupableTileAtLeastOneTime = false;
	}

	private void PlaceSpecialPower()
	{
		// The special-power object is not destroyed here; only CancelInputFunctions destroys it.
		draggedSpecialPower.Apply();
		draggedSpecialPower = null;
	}

	private void TowerDrag(Vector3 position)
	{
		// Adds the hero offset in screen pixels before converting to world space, then sets y to
		// zero so the tower stays on the ground plane.
		draggedTower.gameObject.transform.localPosition = Vector3.Scale(
			Vector3.one - Vector3.up, 
			mainCamera.ScreenToWorldPoint(Input.mousePosition + draggingOffsetHero));
	}

	private void SpecialPowerDrag(Vector3 position)
	{
		draggedSpecialPower.gameObject.transform.localPosition = Vector3.Scale(Vector3.one - Vector3.up, mainCamera.ScreenToWorldPoint(Input.mousePosition + draggingOffsetSpecialPower));
	}

	/// <summary>
	/// Example: a last point of (3.0,2.0) and a current point of (3.5,1.8) raise
	/// onDrag((0.5,-0.2)). The last point is updated even when nothing is subscribed.
	/// </summary>
	private void CameraDrag(Vector3 position)
	{
		if (_screenInputLocked)
			return;

		Vector2 currentFingerPosition = CalculateCameraPoint(Input.mousePosition);
		
		if (onDrag != null)
		{
			onDrag(currentFingerPosition - lastDragFingerPosition);
		}
		
		lastDragFingerPosition = currentFingerPosition;
	}
	
	private void Tap(Vector3 position)
	{
		if (_screenInputLocked)
			return;

		Ray ray = mainCamera.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();
		
		// Characters are tested before interactive entities, skipping null and dead ones. The
		// first collider hit within 100 units wins and ends the method.
		foreach(CharacterEntity character in EntityFactory.instance.characters)
		{
			if( character == null)
			{
				continue;
			}
			if (character.deadFlag)
			{
				continue;
			}

			if (character.mainCollider.Raycast(ray, out hit, 100f))
			{
				if (selectedEntity != character)
				{
					// Selecting a character does not set selectedEntity here.
					UIManager.instance.OnEntityUnselected();
					character.OnTap();
				}
				return;			
			}
		}

		foreach(InteractiveEntity interactiveEntity in InteractiveEntityFactory.instance.interactiveEntities)
		{
			if(interactiveEntity == null){
				continue;
			}
			if (interactiveEntity.mainCollider.Raycast(ray, out hit, 100f))
			{
				if (selectedEntity != interactiveEntity)
				{
					UIManager.instance.OnEntityUnselected();
					interactiveEntity.OnTap();
					
					selectedEntity = interactiveEntity;
				}
				return;
			}			
		}

		if (floorCollider.Raycast(ray, out hit, 100f))
		{
		}
		
		// Reached when no entity was hit, so any current selection is cleared.
		UIManager.instance.OnEntityUnselected();
	}
	
	/// <summary>
	/// Converts screen pixels to units of the Director's orthographic camera. The visible height is
	/// twice orthographicSize and the width is that times aspect. Example: size 5, aspect 16/9 and
	/// 1920x1080 give about 0.00926 units per pixel on both axes, so pixel (960,540) maps to
	/// (8.89,5). The result is measured from the screen corner, so only differences between results
	/// are meaningful.
	/// </summary>
	private Vector2 CalculateCameraPoint(Vector3 mousePosition)
	{
		float cameraHeight = Director.instance.mainCamera.orthographicSize * 2f;
		float cameraWidth = Director.instance.mainCamera.orthographicSize * Director.instance.mainCamera.aspect * 2f;
		return Vector2.Scale(new Vector2(mousePosition.x, mousePosition.y), new Vector2(cameraWidth / Screen.width, cameraHeight / Screen.height));
	}

	/// <summary>
	/// Public reset: switches preview mode off, destroys any dragged tower or special power, and
	/// clears the drag and map flags. clickedTower is left as it is.
	/// </summary>
	public void CancelInputFunctions()
	{
		UIManager.instance.PreviewMode(false);
		
		if (draggedTower != null)
		{
			Destroy(draggedTower.gameObject);
			
			draggedTower = null;
			
			_towerWasOnOccupableTileAtLeastOneTime = false;
		}
		
		if (draggedSpecialPower != null)
		{
			Destroy(draggedSpecialPower.gameObject);
			
			draggedSpecialPower = null;
		}

		_isDragging = false;
		
		touchStartedOnMap = false;
	}
}
