using UnityEngine;

public class FenceScript : MonoBehaviour {

    public GameObject mainCamera;
    public Material fence_rightMat;
    public Material fence_leftMat; 

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls the fence textures with camera height so the fences seem to move past. For
        // example, camera y 1000 gives a y offset of -1.5.
        fence_rightMat.mainTextureOffset = new Vector2(0.05f,-mainCamera.transform.position.y*0.0015f); 
        fence_leftMat.mainTextureOffset = new Vector2(-0.05f, -mainCamera.transform.position.y * 0.0015f);
    
    }

}
