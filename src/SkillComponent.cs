/*
 * Base for skill parts: holds the owning Skill and an overridable Init.
 */
using UnityEngine;

public class SkillComponent : MonoBehaviour {
	public Skill skill;
	public virtual void Init() {}

}
