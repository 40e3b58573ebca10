/*
 * Tests one effect or camera component at a time on its own GameObject. Each test advances time
 * with Engine.Frame and then reads the transform, color, emission or active state that results.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each effect is a GameObject in an empty scene, run by the stand-in's frames.
/// </summary>
public class EffectTests : Play {
	/// <summary>
	/// Loading an empty scene and running one zero-length frame gives each test the same blank
	/// scene before any component is made.
	/// </summary>
	public EffectTests() {
		SceneManager.builders["Empty"] = delegate {};
		SceneManager.LoadScene("Empty");
		Engine.Frame(0f);
	}

	/// <summary>
	/// The object is named after the component type, and tests reach the object through the
	/// returned component's gameObject.
	/// </summary>
	static T Make<T>() where T : Component, new() {
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void FlashFadesOut() {
		Flash flash = Make<Flash>();
		flash.image = flash.gameObject.AddComponent<Image>();
		flash.StartFlash();
		Engine.Frame(0.5f);
		// Half a second in, alpha is 0.5; after 1.1 seconds in total it is 0.
		Assert.Equal(0.5f, flash.image.color.a, 3);
		Engine.Frame(0.6f);
		Assert.Equal(0f, flash.image.color.a);
	}

	[Fact]
	public void IncrRisesAndGoes() {
		Incr incr = Make<Incr>();
		incr.transform.position = new Vector3(0f, 2.5f, 0f);
		Engine.Frame(0.5f);
		// Starting from y 2.5, the object is at 3.5 after 0.5 seconds and is inactive by 0.6
		// seconds.
		Assert.Equal(3.5f, incr.transform.position.y, 3);
		Engine.Frame(0.1f);
		Assert.False(incr.gameObject.activeInHierarchy);
	}

	[Fact]
	public void DiamondTankTurnsAtItsBounds() {
		DiamondTank tank = Make<DiamondTank>();
		tank.transform.position = new Vector3(0f, 2.6f, 0f);
		Engine.Frame(0.1f);
		float top = tank.transform.position.y;
		Engine.Frame(0.1f);
		// The second frame ends lower than the first, so starting at y 2.6 the tank has turned
		// downward.
		Assert.True(tank.transform.position.y < top);
	}

	[Fact]
	public void CameraFollowsItsTarget() {
		Blue_CameraControll camera = Make<Blue_CameraControll>();
		camera.new_Position = new GameObject("Target");
		camera.new_Position.transform.position = new Vector3(10f, 0f, 0f);
		camera.offset_Vector = new Vector3(0f, 2f, 0f);
		camera.smooth_speed = 0.5f;
		Engine.Frame(0.1f);
		// Target plus offset is (10, 2, 0); with smooth_speed 0.5 one frame moves the camera half
		// way from the origin, giving x 5 and y 1.
		Assert.Equal(5f, camera.transform.position.x);
		Assert.Equal(1f, camera.transform.position.y);
	}

	[Fact]
	public void MouseLookClampsPitch() {
		MouseLook look = Make<MouseLook>();
		look.gameObject.AddComponent<Rigidbody>();
		Input.MoveAxis("Mouse Y", 10f);
		Engine.Frame(0.1f);
		// A Mouse Y move of 10 in one frame ends at pitch -60, and the Rigidbody has
		// freezeRotation set.
		Assert.Equal(-60f, look.transform.localEulerAngles.x);
		Assert.True(look.GetComponent<Rigidbody>().freezeRotation);
	}

	[Fact]
	public void FinishedParticlesAreRemoved() {
		ParticleAutoDestroy particle = Make<ParticleAutoDestroy>();
		CFX_AutoDestructShuriken shuriken = Make<ParticleSystem>().gameObject.AddComponent<CFX_AutoDestructShuriken>();
		CFX_AutoDestructShuriken kept = Make<ParticleSystem>().gameObject.AddComponent<CFX_AutoDestructShuriken>();
		kept.OnlyDeactivate = true;
		// Fifteen frames of 0.1 seconds make 1.5 seconds. By then both shuriken effects have
		// finished: one is removed, and the OnlyDeactivate one is only switched off and stays in
		// the scene. The ParticleAutoDestroy object lasts until a further 0.6 seconds.
		for (int i = 0; i < 15; i++) {
			Engine.Frame(0.1f);
		}
		Assert.True(particle.gameObject.activeInHierarchy);
		Assert.False(shuriken.gameObject.activeInHierarchy);
		Assert.False(kept.gameObject.activeSelf);
		Assert.Contains(kept.gameObject, Engine.scene);
		Engine.Frame(0.6f);
		Assert.False(particle.gameObject.activeInHierarchy);
	}

	[Fact]
	public void EmptyParentGoesWithItsLastChild() {
		CFX_AutodestructWhenNoChildren parent = Make<CFX_AutodestructWhenNoChildren>();
		GameObject child = new GameObject("Child");
		child.transform.parent = parent.transform;
		Engine.Frame(0.1f);
		Assert.True(parent.gameObject.activeInHierarchy);
		// The parent stays while it has a child and goes in the frame after its last child is
		// destroyed.
		Object.Destroy(child);
		Engine.Frame(0.1f);
		Assert.False(parent.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ThreadFixRestartsEmissionAfterAFrame() {
		ParticleSystem particle = Make<ParticleSystem>();
		particle.gameObject.AddComponent<CFX_ShurikenThreadFix>();
		// After 0.9 seconds emission is still off; one more frame turns it back on and the system
		// reports alive.
		Engine.Frame(0.9f);
		Assert.False(particle.enableEmission);
		Engine.Frame(0.5f);
		Assert.True(particle.enableEmission);
		Assert.True(particle.IsAlive(true));
	}
}
