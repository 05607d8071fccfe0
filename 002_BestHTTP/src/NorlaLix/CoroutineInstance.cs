/*
 * Singleton MonoBehaviour whose Start renames its GameObject to "CoroutineInstance".
 */
using UnityEngine;

namespace NorlaLix {
    public class CoroutineInstance : SingletonMonoBehaviour<CoroutineInstance> {
        void Start()
        {
            gameObject.name = "CoroutineInstance";
        }
    }
}
