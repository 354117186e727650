/*
 * Holds one status on a character: its definition, the affected character, who applied it and the
 * effect component that carries it out. Init stores the definition, adds the matching effect
 * component to the same GameObject, links and initialises it, then calls Excecute. Effects revert
 * themselves in OnDestroy, so destroying this GameObject ends the status.
 */
using UnityEngine;

public sealed class Status : MonoBehaviour
{
    public StatusDefinition definition;
    public CharacterEntity characterEntity;
    public CharacterEntity applier;
    public EffectStatusComponent effect;

    /// <summary>
    /// Set characterEntity, and applier where needed, before calling this, since the effect's Init
    /// and Excecute read them through this Status.
    /// </summary>
    public void Init(StatusDefinition sdef)
    {
        definition = sdef;
        effect = AttachEffectComponent();
        effect.Excecute();
    }

    private EffectStatusComponent AttachEffectComponent()
    {
        EffectStatusComponent esc = null;

        switch (definition.effectDefinition.Type)
        {
            case statusEffectType.ATTACK:
                {
                    esc = gameObject.AddComponent<AttackEffectStatusComponent>();
                    break;
                }
            case statusEffectType.SLOW:
                {
                    esc = gameObject.AddComponent<SlowEffectStatusComponent>();
                    break;
                }
            case statusEffectType.FROZEN:
                {
                    esc = gameObject.AddComponent<FrozenEffectStatusComponent>();
                    break;
                }
            case statusEffectType.FRENZY:
                {
                    esc = gameObject.AddComponent<FrenzyEffectStatusComponent>();
                    break;
                }
            case statusEffectType.RANGE:
                {
                    esc = gameObject.AddComponent<RangeEffectStatusComponent>();
                    break;
                }
            case statusEffectType.STUN:
                {
                    esc = gameObject.AddComponent<StunEffectStatusComponent>();
                    break;
                }
            case statusEffectType.DOT:
                {
                    esc = gameObject.AddComponent<DotEffectStatusComponent>();
                    break;
                }
            case statusEffectType.HOT:
                {
                    esc = gameObject.AddComponent<HotEffectStatusComponent>();
                    break;
                }
            case statusEffectType.DASH:
                {
                    esc = gameObject.AddComponent<DashEffectStatusComponent>();
                    break;
                }
        }

        // An effect type without a case adds no component and returns null without linking any
        // status.
        if (esc == null)
        {
            return null;
        }

        // The link is set before Init so a component's Init, such as the dash check, can read
        // characterEntity.
        esc.status = this;
        esc.Init();

        return esc;
    }
}
