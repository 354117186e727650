/*
 * Switches on temporary attack-speed, size, colour and HP factors on a character, then sets its HP
 * to hp times the spell's FrenzyHealingPercentage. OnDestroy removes all four factors. The attack
 * rate is the FrenzySpellAttackRate game parameter, parsed with the invariant culture so a decimal
 * point reads the same under any locale.
 */
using UnityEngine;

public class FrenzyEffectStatusComponent : EffectStatusComponent
{
    float previousSpeed;

    public override void Excecute()
    {
		characterEntity.setAndUseTemporalAttackSpeedFactor(float.Parse(DataModel.current.GameParameters["FrenzySpellAttackRate"].Value, System.Globalization.CultureInfo.InvariantCulture));
		characterEntity.setAndUseTemporalSizeFactor(1.5f);
		characterEntity.setAndUseTemporalColorFactor();
		characterEntity.setAndUseTemporalHpFactor(1.5f);

		characterEntity.setCurrentHP(characterEntity.hp * DataModel.current.Spells["323456789"].FrenzyHealingPercentage, CharacterEntity.HP_MODIFY_ORIGIN.SPELL);
    }

    protected override void OnDestroy()
    {
		characterEntity.removeTemporalAttackSpeedFactor();
		characterEntity.removeTemporalSizeFactor();
		characterEntity.removeTemporalColorFactor();
		characterEntity.removeTemporalHpFactor();
    }
}
