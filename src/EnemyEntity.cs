using UnityEngine;

/// <summary>
/// An enemy of a wave: walks the path from its spawn point to the princess at its speed on game
/// time, attacks the heroes in its range on the way and, next to the princess, hurts her and
/// leaves (ReachGoalAction). The path is worked out again whenever the grid changes.
/// </summary>
public class EnemyEntity : CharacterEntity
{
	public delegate void EnemyDeadHandler(EnemyEntity e);
	public event EnemyDeadHandler onEnemyDead;

	public WaveDefinition wave;
	public Vector2 tileOffset;
	public float speedFactor = 1f;
	public bool inKnockBack;
	public bool wasSelfDestroyed;
	public CharacterEntity targetCharacter;
	float lastAttackTime = float.NegativeInfinity;

	public EnemyEntityDefinition enemyEntityDefinition
	{
		get { return entityDefinition as EnemyEntityDefinition; }
	}

	public int coinDrop
	{
		get { return (int)(enemyEntityDefinition.coinDrop * (wave != null ? wave.factorCoins : 1f)); }
	}

	public int xp
	{
		get { return (int)(enemyEntityDefinition.xp * (wave != null ? wave.factorXP : 1f)); }
	}

	public float walkingSpeed
	{
		get { return enemyEntityDefinition.speed * (wave != null ? wave.factorSpeed : 1f) * speedFactor; }
	}

	public float AttackDamageToPrincess
	{
		get { return enemyEntityDefinition.damageToPrincess; }
	}

	protected override void _Configure(EntityDefinition def)
	{
		team = TEAM.ENEMY;
		base._Configure(def);
	}

	protected override void Init()
	{
		base.Init();
		DisposableSingleton<InteractActionFactory>.instance.AttachAction<ReachGoalAction>(this);
	}

	// Runs when the pooled enemy is first spawned.
	void Start()
	{
		DisposableSingleton<PathFinder>.instance.NodeUpdateEvent += HandleNodeUpdate;
	}

	void HandleNodeUpdate()
	{
		if (!deadFlag && path.Count > 0)
		{
			UpdateTargetPoint();
		}
	}

	public void UpdateTargetPoint()
	{
		path = PathFinderAdaptor.GetPath(positionPoint, DisposableSingleton<Scenario>.instance.princessSpawnPoint, false, false, true, enemyEntityDefinition.pathfinderMask);
		pathIndex = 0;
	}

	public Vector2 getCurrentPlaceInPath()
	{
		return pathIndex < path.Count ? path[pathIndex] + tileOffset : position2D;
	}

	protected virtual void Update()
	{
		if (deadFlag || isOnPreviewMode || isBusy || DisposableSingleton<MinigameManager>.instance.playerLost)
		{
			return;
		}
		if (path.Count == 0)
		{
			UpdateTargetPoint();
		}

		PrincessEntity princess = DisposableSingleton<EntityFactory>.instance.princessEntity;
		if (CanInteract(princess))
		{
			Interact(princess);
			return;
		}

		if (targetCharacter == null || targetCharacter.deadFlag || !IsInRange(targetCharacter))
		{
			targetCharacter = rangeDetector.entitiesInRange.Find(c => c is TowerEntity && !(c as TowerEntity).deadFlag) as CharacterEntity;
		}
		// A stun sets the attack speed to 0, which holds the next attack until it is restored.
		if (targetCharacter != null && Singleton<MiniGameRealTime>.instance.time >= lastAttackTime + 1f / attackSpeed)
		{
			lastAttackTime = Singleton<MiniGameRealTime>.instance.time;
			Interact(targetCharacter);
			return;
		}

		if (pathIndex >= path.Count)
		{
			return;
		}
		Vector2 target = getCurrentPlaceInPath();
		Vector2 toTarget = target - position2D;
		float step = walkingSpeed * Singleton<MiniGameRealTime>.instance.deltaTime;
		FaceTowards(target);
		if (toTarget.magnitude <= step)
		{
			position2D = target;
			pathIndex++;
		}
		else
		{
			position2D += toTarget.normalized * step;
		}
	}

	public override void OnDead(bool playDeathAnimation)
	{
		DisposableSingleton<PathFinder>.instance.NodeUpdateEvent -= HandleNodeUpdate;
		base.OnDead(playDeathAnimation);
		if (onEnemyDead != null)
		{
			onEnemyDead(this);
		}
	}
}
