/*
 * Gets its NavMeshAgent and Animator at start and logs the agent's speed setting every frame.
 */
using UnityEngine;

public class PatrolAnimator : MonoBehaviour {
	
	private NavMeshAgent agent;
	private Animator animator;
	int isWalking = Animator.StringToHash("isWalking");
	
	void Start () {
		agent = this.gameObject.GetComponent<NavMeshAgent>();
		animator = this.gameObject.GetComponent<Animator>();
	}
	

	void Update () {
		print(agent.speed);
		
	}
}
