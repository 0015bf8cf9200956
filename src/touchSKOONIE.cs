/*
 * Drives a touchable character: each frame a held mouse or touch ray is tested against body, head,
 * kiss, fart, burp and record and play transforms, and a hit plays random animation and audio
 * clips on skoonieTarget. A state machine in m_eState, changed only through SetState, runs idling,
 * turning Sad after sadTime, crying after cryTime, and recording through the AudioInterfaceBase
 * component added in Start. Recording starts from the record button or when the mic level passes a
 * trigger. StartListening waits for the character's audio to end before returning to E_LISTENING
 * and restarting the mic.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class touchSKOONIE : MonoBehaviour {
		
	public	GameObject	skoonieTarget;
	public GameObject skoonieHeadTarget;	
	
	public	GameObject	eatingPumpkinTarget;
	/// <summary>
	/// Seconds since the last accepted touch or return to listening; drives the sad and cry
	/// timeouts and is held at zero while recording or in the passive states.
	/// </summary>
	private	float	m_Timer;
	/// <summary>
	/// Seconds since the last accepted touch; hits less than 0.15 s apart are dropped.
	/// </summary>
	private	float	m_BounceTimer;						
	
	public	float	sadTime=10;
	/// <summary>
	/// m_Timer is not reset on turning Sad, so with sadTime 10 and cryTime 15 crying starts about 5
	/// s after sadness.
	/// </summary>
	public	float	cryTime=15;
	
	public	float	sadPitchRandom=0.1f;
	public	float	burpPitchRandom=0.2f;
	/// <summary>
	/// Each pitch is drawn from 1 minus to 1 plus its value, so fartPitchRandom 0.3 gives 0.7 to
	/// 1.3.
	/// </summary>
	public	float	fartPitchRandom=0.3f;	
	
	public	Transform	burpTarget;
	public	Transform	kissTarget;
	public	Transform	fartTarget;	
	
    public 	Transform	recordTarget;
    public 	Transform	playTarget;		
	public	Transform	playRecordingTarget;	
	
	public GameObject	 fartGas;
	
	/// <summary>
	/// Set when a fart touch starts the gas emitter; gasWait only waits and turns the emitter off
	/// while this is true.
	/// </summary>
	public bool fartGasToggle;
	
	public float gasWaitTime=3;
	
	public	string[]		idleAnims;
	
	/// <summary>
	/// One index picks both clips, so funAudio needs at least as many entries as funAnims.
	/// </summary>
	public	string[]		funAnims;
	public	AudioClip[]		funAudio;
	public	string[]		funAudioName;
	
	
	/// <summary>
	/// funHeadAudio needs at least as many entries as funHeadAnims, since one index picks both.
	/// </summary>
	public	string[]		funHeadAnims;
	public	AudioClip[]		funHeadAudio;




	
	/// <summary>
	/// The burp index ranges over burpAudioName, so burpAnims and burpAudio each need at least that
	/// many entries.
	/// </summary>
	public  string[]		burpAnims;
	public	AudioClip[]		burpAudio;
	public 	string[]		burpAudioName;
	/// <summary>
	/// True only while the kiss reaction shows eatingPumpkinTarget; every other touch path and
	/// StartListening clear it and hide that object.
	/// </summary>
	public bool eatPumpkinBOOL;
	
	/// <summary>
	/// The kiss index ranges over kissAudioName, so kissAnims and kissAudio need at least that many
	/// entries each.
	/// </summary>
	public	string[]		kissAnims;
	public	AudioClip[]		kissAudio;
	public 	string[]		kissAudioName;
	
	/// <summary>
	/// Fart animations use their own index, while the audio index ranges over fartAudioName, so
	/// fartAudio needs at least that many entries.
	/// </summary>
	public	string[]		fartAnims;
	public	AudioClip[]		fartAudio;
	public 	string[]		fartAudioName;
	
	public	string[]		sadAnims;
	public	AudioClip[]		sadAudio;
	public 	string[]		sadAudioName;
	
	/// <summary>
	/// Only cryAnims[0] is played, with cryAudio looping under it.
	/// </summary>
	public	string[]		cryAnims;
	public	AudioClip		cryAudio;
	public 	string[]		cryAudioName;
	
	public	AudioClip		sleepAudio;
	public	AudioClip		yawnAudio;
			
	/// <summary>
	/// Cap in seconds on manual and mimic recordings, compared with m_fRecordingTime.
	/// </summary>
	public	float					maxRecordTime=5;

/// <summary>
/// Added in Start; every recording, level and playback call goes through it, so those paths assume
/// Start has run.
/// </summary>
private	AudioInterfaceBase		mic;
	
	/// <summary>
	/// A mimic recording starts when mic.GetLevel exceeds the trigger and ends when it falls under
	/// the stop level; the iPhone defaults put stop 5 below the trigger.
	/// </summary>
	public	float			m_RecordingTriggerLevelIPhone=-30;			// iphone
	public	float			m_RecordingStopLevelIPhone=-35;			//far right- the total amount of noise around
	
	public	float			m_RecordingTriggerLevelAndroid=0.01f;		//android
	public	float			m_RecordingStopLevelAndroid=0.005f;		//far right- the total amount of noise around	

	/// <summary>
	/// With these values a level of 0.15 starts a mimic recording and, being under 0.2, ends it at
	/// the next check unless it rises.
	/// </summary>
	private	float			m_RecordingTriggerLevelEditor=0.1f;		//editor
	private	float			m_RecordingStopLevelEditor=0.2f;		//editor		
	
	/// <summary>
	/// Thresholds in use, copied from the platform pair in Start.
	/// </summary>
	private float 			m_RecordingTriggerLevel=0.1f;
	private float 			m_RecordingStopLevel=0.2f;
	
	
	/// <summary>
	/// Starts as E_LISTENING; only SetState changes it.
	/// </summary>
	private	E_SKOONIE_STATE		m_eState=E_SKOONIE_STATE.E_LISTENING;
	
	/// <summary>
	/// The mic's recording time when StartRecording ran, handed back to mic.StopRecording as the
	/// start mark.
	/// </summary>
	private	float			m_fRecordingStartTime;	
	/// <summary>
	/// Set by OnRecordFinished and cleared by StartRecording; PlaybackRecording does nothing while
	/// it is false.
	/// </summary>
	private	bool			m_bRecordingAvailable;
	/// <summary>
	/// Seconds since listening or recording began, compared with maxRecordTime.
	/// </summary>
	private	float			m_fRecordingTime;

	
	
	
	
	
	
	
	
	
	
	public virtual void Start()
	{
		// The levels are decibels on the iPhone and amplitudes elsewhere.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			m_RecordingTriggerLevel	= m_RecordingTriggerLevelIPhone;
			m_RecordingStopLevel	= m_RecordingStopLevelIPhone;
		}
		else if (Application.platform == RuntimePlatform.Android) {
			m_RecordingTriggerLevel	= m_RecordingTriggerLevelAndroid;
			m_RecordingStopLevel	= m_RecordingStopLevelAndroid;
		}
		else {
			m_RecordingTriggerLevel	= m_RecordingTriggerLevelEditor;
			m_RecordingStopLevel	= m_RecordingStopLevelEditor;
		}
		
		// Created at runtime on this object, so nothing else needs to set it up.
		mic = gameObject.AddComponent<AudioInterfaceBase>();
		
		// Begins the first listening cycle; with no audio playing the coroutine completes inside
		// this call.
		StartCoroutine(StartListening());
	}
	
	// Update is called once per frame	
	public virtual void Update () 
	{
		
      // Drawn every frame, even without a touch, and used to queue an idle after the body, head,
      // fart and burp reactions.
      int idleINTEGER 	= Random.Range(0, idleAnims.Length);

        int funIndex  = 0;
		int animIndex = 0;
		int audioIndex = 0;
		
		if(Input.GetMouseButton(0))
		{
		    Ray ray 			= Camera.main.ScreenPointToRay(Input.mousePosition);
		    RaycastHit 	hit			= new RaycastHit();
				
		    if (Physics.Raycast(ray, out hit)) {		
	    				    				    				    				    
				// Returning here also skips the timer updates and the whole state machine below
				// for this frame.
				if(m_BounceTimer < 0.15f) return;
	
			    m_BounceTimer 	= 0;
				// Any accepted hit, even one on no known target, restarts the sad countdown.
				m_Timer			= 0;	    
	
				
		       	Transform heardHit 	= hit.transform;
				
				// Body touches work in every state: the mic stops, a random fun clip plays, or the
				// yawn and sittingIdle while E_SLEEPING, an idle is queued after, and listening
				// resumes once the audio ends.
				if( heardHit == skoonieTarget.transform)
				{
	                print("Hit happy target");	
					
					eatPumpkinBOOL = false;
					if(!eatPumpkinBOOL){
						eatingPumpkinTarget.SetActiveRecursively(false);		
					}					
					
					StopListening();
					
					skoonieTarget.audio.pitch = Random.Range(1.0f - fartPitchRandom, 1.0f + fartPitchRandom);					
					
					skoonieTarget.audio.loop=false;
					
                    funIndex	= Random.Range(0, funAnims.Length);
					
					skoonieTarget.audio.clip	= funAudio[funIndex];
	    			skoonieTarget.audio.Play();					

                 
					if (m_eState == E_SKOONIE_STATE.E_SLEEPING) {
						skoonieTarget.audio.clip = yawnAudio;
						skoonieTarget.audio.Play();
						skoonieTarget.animation.CrossFade("sittingIdle",0.5f);
					}
					else {
						skoonieTarget.audio.clip	= funAudio[funIndex];
                        skoonieTarget.audio.Play();
						skoonieTarget.animation.CrossFade(funAnims[funIndex],0.5f);	
					}
					
					// CompleteOthers starts the idle only after the cross-faded reaction finishes.
					skoonieTarget.animation.PlayQueued(idleAnims[idleINTEGER], QueueMode.CompleteOthers);	
					
					
					StartCoroutine(StartListening());
				}	

               else if( heardHit == skoonieHeadTarget.transform)				
				{
	                print("Hit happy target");	
					
					eatPumpkinBOOL = false;
					if(!eatPumpkinBOOL){
						eatingPumpkinTarget.SetActiveRecursively(false);		
					}					
					
					StopListening();
					
					skoonieTarget.audio.loop=false;
					
                    // Head touches use their own arrays and a fixed pitch of 1.
                    var headIndex	= Random.Range(0, funHeadAnims.Length);
					
					skoonieTarget.audio.pitch = 1.0f;					
					
					skoonieTarget.audio.clip	= funHeadAudio[headIndex];
	    			skoonieTarget.audio.Play();					
	
					
					if (m_eState == E_SKOONIE_STATE.E_SLEEPING) {
						skoonieTarget.audio.clip = yawnAudio;
						skoonieTarget.audio.Play();
						skoonieTarget.animation.CrossFade("sittingIdle",0.5f);
					}
					else {
						skoonieTarget.audio.clip	= funHeadAudio[headIndex];
                        skoonieTarget.audio.Play();
						skoonieTarget.animation.CrossFade(funHeadAnims[headIndex],0.5f);	
					}
					
					skoonieTarget.animation.PlayQueued(idleAnims[idleINTEGER], QueueMode.CompleteOthers);	
					
					StartCoroutine(StartListening());
				}							
				
				
				else if( heardHit == kissTarget)
				{	
	                print("Hit PUMPKIN target");				

					
					if(m_eState != E_SKOONIE_STATE.E_SLEEPING)
					{					
						StopListening();
						recordTarget.animation.Stop();
						playTarget.animation.Stop();					

						
						// The only place eatingPumpkinTarget is shown; the StartListening started
						// below hides it again once the kiss audio ends.
						eatPumpkinBOOL = true;
							if(eatPumpkinBOOL){
								eatingPumpkinTarget.SetActiveRecursively(true);		
								}	
							
						kissTarget.animation.Play();
						
						animIndex	= Random.Range(0, kissAnims.Length);		
						
						audioIndex	= Random.Range(0, kissAudioName.Length);	
						
						skoonieTarget.audio.clip	= kissAudio[audioIndex];
            			skoonieTarget.audio.Play();					
				
						skoonieTarget.audio.loop=false;
						
						
						skoonieTarget.animation.CrossFade(kissAnims[audioIndex],0.5f);
					
						StartCoroutine(StartListening());
					}
				}		
				
				else if( heardHit == fartTarget)
				{	
                    print("Hit FART target");				
					
					
					if(m_eState != E_SKOONIE_STATE.E_SLEEPING)
					{
						eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);
							 eatPumpkinBOOL = false;										
								
							}
						
						
						StopListening();
						recordTarget.animation.Stop();
						playTarget.animation.Stop();					

						eatPumpkinBOOL = false;						
						
						fartTarget.animation.Play();		
						
						// Lets gasWait turn the emitter off after gasWaitTime seconds.
						fartGasToggle = true;
						
						fartGas.particleEmitter.emit = true;
						 						
						
						animIndex	= Random.Range(0, fartAnims.Length);
						
						audioIndex	= Random.Range(0, fartAudioName.Length);		
						
						skoonieTarget.audio.pitch = Random.Range(1.0f - fartPitchRandom, 1.0f + fartPitchRandom);	
						
						
						skoonieTarget.audio.clip	= fartAudio[audioIndex];
            			skoonieTarget.audio.Play();								
					
						skoonieTarget.audio.loop=false;
						
						skoonieTarget.animation.CrossFade(fartAnims[animIndex],0.15f);
						skoonieTarget.animation.PlayQueued(idleAnims[idleINTEGER]);
						
						
						// A second fart within the wait starts another gasWait, and the earlier
						// one to finish turns the emitter off for both.
						StartCoroutine(gasWait());						
						
						StartCoroutine(StartListening());
					}
				}			
				
				else if( heardHit == burpTarget)
				{	
	          		  print("Hit BURP target");

						eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);
							 eatPumpkinBOOL = false;										
								
							}	
														
					if(m_eState != E_SKOONIE_STATE.E_SLEEPING)
					{
						StopListening();
						recordTarget.animation.Stop();
						playTarget.animation.Stop();
						
						burpTarget.animation.Play();						
						
						animIndex	= Random.Range(0, burpAnims.Length);	
						
						audioIndex	= Random.Range(0, burpAudioName.Length);		
						
						skoonieTarget.audio.pitch = Random.Range(1.0f - burpPitchRandom, 1.0f + burpPitchRandom);						
						
						skoonieTarget.audio.clip	= burpAudio[audioIndex];
            			skoonieTarget.audio.Play();								
					
						skoonieTarget.audio.loop=false;
						
						skoonieTarget.animation.CrossFade(burpAnims[audioIndex],0.15f);					
						skoonieTarget.animation.PlayQueued(idleAnims[idleINTEGER]);
						
						
						StartCoroutine(StartListening());
					}
				}		
				
				
				else if( heardHit == recordTarget.transform)
				{	
					
					eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);										
								
							}
					
	                print("Hit RECORD target : eState = " + m_eState);	
					
					
					// Pressing during a manual recording stops it; otherwise a recording starts
					// only when not sleeping or playing back and skoonieTarget is silent, which
					// includes interrupting a mimic recording.
					if(m_eState == E_SKOONIE_STATE.E_RECORDING)
					{

						StopRecording();
						recordTarget.animation.Stop();
						
						
					}
					else if(m_eState != E_SKOONIE_STATE.E_SLEEPING && m_eState != E_SKOONIE_STATE.E_PLAYINGBACK && !skoonieTarget.audio.isPlaying)
					{
						// Since the audio is silent here, StartListening runs to completion at
						// once, restarting the mic and resetting the state before StartRecording
						// sets E_RECORDING.
						if(m_eState != E_SKOONIE_STATE.E_LISTENING) StartCoroutine(StartListening());
						
						StartRecording(E_SKOONIE_STATE.E_RECORDING);
						recordTarget.animation.Play();
						
					}
				}						
				
				
				else if( heardHit == playTarget.transform)
				{	
					
					eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);										
								
							}
					
	                print("Hit PLAYBACK target : eState = " + m_eState);	
					
					
					// Pressing during playback stops it through the mic; m_eState stays
					// E_PLAYINGBACK until listening resumes.
					if(m_eState == E_SKOONIE_STATE.E_PLAYINGBACK)
					{
						mic.StopPlayback();
						playTarget.animation.Stop();
					}
					else if(m_eState != E_SKOONIE_STATE.E_SLEEPING && m_eState != E_SKOONIE_STATE.E_RECORDING && m_eState != E_SKOONIE_STATE.E_RECORDING_MIMIC)
					{
				        print("Hit Play target");					
						PlaybackRecording();
						playTarget.animation.Play();
					}				
				}
				
				else if( heardHit == playRecordingTarget.transform)
				{
				
					
					eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);										
								
							}
					
	                print("Hit PLAYRECORDING target");			
				
					// Same start conditions as the play button, without the stop toggle.
					if(m_eState != E_SKOONIE_STATE.E_SLEEPING && m_eState != E_SKOONIE_STATE.E_RECORDING && m_eState != E_SKOONIE_STATE.E_RECORDING_MIMIC)
						PlaybackRecording();
				}

				else {
	                print("Hit nothing");					
				}
		    }
		}		

		// Only frames that get past the bounce check reach this point, so dropped frames add no
		// time.
		m_Timer				+= Time.deltaTime;
		m_BounceTimer		+= Time.deltaTime;
		
		m_fRecordingTime	+= Time.deltaTime;
		
		// The four cases share one body by fall-through: in these states the timer is held at zero
		// and all checks below are skipped.
		switch (m_eState) {
		case E_SKOONIE_STATE.E_BACKGROUND:
		case E_SKOONIE_STATE.E_PLAYINGBACK:
		case E_SKOONIE_STATE.E_SLEEPING:
			//	Nothing to do here.  Onece asleep, always asleep, or until touched.
		case E_SKOONIE_STATE.E_READYFORPLAYBACK:
			//	Nothing to do here.  Playback clip will be started in play"
			m_Timer = 0;
			return;
		}
		
		// While listening, sadness wins after sadTime; otherwise, after more than 1 s of
		// listening, a mic level above m_RecordingTriggerLevel starts a mimic recording.
		if (m_eState == E_SKOONIE_STATE.E_LISTENING) {

 			
			if (m_Timer > sadTime) {
				//	"No input for more than "sadTime" seconds.   What's the matter?"
				
				eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);
							 eatPumpkinBOOL = false;										
								
							}
				
				// idleAnims[1] is the sad pose, so idleAnims needs at least two entries.
				skoonieTarget.animation.CrossFade(idleAnims[1],0.5f);
				SetState(E_SKOONIE_STATE.Sad);
								
			}
			else if (m_Timer > 1.0f && mic != null && mic.GetLevel() > m_RecordingTriggerLevel) {
				//	Heard something from the user.   Mimic him
				StartRecording(E_SKOONIE_STATE.E_RECORDING_MIMIC);		
			}
		}
		else if (m_eState == E_SKOONIE_STATE.Sad) {
			if (m_Timer > cryTime) {
				//	"No input for more than cryTime seconds.   Really?   Cut it out."			
				skoonieTarget.audio.clip = cryAudio;
				skoonieTarget.audio.Play();
				// Looping keeps audio.isPlaying true, so the record button is refused and
				// StartListening keeps waiting until a touch reaction replaces the clip and clears
				// loop.
				skoonieTarget.audio.loop=true;
				skoonieTarget.animation.CrossFade(cryAnims[0],0.8f);
				SetState(E_SKOONIE_STATE.E_CRYING);	
			}
		}
		else if (m_eState == E_SKOONIE_STATE.E_CRYING) {
			//	Nothing to do here.  Keep Crying.
		}
		else if (m_eState == E_SKOONIE_STATE.E_SLEEPING) {
			//	Nothing to do here.  Ignore.
		}
		else if (m_eState == E_SKOONIE_STATE.E_RECORDING) {
			// Holding m_Timer at zero keeps the sad countdown stopped during a recording.
			m_Timer = 0;
			if (m_fRecordingTime > maxRecordTime)
				StopRecording();
		}
		else if (m_eState == E_SKOONIE_STATE.E_RECORDING_MIMIC) {
			// The mimic recording stops when the sound falls below the stop level, or at the same
			// cap as a manual one.
			m_Timer  = 0;
			float	fLevel	= mic.GetLevel();
			if (fLevel < m_RecordingStopLevel || m_fRecordingTime > maxRecordTime)			
				StopRecording();
		}	
	}
	
	/// <summary>
	/// Takes the start mark from the mic's current recording time instead of starting the mic, so
	/// it relies on the recording StartListening began; clearing m_bRecordingAvailable blocks
	/// playback until OnRecordFinished reports the new clip.
	/// </summary>
	public	virtual void	StartRecording(E_SKOONIE_STATE eRecordState)
	{
		m_fRecordingStartTime = mic.GetRecordingTime();
		m_fRecordingTime = 0;	
		
		skoonieTarget.animation.CrossFade("listeningIdle",0.1f);
		
		recordTarget.animation.Play();		
		
		SetState(eRecordState);
	
		m_bRecordingAvailable = false;
		
	}
	
	public	virtual void	StopRecording()
	{
		
		var idleINTEGERrecorded 	= Random.Range(0, idleAnims.Length);
		// true and the start mark go to the mic here, while StopListening passes false and 0.
		mic.StopRecording(true, m_fRecordingStartTime);
		
		skoonieTarget.animation.CrossFade(idleAnims[idleINTEGERrecorded],0.5f);
		
		//	m_eState will be set when playback finishes
		recordTarget.animation.Stop();
		
		m_fRecordingTime		= 0;
	}
	
	/// <summary>
	/// m_bRecordingAvailable stays true after playback, so the play buttons can replay the same
	/// clip until the next StartRecording clears it.
	/// </summary>
	public	virtual void	PlaybackRecording()
	{
		if (m_bRecordingAvailable) {
			mic.StartPlayback();
			recordTarget.animation.Stop();
			
			skoonieTarget.animation.CrossFade("talkingIdle",0.5f);
			playTarget.animation.Play();			

			
			SetState(E_SKOONIE_STATE.E_PLAYINGBACK);
		}
	}
	
	/// <summary>
	/// Marks the clip available and plays it straight away, which is how a finished recording,
	/// manual or mimic, is played back.
	/// </summary>
	public	virtual void	OnRecordFinished(string message)
	{
		Debug.Log("touchSkoonie::OnRecordFinished");	
		m_bRecordingAvailable  = true;		
		PlaybackRecording();
		recordTarget.animation.Stop();
		
	}
	
	/// <summary>
	/// Goes back to listening unless the state is E_BACKGROUND.
	/// </summary>
	public	virtual void	OnRecordFailed(string message)
	{
		Debug.Log("touchSkoonie::OnRecordFailed");	
		if (m_eState != E_SKOONIE_STATE.E_BACKGROUND)
			StartCoroutine(StartListening());		
	}
	
	/// <summary>
	/// Ends a playback cycle with a random idle and, outside E_BACKGROUND, restarts listening,
	/// which is what moves the state out of E_PLAYINGBACK.
	/// </summary>
	public	virtual void	OnPlaybackFinished(string message)
	{
		var idleINTEGERcompleted 	= Random.Range(0, idleAnims.Length);
		Debug.Log("touchSkoonie::OnPlaybackFinished");		
		skoonieTarget.animation.CrossFade(idleAnims[idleINTEGERcompleted],0.5f);
		playTarget.animation.Stop();		
		if (m_eState != E_SKOONIE_STATE.E_BACKGROUND)
			StartCoroutine(StartListening());
	}
	
	/// <summary>
	/// The one place m_eState changes; each change is logged with old and new values.
	/// </summary>
	public	virtual void	SetState(E_SKOONIE_STATE eState)
	{
		print("SetState: old state = " + m_eState + " new state = " + eState);
		
		m_eState = eState;
	}
	
	/// <summary>
	/// Polls every 0.5 s while skoonieTarget's audio plays, then hides the pumpkin object,
	/// cross-fades to a random idle, enters E_LISTENING with both timers cleared and restarts the
	/// mic. Each touch starts another instance, and every instance that finishes calls
	/// mic.StartRecording again.
	/// </summary>
	public	virtual IEnumerator StartListening()
	{
		
		var idleINTEGER 	= Random.Range(0, idleAnims.Length);
		var waitForTalking  = false;

		
		while (skoonieTarget.audio.isPlaying) {
			 waitForTalking = true;
				yield return new WaitForSeconds(0.5f);
		}
		if (waitForTalking) 
			Debug.Log("*** StartListening : audio finished ***");
		
		eatPumpkinBOOL = false;					
							if(!eatPumpkinBOOL){
							 eatingPumpkinTarget.SetActiveRecursively(false);										
								
							}
		
		skoonieTarget.animation.CrossFade(idleAnims[idleINTEGER],0.5f);
		
		SetState(E_SKOONIE_STATE.E_LISTENING);
		m_Timer				= 0;
		
		m_fRecordingTime	= 0;
		
		mic.StartRecording();
		
	}
	
	/// <summary>
	/// Stops the mic with false and 0, unlike StopRecording's true and real start mark.
	/// </summary>
	public	virtual void	StopListening()
	{
		mic.StopRecording(false, 0);
	}

	
	/// <summary>
	/// Waits gasWaitTime seconds and then turns the gas emitter off; if fartGasToggle is already
	/// false it ends at once and leaves the emitter untouched.
	/// </summary>
	public virtual	 IEnumerator gasWait()
		{
		if(fartGasToggle){
		yield return new WaitForSeconds(gasWaitTime);
		fartGasToggle = false;
		fartGas.particleEmitter.emit = false;
}
	}

	public	virtual void 		OnGUI() {
	}	
}

/// <summary>
/// States for touchSKOONIE's m_eState; the switch and if-chain at the end of Update decide per
/// state whether timers run and which checks apply.
/// </summary>
[System.Serializable]
public enum E_SKOONIE_STATE {
	E_BACKGROUND,
	E_LISTENING,
	Sad,
	E_CRYING,
	E_SLEEPING,
	E_RECORDING,
	E_RECORDING_MIMIC,
	E_READYFORPLAYBACK,
	E_PLAYINGBACK
}
