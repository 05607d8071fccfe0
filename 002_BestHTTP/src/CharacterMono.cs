using UnityEngine;

/// <summary>
/// Empty component; it serves only as a typed reference held by SceneMono.
/// </summary>
public class CharacterMono : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
