/*
 * Sets up the world each game test starts from and builds the actors it needs. The constructor
 * resets Host and clears the game's static fields so nothing carries over from one test to the
 * next. The assembly attribute stops tests from running at once, since that static state is shared
 * by the whole process. The helpers spawn a player, an enemy or the helicopter scene through
 * Host.Spawn, whose callback fills in public fields, while Host.Set writes private fields by name.
 * Output captures the console text written during an action.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game: an empty world and the game's statics as they start.
/// </summary>
public abstract class Run {
	protected Run() {
		Host.Reset();
		// Generic type definitions are skipped because their statics have no storage. A generic
		// base has its statics once per closed construction, so the constructed base types of the
		// game's classes are added next.
		var types = typeof(Trick).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters);
		foreach(Type t in types.Concat(types.Select(t => t.BaseType).Where(t => t != null && t.IsConstructedGenericType))) {
			// Only fields declared on each type are taken, so each inherited static is reset under
			// its own type; readonly and const fields are left as they are.
			foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly && !f.IsLiteral)) {
				// Each field gets its type's zero value, such as 0 for an int, false for a bool
				// and null for an object; field initializers are not run again.
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}
	}

	/// <summary>What the game writes to the console, errors included, while the action runs.</summary>
	protected static string Output(Action action) {
		// Both writers are kept so the finally block can put them back even when the action
		// throws; in that case the exception passes on and no text is returned.
		TextWriter console = Console.Out, errors = Console.Error;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Errors go to the same writer, so the returned text keeps output and errors in the order
		// they were written.
		Console.SetError(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
			Console.SetError(errors);
		}
		return output.ToString();
	}

	protected static GameObject Place(string name, Vector3 position = default(Vector3), Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	/// <summary>Play starts in the given level.</summary>
	protected static void Level(int index) {
		Application.LoadLevel(index);
		// One Host frame lets the requested load take effect, and Host.loaded is then emptied so
		// it holds none of this setup's loading.
		Host.Frame();
		Host.loaded.Clear();
	}

	/// <summary>The first-person player as a level holds it, with its camera, overlay and end.</summary>
	protected static PlayerControllerIS Player(Vector3 position = default(Vector3)) {
		// The camera holder is the player's child, 1.6 above the given position, and it also
		// serves as the shake target.
		return Host.Spawn<PlayerControllerIS>("Player", p => {
			p.tag = "Player";
			p.transform.position = position;
			p.walkingSpeed = 2;
			p.joggingSpeed = 4;
			p.runningSpeed = 6;
			p.speedAcceleration = 100;
			p.walkingJumpPower = p.joggingJumpPower = p.runningJumpPower = 5;
			p.jumpAcceleration = 10;
			p.gravity = 20;
			p.maximumStamina = 100;
			p.runStaminaDecrease = 50;
			p.staminaIncreaseAcc = 20;
			p.staminaDecreaseLimit = 50;
			p.decreasedSpeedPercentage = new Vector2(40, 100);
			p.inputSmoothing = new Vector2(1, 1);
			p.crouchSpeed = 10;
			p.crouchPos = new Vector3(0, 0.8f, 0);
			p.cameraHolder = Place("Camera Holder", position + new Vector3(0, 1.6f, 0), p.transform).transform;
			p.cameraShake = p.cameraHolder;
			p.camAnimator = p.cameraHolder.gameObject.AddComponent<Animator>();
			p.modelAnims = p.gameObject.AddComponent<Animator>();
			p.text = p.gameObject.AddComponent<GUIText>();
			p.bloodyScreen = Host.Spawn<GUITexture>("Blood");
			p.currentCamera = Host.Spawn<Camera>("Main Camera", c => c.tag = "MainCamera");
			p.endTrigger = Host.Spawn<EndTrigger>("End", e => {
				e.gameObject.AddComponent<AudioSource>();
				e.glow = e.gameObject.AddComponent<GlowEffect>();
				e.glow.enabled = false;
			});
		});
	}

	/// <summary>An enemy facing +z, its "Enemy" collider on a child, with one cover.</summary>
	protected static EnemyAI Enemy(PlayerControllerIS player, Vector3 position, Vector3 cover = default(Vector3)) {
		return Host.Spawn<EnemyAI>("Enemy", e => {
			e.transform.position = position;
			e.gameObject.AddComponent<NavMeshAgent>();
			e.gameObject.AddComponent<AudioSource>();
			e.animator = e.gameObject.AddComponent<Animator>();
			e.particle = e.gameObject.AddComponent<ParticleSystem>();
			e.player = player.transform;
			e.health = 100;
			e.fireRate = 0.5f;
			e.ammo = 2;
			e.detectDistance = 30;
			e.fireDistance = 10;
			e.detectAngle = 60;
			e.damage = 5;
			e.hitParticle = new GameObject("Hit");
			e.covers = new[] { Place("Cover", cover).AddComponent<CoverScript>().transform };
			// The "Enemy" tag and the collider sit on a child placed at the enemy's own position,
			// not on the enemy object itself.
			GameObject body = Place("Body", position, e.transform);
			body.tag = "Enemy";
			body.AddComponent<CapsuleCollider>();
		});
	}

	/// <summary>The 2D level: the helicopter on its pad, its lock camera and the scene's manager.</summary>
	protected static Helicopter HelicopterScene(bool loadingProtected = false) {
		Helicopter helicopter = Host.Spawn<Helicopter>("Helicopter", h => {
			GameObject body = Place("Body", Vector3.zero, h.transform);
			body.AddComponent<Collider2D>();
			// The dotted name used below for the lock camera names a field inside
			// _lockCameraSetup.
			Host.Set(h, "_colliderObj", body);
			Host.Set(h, "_flySound", h.gameObject.AddComponent<AudioSource>());
			// Layer masks are bit sets: 1 << 8 is 256, which selects layer 8 only, and 1 << 9 is
			// 512, which selects layer 9.
			Host.Set(h, "_killerLayer", new LayerMask { value = 1 << 8 });
			Host.Set(h, "_successLayer", new LayerMask { value = 1 << 9 });
			Host.Set(h, "_lockCameraSetup._lockCamera", Host.Spawn<Camera>("Lock Camera"));
		});
		// The helicopter is spawned first so the scene controller can be handed it.
		Host.Spawn<Scene2DController>("Scene", s => {
			Host.Set(s, "_helicopter", helicopter);
			Host.Set(s, "_loadingProtected", loadingProtected);
		});
		return helicopter;
	}

	/// <summary>
	/// Joins the animator's triggers with single spaces, so triggers A and B give "A B" and no
	/// triggers give an empty string.
	/// </summary>
	protected static string Triggers(Component c) { return string.Join(" ", c.GetComponent<Animator>().triggers); }
}
