/*
 * A pooled rank trophy icon. It goes through spawn and unspawn under a PoolBase. OnUnSpawn puts
 * the black stars and child objects back to their default state, then deactivates the object and
 * detaches it, so the next Spawn starts clean. CloseBlackStar hides every black star and child
 * object for the quick display mode. The click, touch and hold handlers do nothing.
 */
using UnityEngine;

public class GradeBase : MonoBehaviour, IPoolObject
{
    private PoolBase _pool;

    public GameObject[] ChildObject;
    public GameObject[] BlackStars;

    public POOLOBJ_TYPE PoolType
    {
        get;
        set;
    }

    public PoolBase Pool
    {
        get
        {
            return _pool;
        }

        set
        {
            _pool = value;
        }
    }

    /// <summary>
    /// Maps the pool's name to the GameObject name. GradePool sets this name to the prefab name,
    /// and GradeController compares it to decide whether the shown icon can be reused.
    /// </summary>
    string IPoolObject.name
    {
        get
        {
            return this.name;
        }

        set
        {
            this.name = value;
        }
    }







    public void OnClear()
    {
        Destroy(this.gameObject);
    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }

    public void OnTouch(uint playerId)
    {
    }

    public void OnClick(uint playerId)
    {
    }

    public void OnHold(uint playerId)
    {
    }

    public void OnSpawn()
    {
        this.gameObject.SetActive(true);
    }

    public void OnUnSpawn()
    {
        for (int i = 0; i < BlackStars.Length; i++)
        {
            BlackStars[i].SetActive(true);
        }
        // An empty ChildObject array skips the loop. BlackStars has no such guard, so it must be
        // assigned.
        if (ChildObject.Length != 0)
        {
            for (int i = 0; i < ChildObject.Length; i++)
            {
                ChildObject[i].SetActive(false);
            }
        }
        this.gameObject.SetActive(false);
        this.transform.parent = null;

    }

    public void CloseBlackStar()
    {
        for (int i = 0; i < BlackStars.Length; i++)
        {
            BlackStars[i].SetActive(false);
        }
        for (int i = 0; i < ChildObject.Length; i++)
        {
            ChildObject[i].SetActive(false);
        }
    }





}
