// Stand-in for the Unity engine's components and assets (UnityEngine, UnityEngine.UI): fields only.
// Nothing is rendered, played or simulated; the host sends physics events with SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; }

		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name makes a new state here, where Unity's indexer gives null for a
				// clip the Animation lacks.
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play(string name)
		{
		}

		public void CrossFade(string name)
		{
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
