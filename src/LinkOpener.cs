/*
 * Opens one of four fixed web addresses through Application.OpenURL when a held mouse or touch ray
 * hits the matching link transform. The targets are compared in order, so a transform assigned to
 * two fields opens only the first match's address. m_BounceTimer keeps accepted hits at least one
 * second apart.
 */
using UnityEngine;

[System.Serializable]
public class LinkOpener : MonoBehaviour {
		
	public Transform linkTargetFULLTBE;			
	public Transform linkTargetFULLTBEAR;			
	public Transform linkTargetZOO;			
	public Transform linkTargetTORDAREL;			
	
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
		    Ray ray 			= Camera.main.ScreenPointToRay(Input.mousePosition);
		    RaycastHit 	hit			= new RaycastHit();				
			
		    if (Physics.Raycast(ray, out hit)) {							
					    				    				    				    
				// Hits within a second of the last accepted one are dropped, and this return skips
				// the increment at the end, so the timer only advances on frames without a held
				// button or a hit.
				if(m_BounceTimer < 1.0f) return;
	
			    m_BounceTimer 	= 0;
	
				
		       	Transform heardHit 	= hit.transform;
				
				// Each compared field has its .transform read, so every field the chain reaches
				// needs to be assigned in the inspector.
				if( heardHit == linkTargetFULLTBE.transform)
				{
	                print("Hit TBE Link target");				

					Application.OpenURL("http://apps.example/app/full-version");										
				}
				
				
				
								
				else if (heardHit == linkTargetFULLTBEAR.transform)
				{
	                print("Hit TBE Link target");				

					Application.OpenURL("http://apps.example/app/full-version-android");										
					
				}									
				
				else if (heardHit == linkTargetZOO.transform)
				{
	                print("Hit TBE Link target");				
					
					Application.OpenURL("http://apps.example/app/zoo");
					
									
				}		
				
				
				else if (heardHit == linkTargetTORDAREL.transform)
				{
	                print("Hit TBE Link target");				
					
					Application.OpenURL("http://studio.example");		
				}		
				
		    }
		}		

		m_BounceTimer		+= Time.deltaTime;
	
	}
}
