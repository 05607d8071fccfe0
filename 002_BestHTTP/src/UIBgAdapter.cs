/*
 * Stretches a background Image horizontally so it covers screens wider than the art's original
 * aspect. Awake finds the image, Init records its original pixel size once and sets it to Sliced,
 * and Cal derives the width from the current screen. In the editor Cal also runs every frame, so
 * Game-view resizes show at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBgAdapter : MonoBehaviour
{
	public Image BgImage;
	// 宽度缩放的比例系数
	private float _n = 0;
	// 屏幕宽度缩放在当前分辨率下的比例
	private float _result = 0;
	// 美术资源（背景图资源）的原始适配分辨率下的高度
	private float _oldHeight;

	private float _oldWidth;
	private RectTransform _rectTransform;

	public bool InvailSmallToAdapter;
	public bool IgnoreHeight;

	// Use this for initialization
    private void Awake()
	{
		if (BgImage == null)
		{
			BgImage = GetComponent<Image>();
		}
		// Neither the field nor this object has an Image, so the first Image below this object is
		// used, inactive ones included.
		if (BgImage == null)
		{
			Image[] images = GetComponentsInChildren<Image>(true);
			if (null != images && images.Length > 0)
			{
				BgImage = images[0];
			}
		}
		Init();
    }

	public void Init()
	{
		if (BgImage == null)
		{
			return;
		}
		_rectTransform = BgImage.GetComponent<RectTransform>();
		BgImage.transform.localScale = Vector3.one;
		_oldHeight = BgImage.GetPixelAdjustedRect().height;
		_oldWidth = BgImage.GetPixelAdjustedRect().width;
		BgImage.type = Image.Type.Sliced;
		Cal();
	}

	private void Cal()
	{
		if (BgImage == null)
		{
			return;
		}
		// Example: art of 1280x720 on a 2400x1080 screen gives _n = 1.5 and _result = 2400 / 1.5 /
		// 1280 = 1.25, so the width becomes 1600. On 1920x1080, _result is 1 and the width stays
		// 1280, so the image is never narrowed below its original width.
		_n = Screen.height / _oldHeight;
		
		if (IgnoreHeight)
		{
	        _result = Screen.width / _n / _oldWidth;
		}
		else
		{
			_result = Screen.width / _n / _oldWidth;
		}
		if (_result > 1)
		{
			_rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _result * _oldWidth);
		}
		else
		{
			_rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _oldWidth);
		}
	}

    private void Update()
    {
		if (Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.LinuxEditor)
		{
	        Cal();
		}
    }
}
