/*
 * Base for status effects. It gives subclasses a characterEntity cached from the owning Status,
 * plus empty Excecute and OnDestroy hooks to override. Its Start schedules the GameObject's
 * destruction after the amount's Duration, so OnDestroy is where each effect reverts itself.
 */
using UnityEngine;

public class EffectStatusComponent : StatusComponent
{
    CharacterEntity _characterEntity;
    protected CharacterEntity characterEntity
    {
        get
        {
            if (_characterEntity != null)
                return _characterEntity;

            _characterEntity = status.characterEntity;
            return _characterEntity;
        }
    }

    public virtual void Excecute()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    void Start()
    {
        if (status.definition.amountDefinition.Duration <= 0)
        {
            Log.Error("Duration is <= 0. A status cannot have a duration with that. Current duration:{0}", status.definition.amountDefinition.Duration);
            return;
        }

        float existanceTime = status.definition.amountDefinition.Duration;
        if (existanceTime >= 0)
        {
            Destroy(gameObject, existanceTime);
        }
    }
}
