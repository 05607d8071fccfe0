/*
 * Shows one pooled 3D character inside a UI panel. LoadModel resolves a card's model id from its
 * current skin, and LoadModelByModelId hands any previous character back to its pool. It then
 * spawns the new one under TouchObj, gives TouchObj a TouchRotate and a fixed BoxCollider, and
 * points the shadow projector at it, either at once or after the model's born_delay. Init and
 * OnDestroy stop a pending shadow timer; an index of 0 means none is pending.
 */
using UnityEngine;
using NorlaLix;

/// <summary>
/// 3D模型专题呈现
/// </summary>
public class UIModelDisplay : UISinglePanel
{
	private CharacterBase _character;
	public CharacterBase Character { get { return _character; } }
	
	/// <summary>
	/// 触摸的对象
	/// </summary>
	public GameObject TouchObj;
	
	/// <summary>
	/// 影子的对象
	/// </summary>
	public DynamicShadowProjector.DrawTargetObject DrawTargetObject;

	/// <summary>
	/// Pool that spawns the characters shown here. UnSpawn also clears it, while Init and reloads
	/// only hand the current character back.
	/// </summary>
	private CharacterPool _characterPool = new CharacterPool();

	private int _drawTargetCallIndex = 0;

	public override void Init()
	{
		base.Init();
		// Without an assigned TouchObj, the panel itself becomes the model's parent and touch
		// target.
		if (TouchObj == null)
		{
			TouchObj = this.gameObject;
		}

		if (_character != null)
		{
			_character.Pool.UnSpawn(_character);
			_character = null;
		}

		if (0 != _drawTargetCallIndex)
		{
			TimerManager.Instance.Stop(_drawTargetCallIndex);
            _drawTargetCallIndex = 0;
		}
	}

	/// <summary>
	/// 加载模型
	/// </summary>
    /// <param name="cardId">卡牌的ID</param>
	/// <param name="modelScale">模型缩放</param>
	/// <param name="eulerAngle">旋转角度</param>
	public void LoadModel(int cardId, float modelScale = 1f, float eulerAngle = -25, CharacterType characterType =CharacterType.Summoner)
	{
		int modelId = 0;
		MSG.CardSkinsData cardSkinData = Singleton<ProxyCard>.Instance.GetCardSkinDataById(cardId);
		// A non-zero now_card_skin selects that skin's skin_model. A skin of 0, or no skin data at
		// all, falls back to the hero's own model_id.
		if (null != cardSkinData)
		{
			if (cardSkinData.now_card_skin == 0)
			{
				modelId = HeroConfig.FindheroById(cardId).model_id;
			}
			else
			{
				modelId = CardSkinConfig.FindcardskinById((int)cardSkinData.now_card_skin).skin_model;
			}
		}
		else
		{
			modelId = HeroConfig.FindheroById(cardId).model_id;
		}

        LoadModelByModelId(modelId, modelScale, eulerAngle, characterType);
	}

    /// <summary>
	/// 加载模型
	/// </summary>
    /// <param name="modelId">模型的ID</param>
	/// <param name="modelScale">模型缩放</param>
	/// <param name="eulerAngle">旋转角度</param>
    public void LoadModelByModelId(int modelId, float modelScale = 1f, float eulerAngle = -25, CharacterType characterType =CharacterType.Summoner)
	{
		// The tilt around X is applied to the panel, not to the model, so it carries over to later
		// loads.
		this.transform.localEulerAngles = new Vector3(eulerAngle, 0, 0);
		ResModelConfig.resmodel resModelConfig = ResModelConfig.FindresmodelById(modelId);
		// The old character is returned even when the new id has no config, which leaves the panel
		// empty.
		if (_character != null)
		{
            _character.Pool.UnSpawn(_character);
            _character = null;
		}
		if (resModelConfig != null)
		{
			CharacterBase character = _characterPool.Spawn(resModelConfig.model_name) as CharacterBase;
            CharacterUtilData characterUtilData = new CharacterUtilData();
            characterUtilData.ModelId = resModelConfig.id;
            characterUtilData.CharacterType = characterType;
			if (character != null)
			{
				ToolUtils.SetLayer(character.gameObject, LayerMask.NameToLayer("UI_Model"));
				character.OnInit(characterUtilData, _characterPool, false, true, true, true);
				character.transform.parent = TouchObj.transform;
				character.RootTrans.localEulerAngles = new Vector3(0, -180, 0);
				character.transform.localEulerAngles = Vector3.zero;

				TouchRotate touchRotate = TouchObj.GetComponent<TouchRotate>();
				if (touchRotate == null)
				{
					touchRotate = TouchObj.AddComponent<TouchRotate>();
				}
				// An existing TouchRotate is reused and re-initialised. TouchObj's rotation is
				// then zeroed, so rotation left over from an earlier model is cleared.
				touchRotate.Init(touchRotate.transform);
				touchRotate.transform.localEulerAngles = new Vector3(0, 0, 0);

				BoxCollider initBoxCollider = character.CharacterUtilData.AnimBoxCollider;
				BoxCollider boxCollider = TouchObj.GetComponent<BoxCollider>();
				if (boxCollider == null)
				{
					boxCollider = TouchObj.AddComponent<BoxCollider>();
				}
				// The collider uses a fixed centre and size whatever the model is.
				boxCollider.center = new Vector3(0, 0, 0);
				boxCollider.size = new Vector3(3.055f, 2.03f, 2.715f);

				character.transform.localPosition = new Vector3(0f, 0f, 0f);
				character.RootTrans.localEulerAngles = new Vector3(0f, -180f, 0f);
				// Uniform scale from modelScale; a value of 1 keeps the prefab's own size.
				character.transform.localScale = new Vector3(modelScale, modelScale, modelScale);
				_character = character;

				// 阴影挂载
                if (0 != _drawTargetCallIndex)
	            {
	               TimerManager.Instance.Stop(_drawTargetCallIndex);
                   _drawTargetCallIndex = 0;
	            }

                // A positive born_delay postpones attaching the shadow by that delay through
                // TimerManager; otherwise the shadow follows the model at once.
                if (null != _character.ResModel && _character.ResModel.born_delay > 0)
                {
                    TimerManager.Instance.Excute(_character.ResModel.born_delay, DrawTargetObj);
                }
                else
                {
					// 跟着模型立马画阴影
					DrawTargetObj();
                }
			}
		}
	}

	
    /// <summary>
	/// 画模型的阴影
	/// </summary>
	private void DrawTargetObj()
	{
		// Deactivating first means the projector object is switched off and back on each time a
		// target is set. It stays off when the Projector setting is disabled or no character is
		// loaded.
		if (null != DrawTargetObject)
            DrawTargetObject.gameObject.SetActive(false);

		if (null != DrawTargetObject && _character != null && GameConfig.Instance.Projector)
		{
			DrawTargetObject.gameObject.SetActive(true);
			DrawTargetObject.target = _character.RootTrans.transform;
		}
		else if (null != DrawTargetObject)
		{
			DrawTargetObject.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Besides returning the character, this clears the character's pool, unlike Init and
    /// LoadModelByModelId.
    /// </summary>
    public void UnSpawn()
	{
		if (_character != null)
		{
			_character.Pool.UnSpawn(_character);
			_character.Pool.Clear();
			_character = null;
		}
	}

    void OnDestroy()
	{
		if (0 != _drawTargetCallIndex)
			TimerManager.Instance.Stop(_drawTargetCallIndex);
        _drawTargetCallIndex = 0;
	}
}
