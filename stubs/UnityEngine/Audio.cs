// Stands in for the Unity engine: clips, audio sources, animations, particles and the microphone.
using System;

namespace UnityEngine {

	public class AudioClip : Object {
		public int samples;
		public int frequency;
		float[] data;

		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.frequency = frequency;
			clip.data = new float[lengthSamples];
			return clip;
		}

		// Both wrap round at the end of the clip.
		public bool GetData(float[] data, int offsetSamples) {
			for (int i = 0; i < data.Length; i++)
				data[i] = this.data[Wrap(offsetSamples + i)];
			return true;
		}

		public bool SetData(float[] data, int offsetSamples) {
			for (int i = 0; i < data.Length; i++)
				this.data[Wrap(offsetSamples + i)] = data[i];
			return true;
		}

		int Wrap(int index) {
			return (index % samples + samples) % samples;
		}
	}

	// Plays in game time: from Play until the clip's length has passed, or Stop; a looping clip plays on.
	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		float playing = float.NaN;

		public bool isPlaying { get { return !float.IsNaN(playing) && (loop || Time.time < playing + clip.length); } }

		public void Play() {
			playing = Time.time;
			Console.WriteLine(FormattableString.Invariant($"[audio] {name} plays {clip.name} ({clip.length:0.00} s) at pitch {pitch:0.00}"));
		}

		public void Stop() {
			playing = float.NaN;
		}
	}

	public enum QueueMode {
		CompleteOthers,
		PlayNow
	}

	public class Animation : Component {
		public void Play() {
			Console.WriteLine("[anim] " + name + " Play");
		}

		public void Stop() {
			Console.WriteLine("[anim] " + name + " Stop");
		}

		public void CrossFade(string animation, float fadeLength) {
			Console.WriteLine("[anim] " + name + " CrossFade " + animation);
		}

		public void PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers) {
			Console.WriteLine("[anim] " + name + " PlayQueued " + animation + " " + queue);
		}
	}

	public class ParticleEmitter : Component {
		// The scripts only switch it; nothing reads it back.
		public bool emit {
			set { Console.WriteLine("[particles] " + name + " emit " + value); }
		}
	}

	// The one recording device: fills its clip as game time passes with what the host says it hears.
	public static class Microphone {
		static AudioClip clip;
		static bool looping, recording;
		static int position;
		static double startTime;
		static long written;
		static float amplitude;
		static double heardUntil;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
			clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			looping = loop;
			recording = true;
			position = 0;
			written = 0;
			startTime = Time.time;
			return clip;
		}

		public static int GetPosition(string deviceName) {
			return recording ? position : 0;
		}

		public static bool IsRecording(string deviceName) {
			return recording;
		}

		public static void End(string deviceName) {
			recording = false;
		}

		// Host side: a tone of this amplitude for so many seconds of game time, silence after.
		public static void Hear(float toneAmplitude, float seconds) {
			amplitude = toneAmplitude;
			heardUntil = Time.time + seconds;
		}

		internal static void Advance() {
			if (!recording) return;
			long due = (long)((Time.time - startTime) * clip.frequency);
			float[] sample = new float[1];
			for (; written < due && recording; written++) {
				double time = startTime + (double)written / clip.frequency;
				sample[0] = time < heardUntil ? amplitude * (float)Math.Sin(2 * Math.PI * 440 * time) : 0;
				clip.SetData(sample, position);
				position++;
				if (position == clip.samples) {
					position = 0;
					recording = looping;
				}
			}
		}
	}
}
