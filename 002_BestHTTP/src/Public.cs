/*
 * Standalone Unity UI helper components. They cover a DOTween colour fade on an Image or Text,
 * timed hiding, a locked world rotation, a vertical gradient mesh effect, language-dependent
 * sprites and fonts, non-breaking spaces and an FPS overlay. Each works alone on its own
 * GameObject.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Fades an Image, or a Text when there is no Image, between two colours. Play sets the start
/// colour and the tween begins on the next Update.
/// </summary>
public class ChangeColor : MonoBehaviour
{
	public Color StartColor;
	public Color EndColor;
	public float Delay;
	public float Duration;
	private Image _image;
	private Text _text;
	private bool _init;
	public bool PlayOnEnable = true;
	public int loop;
	private System.Action _callback;
	private bool _rewind;

	private void OnEnable()
	{
		if (PlayOnEnable)
		{
			Play(null, false);
		}
	}

	/// <summary>
	/// Image takes priority; Text is only looked up when no Image is present. With neither, nothing
	/// is animated.
	/// </summary>
	private void Awake()
	{
		_image = GetComponent<Image>();
		if (_image == null)
		{
			_text = GetComponent<Text>();
		}
	}

	private void Init()
	{
		if (_image != null)
		{
			_image.DOKill(false);
			if (loop != 0)
			{
				// A nonzero loop count yoyos and has no OnComplete, so looping fades never hide
				// the object or fire the callback.
				_image.DOColor(_rewind ? StartColor : EndColor, Duration).SetDelay(Delay).SetLoops(loop, LoopType.Yoyo);
			}
			else
			{
				_image.DOColor(_rewind ? StartColor : EndColor, Duration).SetDelay(Delay).OnComplete(Complete);
			}
		}
		else if (_text != null)
		{
			_text.DOKill(false);
			if (loop != 0)
			{
				_text.DOColor(_rewind ? StartColor : EndColor, Duration).SetDelay(Delay).SetLoops(loop, LoopType.Yoyo);
			}
			else
			{
				_text.DOColor(_rewind ? StartColor : EndColor, Duration).SetDelay(Delay).OnComplete(Complete);
			}
		}
	}

	/// <summary>
	/// With rewind, the colour jumps to EndColor and fades back to StartColor; otherwise it goes
	/// from StartColor to EndColor.
	/// </summary>
	public void Play(System.Action callback = null, bool rewind = false)
	{
		// Activation can run OnEnable and a nested Play(null, false). The fields are assigned
		// after it, so this call's callback and rewind are the ones kept.
		gameObject.SetActive(true);
		_init = true;
		_callback = callback;
		_rewind = rewind;
		if (_image != null)
		{
			_image.color = _rewind ? EndColor : StartColor;
		}
		else if (_text != null)
		{
			_text.color = _rewind ? EndColor : StartColor;
		}
	}

	/// <summary>
	/// Deferring the tween to Update lets Play be called before Awake or while the object is
	/// inactive; the start colour is set now and the tween is built once.
	/// </summary>
	private void Update()
	{
		if (_init)
		{
			Init();
			_init = false;
		}
	}

	private void Complete()
	{
		// The object is hidden before the callback runs, so the callback sees it inactive;
		// clearing it before the call keeps a one-shot callback from firing twice.
		gameObject.SetActive(false);
		if (_callback != null)
		{
			System.Action callback = _callback;
			_callback = null;
			callback();
		}
	}
}

/// <summary>
/// Hides its GameObject Delay seconds after each enable; the timer restarts on every OnEnable. A
/// Delay of 0 hides it on the first Update.
/// </summary>
public class DelayHide : MonoBehaviour
{
	private float _timing;
	public float Delay;

	private void OnEnable()
	{
		_timing = 0f;
	}

	private void Update()
	{
		_timing += UnityEngine.Time.deltaTime;
		if (_timing >= Delay)
		{
			gameObject.SetActive(false);
		}
	}
}

public class FixedRotation : MonoBehaviour
{
	private void OnEnable()
	{
	}

	/// <summary>
	/// Runs after Update-time movement, so the world rotation is reset to zero every frame whatever
	/// the parent does.
	/// </summary>
	private void LateUpdate()
	{
		transform.eulerAngles = Vector3.zero;
	}
}

public class FogDisplay : MonoBehaviour
{
	public bool Fog;

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}
}

public class GameObjMouseRotate : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}

[AddComponentMenu("UI/Effects/GradientText")]
public class GradientText : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;

	/// <summary>
	/// Reads the vertices as a triangle stream, recolours them, then rebuilds the mesh from the
	/// same list.
	/// </summary>
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
		{
			return;
		}

		List<UIVertex> vertexList = new List<UIVertex>();
		vh.GetUIVertexStream(vertexList);

		int count = vertexList.Count;

		ApplyGradient1(vertexList, 0, count);

		vh.Clear();
		vh.AddUIVertexTriangleStream(vertexList);
	}

	/*横向渐变*/
	private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
	{
		float bottomY = 0f;
		float topY = 0f;
		MonoBehaviour.print(end);

		for (int i = 0; i < end; i++)
		{
			UIVertex vertex = vertexList[i];
			float y = vertex.position.x;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}
		float uiElementHeight = topY - bottomY;
		for (int i = 0; i < end; i++)
		{
			UIVertex vertex = vertexList[i];
			vertex.color = Color32.Lerp(topColor, bottomColor, (vertex.position.x - bottomY) / uiElementHeight);
			vertexList[i] = vertex;
		}
	}

	/*纵向渐变*/
	private void ApplyGradient1(List<UIVertex> vertexList, int start, int end)
	{
		// Empty meshes are left as they are.
		if (end <= 0)
		{
			return;
		}
		float bottomY, topY;
		UIVertex vertex;
		vertex = vertexList[0];
		bottomY = vertex.position.y;
		vertex = vertexList[0];
		topY = vertex.position.y;
		// Min and max y are seeded from the first vertex so the range covers only real vertices.
		for (int i = 0; i < end; i++)
		{
			vertex = vertexList[i];
			float y = vertex.position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}
		float uiElementHeight = topY - bottomY;
		for (int i = 0; i < end; i++)
		{
			vertex = vertexList[i];
			// Colour is interpolated by relative height: bottomColor at the lowest y, topColor at
			// the highest. With y from -10 to 30, a vertex at y 10 gets t = 0.5.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
			vertexList[i] = vertex;
		}
	}
}

/// <summary>
/// Sets one Image's sprite for the current language, falling back to this object's Image when none
/// is assigned.
/// </summary>
public class MulLanguageImgScript : MonoBehaviour
{
	public ImgSpritePair ImgSpritePair;

	private void Start()
	{
		if (ImgSpritePair.Image == null)
		{
			ImgSpritePair.Image = GetComponent<Image>();
		}
		if (ImgSpritePair.Image != null)
		{
			ImgSpritePair.Image.sprite = ToolUtils.SpriteByLanguage(ImgSpritePair.SpriteName, 1);
		}
	}
}

public class MulLanguageImgsScript : MonoBehaviour
{
	public List<ImgSpritePair> ImgSpritePairs;

	/// <summary>
	/// Pairs with no Image are skipped; the rest get their language sprite at Start.
	/// </summary>
	private void Start()
	{
		int i;
		for (i = 0; i < ImgSpritePairs.Count; i++)
		{
			if (ImgSpritePairs[i].Image != null)
			{
				ImgSpritePairs[i].Image.sprite = ToolUtils.SpriteByLanguage(ImgSpritePairs[i].SpriteName, 1);
			}
		}
	}
}

/// <summary>
/// Serializable so the pairs can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class ImgSpritePair
{
	public Image Image;
	public string SpriteName;
}

[RequireComponent(typeof(Text))]
public class NonBreakingSpaceTextComponent : MonoBehaviour
{
	public static readonly string no_breaking_space = "\u00A0";

	protected Text text;

	/// <summary>
	/// Spaces in the initial text are replaced with U+00A0, so Text will not break lines at them.
	/// Text assigned later is not converted here.
	/// </summary>
	private void Awake()
	{
		text = GetComponent<Text>();
		text.RegisterDirtyVerticesCallback(OnTextChange);
		if (text.text.Contains(" "))
		{
			text.text = text.text.Replace(" ", no_breaking_space);
		}
	}

	public void OnTextChange()
	{
	}
}

/// <summary>
/// FPS overlay shown only while GameConfig.isShowFPS is on.
/// </summary>
public class ShowFPS_OnGUI : MonoBehaviour
{
	public float UpdateInterval = 0.5f;
	//缓存“最后间隔”
	private float _lastInterval;
	private int _frames;
	private float _fps;
	public Texture2D tex;
	private Camera _camera;
	private PostProcessingBehaviour postBehaviour;

	private void Awake()
	{
		// Caps the application at 30 frames per second as soon as this component awakes.
		Application.targetFrameRate = 30;
	}

	private void Start()
	{
		_frames = 0;
	}

	private void Update()
	{
		if (!GameConfig.Instance.isShowFPS)
		{
			return;
		}
		++_frames;
		// Frames are counted and averaged once per interval. For example, 15 frames over 0.5 s
		// gives 30 FPS.
		if (UnityEngine.Time.realtimeSinceStartup > _lastInterval + UpdateInterval)
		{
			_fps = _frames / (UnityEngine.Time.realtimeSinceStartup - _lastInterval);
			_frames = 0;
			_lastInterval = UnityEngine.Time.realtimeSinceStartup;
		}
	}

	private void OnGUI()
	{
		if (!GameConfig.Instance.isShowFPS)
		{
			return;
		}
		GUIStyle style = new GUIStyle();
		style.normal.background = null;
		style.normal.textColor = new Color(1f, 0.5f, 0f);
		style.fontSize = 40;
		// Drawn near the top centre, 40 pixels left of the screen midpoint.
		GUI.Label(new Rect(Screen.width / 2 - 40, 0f, 200f, 200f), "FPS: " + _fps.ToString("f2"), style);
	}
}

/// <summary>
/// Applies the current language's font to a Text, defaulting to this object's Text.
/// </summary>
public class TextFontByLanguage : MonoBehaviour
{
	public Text Text;

	private void Awake()
	{
		if (Text == null)
		{
			Text = transform.GetComponent<Text>();
		}
	}

	private void Start()
	{
		Singleton<LanguageResManager>.Instance.SetFont(Text);
	}
}

public class TextMeshProUGUIFontByLanguage : MonoBehaviour
{
	public TextMeshProUGUI TextProMesh;
	[Header("字体的类型")]
	public TextProFontType FontType = TextProFontType.Text;

	private void Awake()
	{
		if (TextProMesh == null)
		{
			TextProMesh = transform.GetComponent<TextMeshProUGUI>();
		}
	}

	/// <summary>
	/// FontType chooses between the normal text font asset and the button font asset.
	/// </summary>
	private void Start()
	{
		if (FontType == TextProFontType.Text)
		{
			Singleton<LanguageResManager>.Instance.SetFontAsset(TextProMesh);
		}
		else
		{
			Singleton<LanguageResManager>.Instance.SetBtnFontAsset(TextProMesh);
		}
	}
}
