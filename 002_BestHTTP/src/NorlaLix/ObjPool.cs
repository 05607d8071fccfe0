/*
 * Keeps inactive GameObjects keyed by name so they can be reused instead of loaded again. Init
 * must run first: it creates a hidden, inactive Pool object that survives scene loads, and pooled
 * objects live as its children. OnGetObj hands out the oldest pooled object for a name; if there
 * is none and a path is given, it loads and instantiates the prefab instead. OnReturnObj parents
 * an object back under Pool and files it under its name.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;

namespace NorlaLix {
    /// <summary>
    /// 对象池
    /// </summary>
    public class ObjPool : Singleton<ObjPool> {
        private static GameObject poolParent;//不用的obj放在这里

        //健是预制体名，值是预制体对应的gameobject对象列表
        private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

        public override void Init() {
            poolParent = new GameObject();
            poolParent.name = "Pool";
            poolParent.SetActive(false);
            GameObject.DontDestroyOnLoad(poolParent);
        }
        /// <summary>
        /// 外界取预制体
        /// </summary>
        public GameObject OnGetObj(string objName, string path = null) {
            // A path with no slash gets one appended, so path UI with name Btn loads UI/Btn; a
            // path such as a/b is used unchanged.
            if (path != null && !path.Contains("/")) {
                path += "/";
            }

            //如果不存在对应预制体，或者预制体池的长度是0，就创建
            if (!pool.ContainsKey(objName) || pool[objName].Count == 0) {
                if (path == null) {
                    RENMERIODebuger.LogError("Obj Pool doens't have : " + objName);
                    return null;
                }

                GameObject tempGo = null;

                tempGo = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path + objName);
                tempGo = tempGo != null ? GameObject.Instantiate(tempGo) : null;

                if (tempGo == null) {
                    RENMERIODebuger.LogError("Cannot find  resource : " + path + objName);
                    return null;
                }

                // The copy is named objName so that OnReturnObj later files it under the same key.
                tempGo.name = objName;

                return tempGo;

            }
            //如果存在，就直接取出来，并且删除池中的这个
            GameObject goInFatherPool = pool[objName][0];

            // Objects are taken from the front of the list, so the first object returned is the
            // first one reused.
            pool[objName].RemoveAt(0);
            if (goInFatherPool.transform.parent != poolParent.transform) {
                RENMERIODebuger.LogError("obj not in Pool :   " + goInFatherPool);
            }
            goInFatherPool.transform.SetParent(null);
            return goInFatherPool;
        }

        /// <summary>
        /// 外界回收预制体
        /// </summary>
        public void OnReturnObj(GameObject go) {
            //如果已经在池中了，就退出
            if (go.transform.parent == poolParent.transform) {
                // An object already under Pool is not added a second time.
                return;
            }
            //不存在就创建
            if (!pool.ContainsKey(go.name)) {
                pool.Add(go.name, new List<GameObject>());
            }

            go.transform.SetParent(poolParent.transform);
            pool[go.name].Add(go);
        }

        //摧毁资源池，回收所有资源
        public void OnDestroy() {

            pool.Clear();
            // Destroying the Pool object also destroys every pooled child.
            GameObject.Destroy(poolParent.gameObject);

        }


    }
}
