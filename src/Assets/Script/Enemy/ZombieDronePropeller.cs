using UnityEngine;

public class ZombieDronePropeller : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.Rotate(new Vector3(0, 1, 0) * (Time.deltaTime * 720));
    }
}
