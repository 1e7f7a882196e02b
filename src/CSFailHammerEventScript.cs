using UnityEngine;

public class CSFailHammerEventScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter(Collider obj)
	{
		// Only the chosen character's collider counts, matched by a name containing
		// choose_character.
		if (obj.gameObject.name.Contains(CSGameManager.Instance.choose_character))
		{
			// Player fall runs before the effect spawns at this hammer's position.
			CSPlayerControllerScript.Instance.OnFailFallOnGround();

			GameObject effect_of_hit = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("FailHammerHitEffect");
			effect_of_hit.transform.position = this.transform.position;
		}
	}
}
