/*
 * Immutable data for one explanation callout: a local position, a direction, the text and whether
 * text or a picture is shown. The constructor sets these once, and CardExpainGridItem reads them
 * through getter-only properties.
 */
using UnityEngine;
using UnityEngine.UI;
public class CardExplainItem
{
    private Vector3 _vec;

    private CardExplainPosType _posType;

    private string _content;

    private ExplainShowType _showType;

    public CardExplainItem(Vector3 _vec, CardExplainPosType _posType, string _content,ExplainShowType _showType = ExplainShowType.TextType)
    {
        this._vec = _vec;
        this._posType = _posType;
        this._content = _content;
        this._showType = _showType;
    }

    public Vector3 Vec
    {
        get
        {
            return _vec;
        }
    }

    public CardExplainPosType PosType
    {
        get
        {
            return _posType;
        }
    }

    public string Content
    {
        get
        {
            return _content;
        }
    }

    public ExplainShowType ShowType
    {
        get
        {
            return _showType;
        }
    }
}
