/*
 * Defines the abstract component that CharacterBehavior.DoSpecialAbility calls, and every concrete
 * subclass must supply FireSpecialAbility.
 */
using UnityEngine;

public abstract class SpecialAbility : MonoBehaviour {
	public abstract void FireSpecialAbility ();
}
