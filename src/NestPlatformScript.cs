/*
 * Scores a landing when the egg enters this nest's trigger from above. It makes the collider solid
 * so the egg rests on it, records the nest as EggScript.lastPlatform, and adds 10 to the score and
 * one to totalBowlsCovered.
 */
using UnityEngine;
public class NestPlatformScript : MonoBehaviour {

	public BoxCollider nestPlatformCollider;
	
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "egg")
		{
            if (col.gameObject.transform.position.y > this.transform.position.y)
            {
                EggScript.isPlatformCollision = true;
                SoundManagerScript.EggInBowlAudioSource.Play();
                col.gameObject.GetComponent<Rigidbody>().Sleep();
                nestPlatformCollider.isTrigger = false;
                EggScript.totalBowlsCovered = EggScript.totalBowlsCovered + 1;
                EggScript.lastPlatform = this.gameObject;
                EggScript.score = EggScript.score + 10;
                col.gameObject.transform.rotation = Quaternion.identity;
                EggScript.isJumping = false;
                col.gameObject.transform.parent = this.transform.parent;
                
            }
		}
	}
}
