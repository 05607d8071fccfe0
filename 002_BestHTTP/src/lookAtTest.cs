using UnityEngine;

public class lookAtTest : MonoBehaviour
{
    public GameObject obj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Uses obj's up as the up hint, so this object's roll follows obj.
        transform.LookAt(obj.transform.position, obj.transform.up);
    }
}
