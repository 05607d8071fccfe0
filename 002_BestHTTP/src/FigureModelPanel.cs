/*
 * Stages a UI preview on the UI_Model layer: either a card back under CardBackParent, or a pooled
 * summoner model under ModelParent together with a pedestal and a magic container. Both loaders
 * call UnSpwan first, which returns the current model to its pool and destroys every staged child,
 * so each load replaces the previous display completely. LoadModelByModelId resolves the summoner
 * config to a resource model, spawns it from the panel's own CharacterPool and adds touch rotation
 * plus a fixed collider on ModelParent. LoadCardBackById removes that collider again, and
 * OnDisable runs the same cleanup when the panel is hidden.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FigureModelPanel : UISinglePanel
{
    /// <summary>
    /// 被操控的3d模型
    /// </summary>
    public Transform ModelParent;
    /// <summary>
    /// 底座
    /// </summary>
    public Transform PedestalParent;
    /// <summary>
    /// 卡背
    /// </summary>
    public Transform CardBackParent;
    /// <summary>
    /// 法器容器
    /// </summary>
    public Transform MagicContainParent;
    /// <summary>
    /// 底座GameObject
    /// </summary>
    private GameObject _pedestalObj;
    /// <summary>
    /// 卡背Item
    /// </summary>
    private CardBackItem _cardBackItem;
    /// <summary>
    /// 状态机
    /// </summary>
    CharacterBase _character;
    /// <summary>
    /// 列表
    /// </summary>
    CharacterPool _characterPool = new CharacterPool();
    /// <summary>
    /// 状态机
    /// </summary>
    public CharacterBase Character { get { return _character; } }

    public override void OnLoad()
    {
        base.OnLoad();
        Init();
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    public override void Init()
    {
        // Returns the model to its pool, clears pedestal and card back children and resets the
        // panel rotation.
        base.Init();
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
        }
        ToolUtils.DestroyChildren(PedestalParent);
        ToolUtils.DestroyChildren(CardBackParent);
        // Clears the tilt set through eulerAngle in LoadModelByModelId.
        transform.localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// 根据卡牌cardbackid显示界面
    /// </summary>
    /// <param name="cardbackId"></param>
    public void LoadCardBackById(int cardbackId, float modelScale = 1f)
    {
        UnSpwan();

        // LoadModelByModelId adds this collider to ModelParent for touch rotation, and removing it
        // drops that touch area from the card back view.
        BoxCollider TouchRoateCollider = ModelParent.GetComponent<BoxCollider>();
        if(TouchRoateCollider != null)
        {
            Destroy(TouchRoateCollider);
        }

        transform.localEulerAngles = Vector3.zero;
        // Undoes the 160x scale that LoadModelByModelId puts on ModelParent.
        ModelParent.transform.localScale = Vector3.one;
        // With no config, CardBackParent stays empty because UnSpwan already cleared it.
        var temp = CardBackConfig.FindcardbackById(cardbackId, false);
        if(temp!=null)
        {
            GameObject cardobj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/"+temp.draw, true, false);
            _cardBackItem = GameObject.Instantiate<GameObject>(cardobj).GetComponent<CardBackItem>();
            _cardBackItem.transform.SetParent(CardBackParent);
            // The card back is shown at 80 percent of its prefab size, centred on CardBackParent.
            _cardBackItem.transform.localScale = Vector3.one *0.8f;
            _cardBackItem.transform.localPosition = Vector3.zero;
            _cardBackItem.HideName(false);
        }
    }
    /// <summary>
    /// 通过模型id显示模型
    /// </summary>
    /// <param name="summonerfigureId"></param>
    /// <param name="pedelstalId"></param>
    /// <param name="magicId"></param>
    public  void LoadModelByModelId(int summonerfigureId, int pedelstalId,int magicId,float modelScale=1f,float eulerAngle=0)
    {
        UnSpwan();

        // eulerAngle tilts the whole panel around X, and MagicContainerPanel passes -20.
        transform.localEulerAngles = new Vector3(eulerAngle, 0f, 0f);
        // The model's own modelScale multiplies on top of this, so modelScale 1 gives an effective
        // 160 relative to the panel.
        ModelParent.transform.localScale = Vector3.one * 160f;
        var temp = SummonerFigureConfig.GetDict();
        SummonerFigureConfig.summonerfigure modelconfig = null;
        // Linear search over the config dictionary by key, and modelconfig stays null when the id
        // is absent.
        foreach (var item in temp)
        {
            if (item.Key.Equals(summonerfigureId))
            { 
                modelconfig = item.Value;
                break;
            }
        }
        // An unknown figure id leaves the stage empty, pedestal and magic container included,
        // because UnSpwan already ran.
        if (modelconfig == null)
            return;

        // The summoner config's model field is a resource model id, and its model_name is the key
        // passed to the pool's Spawn.
        var type = ResModelConfig.FindresmodelById(modelconfig.model, true);
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
        }
        
        if (type != null)
        {
            var obj = _characterPool.Spawn(type.model_name) as CharacterBase;
            
            var data = new CharacterUtilData();
            data.ModelId = type.id;
            data.CharacterType= CharacterType.Summoner;
            // If the pool returns nothing castable to CharacterBase, no model, pedestal or magic
            // container is shown.
            if (obj != null)
            {
                // Puts the model on the same UI_Model layer as the pedestal and magic container.
                ToolUtils.SetLayer(obj.gameObject, LayerMask.NameToLayer("UI_Model"));
                obj.OnInit(data, _characterPool, false, false, false, true, false, false);
                obj.transform.parent = ModelParent;
                obj.RootTrans.localEulerAngles = new Vector3(0,-180,0);
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one *modelScale;
                // Models scaled above 1 are lifted 0.1 on y, and at scale 1 or below they are
                // shifted 0.2 along x instead, in ModelParent's local units.
                if(modelScale>1f)
                {
                    obj.transform.localPosition = new Vector3(0, 0.1f, 0f);
                }
                else
                {
                    obj.transform.localPosition = new Vector3(0.2f, 0f, 0f);
                }
                // TouchRotate is added once and reused on later loads, and it is initialised with
                // ModelParent's own transform as its target.
                TouchRotate touchRotate = ModelParent.gameObject.GetComponent<TouchRotate>();
                if (touchRotate == null)
                {
                    touchRotate = ModelParent.gameObject.AddComponent<TouchRotate>();
                }
                touchRotate.Init(touchRotate.transform, false);
                BoxCollider box = obj.CharacterUtilData.AnimBoxCollider;
                BoxCollider touchbox = ModelParent.GetComponent<BoxCollider>();
                if (touchbox == null)
                {
                    touchbox = ModelParent.gameObject.AddComponent<BoxCollider>();
                }
                // The center y of 1.37 is half the 2.74 height, so the box spans from
                // ModelParent's origin up to 2.74 in local units.
                touchbox.center = new Vector3(0, 1.37f, 0);
                touchbox.size = new Vector3(1.685f, 2.74f, 1.415f);
                // PlayInFixedTime starts the standby state from its beginning.
                obj.Animator.PlayInFixedTime("standby");
                // Kept so UnSpwan and Init can return it to the pool later.
                _character = obj;

                // The pedestal and magic container are staged only after a model spawns
                // successfully.
                ShowPedestalDisplay(pedelstalId);
                ShowMagicContainer(magicId);
            }
        }
    }

    /// <summary>
    /// Returns null when the pedestal id has no config; otherwise the instance is named after the
    /// config's name and shrunk to 70 percent.
    /// </summary>
    private GameObject ShowPedestalDisplay(int _pedelstalId)
    {
        var temp = PedestalConfig.FindpedestalById(_pedelstalId, false);
        GameObject pedestalobj = null;
        if(temp!=null)
        {
            GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Pedestal/" + temp.model, true, false);
            pedestalobj = GameObject.Instantiate<GameObject>(go);
            ToolUtils.SetLayer(pedestalobj, LayerMask.NameToLayer("UI_Model"));
            pedestalobj.transform.SetParent(PedestalParent);
            pedestalobj.transform.localScale = Vector3.one *0.7f;
            pedestalobj.transform.localPosition = Vector3.zero;
            pedestalobj.transform.localEulerAngles = Vector3.zero;
            pedestalobj.name = temp.name;
        }
        return pedestalobj;
    }

    /// <summary>
    /// Treats the container's model_self as a resource model id and loads that model's prefab from
    /// Prefabs/Character, returning null when the container id has no config.
    /// </summary>
    private GameObject ShowMagicContainer(int _magicId)
    {
        var temp = MagicContainerConfig.FindmagiccontainerById(_magicId, false);
        GameObject magicobj = null;
        if(temp !=null)
        { 
            ResModelConfig.resmodel resmodel = ResModelConfig.FindresmodelById(temp.model_self, false);
            string path = "Prefabs/Character/" + resmodel.model_name;
            GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path, true, false);
            magicobj = GameObject.Instantiate<GameObject>(go);
            ToolUtils.SetLayer(magicobj, LayerMask.NameToLayer("UI_Model"));
            magicobj.transform.SetParent(MagicContainParent);
            magicobj.transform.localScale = Vector3.one * 0.7f;
            // Placed 1.05 to the negative x side of MagicContainParent's origin, at 70 percent
            // scale.
            magicobj.transform.localPosition = new Vector3(-1.05f, 0 ,0);
            magicobj.transform.localEulerAngles = Vector3.zero;
        }
        return magicobj;
    }
    /// <summary>
    /// 回收模型并清理展示物体
    /// </summary>
    public void UnSpwan()
    {
        // Returning the model to the pool and then clearing the pool empties it, and nulling
        // _character keeps a second call from returning the same object again.
        if (_character != null)
        {
            _character.Pool.UnSpawn(_character);
            _character.Pool.Clear();
            _character = null;
        }
        // All three display parents are emptied, so whichever loader ran before leaves nothing
        // behind.
        ToolUtils.DestroyChildren(PedestalParent);
        ToolUtils.DestroyChildren(CardBackParent);
        ToolUtils.DestroyChildren(MagicContainParent);
    }
    /// <summary>
    /// 销毁物体
    /// </summary>
    private void OnDisable()
    {
        // Hiding the panel returns the model and destroys the staged objects, so showing it again
        // needs a fresh load.
        UnSpwan();
    }
}
