// A stand-in for the Unity engine: the components the scripts use, as plain records; no solver, no renderer, no sound card.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		// a force acts for one physics step of 0.02 s on a mass of 1
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += mode == ForceMode2D.Force ? force * 0.02f : force; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		public Transform transform;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public class Animator : Behaviour {
		Dictionary<string, float> values = new Dictionary<string, float>();
		internal override Object Clone() {
			Animator a = (Animator)base.Clone();
			a.values = new Dictionary<string, float>(values);
			return a;
		}
		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public float GetFloat(string name) { return values.TryGetValue(name, out float v) ? v : 0; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() {
			isPlaying = true;
			Engine.Log(this, "particle");
		}
		public void Stop() { isPlaying = false; }
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public List<AudioClip> played = new List<AudioClip>();
		double end = -1;

		internal override Object Clone() {
			AudioSource a = (AudioSource)base.Clone();
			a.played = new List<AudioClip>();
			return a;
		}

		public bool isPlaying { get { return Time.now < end || loop && end >= 0; } }

		public void Play() {
			played.Add(clip);
			end = Time.now + (clip == null ? 0 : clip.length);
			Engine.Log(this, "plays " + (clip == null ? "nothing" : clip.name));
		}

		public void PlayOneShot(AudioClip shot) {
			played.Add(shot);
			end = Math.Max(end, Time.now + shot.length);
			Engine.Log(this, "plays " + shot.name);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = Color.white;

		/// <summary>
		/// This stub fades color.a and ignores ignoreTimeScale, unlike Unity, which fades the
		/// canvas renderer's alpha, leaves color unchanged and can use unscaled time.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Engine.Run(this, Fade(alpha, duration), null); }

		IEnumerator Fade(float alpha, float duration) {
			float from = color.a, t = 0;
			while (t < 1) {
				yield return null;
				t += Time.deltaTime / duration;
				color.a = Mathf.Lerp(from, alpha, t);
			}
		}
	}

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.Audio {
	// only so that the scripts' using UnityEngine.Audio has a namespace to name
	public class AudioMixer : Object { }
}
