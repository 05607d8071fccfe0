using UnityEngine;

public class RotateAroundScript : MonoBehaviour
{
    public float Speed = 10;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Pivot is its own position, so it spins in place at Speed degrees per second.
        transform.RotateAround(transform.position, transform.up, Speed * Time.deltaTime);
    }
}
