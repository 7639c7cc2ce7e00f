/*
 * Handles the egg coming back down onto the starting platform after a round has begun. The landing
 * costs a life, or ends the game when none are left. It also clears isGameStarted, so the next
 * jump starts a new attempt.
 */
using UnityEngine;
public class StartingPlatformScript : MonoBehaviour
{
    public GameObject canvas;

    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "egg" && EggScript.isGameStarted)
        {
            if (EggScript.lastPlatform)
            {
                EggScript.lastPlatform.SetActive(true);
            }
            if (EggScript.isPlatformCollision)
            {
                // Turning the last nest's collider back into a trigger lets the egg pass up
                // through it and land on it again from above.
                EggScript.lastPlatform.GetComponent<BoxCollider>().isTrigger = true;
            }
            if (EggScript.totalBowlsCovered == 1)
            {
                EggScript.totalBowlsCovered = EggScript.totalBowlsCovered - 1;
            }
            if (EggScript.totalLifes > 0)
            {
                col.gameObject.transform.rotation = Quaternion.identity;
                col.gameObject.transform.parent = canvas.transform;
                EggScript.totalLifes = EggScript.totalLifes - 1;
                EggScript.isJumping = false;
                col.gameObject.GetComponent<Rigidbody>().Sleep();

            }
            else
            {
                EggScript.isGameOver = true;
            }
            EggScript.isGameStarted = false;

        }
    }
}
