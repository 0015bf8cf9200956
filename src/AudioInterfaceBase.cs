using UnityEngine;

// touchSKOONIE's microphone: listens into a looping buffer, keeps a stretch of it as the recording
// and plays that back on its object's AudioSource.
[System.Serializable]
public class AudioInterfaceBase : MonoBehaviour {
	
	public	int		frequency=8000;
	public	int		bufferSeconds=10;		// longer than touchSKOONIE's maxRecordTime
	
	private	AudioClip	m_Buffer;
	private	AudioClip	m_Recording;
	private	bool		m_bPlaying;
	
	
	public virtual void StartRecording()
	{
		m_Buffer = Microphone.Start(null, true, bufferSeconds, frequency);
	}
	
	// The peak of the last tenth of a second, 0 to 1; in decibels on the iPhone, where the levels are.
	public virtual float GetLevel()
	{
		float	fPeak	= 0;
		if (Microphone.IsRecording(null)) {
			float[] samples = new float[frequency / 10];
			m_Buffer.GetData(samples, Microphone.GetPosition(null) - samples.Length);
			foreach (float sample in samples)
				fPeak = Mathf.Max(fPeak, Mathf.Abs(sample));
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			return 20 * Mathf.Log10(fPeak);
		return fPeak;
	}
	
	public virtual float GetRecordingTime()
	{
		return (float)Microphone.GetPosition(null) / frequency;
	}
	
	// keep: what was heard from startTime until now becomes the recording.
	public virtual void StopRecording(bool keep, float startTime)
	{
		bool	bRecording	= Microphone.IsRecording(null);
		int		end			= Microphone.GetPosition(null);
		Microphone.End(null);
		if (!keep) return;
		
		int		start		= Mathf.RoundToInt(startTime * frequency);
		if (!bRecording || end == start) {
			SendMessage("OnRecordFailed", "");
			return;
		}
		int		length		= (end - start + m_Buffer.samples) % m_Buffer.samples;
		float[] samples = new float[length];
		m_Buffer.GetData(samples, start);
		m_Recording = AudioClip.Create("recording", length, 1, frequency, false);
		m_Recording.SetData(samples, 0);
		SendMessage("OnRecordFinished", "");
	}
	
	public virtual void StartPlayback()
	{
		audio.clip = m_Recording;
		audio.loop = false;
		audio.Play();
		m_bPlaying = true;
	}
	
	public virtual void StopPlayback()
	{
		audio.Stop();
	}
	
	public virtual void Update()
	{
		if (m_bPlaying && !audio.isPlaying) {
			m_bPlaying = false;
			SendMessage("OnPlaybackFinished", "");
		}
	}
}
