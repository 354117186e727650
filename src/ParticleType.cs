/// <summary>
/// Enumerates ten particle kinds in declared order, starting at zero with AttackParticlesHigh.
/// </summary>
public enum ParticleType
{
	AttackParticlesHigh,
	AttackParticlesMid,
	AttackParticlesLow,
	criticalAttackParticles,
	fallParticles,
	incapacitatedParticles,
	deathParticles,
	upgradeHeroParticles,
	proyectileParticles,
	damageParticles
}
