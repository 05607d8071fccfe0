/*
 * Declares Start and Update with empty bodies; the class holds no state.
 */
using UnityEngine;

public class CharacterOneSkillBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
