/*
 * Handles the egg entering the fall trigger that EggScript places below the last nest. After a
 * short pause it puts the egg back above that nest and clears the shared falling and jumping
 * flags. It then takes a life, or ends the game when none are left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EggFallDetectionScript : MonoBehaviour {

    public BoxCollider eggFallDetectionCollider;

    IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "egg")
        {
         
            col.gameObject.transform.rotation = Quaternion.identity;
            eggFallDetectionCollider.isTrigger = true;
            // OnTriggerEnter returns IEnumerator, so Unity runs it as a coroutine, and the respawn
            // waits 0.8 seconds of scaled time.
            yield return new WaitForSeconds(0.8f);
            SoundManagerScript.EggSpawnAudioSource.Play();
            EggScript.isEggFalling = false;
          
            col.isTrigger = false;
            col.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            col.gameObject.transform.position = EggScript.lastPlatform.transform.position + new Vector3(0, 41, 0);
            col.gameObject.transform.parent = EggScript.lastPlatform.transform.parent;
            EggScript.isJumping = false;
            if (EggScript.totalLifes > 0)
            {
                EggScript.totalLifes = EggScript.totalLifes - 1;
            }
            else
            {
                EggScript.isGameOver = true;
            }
        }
    }
}
