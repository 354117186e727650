using System.Collections;
using UnityEngine;

/// <summary>
/// Attack that also flies a projectile from the shooter to the target.
/// </summary>
public class RangeAttackAction : AttackAction
{
	public const float deltaDistance = 0.2f;
	public Vector3 initTargetPosition;
	private float particleSpeed = 8.0f;

	public override IEnumerator ExecuteCoroutine(CharacterEntity target)
	{
		particleSpeed = executioner.characterAssetController.proyectileSpeed;
		// Kept so a projectile still has a place to aim when the target is gone before impact.
		initTargetPosition = target.transform.position;
		yield return StartCoroutine(base.ExecuteCoroutine(target));
	}

	protected override void Attack(CharacterEntity target, bool critical, bool blocked, bool isSpecialPower)
	{
		StartCoroutine(AttackCoroutine(target, critical));
		// The projectile is only visual; damage is dealt at once by the base attack, not on
		// arrival.
		base.Attack(target, critical, blocked, isSpecialPower);
	}

	
	private IEnumerator AttackCoroutine(CharacterEntity target, bool critical)
	{
		Vector3 targetPos = CanInteract(target) ? target.transform.position : initTargetPosition;
		yield return StartCoroutine(ThrowParticle(targetPos, target));
	}
	
	private IEnumerator ThrowParticle(Vector3 targetPosition, CharacterEntity target)
	{
		// Characters without particle entry 8 get no projectile but still deal damage.
		if (!DataModel.current.EntityParticles.ContainsKey(executioner.characterAssetController.particlesId) || !DataModel.current.EntityParticles[executioner.characterAssetController.particlesId].Particles.ContainsKey(8))
		{
            Log.Warning("Character {0} has no attack particles assigned", executioner.name);
			yield break ;
		}

		GameObject particles = Singleton<ParticlePool>.instance.GetParticle(DataModel.current.EntityParticles[executioner.characterAssetController.particlesId].Particles[8].ParticleId);
		var t_pos = particles.transform.localPosition;
		// The projectile is parented to the target, keeping the pooled local offset, and then
		// placed at the shooter, so it follows a moving target. A target that can no longer be
		// interacted with is not followed: the projectile flies unparented to the kept position.
		particles.transform.parent = CanInteract(target) ? target.characterAssetController.particlesContainer : null;
		particles.transform.localPosition = t_pos;
		particles.transform.position = executioner.transform.position;
		Vector3 initialPos = particles.transform.position;

		float distance = Vector2.Distance(targetPosition, initialPos);
		float lifeTime = distance / particleSpeed;

		// Do not apply critical or special power graphics to particles
		yield return StartCoroutine(MoveParticle(lifeTime, particles));

		if (particles != null)
		{
			ParticlePool.DestroyParticle(particles);
		}
	}
	
	private IEnumerator MoveParticle(float lifetime, GameObject particles)
	{
		float time = lifetime;
		float dt = 0;
		// Each frame it covers dt/lifetime of the remaining gap, so it slows as it nears and stops
		// within 0.2 units of the target's container, or of the kept target position once detached.
		while (particles != null && Vector2.Distance(particles.transform.localPosition, particles.transform.parent != null ? Vector3.zero : initTargetPosition) > deltaDistance)
		{
			dt = Singleton<MiniGameRealTime>.instance.deltaTime;
			time -= dt;

            if (particles == null)
            {
                yield return 0;
            }
            else
            {
                Vector3 goal = particles.transform.parent != null ? Vector3.zero : initTargetPosition;
                particles.transform.localPosition += (goal - particles.transform.localPosition) / lifetime * dt;
            }

			yield return 0;
		}

        yield return 0;
	}
}
