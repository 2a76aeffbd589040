/*
 * Drives combat through the host's simulated time: a weapon built by hand on the player's camera
 * holder fires at an enemy and then at a wall, and a second test lets an enemy chase, fire, take
 * cover, wake a hidden enemy upstairs and die. Input is held in Host.buttons while Host.Run
 * advances the clock, and each assertion reads the state left after that stretch of frames, so the
 * order of holding, clearing and running matters.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CombatTests : Run {
	/// <summary>
	/// Hit effects are found as live transforms named after a clone of name and parented to parent;
	/// FindObjectsOfType skips inactive objects, so hidden copies are not counted.
	/// </summary>
	static int Copies(string name, Transform parent) {
		return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name + "(Clone)" && ((Transform)t).parent == parent);
	}

	[Fact]
	public void WeaponHurtsTheEnemyMarksMetalReloadsAndAims() {
		PlayerControllerIS player = Player();
		EnemyAI enemy = Enemy(player, new Vector3(0, 1.6f, 10));
		Transform body = enemy.gameObject.GetComponentInChildren<CapsuleCollider>().transform;
		WeaponScript weapon = Host.Spawn<WeaponScript>("M4A1", w => {
			w.transform.parent = player.cameraHolder;
			w.transform.localPosition = Vector3.zero;
			w.gameObject.AddComponent<AudioSource>();
			w.firePoint = w.transform;
			w.cam = player.currentCamera;
			w.muzzle = w.gameObject.AddComponent<ParticleSystem>();
			w.reloader = w.gameObject.AddComponent<Animator>();
			w.bloodParticle = new GameObject("Blood");
			w.metalParticle = new GameObject("Metal");
			w.hitParticle = new GameObject("Hit");
			w.fireRate = 0.1f;
			w.clipSize = 3;
			w.clipAmount = 2;
			w.reloadTime = 1;
			w.damage = 10;
			w.aimPos = new Vector3(0, -0.1f, 0.3f);
			w.aimSpeed = 10;
			w.aimedFOV = 40;
			w.normalFOV = 60;
		});
		// With clipSize 3 and fireRate 0.1, holding fire for 0.45 s empties one clip: three hits
		// at damage 10 leave three blood copies on the body, a reload is triggered, and after the
		// reload time of 1 s one of the two clips is left.
		Host.buttons.Add("Fire1");
		Host.Run(0.45f);
		Assert.Equal(70, enemy.health);
		Assert.Equal(3, Copies("Blood", body));
		Assert.Equal(6, weapon.muzzle.emitted);
		Assert.Equal("reload", Triggers(weapon));
		Assert.Equal(3, weapon.currentAmmo);
		Host.buttons.Clear();
		Host.Run(1);
		Assert.Equal(1, weapon.currentClipAmount);

		// The wall at z 5 stands between the camera and the enemy at z 10, so later shots hit it
		// instead.
		GameObject wall = Place("Wall", new Vector3(0, 1.6f, 5));
		wall.AddComponent<Collider>();
		foreach(string tag in new[] { "Metal", "Untagged" }) {
			wall.tag = tag;
			Host.buttons.Add("Fire1");
			// Fire is held for a single frame and then 0.1 s passes, the fire rate, so each pass
			// fires once: one shot while the wall is tagged Metal, one while Untagged, leaving one
			// Metal and one Hit effect on the wall.
			Host.Frame();
			Host.buttons.Clear();
			Host.Run(0.1f);
		}
		Assert.Equal(1, Copies("Metal", wall.transform));
		Assert.Equal(1, Copies("Hit", wall.transform));

		// Holding Fire2 for 1 s at aimSpeed 10 should ease the field of view to aimedFOV 40 and
		// the weapon to aimPos, whose z is 0.3.
		Host.buttons.Add("Fire2");
		Host.Run(1);
		Assert.Equal(40, player.currentCamera.fieldOfView, 1);
		Assert.Equal(0.3f, weapon.transform.localPosition.z, 2);
	}

	[Fact]
	public void EnemyChasesFiresTakesCoverAndDiesOnce() {
		PlayerControllerIS player = Player(new Vector3(0, 0, 20));
		EnemyAI enemy = Enemy(player, Vector3.zero, new Vector3(8, 0, 14));
		EnemyAI upstairs = Enemy(player, new Vector3(0, 0, -60));
		upstairs.gameObject.SetActive(false);
		TriggerUpstairs stairs = Host.Spawn<TriggerUpstairs>("Stairs", t => t.enemiesToActivate = new[] { upstairs.gameObject });
		PatrolAnimator patrol = Host.Spawn<PatrolAnimator>("Patrol", p => p.gameObject.AddComponent<NavMeshAgent>().speed = 2.5f);

		// After 1 s the enemy has moved 3 to 4 units toward the player at z 20; 2.5 s later it
		// stops 9.5 to 10 units from the player and has fired, which must raise player.alpha.
		Host.Run(1);
		Assert.InRange(enemy.transform.position.z, 3, 4);
		Host.Run(2.5f);
		Assert.InRange(Vector3.Distance(enemy.transform.position, player.transform.position), 9.5f, 10);
		Assert.True(enemy.particle.emitted > 0);
		Assert.True(player.alpha > 0);
		Host.Run(6);
		// After 6 more seconds it should hold its first cover, stand just under 5 units from it
		// and face the player within 1 degree.
		Transform cover = enemy.covers[0];
		Assert.True(cover.GetComponent<CoverScript>().occupied);
		Assert.InRange(Vector3.Distance(enemy.transform.position, cover.position), 4.9f, 5);
		Assert.True(Vector3.Angle(enemy.transform.forward, player.transform.position - enemy.transform.position) < 1);

		// The player's CharacterController is sent as if it had entered the stairs, which must
		// activate the inactive upstairs enemy; the next frame's output must contain 2.5, the
		// speed set on the patrol agent.
		stairs.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		Assert.True(upstairs.gameObject.active);
		Assert.Contains("2.5", Output(() => Host.Frame()));

		EnemyCounterKurtlar counter = Host.Spawn<EnemyCounterKurtlar>("Counter", c => c.gameObject.AddComponent<AudioSource>());
		EnemyAI[] enemies = { enemy, upstairs, Enemy(player, new Vector3(0, 0, -70)), Enemy(player, new Vector3(0, 0, -80)) };
		// Four enemies each take 150 damage and the first takes 10 more after dying; enemyCount
		// must read 4, not 5, and the counter's clip must play once, so a dead enemy has to ignore
		// further hits.
		foreach(EnemyAI e in enemies) {
			e.Hurt(150);
		}
		enemy.Hurt(10);
		Assert.Equal(4, EnemyCounterKurtlar.enemyCount);
		Assert.True(enemy.animator.bools["dying"]);
		// After 3.1 s the dead enemy's script and its body collider must both be disabled.
		string output = Output(() => Host.Run(3.1f));
		Assert.Single(Regex.Matches(output, "Counter: plays"));
		Assert.False(enemy.enabled);
		Assert.False(enemy.gameObject.GetComponentInChildren<CapsuleCollider>().enabled);
	}
}
