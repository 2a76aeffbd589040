/*
 * Plays one of a fixed set of animations on a character by mapping each State to an Animator
 * trigger name. PlayAnimation looks the state up and fires that trigger.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class K1Controller : MonoBehaviour {
	
	public enum State
	{
		/// <summary>
		/// Numbering starts at 1, so a default-valued State of 0 has no entry in the trigger table.
		/// </summary>
		DepressiveIdle=1,
		KafayiHayirDiyeSalla,
		MasadaTiklayarakGoster,
		MasadaGoster
	}
	public static readonly Dictionary<State,string> animatorTriggerNames = new Dictionary<State, string>()
	{
		{State.DepressiveIdle,"trigDepressiveIdle"},
		{State.KafayiHayirDiyeSalla  ,"trigKafayiHayirDiyeSalla"},
		{State.MasadaTiklayarakGoster,"trigMasadaTiklayarakGoster"},
		{State.MasadaGoster,"trigMasadaGoster"}
	};
	private Animator _animator;
	
	void Awake()
	{
		_animator = GetComponent<Animator>();
	}
	public void PlayAnimation(State state)
	{
		// Any State value without an entry throws KeyNotFoundException from the indexer.
		_animator.SetTrigger( animatorTriggerNames[state] );
	}
}
