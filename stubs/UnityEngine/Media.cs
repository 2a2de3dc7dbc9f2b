// Stand-in for the Unity engine's assets, audio, particles, 2D colliders and immediate-mode GUI.
// There is no sound device or renderer: audio keeps its state and prints what it plays, and the
// buttons and lines of a frame are printed by the frame loop when they change.
using System;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip current;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		bool playing, paused;
		double endsAt;

		/// <summary>Replacing the clip stops the one that plays.</summary>
		public AudioClip clip
		{
			get { return current; }
			set
			{
				if (isPlaying && value != current)
					Stop();
				current = value;
			}
		}

		/// <summary>A clip that does not loop ends after its length.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || Engine.clock < endsAt); }
		}

		public void Play()
		{
			Change(true, "play");
		}

		public void Pause()
		{
			bool was = isPlaying;
			Change(false, "pause");
			paused = was;
		}

		/// <summary>Resumes a paused clip only; a stopped or finished one stays silent.</summary>
		public void UnPause()
		{
			if (paused)
				Play();
		}

		public void Stop()
		{
			Change(false, "stop");
		}

		void Change(bool play, string what)
		{
			if (clip == null)
				return;
			playing = play;
			paused = false;
			endsAt = Engine.clock + clip.length;
			Console.WriteLine("[Audio] " + what + " " + clip.name);
		}
	}

	public class ParticleSystem : Component
	{
		public float duration;
	}

	public class Collider2D : Behaviour
	{
	}

	public static class GUI
	{
		/// <summary>True once, for the button that the host clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.Draw("button " + text.Replace('\n', ' '), text);
			if (text != Engine.clicked)
				return false;
			Engine.clicked = null;
			return true;
		}
	}
}
