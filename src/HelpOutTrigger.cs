/*
 * Plays the "help-anim-out" animation on helpPanel when a held mouse or touch ray hits helpTarget.
 * Accepted hits are kept at least one second apart through m_BounceTimer.
 */
using UnityEngine;

[System.Serializable]
public class HelpOutTrigger : MonoBehaviour {
		
	public Transform helpTarget;			

	public			GameObject	helpPanel;
	
	private	float	m_BounceTimer;
	

	
	public virtual void 		Start()
	{
		m_BounceTimer		= 0;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Input.GetMouseButton(0))
		{
		    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		    RaycastHit  hit= new RaycastHit();				
			
		    if (Physics.Raycast(ray, out hit)) {							
					    				    				    				    
				// Hits under a second after the last accepted one are ignored; the return also
				// skips the timer increment, so time only accrues while the button is up or the
				// ray misses.
				if(m_BounceTimer < 1.0f) return;
	
			    m_BounceTimer = 0;
	

		       	Transform heardHit 	= hit.transform;
				
				if( heardHit == helpTarget.transform)
				{
	                print("Hit help panel ");	
					
					// PlayNow makes the out animation start immediately rather than queue behind a
					// running clip.
					helpPanel.animation.PlayQueued("help-anim-out", QueueMode.PlayNow);										   
				}
		    }
		}		

		m_BounceTimer		+= Time.deltaTime;
	
	}
}
