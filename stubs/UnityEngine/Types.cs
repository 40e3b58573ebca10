// Stand-in for the Unity engine, which can't be had here: values, assets and the plain
// components, with only the members that the scripts, the example and the tests call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() {
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>
		/// The max is exclusive in this stub, since NextDouble is below 1; Unity's float Range can
		/// return the max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float) random.NextDouble() * (max - min);
		}

		/// <summary>
		/// The max is exclusive.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public enum TextAnchor {
		UpperLeft
	}

	/// <summary>
	/// Does nothing in this stub; in Unity, adding a component marked with it also adds the
	/// required component.
	/// </summary>
	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}

	public class ContextMenu : Attribute {
		public ContextMenu(string itemName) {
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	public class RectTransform {
		public Vector2 sizeDelta;
	}

	public class Texture : Object {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class SkinnedMeshRenderer : Component {
		public Material material;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	public class Collider : Component {
	}

	public class Animator : Component {
		public float speed;

		/// <summary>
		/// Ignores the trigger in this stub; Unity sets the named trigger parameter for the
		/// animator's transitions.
		/// </summary>
		public void SetTrigger(string name) {
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class AudioSource : Component {
		/// <summary>
		/// Prints the clip's name while the volume is above 0.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {
			if (AudioListener.volume > 0) {
				Console.WriteLine("Sound: " + clip.name);
			}
		}
	}

	/// <summary>
	/// Alive for one second from its start or its last Play.
	/// </summary>
	public class ParticleSystem : Component {
		public bool enableEmission = true;
		float playedAt;

		internal override void Created() {
			playedAt = Time.time;
		}

		public bool IsAlive(bool withChildren) {
			return Time.time < playedAt + 1f;
		}

		public void Play(bool withChildren) {
			playedAt = Time.time;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public int fontSize;
	}

	public class Image : Component {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public RectTransform rectTransform = new RectTransform();
	}
}
