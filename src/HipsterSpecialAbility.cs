/*
 * Provides a SpecialAbility whose FireSpecialAbility body is empty, so calling it through
 * DoSpecialAbility has no effect.
 */
using UnityEngine;

public class HipsterSpecialAbility : SpecialAbility {
	public override void FireSpecialAbility () {
	}
}
