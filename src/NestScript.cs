/*
 * Moves a nest sideways and bounces it between objects tagged leftwall and rightwall. OnEnable
 * rolls the direction and speed again, so a nest reused from the pool starts fresh. On touching
 * the bottomwall it resets its child collider to an active trigger and deactivates itself, which
 * makes it available to GetPooledObject again.
 */
using UnityEngine;

public class NestScript : MonoBehaviour
{
    Collider leftWallCollider;
    Collider rightWallCollider;
    public BoxCollider childObject;
     private float moveSpeed;
    
    int platformDirection = 1 ;
    System.Random random = new System.Random();
    void OnTriggerEnter(Collider col)
    {
        

        if (col.gameObject.tag == "leftwall")
        {
            platformDirection = 1;
        }
        if (col.gameObject.tag == "rightwall")
        {
            platformDirection = -1;
        }
        if (col.gameObject.tag == "bottomwall")
        {
            childObject.isTrigger = true;
            childObject.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        switch (random.Next(0, 2))
        {
            case 0:
                platformDirection = 1;
                break;
            case 1:
                platformDirection = -1;
                break;
        }
        // Next excludes its upper bound, so the speed here is 80 to 149 units per second, against
        // 80 to 99 in Start.
        moveSpeed = random.Next(80, 150);
    }

    // Use this for initialization
    void Start()
    {

        switch (random.Next(0, 2))
        {
            case 0:
                platformDirection = 1;
                break;
            case 1:
                platformDirection = -1;
                break;
        }
        moveSpeed = random.Next(80, 100);
    }


    // Update is called once per frame
    void Update()
    {

        this.transform.Translate(moveSpeed * platformDirection * Time.deltaTime, 0, 0);
    }
}
