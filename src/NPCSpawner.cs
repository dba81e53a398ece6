/*
 * Spawns a crow every spawnInterval seconds of level time at this object's position, and explodes
 * crows that are clicked. Each Update first checks the spawn timer, then raycasts from the mouse.
 * A hit on "NPC-Crow" creates explosionFx at that spot and destroys the crow.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour 
{
	public GameObject objectToSpawn;
	private float spawnInterval = 2f;
	private float incStep;
	public GameObject explosionFx;
	RaycastHit hitInfo;
	Ray ray;
	
	void Update () 
	{		
		// incStep adds up the intervals already spawned, so with a 2-second interval crows appear
		// after 2, 4 and 6 seconds, at most one per frame.
		if (Time.timeSinceLevelLoad > spawnInterval + incStep)
		{
			incStep += spawnInterval;
			GameObject NPCobject = Instantiate (objectToSpawn, transform.position, Quaternion.Euler(0,180,0));
			// The tap switch below matches this name, and NPCAnimator reads it to pick crow
			// motion.
			NPCobject.name = "NPC-Crow";
		}
		
		touchManager();
	}
	
	void touchManager()
	{
		if (Input.GetMouseButtonDown(0))
		{			
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hitInfo))
			{
				GameObject thisObject = hitInfo.transform.gameObject;
				switch (thisObject.name) 
				{
					case "NPC-Crow":
					print("Touch On CROW");
					Instantiate(explosionFx, hitInfo.transform.position, Quaternion.Euler(0,180,0));
					Destroy(hitInfo.transform.gameObject);
					break;
				}
			}
		}
	}
}
