/*
 * A pooled energy slot whose filled state is shown or hidden, either at once or after a delay
 * through TimerManager, with OffFx set opposite to the energy object. At most one delayed change
 * is pending, tracked by the timer id in _index, where 0 means none. Each new request, unspawn and
 * destroy stops it first. SetWillUse fades a flag image in or out over a time proportional to how
 * far its colour still has to go.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EnergyItem : MonoBehaviour, IPoolObject {
    public POOLOBJ_TYPE PoolType { get; set; }
    /// <summary>
    /// The explicit interface name reads and writes the Unity object name, not the public name
    /// field below.
    /// </summary>
    string IPoolObject.name {
        get {
            return base.name;
        }
        set {
            base.name = value;
        }
    }


    public string name = "EnergyItem";
    public EnergyItemType EnergyItemType;

    public GameObject Background;
    public GameObject Energy;
    public Image WillUseFlagImg;
    public GameObject OffFx;      //去除能量粒子特效

    public float WillUseChangeMaxTime = 0.5f;
    private float _willUseChangeTime;

    private bool _willUse;

    private int _index;

    /// <summary>
    /// The result depends on delay. With delay 0 it is false when the state changed now and true
    /// when it already matched. With a delay it is true when a change was scheduled and false when
    /// nothing was needed.
    /// </summary>
    public bool SetExistEnergyDisplay(bool active, float delay = 0){
        if (_index!=0){
            TimerManager.Instance.Stop(_index);
            _index = 0;
        }
        if(delay ==0){
            if(Energy.activeSelf != active){
                Energy.SetActive(active);
                OffFx.gameObject.SetActive(!active);        //粒子特效与获得能量特效相反
                return false;
            }else{
                return true;
            }
        }else{
            if(active != Energy.activeSelf){
                _index = TimerManager.Instance.Excute(delay,()=>{
                    Energy.SetActive(active);
                    OffFx.gameObject.SetActive(!active);
                });
            }else{
                return false;
            }
        }
        return true;
    }

    public void SetEnable(bool enable) {
        gameObject.SetActive(enable);
        OffFx.gameObject.SetActive(false);
    }

    public void SetWillUse(bool enable) {
        if (_willUse == enable) {
            return;
        }

        _willUse = enable;

        WillUseFlagImg.DOKill();

        if (enable) {
            // Duration scales with the distance left in the red channel at a full-range rate of 1
            // / WillUseChangeMaxTime. For example, r = 0.4 while enabling with a maximum of 0.5
            // gives 0.6 / 2 = 0.3 seconds.
            _willUseChangeTime = Mathf.Abs(WillUseFlagImg.color.r - 1.0f) / (1.0f / WillUseChangeMaxTime);
        } else {
            _willUseChangeTime = Mathf.Abs(WillUseFlagImg.color.r) / (1.0f / WillUseChangeMaxTime);
        }

        WillUseFlagImg.DOColor(enable ? new Color(1, 1, 1, 1) :
                new Color(0, 0, 0, 0), _willUseChangeTime);
    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0) {
        return false;
    }

    public void OnTouch(uint playerId) { }

    public void OnClick(uint playerId) { }

    public void OnHold(uint playerId) { }

    public void OnSpawn(){
        this.gameObject.SetActive(true);
    }

    public void OnUnSpawn(){
        this.gameObject.SetActive(false);

        if(_index!=0 ){
            TimerManager.Instance.Stop(_index);
            _index = 0;
        }
    }

    public void OnClear() { }

    void OnDestroy(){
        if(_index!=0 ){
            TimerManager.Instance.Stop(_index);
            _index = 0;
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.I)){
            SetExistEnergyDisplay(true,0.5f);
        }else if(Input.GetKeyDown(KeyCode.O)){
            SetExistEnergyDisplay(false);
        }
    }

}
