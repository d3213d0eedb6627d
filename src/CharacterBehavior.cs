/*
 * Keeps a character's health, selection and attack state and mirrors it every frame into the
 * animator, a health bar line and a selection marker under the object's GUI child. Movement goes
 * through the CharacterMovement on the same object: GotoRoom fills its path queue, and that
 * component walks it.
 */
using UnityEngine;

public class CharacterBehavior : MonoBehaviour {
	public int Health = 100;
	public float SpecialAmmo;
	public int AttackDamage = 1;
	public Animator CharacterSpriteAnimator;
	public string Name;
	public bool IsEnemy;
	public bool IsAttacking;
	public bool IsCharging;
	public SpecialAbility SpecialAbility;

	private CharacterMovement mCharacterMovement;
	private GameObject mHealthBar;
	private GameObject mSelection;

	public bool IsSelected;

	/// <summary>
	/// Start must run before Update or GotoRoom, since both use these cached references; if a GUI
	/// child path is missing, Find returns null and reading gameObject throws.
	/// </summary>
	void Start () {
		mCharacterMovement = GetComponent<CharacterMovement>();
		mHealthBar = transform.Find("GUI/Health Bar").gameObject;
		mSelection = transform.Find("GUI/Selection").gameObject;
	}

	void Update () {

		CharacterSpriteAnimator.SetBool("IsWalking", mCharacterMovement.IsWalking);
		CharacterSpriteAnimator.SetBool("IsAttacking", IsAttacking);
	
		UpdateHealthBar();
		UpdateIsSelected();
	}

	void UpdateIsSelected () {
		mSelection.renderer.enabled = IsSelected;
	}

	void UpdateHealthBar () {
		// Clamps health to 0..100, then maps it onto the bar's end point, from x = -0.14 at 0
		// health to 0.14 at 100; for example, 50 gives -0.14 + 0.14 = 0.
		Health = Mathf.Max (Mathf.Min (Health, 100), 0);
		((LineRenderer)mHealthBar.renderer).SetPosition (1, new Vector3(-0.14f + 0.28f*Health/100f, 0.15f));
	}

	public void GotoRoom (Room aRoom) {
		mCharacterMovement.PathPositions.Clear();
		// The integer Random.Range excludes its upper bound, so every index in the array can be
		// picked. The path from findPath starts with the current node, so the character first
		// heads back to it.
		NavigationNode targetNode = aRoom.navigationNodes[Random.Range(0, aRoom.navigationNodes.Length)];
		foreach(NavigationNode node in mCharacterMovement.CurrentNavigationNode.findPath(targetNode)) {
			mCharacterMovement.PathPositions.Enqueue(node);
		}
	}

	/// <summary>
	/// Hit fires on every call, and Death fires whenever health ends at or below zero, which
	/// includes further hits on a character already at zero.
	/// </summary>
	public void GetHit (int aDamage) {
		Health -= aDamage;
		CharacterSpriteAnimator.SetTrigger ("Hit");
		if (Health <= 0) {
			Health = 0;
			CharacterSpriteAnimator.SetTrigger ("Death");
		}

	}

	public void DoSpecialAbility () {
		SpecialAbility.FireSpecialAbility();
	}
}
