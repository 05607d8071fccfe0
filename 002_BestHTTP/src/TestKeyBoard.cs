using UnityEngine;

/// <summary>
/// Holds no behaviour; Update is empty.
/// </summary>
public class TestKeyBoard : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
    }
}
