/*
 * Projectile settings: a splash range of 0 or less means only the touched entity is hit, and
 * velocity is distance per second of game time.
 */
using LitJson;
public class ProjectileEntityDefinition : EntityDefinition
{
    public float splashDamageRange = 0f;
    public float velocity = 10f;

    public ProjectileEntityDefinition(JsonData definition)
        : base(definition)
    {
    }
}
