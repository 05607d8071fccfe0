using UnityEngine;

public class testMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 50 units per second, scaled by frame time.
        transform.Translate(-transform.forward * 50 * Time.deltaTime, Space.Self);
    }
}
