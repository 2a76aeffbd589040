/*
 * Fires Animator triggers for a second character's fixed set of animations, looking each State up
 * in a static table of trigger names.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class K2Controller : MonoBehaviour {
	
	public enum State
	{
		MasayaVur=1,
		HelalKocum,
		MasadaPlaniGoster
	}
	/// <summary>
	/// Each name must match a trigger parameter on the Animator; SetTrigger does nothing visible
	/// for an unknown name.
	/// </summary>
	public static readonly Dictionary<State,string> animatorTriggerNames= new Dictionary<State,string>()
	{
		{State.MasayaVur,"trigMasayaVur"},
		{State.HelalKocum,"trigHelalKocuma"},
		{State.MasadaPlaniGoster,"trigMasadaPlaniGoster"}
	};
	private Animator _animator;
	
	void Awake()
	{
		_animator = GetComponent<Animator>();
	}
	public void PlayAnimation(State state)
	{
		_animator.SetTrigger(animatorTriggerNames[state]);
	}
}
