/*
 * Lets its GameObject switch itself off through a public Hide call.
 */
using UnityEngine;
using NorlaLix;

public class HuiHeShowPanel_Event : MonoBehaviour {

    public void Hide() {
        gameObject.SetActive(false);
    }
}
