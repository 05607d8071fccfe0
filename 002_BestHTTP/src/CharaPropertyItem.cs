/*
 * Pooled pair of labels showing a character's current attack and health. SetData stores the
 * character and refreshes the texts at once. The values change on screen only when UpdateUI is
 * called again, since Update is empty. Spawn and unspawn just toggle the object; the input hooks
 * do nothing and OnClick reports true.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaPropertyItem : MonoBehaviour, IPoolObject
{
    string IPoolObject.name { get => base.name; set => base.name = value; }
    public POOLOBJ_TYPE PoolType { get; set; }
    
    public Text AttackTxt;
    public Text HealthTxt;

    private Card _card;

    private CharacterBase _character;

    public CharacterBase Character { get => _character; set => _character = value; }

    public void SetData(CharacterBase character)
    {
        _character = character;
        UpdateUI();
    }

    /// <summary>
    /// 生成时会执行
    /// </summary>
    public void OnSpawn()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 销毁时会执行
    /// </summary>
    public void OnUnSpawn()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清理销毁
    /// </summary>
    public void OnClear()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 点击会执行
    /// </summary>
    /// <returns></returns>
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }

    /// <summary>
    /// 触摸会执行
    /// </summary>
    public void OnTouch(uint playerId)
    {

    }

    /// <summary>
    /// 点击会执行
    /// </summary>
    public void OnClick(uint playerId)
    {

    }

    /// <summary>
    /// 长按会执行
    /// </summary>
    public void OnHold(uint playerId)
    {

    }

    /// <summary>
    /// Reads CurAttack and CurHealth from the character's data; SetData must come first, since
    /// _character starts null.
    /// </summary>
    public void UpdateUI()
    {
        AttackTxt.text = _character.CharacterUtilData.CurAttack.ToString();
        HealthTxt.text = _character.CharacterUtilData.CurHealth.ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
