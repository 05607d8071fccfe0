/*
 * Static helpers shared by the game's UI and data code. They cover UI work (fly-text tweens,
 * color-point icons, prefab children, layers, tinting, image fitting) and parsing of config
 * strings split on '|' and '~'. They also handle base64 deck encoding and decoding, timestamp and
 * countdown text measured against ProxyLogin's server time, language-dependent paths and sprites,
 * card level-up checks, and file and HTTP upload utilities. All timestamp helpers count seconds
 * from the 1970 epoch converted to local time through GetTimeStamp, so Beoverdue, getSecond,
 * GetDay and IsDiscounting compare integers on that one base. Shared static state consists of the
 * parsing scratch fields and a lazily built FilterHelper; IsBlackWord depends on FilterWord
 * running first on the same instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using DG.Tweening;
using TMPro;
using NorlaLix;
using LitJson;
using BestHTTP;
using System.Linq;

public static class ToolUtils
{
    /// <summary>
    /// Date-only format used by IsSameDay, so two DateTimes match whenever year, month and day
    /// agree, whatever their time of day.
    /// </summary>
    private const string TIME_FORMAT1 = "yyyy-MM-dd";

    // 获得屏幕 缩放比例
    public static float GetScreenScaleValue()
    {
        // Ratio of the current screen height to a 720-pixel reference; a 1080-pixel-high screen
        // gives 1.5, the same factor AddCanvasScaler's height-matched scaler produces.
        return Screen.height / 720f;
    }

    //创建飞行文字
    public static TextMeshProUGUI CreateFlyText(Transform transform, string str)
    {
        // The loaded prefab is only a template; it is instantiated on the next line so the shared
        // asset itself is never renamed or edited.
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/FlyText");
        GameObject g = GameObject.Instantiate(obj) as GameObject;
        g.name = "FlyText";
        // worldPositionStays is false so the prefab keeps its local layout under the new parent
        // instead of holding its old world position.
        g.transform.SetParent(transform, false);
        TextMeshProUGUI t = g.GetComponent<TextMeshProUGUI>();
        // The text component is returned so the caller can restyle it or hand it to FlyTo.
        t.text = str;
        return t;
    }

    //飞行动画
    public static void FlyTo(Graphic graphic, Action ac = null, float flytime = 1)
    {

        RectTransform item = graphic.rectTransform as RectTransform;

        // The original color is kept so both fade tweens reuse its RGB and only alpha changes.
        Color oldColor = graphic.color;

        Color initColor = graphic.color;
        initColor.a = 0;
        // Starting fully transparent makes the first fade-in visible from zero.
        graphic.color = initColor;

        Sequence show = DOTween.Sequence();
        // Both move tweens read item.position.y now, when they are built, so their targets are
        // absolute: +50 for the first phase and +100 for the second, giving two 50-unit rises.
        Tweener tw1 = item.DOMoveY(item.position.y + 50, 0.5f);
        Tweener tw2 = item.DOMoveY(item.position.y + 100, 0.5f);
        Tweener twFadeIn = graphic.DOColor(new Color(oldColor.r, oldColor.g, oldColor.b, 1), 0.5f);
        Tweener twFadeOut = graphic.DOColor(new Color(oldColor.r, oldColor.g, oldColor.b, 0), 0.5f);
        // Timeline: 0–0.5 s rise and fade in together, hold for flytime seconds, then rise again
        // while fading out over 0.5 s; with the default flytime of 1 the whole sequence lasts 2
        // seconds.
        show.Append(tw1);
        show.Join(twFadeIn);
        show.AppendInterval(flytime);
        show.Append(tw2);
        show.Join(twFadeOut);
        // The graphic is not destroyed here, so the optional callback is the caller's hook for
        // cleanup once the sequence ends.
        if (ac != null)
        {
            show.OnComplete(delegate ()
            {
                ac();
            });
        }

    }

    // unicode转换中文
    public static string UnicodeToString(string text)
    {
        // Matches a literal backslash, 'u', then four word characters, such as the six-character
        // escape for U+4E2D inside the text.
        MatchCollection mc = Regex.Matches(text, @"\\u([\w]{4})");
        if (mc != null && mc.Count > 0)
        {
            foreach (Match ma in mc)
            {
                string key = ma.Value;
                // Drops the leading backslash and 'u', leaving the four hex digits.
                string hex = key.Substring(2);

                byte[] bts = new byte[2];
                // The first two hex digits form the high byte of the UTF-16 code unit and the last
                // two the low byte.
                int value1 = Convert.ToInt32(hex.Substring(0, 2), 16);
                int value2 = Convert.ToInt32(hex.Substring(2), 16);
                // Encoding.Unicode is little-endian UTF-16, so the low byte comes first: digits
                // "4e2d" give bts {0x2d, 0x4e}, which decodes to U+4E2D.
                bts[0] = (byte)value2;
                bts[1] = (byte)value1;
                // Replace swaps every occurrence of this escape at once; a later match of the same
                // escape then finds nothing left and changes nothing.
                text = text.Replace(key, Encoding.Unicode.GetString(bts));
            }
        }
        return text;
    }

    /// <summary>
    /// 将资源服卡组，在前端进行解码
    /// </summary>
    /// <param name="base64string"></param>
    /// <returns></returns>
    public static List<int> ToHexCardGroup(string base64string)
    {
        // Byte 0 is the header that the encoders set to 2; the loop starts at index 1 to skip it.
        byte[] bytes = Convert.FromBase64String(base64string);
        List<int> idList = new List<int>();
        string content = string.Empty;
        if (bytes != null)
        {
            // Each iteration reads one little-endian byte pair: the body advances i once and the
            // loop header once more.
            for (int i = 1; i < bytes.Length; i++)
            {
                // Parsing the byte's decimal text just yields the byte value as an int.
                var b1 = int.Parse(bytes[i].ToString());
                i = i + 1;
                var b2 = int.Parse(bytes[i].ToString());
                // Rebuilds the 16-bit value and drops its low 4 bits (the level field); bytes
                // 0x51, 0x00 give 0x0051 = 81, and 81 >> 4 = 5, the str_id the encoder stored.
                int cardId = (b2 << 8 | (b1 & 0xff)) >> 4;
                idList.Add(cardId);
            }
        }
        return idList;
    }

    /// <summary>
    /// 将资源服卡组，在前端进行解码
    /// </summary>
    /// <param name="base64string"></param>
    /// <returns></returns>
    public static List<Define.CardGroupIDAndLv> ToHexCardGroupAndLV(string base64string)
    {
        byte[] bytes = Convert.FromBase64String(base64string);
        List<Define.CardGroupIDAndLv> idList = new List<Define.CardGroupIDAndLv>();
        string content = string.Empty;
        if (bytes != null)
        {
            for (int i = 1; i < bytes.Length; i++)
            {
                // A fresh entry is created for every byte pair, so the result has one element per
                // encoded card.
                Define.CardGroupIDAndLv group = new Define.CardGroupIDAndLv();
                var b1 = int.Parse(bytes[i].ToString());
                i = i + 1;
                var b2 = int.Parse(bytes[i].ToString());
                // Same little-endian reassembly as ToHexCardGroup, but the low bits are kept this
                // time.
                int cardId = b2 << 8 | b1;
                // The upper 12 bits are the id and the low 4 bits the level, so levels range 0–15;
                // 0x0051 gives id 5 and lv 1.
                group.id = cardId >> 4;
                group.lv = cardId & 0xF;
                idList.Add(group);
            }
        }
        return idList;
    }

    public static string CardgroupUInt2string(List<uint> cardidList)
    {
        // Fixed 64-byte buffer: one header byte plus room for 31 two-byte entries; more encodable
        // cards than that run past the end of the array.
        byte[] bytes = new byte[64];
        // Header value 2 at index 0; both decoders skip this byte.
        bytes[0] = 2;
        int m = 1;
        for (int i = 0; i < cardidList.Count; i++)
        {
            int id = 0;
            // The stored value is the card's str_id from CardConfig, not the config id passed in.
            int str_id = CardConfig.FindcardById((int)cardidList[i]).str_id;
            // Cards whose str_id is zero or negative take no bytes at all, so the output can hold
            // fewer entries than the input list.
            if (str_id > 0)
            {
                // Shifts str_id into the upper 12 bits with level 1 in the low nibble: str_id 5
                // becomes 81, written as bytes 0x51 then 0x00.
                id = str_id << 4;
                id = id + 1;
                //id为真实id,从低端到高端存入2个字节中。
                bytes[m++] = (byte)(id & 0xff);
                bytes[m++] = (byte)(id >> 8);
            }
        }

        Debug.LogError(Convert.ToBase64String(bytes, 0, m));
        // Only the first m bytes are encoded, so an empty list gives the base64 of the single
        // header byte.
        return Convert.ToBase64String(bytes, 0, m);
    }

    /// <summary>
    /// Same encoding as CardgroupUInt2string for an int id list, minus the logging; the output
    /// decodes back to str_ids through ToHexCardGroup.
    /// </summary>
    public static string Cardgroup2string(List<int> cardidList)
    {
        byte[] bytes = new byte[64];
        bytes[0] = 2;
        int m = 1;
        for (int i = 0; i < cardidList.Count; i++)
        {
            int id = 0;
            int str_id = CardConfig.FindcardById(cardidList[i]).str_id;
            if (str_id > 0)
            {
                id = str_id << 4;
                id = id + 1;
                //id为真实id,从低端到高端存入2个字节中。
                bytes[m++] = (byte)(id & 0xff);
                bytes[m++] = (byte)(id >> 8);
            }
        }
        return Convert.ToBase64String(bytes, 0, m);
    }

    /// <summary>
    /// 深拷贝
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T DeepCopy<T>(T obj)
    {
        object retval;
        using (MemoryStream ms = new MemoryStream())
        {
            // An XmlSerializer round trip, so T must be XML-serializable (public type,
            // parameterless constructor); only public read/write members survive the copy.
            XmlSerializer xml = new XmlSerializer(typeof(T));
            xml.Serialize(ms, obj);
            // Rewinds the stream so deserialization reads from the start of what was just written.
            ms.Seek(0, SeekOrigin.Begin);
            retval = xml.Deserialize(ms);
            ms.Close();
        }
        return (T)retval;

    }

    /// <summary>
    /// Clone
    /// </summary>
    /// <param name="obj">源对象</param>
    /// <returns>克隆对象</returns>
    public static object Clone(object obj)
    {
        MemoryStream ms = new MemoryStream();
        // A BinaryFormatter round trip copies the whole object graph, private fields included, but
        // every type in it must be marked [Serializable] or Serialize throws.
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, obj);
        // Rewinds so Deserialize reads the bytes just written.
        ms.Position = 0;
        return bf.Deserialize(ms);
    }

    /// <summary>
    /// 获得文件MD5
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            // FileMode.Open throws if the file is missing; the catch below turns that into the
            // generic exception.
            FileStream file = new FileStream(fileName, FileMode.Open);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            file.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0;i < retVal.Length;i++)
            {
                // "x2" writes each of MD5's 16 bytes as two lower-case hex digits, giving a
                // 32-character string.
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // The new exception keeps only the original message, not its type or stack trace.
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

    /// <summary>
    /// 自适应屏幕(适配以1280x720为基准的UI)
    /// </summary>
    /// <param name="obj"></param>
    public static void AddCanvasScaler(GameObject obj)
    {
        // Reuses an existing CanvasScaler or adds one, so the call can repeat on the same object.
        CanvasScaler cs = obj.GetOnly<CanvasScaler>();
        cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        cs.referenceResolution = new Vector2(1280f, 720f);
        cs.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        // A match value of 1 scales purely by height: a 1920x1080 screen scales by 1080/720 = 1.5
        // whatever the width.
        cs.matchWidthOrHeight = 1f;
    }

    // 分割List
    public static List<List<T>> Split<T>(this List<T> list, int count)
    {
        // Splits into consecutive chunks of count items, the last possibly shorter: five items
        // with count 2 give [a,b],[c,d],[e]. A null list gives an empty result.
        List<List<T>> result = new List<List<T>>();
        if (list != null)
        {
            for (int i = 0, length = list.Count; i < length; i++)
            {
                // A new chunk starts at every multiple of count; count must be positive, since
                // zero makes the modulo throw DivideByZeroException.
                if (i % count == 0)
                {
                    result.Add(new List<T>());
                }
                result[result.Count - 1].Add(list[i]);

            }
        }
        return result;
    }

    //设置卡牌 色块
    public static void SetColorPoints(Image[] points, List<Card> cards)
    {
        if (points != null)
        {
            for (int i = 0, length = points.Length; i < length; i++)
            {
                // Hides every point first so icons from an earlier call never linger when fewer
                // colors are shown now.
                points[i].gameObject.SetActive(false);
            }
            if (cards != null && cards.Count > 0)
            {
                // GetColorType maps a color key to a count; each key fills that many consecutive
                // points, in the dictionary's enumeration order.
                Dictionary<int, int> colorTypeDict = CardUtil.GetColorType(cards);
                int iIndex = 0;
                foreach (KeyValuePair<int, int> colorType in colorTypeDict)
                {
                    for (int i = 0, length = colorType.Value; i < length; i++)
                    {
                        // Once every point is used the method returns, silently dropping any
                        // remaining colors.
                        if (iIndex < points.Length)
                        {
                            points[iIndex].gameObject.SetActive(true);
                            // The sprite name comes from the color key: key 3 loads "icon_color_3"
                            // from the Atlas_CardBoard atlas.
                            points[iIndex].sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", (int)colorType.Key));
                            iIndex++;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lists each color key once per unit of its count, each followed by '~': counts {2:2, 4:1}
    /// give "2~2~4~", with a trailing separator. Null or empty cards give an empty string.
    /// </summary>
    public static string SetColorstr(List<Card> cards)
    {
        string mString = string.Empty;
        if(cards != null && cards.Count > 0)
        {
            Dictionary<int, int> colorTypeDict = CardUtil.GetColorType(cards);
            foreach (KeyValuePair<int, int> colorType in colorTypeDict)
            {
                for (int i = 0, length = colorType.Value; i < length; i++)
                {
                    mString = mString + colorType.Key + "~";
                }
            }
        }
        return mString;
    }

    public static void SetColorPoints(Image[] points, Card card)
    {
        // A null card falls back to color 1 with a count of 0, which simply hides every point.
        int color = card != null ? card.colour : 1;
        int colorNum = card != null ? card.colourNumber : 0;
        ToolUtils.SetColorPoints(points, color, colorNum);
    }

    /// <summary>
    /// 设置色块
    /// </summary>
    /// <param name="points"></param>
    /// <param name="color"></param>
    /// <param name="colorNum"></param>
    public static void SetColorPoints(Image[] points, int color, int colorNum)
    {
        if (points != null)
        {
            for (int i = 0, length = points.Length; i < length; i++)
            {
                points[i].gameObject.SetActive(false);
            }
            // Shows the first colorNum points, all with the same color sprite; a count of zero or
            // less shows none, and counts beyond the array stop at its end.
            for (int i = 0, length = colorNum; i < length; i++)
            {
                if (i < points.Length)
                {
                    points[i].gameObject.SetActive(true);
                    points[i].sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", (int)color));
                }
                else
                {
                    break;
                }
            }
        }
    }

    public static List<int> SetColorPointsByInt(Image[] points, uint colorData)
    {
        List<int> colorList = new List<int>();
        // points must not be null, since its Length is read directly.
        if (points.Length != 0)
        {
            for (int i = 0; i < points.Length; i++)
            {
                points[i].gameObject.SetActive(false);
            }
            int iIndex = 0;
            Dictionary<int, int> dict = new Dictionary<int, int>();
            // colorData packs five 5-bit fields; field i starts at bit 5*i, with its low 2 bits a
            // count (0–3) and the next 3 bits a color type (0–7).
            for (int i = 0; i < 5; i++)
            {
                // For colorData 0x0D (binary 01101), field 0 gives count 13 & 3 = 1 and type (13 &
                // 0x1C) >> 2 = 3.
                int tempDate = (int)colorData >> (i * 5);
                int colorNum = tempDate & 0x3;
                int colorMask = tempDate & 0x1C;
                int colorType = colorMask >> 2;
                // Type 0 marks an empty field; if a type repeats, only its first count is kept.
                if (!dict.ContainsKey(colorType) && colorType != 0)
                {
                    dict.Add(colorType, colorNum);
                }

            }
            // The sort is by color type, and the loop below also walks types 1 to 5 in order, so
            // icons appear in ascending type order.
            Dictionary<int, int> dict1 = dict.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
            // Only types 1–5 are looked up, so packed types 6 and 7 are decoded but never shown.
            for (int i = 1; i <= 5; i++)
            {
                if (dict1.ContainsKey(i))
                {
                    for (int j = 0; j < dict1[i]; j++)
                    {
                        RENMERIODebuger.Log(iIndex, string.Empty);
                        // At most three points (indices 0–2) are filled. The break leaves only the
                        // inner loop, but later colors hit the same check, so nothing more is
                        // shown or added to colorList.
                        if (iIndex > 2)
                        {
                            break;
                        }
                        points[iIndex].gameObject.SetActive(true);
                        points[iIndex].sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", i));
                        iIndex++;
                        colorList.Add(i);
                    }
                }
            }

        }
        // One entry per icon actually shown, holding its color type in display order.
        return colorList;
    }

    /// <summary>
    /// 将奖励内容推入StringBuilder
    /// </summary>
    /// <param name="builder"></param>
    /// <param name="content"></param>
    public static void AppendAwardString(StringBuilder builder, string content)
    {
        // Empty content is skipped; otherwise items are joined with '|': "", "1~2", then "3~4"
        // yield "1~2|3~4", the grouping GetSplitStringToInt parses.
        if (!string.IsNullOrEmpty(content))
        {
            if (builder.Length > 0) builder.Append('|');
            builder.Append(content);
        }
    }

    /// <summary>
    /// 处理非法字符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Escaping(this string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            // Turns the two-character sequence backslash plus 'n' stored in config text into a
            // real newline; null or empty input comes back unchanged.
            str = str.Replace("\\n", "\n");
        }

        return str;
    }

    /// <summary>
    /// 将配置表中格式为xxx~xxx的字符串转化为int
    /// </summary>
    private static List<List<int>> _tempLst = null;
    /// <summary>
    /// GetSplitStringToString assigns a new list to this field on each call and returns it, so each
    /// caller keeps its own list; the field only points at the latest one.
    /// </summary>
    private static List<List<string>> _tempLstStr = null;
    /// <summary>
    /// Holds the '~' pieces of the '|' segment being parsed; both grouped parsing methods overwrite
    /// it.
    /// </summary>
    private static string[] _tempStrArray = null;
    /// <summary>
    /// Out target for every int.TryParse in the parsers. A failed parse writes 0 into it, so
    /// non-numeric pieces become 0.
    /// </summary>
    private static int _tempInt = 0;

    /// <summary>
    /// 将配置表格式转为为int
    /// </summary>
    public static int ConvertToInt(this string str)
    {
        // Takes the first number of the first '|' group: "7~3|9" gives 7. An empty string parses
        // as a single 0 piece and so returns 0.
        List<int> resultLst = GetFirstSplitStringToInt(str);
        if (resultLst == null || resultLst.Count <= 0)
        {
            RENMERIODebuger.LogError("尝试转化int失败, string:" + str);
            return -1;
        }
        return resultLst[0];
    }

    /// <summary>
    /// 将配置表格式转为List
    /// </summary>
    public static List<int> GetFirstSplitStringToInt(string str)
    {
        // Returns only the first '|' group: "1~2|3" gives [1, 2].
        List<List<int>> resultLst = GetSplitStringToInt(str);

        if (resultLst == null || resultLst.Count <= 0)
        {
            RENMERIODebuger.LogError("尝试转化List<int>失败,string:" + str);
            return null;
        }
        return resultLst[0];
    }

    /// <summary>
    /// 将配置表格式转为List<List>
    /// 
    /// 常用：任务，随机礼包，宝箱等
    /// 
    /// 前面取|分割字符串，用~分割部分转为int
    /// </summary>
    public static List<List<int>> GetSplitStringToInt(string str)
    {
        // A new outer list on each call, so results returned earlier are not overwritten by later
        // calls.
        _tempLst = new List<List<int>>();
        // A null string throws here. Split always yields at least one element, so an empty string
        // still produces one group.
        string[] falgStr = str.Split('|');
        if (falgStr != null && falgStr.Length > 0)
        {
            for (int i = 0; i < falgStr.Length; i++)
            {
                List<int> temList = new List<int>();
                // Each '|' segment becomes one inner list: "1~100|2~50" gives [[1,100],[2,50]].
                _tempStrArray = falgStr[i].Split('~');

                if (_tempStrArray != null && _tempStrArray.Length > 0)
                {
                    for (int j = 0; j < _tempStrArray.Length; j++)
                    {
                        // The TryParse result is ignored, so "a~5" yields [0, 5]; leading or
                        // trailing whitespace around a number still parses.
                        int.TryParse(_tempStrArray[j], out _tempInt);
                        temList.Add(_tempInt);
                    }
                }
                _tempLst.Add(temList);
            }
        }
        return _tempLst;
    }

    /// <summary>
    /// 将任何格式带有"|" "~"格式的字符串都转化为int型List
    /// </summary>
    public static List<int> GetSplitStrToInt(this string str)
    {
        // Flattens every group into one list: "1~100|2~50" gives [1, 100, 2, 50]. Bad pieces
        // become 0 through the shared _tempInt.
        List<int> intList = new List<int>();
        string[] resultList = null;
        string[] falgStr = str.Split('|');
        if (falgStr != null && falgStr.Length > 0)
        {
            for (int i = 0; i < falgStr.Length; i++)
            {
                resultList = falgStr[i].Split('~');
                for (int j = 0; j < resultList.Length; j++)
                {
                    int.TryParse(resultList[j], out _tempInt);
                    intList.Add(_tempInt);
                }
            }
        }
        return intList;
    }

    public static List<int> ConvertStrToInt(string str)
    {
        // Splits only on '~' and uses int.Parse, so unlike the TryParse-based parsers a piece such
        // as "1|2" throws FormatException. Null or empty input returns an empty list.
        List<int> intList = new List<int>();
        if (!string.IsNullOrEmpty(str))
        {
            string[] strArray = str.Split('~');
            if (strArray != null && strArray.Length > 0)
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    int result = int.Parse(strArray[i]);
                    intList.Add(result);
                }
            }
        }
        return intList;
    }

    /// <summary>
    /// 将资源配置表格式转为List<List>
    /// 
    /// 从前到后取|  再取~分割字符串
    /// </summary>
    public static List<List<string>> GetSplitStringToString(string str)
    {
        // Same grouping as GetSplitStringToInt, but pieces stay strings: "a~b|c" gives
        // [["a","b"],["c"]]. Empty pieces are kept as "".
        _tempLstStr = new List<List<string>>();
        string[] falgStr = str.Split('|');
        if (falgStr != null && falgStr.Length > 0)
        {
            for (int i = 0; i < falgStr.Length; i++)
            {
                List<string> temList = new List<string>();
                _tempStrArray = falgStr[i].Split('~');

                if (_tempStrArray != null && _tempStrArray.Length > 0)
                {
                    for (int j = 0; j < _tempStrArray.Length; j++)
                    {
                        temList.Add(_tempStrArray[j]);
                    }
                }
                _tempLstStr.Add(temList);
            }
        }
        return _tempLstStr;
    }

    /// <summary>
    /// 深度设置相同节点下的所有子节点layer
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layer"></param>
    public static void SetLayer(this GameObject go, int layer)
    {
        // Sets this object and then recurses depth-first through every child, active or not.
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

    public static void SetLayer(this GameObject go, int sourceLayer, int toLayer)
    {
        if (null == go) { return; }

        // Passing true includes inactive children. Only objects currently on sourceLayer change,
        // and the root counts too, since GetComponentsInChildren includes it.
        var trans = go.GetComponentsInChildren<Transform>(true);
        foreach (var tran in trans)
        {
            if (tran.gameObject.layer == sourceLayer)
                tran.gameObject.layer = toLayer;
        }
    }

    /// <summary>
    /// 将预制件实例化到【相同节点下的所有子节点，所有预制件】
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        // The instance is created at scene root and then reparented and reset; with a null parent
        // it stays at root with the prefab's own transform.
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            SetParentAndReset(t, parent.transform);
        }
        return go;
    }

    /// <summary>
    /// 设置父节点并重置值([0, 0, 0], [0, 0, 0, 1], [1, 1, 1])
    /// </summary>
    /// <param name="t"></param>
    /// <param name="parent"></param>
    public static void SetParentAndReset(this Transform t, Transform parent)
    {
        if (t != null)
        {
            // SetParent keeps world position by default, but position, rotation and scale are
            // overwritten right after, so only the parent link carries over.
            t.SetParent(parent);
            // A RectTransform is zeroed through anchoredPosition3D so it sits exactly on its
            // anchors; a plain Transform uses localPosition.
            if (t is RectTransform)
            {
                ((RectTransform)t).anchoredPosition3D = Vector3.zero;
            }
            else
            {
                t.localPosition = Vector3.zero;
            }
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 将预制件实例化到【相同节点下的所有子节点，所有预制件】
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public static T AddChild<T>(this GameObject parent, GameObject prefab, bool active = true) where T : Component
    {
        GameObject go = parent.AddChild(prefab);
        // The active state is applied before the lookup. The result is null when the prefab has no
        // component of type T.
        go.SetActive(active);
        return go.GetComponent<T>();
    }

    /// <summary>
    /// 获取或添加组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public static T GetOnly<T>(this GameObject go) where T : Component
    {
        T add = null;
        if (go != null)
        {
            // Returns the existing component and adds one only when it is missing; a null
            // GameObject returns null.
            add = go.GetComponent<T>();
            if (add == null)
            {
                add = go.AddComponent<T>();
            }
        }
        return add;
    }

    public static void DestroyChildren(this Transform t)
    {
        if (t == null) return;
        bool isPlay = Application.isPlaying;

        // The loop always takes child 0 and relies on each pass removing it. In play mode Destroy
        // is deferred to the end of the frame, so the child is first detached to drop childCount
        // at once; otherwise the loop would not end.
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);

            if (isPlay)
            {
                child.SetParent(null);
                GameObject.Destroy(child.gameObject);
            }
            else
            {
                // Outside play mode Destroy is not allowed, and DestroyImmediate removes the child
                // at once, which also lowers childCount.
                GameObject.DestroyImmediate(child.gameObject);
            }
        }
    }

    /// <summary>
    /// 销毁自身
    /// </summary>
    /// <param name="go"></param>
    public static void DestroyMyself(this GameObject go)
    {
        if (go == null) return;
        bool isPlay = Application.isPlaying;

        if (isPlay)
        {
            // Detaching first removes the object from its parent's children immediately, even
            // though Destroy only takes effect at frame end.
            go.transform.SetParent(null);
            GameObject.Destroy(go);
        }
        else
        {
            GameObject.DestroyImmediate(go);
        }
    }

    public static U CreateItem<U, T>(this GameObject parent, T data, string name = "") where U : UIItemBase<T>
    {
        U item = null;
        if (string.IsNullOrEmpty(name))
        {
            // The prefab name defaults to the component's class name, so "Prefabs/UI/Item/" plus
            // that name must exist as a resource.
            name = typeof(U).Name;
        }
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + name);
        if (obj == null)
        {
            RENMERIODebuger.LogError("没有预制件：" + name);
            return null;
        }
        // AddChild<U> instantiates, reparents, resets the transform, activates the object and
        // returns the component.
        item = parent.AddChild<U>(obj);
        if (item != null)
        {
            // SetData from UIItemBase<T> runs only after the item is parented and active, and is
            // skipped if the prefab lacks U.
            item.SetData(data);
        }

        return item;
    }

    /// <summary>
    /// Same loading and parenting as the data overload, but no SetData call; filling the item is
    /// left to the caller.
    /// </summary>
    public static U CreateItem<U>(this GameObject parent, string name = "") where U : MonoBehaviour
    {
        U item = null;
        if (string.IsNullOrEmpty(name))
        {
            name = typeof(U).Name;
        }
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + name);
        if (obj == null)
        {
            RENMERIODebuger.LogError("没有预制件：" + name);
            return null;
        }
        item = parent.AddChild<U>(obj);

        return item;
    }

    /// <summary>
    /// 设置是否接受射线检测 按钮脚本
    /// </summary>
    /// <param name="go"></param>
    /// <param name="state"></param>
    public static void SetRaycastTarget(GameObject go, bool state)
    {
        if (go == null) return;
        // Without includeInactive, graphics on inactive objects are skipped and keep their
        // previous raycast setting.
        Graphic[] all = go.GetComponentsInChildren<Graphic>();
        foreach (Graphic g in all)
        {
            g.raycastTarget = state;
        }
    }

    /// <summary>
    /// 遍历后代，依次改变颜色，ignoreText：true 文本内容颜色不变，ignoreAlpha：保持原alpha值不变
    /// </summary>
    /// <param name="go"></param>
    /// <param name="color"></param>
    /// <param name="ignoreText"></param>
    /// <param name="ignoreAlpha"></param>
    public static void SetColor(GameObject go, Color color, bool ignoreText = true, bool ignoreAlpha = false, float duration = 0, Action callback = null)
    {
        // Counts tweens started so far; only the first one carries the OnComplete callback, so in
        // tweened mode the callback fires once per call.
        int count = 0;
        // Includes inactive graphics, so hidden parts are recolored too.
        Graphic[] gs = go.GetComponentsInChildren<Graphic>(true);
        foreach (Graphic g in gs)
        {
            // Graphics carrying an IgnoreColorChange component are skipped entirely.
            if (g.GetComponent<IgnoreColorChange>() != null) continue;
            if (g is Text || g is TextMeshProUGUI)
            {
                // With ignoreText set, text keeps its own RGB and takes only the target alpha.
                if (ignoreText)
                {
                    Color textColor = g.color;
                    textColor.a = color.a;
                    if (duration == 0)
                    {
                        // In instant mode the callback runs once per recolored graphic, so three
                        // graphics mean three calls; with no matching graphics it never runs.
                        g.color = textColor;
                        if (callback != null)
                        {
                            callback();
                        }
                    }
                    else
                    {
                        // Killing this graphic's running tweens stops an older color tween from
                        // fighting the new one.
                        g.DOKill();
                        if (count == 0)
                        {
                            g.DOColor(textColor, duration).OnComplete(delegate ()
                            {
                                if (callback != null)
                                {
                                    callback();
                                }
                            }
                            );
                        }
                        else
                        {
                            g.DOColor(textColor, duration);
                        }
                        count++;

                    }


                    // Skips the generic branch; when ignoreText is false, text falls through and
                    // takes the full color.
                    continue;
                }

            }
            if (duration == 0)
            {
                // ignoreAlpha keeps each graphic's own alpha while replacing its RGB.
                g.color = new Color(color.r, color.g, color.b, ignoreAlpha ? g.color.a : color.a);
                if (callback != null) callback();
            }
            else
            {

                g.DOKill();
                if (count == 0)
                {
                    g.DOColor(new Color(color.r, color.g, color.b, ignoreAlpha ? g.color.a : color.a), duration).OnComplete(delegate ()
                    {
                        if (callback != null) callback();
                    }
                     );
                }
                else
                {
                    g.DOColor(new Color(color.r, color.g, color.b, ignoreAlpha ? g.color.a : color.a), duration);
                }
                count++;
            }


        }
    }

    /// <summary>
    /// 按图片原始大小等比缩
    /// </summary>
    /// <param name="image"></param>
    public static void SelfAdaption(this Image image)
    {
        if (image != null)
        {
            RectTransform rect = image.GetComponent<RectTransform>() as RectTransform;
            Vector2 size = rect.sizeDelta;
            // Fits the sprite inside the box the image currently has, keeping the sprite's aspect
            // ratio.
            image.SelfAdaption(size.x, size.y);
        }
    }


    /// <summary>
    /// 等比缩小图片到指定宽高内部
    /// </summary>
    /// <param name="image"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public static void SelfAdaption(this Image image, float width, float height)
    {
        if (image != null)
        {
            RectTransform rect = image.GetComponent<RectTransform>() as RectTransform;
            // SetNativeSize resets sizeDelta to the sprite's pixel size, so the ratios below are
            // taken from native dimensions.
            image.SetNativeSize();
            float ratioW = width / rect.sizeDelta.x;
            float ratioH = height / rect.sizeDelta.y;
            // The smaller ratio makes both sides fit. A 200x100 sprite in a 100x100 box gives
            // ratios 0.5 and 1, so the size becomes 100x50; boxes larger than the sprite scale it
            // up.
            float ratio = Mathf.Min(ratioW, ratioH);
            rect.sizeDelta *= ratio;

        }
    }

    public static Vector2 GetPivot(this Sprite sprite)
    {
        // Center pivot is the fallback when no sprite is given.
        Vector2 pv = new Vector2(0.5f, 0.5f);
        if (sprite != null)
        {
            float w = sprite.rect.width;
            float h = sprite.rect.height;
            Vector2 orignalPv = sprite.pivot;
            // Sprite.pivot is in pixels; dividing by the rect size normalizes it to 0–1, so a
            // pivot of (32, 0) on a 64x64 sprite gives (0.5, 0).
            pv = new Vector2(orignalPv.x / w, orignalPv.y / h);
        }
        return pv;
    }

    /// <summary>
    /// 得到层级
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static int GetPanelDistance(int index)
    {
        // Distance falls as index rises: index 0 gives 20 times PanelDistance, index 20 gives 0,
        // and higher indices go negative.
        return (20 - index) * UnitySingleton<UIRoot>.Instance.PanelDistance;
    }

    /// <summary>
    /// 验证网络错误ok
    /// </summary>
    /// <param name="errorCode"></param>
    /// <returns></returns>
    public static bool CheckSucess(uint errorCode)
    {
        return errorCode == 0;
    }

    /// <summary>
    /// 验证网络返回结果
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    public static bool CheckSucess(HTTPResponse response)
    {
        bool result = true;

        // Any body containing "html" counts as failure without parsing, which catches HTML error
        // pages returned instead of JSON.
        if (!(response.DataAsText.Contains("html")))
        {
            Debug.LogError(response.DataAsText);
            // The body must be JSON with an integer return_code; a missing key or non-JSON text
            // throws from LitJson.
            JsonData jsonData = JsonMapper.ToObject(response.DataAsText);
            int returnMsgCode = (int)jsonData["return_code"];

            if (returnMsgCode != 0)
            {
                Debug.LogError(response.DataAsText);
                result = false;
            }
        }
        else
        {
            Debug.LogError(response.DataAsText);
            result = false;
        }
        return result;
    }


    public static string getTime(string _time)
    {
        string timeSpan = _time;
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // _time is seconds since the epoch as text; appending seven zeros multiplies by 10^7,
        // turning seconds into 100-ns ticks, so "60" becomes 600000000 ticks, or 60 seconds.
        long value = long.Parse(timeSpan + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(value);
        DateTime dt_1 = dt.Add(toNow);
        DateTime dtNow = Singleton<ProxyLogin>.Instance.GetServerTime();


        // Both instants become TimeSpans of absolute ticks; Duration makes the gap positive, so
        // past and future times give the same text.
        TimeSpan nowBox = new System.TimeSpan(dtNow.Ticks);
        TimeSpan threeDayFrom = new System.TimeSpan(dt_1.Ticks);

        TimeSpan canUseTimeSpan = (nowBox.Subtract(threeDayFrom)).Duration();

        // A gap of 1 day 2 hours 30 minutes reads "1", Days, "2", Hours, "30", Minutes; seconds
        // are dropped.
        string difDay = canUseTimeSpan.Days.ToString() + TextUtil.Days
         + canUseTimeSpan.Hours.ToString() + TextUtil.Hours
         + canUseTimeSpan.Minutes.ToString() + TextUtil.Minutes;
        return difDay;
    }

    /// <summary>
    /// 时间戳计算
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    public static bool Beoverdue(int _time)
    {
        // Current server time in seconds on the same local-epoch base as every other timestamp
        // here.
        int curTimeStamp = GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime());
        // True while _time is now or still ahead of server time, false once it has passed.
        return _time >= curTimeStamp ? true : false;

    }

    public static string getSecond(int owntime)
    {
        string time = string.Empty;

        int curTimeStamp = GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime());

        // Timestamps already passed give an empty string.
        if (owntime < curTimeStamp)
        {
            return time;
        }

        // The gap is split by 60 into a quotient and a remainder; with second timestamps, 3725 s
        // left gives 62 and 5, formatted as "62：05" with the full-width colon.
        int hour = Mathf.Abs((owntime - curTimeStamp)) / 60;
        int minute = Mathf.Abs((owntime - curTimeStamp)) % 60;
        string mm;
        if (hour < 10)
        {
            mm = "0" + hour + "：";
        }
        else
        {
            mm = hour + "：";
        }
        string ss;
        if (minute < 10)
        {
            // The appended empty strings change nothing; the field is zero-padded to two digits.
            ss = "0" + minute + "" + "";
        }
        else
        {
            ss = minute + "" + "";
        }
        time = mm + ss;
        return time;
    }

    /// <summary>
    /// 得到多少天
    /// </summary>
    /// <param name="owntime"></param>
    /// <returns></returns>
    public static string GetDay(int owntime)
    {
        string time = string.Empty;

        int curTimeStamp = GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime());

        if (owntime < curTimeStamp)
        {
            return time;
        }
        // Whole days left, truncated: 1.9 days gives 1, shown as "01"; timestamps already passed
        // return "".
        int day = Mathf.Abs(owntime - curTimeStamp) / 86400;
        if (day < 10)
        {
            time = "0" + day;
        }
        else
        {
            time = day + "";
        }
        return time;
    }

    /// <summary>
    /// 把时间戳转换为00:00:00格式，可以转100+小时
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    public static string FormatDayTime(int totalSeconds)
    {
        // Hours are not capped at 24: 3725 gives "01:02:05" and 360000 gives "100:00:00".
        int hours = totalSeconds / (60 * 60);
        string hoursStr = hours < 10 ? "0" + hours : hours + "";
        int minutes = (totalSeconds - hours * 60 * 60) / 60;
        string minutesStr = minutes < 10 ? "0" + minutes : minutes + "";
        int seconds = (totalSeconds - hours * 60 * 60 - minutes * 60);
        string secondsStr = seconds < 10 ? "0" + seconds : seconds + "";
        return string.Format("{0}:{1}:{2}", hoursStr, minutesStr, secondsStr);
    }

    /// <summary>
    /// 最后上线时间
    /// </summary>
    /// <param name="owntime"></param>
    /// <returns></returns>
    public static string getOffLineTime(int owntime)
    {
        string time = TextUtil.Friend_On_line;
        DateTime curTime = Singleton<ProxyLogin>.Instance.GetServerTime();

        int curTimeStamp = GetTimeStamp(curTime);

        // A stored time of 0 means the friend is online now, so the online text is returned.
        if (owntime == 0)
        {
            return time;
        }

        // All three use the absolute gap, truncated; a 7200-second gap gives day 0 and hour 2, so
        // the hours-ago text is used with 2.
        int day = Mathf.Abs(owntime - curTimeStamp) / 86400;
        int hour = Mathf.Abs(owntime - curTimeStamp) / 3600;
        int minute = Mathf.Abs(owntime - curTimeStamp) / 60;

        // Over 30 days uses the fixed month-ago text; a gap under a minute still reads as one
        // minute ago.
        if (day > 30)
        {
            time = TextUtil.One_Month_Ago;
        }
        else if (day <= 30 && day >= 1)
        {

            time = string.Format(TextUtil.Daysago, day);

        }
        else if (day < 1 && hour > 0)
        {
            time = string.Format(TextUtil.Hoursago, hour);
        }
        else if (hour < 1 && minute > 0)
        {
            time = string.Format(TextUtil.Minutesago, minute);
        }
        else
        {
            time = string.Format(TextUtil.Minutesago, 1);
        }

        return time;
    }

    public static string GetRemainTime(TimeSpan span)
    {
        string remainTime = string.Empty;
        // Totals are used, not components, so 1 h 59 min shows as 1 hour, 90 s as 1 minute and 45
        // s as 45 seconds; negative spans fall to the seconds branch.
        int hours = (int)span.TotalHours;
        int minutes = (int)span.TotalMinutes;
        int seconds = (int)span.TotalSeconds;
        if (hours > 0)
        {
            remainTime = hours + TextUtil.Hours;
        }
        else if (minutes > 0)
        {
            remainTime = minutes + TextUtil.Minutes;
        }
        else
        {
            remainTime = seconds + TextUtil.Second;
        }
        return remainTime;
    }

    /// <summary>
    /// 判断是否为整数字符串
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsNumeric(string value)
    {
        // Requires one or more ASCII digits and nothing else: "007" passes, while "", "-1" and
        // "1.5" fail. A null value throws ArgumentNullException.
        string pattern = @"^[0-9]*[0-9][0-9]*$";
        bool isMatch = Regex.IsMatch(value, pattern);
        return isMatch;
    }

    /// <summary>
    /// Epoch base that each time helper converts with TimeZone.CurrentTimeZone.ToLocalTime before
    /// use, so every timestamp here shares that local-time base.
    /// </summary>
    private static DateTime START_TIME = new DateTime(1970, 1, 1, 0, 0, 0);//计时器1970开始

    /// <summary>
    /// 时间长度转为时间格式
    /// </summary>
    /// <param name="ticks"></param>
    /// <returns></returns>
    public static DateTime GetDateFromLong(long ticks)
    {
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(START_TIME);
        // The argument is added as milliseconds: 1500 gives 1.5 seconds after the epoch.
        dt = dt.AddMilliseconds(ticks);
        return dt;
    }

    public static DateTime GetDataTime(long span)
    {
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(START_TIME);
        // Same epoch as GetDateFromLong, but the argument is in seconds.
        DateTime govenTime = dt.AddSeconds(span);
        return govenTime;
    }

    /// <summary>
    /// 得到时间戳function .
    /// </summary>
    /// <returns>The time stamp.</returns>
    /// <param name="item">Item.</param>
    public static int GetTimeStamp(DateTime item)
    {
        DateTime zero = TimeZone.CurrentTimeZone.ToLocalTime(START_TIME);
        // Whole seconds since the local epoch, truncated toward zero and cast to int.
        int timeStamp = (int)(item - zero).TotalSeconds;
        return timeStamp;
    }

    /// <summary>
    /// 汉子要算两个字符的长度，只能计算成了西欧语言字符
    /// UTF8Encoding 允许计算总bit位长度 然后 长度为 ？的加一
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int getStringLength(string str)
    {
        // A null string throws here; an empty one returns 0.
        if (str.Equals(string.Empty))
        {
            return 0;
        }
        int strlen = 0;
        // Counts UTF-8 bytes plus one extra for each byte equal to 63 ('?'): "ab" gives 2, one CJK
        // character gives 3 and "a?" gives 3.
        UTF8Encoding strData = new UTF8Encoding();
        byte[] strBytes = strData.GetBytes(str);
        for (int i = 0; i <= strBytes.Length - 1; i++)
        {
            if (strBytes[i] == 63)
            {
                strlen++;
            }
            strlen++;
        }
        return strlen;
    }

    /// <summary>
    /// 是否是在同一天.
    /// </summary>
    /// <returns><c>true</c>, if same day was ised, <c>false</c> otherwise.</returns>
    /// <param name="day1">Day1.</param>
    /// <param name="day2">Day2.</param>
    public static bool IsSameDay(DateTime day1, DateTime day2)
    {
        // Compares calendar dates as formatted strings; neither value is converted to another time
        // zone, so both must already share a time basis.
        string q = day1.ToString(TIME_FORMAT1);
        string q1 = day2.ToString(TIME_FORMAT1);
        return q.Equals(q1);
    }
    /// <summary>
    /// 根据节点查找父级Canvas
    /// </summary>
    /// <param name="trans"></param>
    /// <returns></returns>
    public static Canvas GetCanvas(Transform trans)
    {
        Canvas canvas = null;
        if (trans == null) return null;
        // The search starts at trans itself, so the nearest Canvas wins, nested ones included;
        // null comes back when the root is passed without finding one.
        canvas = trans.GetComponent<Canvas>();
        if (canvas != null) return canvas;
        return GetCanvas(trans.parent);
    }

    /// <summary>
    /// 十进制转换为二进制，根据条件字符串前面补0
    /// </summary>
    /// <param name="shuzi"></param>
    /// <param name="weishu"></param>
    /// <returns></returns>
    public static string TransformationToStr(int shuzi, int weishu)
    {
        // Binary text left-padded with zeros to weishu digits: (5, 8) gives "00000101". Longer
        // results are not truncated, and negative numbers give their 32-bit two's-complement form.
        string basenumber = Convert.ToString(shuzi, 2);
        int number = basenumber.Length;
        for (int i = 0; i < weishu - number; i++)
        {
            basenumber = basenumber.Insert(0, "0");
        }
        return basenumber;
    }
    /// <summary>
    /// 时间距离现在的时间转换
    /// </summary>
    /// <param name="phptime"></param>
    /// <returns></returns>
    public static string PhpTimetransition(string phptime)
    {
        DateTime dtNow = Singleton<ProxyLogin>.Instance.GetServerTime();
        // Convert.ToDateTime parses with the current culture; text it cannot read throws
        // FormatException.
        DateTime dt = Convert.ToDateTime(phptime);
        double total = (dtNow - dt).TotalSeconds;
        string value = string.Empty;
        double subValue = 0;
        // Under a minute, including future times whose total is negative, reads as one minute ago.
        if (total < 60)
        {
            return string.Format(TextUtil.Minutesago, 1);
        }
        else if (total < 3600)
        {
            // Values are truncated: 150 s gives 2 minutes and 7200 s gives 2 hours.
            subValue = (total / 60);
            return string.Format(TextUtil.Minutesago, ((int)subValue));
        }
        else if (total < 3600 * 24)
        {
            subValue = (total / (3600));
            return string.Format(TextUtil.Hoursago, ((int)subValue));
        }
        else
        {
            subValue = (total / (3600 * 24));
            // Beyond 7 days the full date is shown; 3.5 days shows as 3 days ago.
            if (subValue > 7)
            {
                return dt.ToString("yyyy年MM月dd日");
            }
            else
            {
                return string.Format(TextUtil.Daysago, ((int)subValue));
            }
        }
    }

    /// <summary>
    /// 根据语言获取icon
    /// </summary>
    /// <param name="picName"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static Sprite SpriteByLanguage(string picName, int index = 1)
    {
        Sprite sprite = null;
        // Language 0, 1 and 2 each choose an atlas whose name ends in the index: language 1 with
        // index 2 uses "InstaWord-zh-tw_2". Any other value logs an error and returns null.
        if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
        {
            sprite = UIPathDefines.GetSpriteByPath("InstaWord-zh-cn_" + index.ToString(), picName);
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 1)
        {
            sprite = UIPathDefines.GetSpriteByPath("InstaWord-zh-tw_" + index.ToString(), picName);
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 2)
        {
            sprite = UIPathDefines.GetSpriteByPath("InstaWord-zh-en_" + index.ToString(), picName);
        }
        else
        {
            RENMERIODebuger.LogError("找不到该语言相对应的字体：");
        }
        return sprite;
    }
    /// <summary>
    /// 得到文件多语言路径
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string GetPathByLanguage(string path)
    {
        //文件格式 0简体 1繁体 2英文
        if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
        {
            // The subfolder is appended directly, so path should end with '/': "UI/" becomes
            // "UI/Simplified/". Unknown languages fall back to Simplified below.
            return path + "Simplified/";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 1)
        {
            return path + "Trandition/";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 2)
        {
            return path + "English/";
        }
        return path + "Simplified/";
    }
    /// <summary>
    /// 得到整个路径（包含文件）
    /// </summary>
    /// <param name="fullpath"></param>
    /// <returns></returns>
    public static string GetFullPathByLanguage(string fullpath)
    {
        // Expects exactly three '/'-separated parts and puts the language folder before the file:
        // "A/B/c.png" becomes "A/B/English/c.png". Fewer parts throw IndexOutOfRangeException, and
        // parts past the third are dropped.
        string[] result = fullpath.Split('/');
        //文件格式 0简体 1繁体 2英文
        if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
        {
            return string.Format("{0}/{1}/Simplified/{2}", result[0], result[1], result[2]);
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 1)
        {
            return string.Format("{0}/{1}/Trandition/{2}", result[0], result[1], result[2]);
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 2)
        {
            return string.Format("{0}/{1}/English/{2}", result[0], result[1], result[2]);
        }
        return string.Format("{0}/{1}/Simplified/{2}", result[0], result[1], result[2]);
    }

    /// <summary>
    /// 去掉过期的商品数据
    /// </summary>
    public static void FilterOverTimeDatas(List<ShopConfig.shop> _shopConfigs)
    {
        // Edits the passed list in place rather than returning a new one.
        DateTime curTime = Singleton<ProxyLogin>.Instance.GetServerTime();
        if (_shopConfigs != null && _shopConfigs.Count != 0)
        {
            DateTime timeOut;
            int length = _shopConfigs.Count;
            List<ShopConfig.shop> _tempList = new List<ShopConfig.shop>();
            for (int i = 0; i < length; i++)
            {
                // Entries with an empty out_time never expire.
                if (_shopConfigs[i].out_time != string.Empty)
                {
                    timeOut = Convert.ToDateTime(_shopConfigs[i].out_time);
                    // An entry is removed once server time reaches or passes its out_time.
                    if (DateTime.Compare(curTime, timeOut) >= 0)
                    {
                        _tempList.Add(_shopConfigs[i]);
                    }
                }
            }
            // Expired entries are gathered first and removed afterwards so the index loop above is
            // not disturbed by removals.
            for (int i = 0; i < _tempList.Count; i++)
            {
                _shopConfigs.Remove(_tempList[i]);
            }
        }
    }

    /// <summary>
    /// 输入框字符控制
    /// </summary>
    /// <param name="curStr"></param>
    /// <param name="MaxLength"></param>
    /// <param name="addedChar"></param>
    /// <returns></returns>
    public static char OnValidateChar(string curStr, int MaxLength, char addedChar)
    {
        //已经输入的字符>=设定的字符个数时，不管新输入的字符是什么，都返回\0，意味着不在输入框中显示
        if (CalculatePlaces(curStr) >= MaxLength)
        {
            // Returning '\0' tells Unity's InputField to drop the character. The check sees only
            // the existing text, so at 11 of 12 places a CJK character is still accepted, ending
            // at 14.
            return '\0';
        }
        //输入合法字符时返回输入的字符
        if (addedChar >= 0x4e00 && addedChar <= 0x9fa5)
            return addedChar;
        // With the CJK range check above it, only U+4E00–U+9FA5, ASCII letters and digits get
        // through; spaces, punctuation and other scripts are rejected.
        if (addedChar >= 'A' && addedChar <= 'Z')
            return addedChar;
        if (addedChar >= 'a' && addedChar <= 'z')
            return addedChar;
        if (addedChar >= '0' && addedChar <= '9')
            return addedChar;
        //除以上外输入其他字符不显示
        return '\0';
    }
    /// <summary>
    /// 获取字符串的字节数（计算长度）
    /// </summary>
    /// <param name="mString"></param>
    /// <returns></returns>
    public static int CalculatePlaces(string mString)
    {
        // CJK characters weigh 3, matching their UTF-8 size; U+0000–U+00FF weigh 1, and anything
        // else weighs 0. "ab" plus one CJK character gives 5.
        int length = 0;
        //toCharArray() 将字符串转换为char的数组
        foreach (var temp in mString.ToCharArray())
        {
            //是否为中文
            if (temp >= 0x4e00 && temp <= 0x9fa5)
            {
                length += 3;
            }
            else if (temp >= 0x0000 && temp <= 0x00FF)//判断是否为英文
            {
                length++;
            }
        }
        return length;
    }

    /// <summary>
    /// 根据截取的字符串 返回截取位置索引
    /// </summary>
    /// <param name="mString"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static int GetStrIndex(string mString, int length)
    {
        // Returns the index of the first character that pushes the weighted sum past length, which
        // is how many characters fit. For "ab", a CJK character, then "c" with length 4, the sums
        // run 1, 2, 5, so the result is 2; a string that fits entirely returns 0.
        int index = 0;
        int sum = 0;
        char[] chars = mString.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            //是否为中文
            var temp = chars[i];
            if (temp >= 0x4e00 && temp <= 0x9fa5)
            {
                sum += 3;
            }
            else if (temp >= 0x0000 && temp <= 0x00FF)//判断是否为英文
            {
                sum++;
            }

            if (sum > length)
            {
                index = i;
                break;
            }
        }
        return index;
    }


    /// <summary>
    /// 输入框字符控制
    /// </summary>
    /// <param name="inputField"></param>
    /// <param name="maxLength"></param>
    public static void ValidateInputChar(InputField inputField, int maxLength)
    {
        // Setting characterLimit to 0 turns off the InputField's plain character count, so the
        // weighted limit in OnValidateChar is the only one; the lambda captures maxLength.
        inputField.characterLimit = 0;
        inputField.onValidateInput = (string input, int charIndex, char addedChar) =>
        {
            return OnValidateChar(input, maxLength, addedChar);
        };
    }

    /// <summary>
    /// 放入用来计算等级的卡牌
    /// </summary>
    /// <param name="card">卡牌数据</param>
    public static int IsUpLevel(Card card)
    {
        // Cards with upgrade 0 keep their current level.
        if (card.card.upgrade == 0)
        {
            return card.Lv;
        }
        else
        {
            // Type 1 cards are checked first against their attack and HP tables; if that gives a
            // different level it wins, otherwise the effect tables decide.
            if (card.card.type == 1)
            {
                int result = HeroLevel(card);
                if (result != card.Lv)
                {
                    return result;
                }
                return EffectLevel(card);
            }
            return EffectLevel(card);
        }
    }

    private static int HeroLevel(Card _hero)
    {
        List<int> atkIdList = new List<int>();
        // Index 0 holds level 1 and index 9 level 10, so Lv must lie in 1–10 for the lookups
        // below.
        atkIdList.Add(_hero.heroAtt.atk_lv1);
        atkIdList.Add(_hero.heroAtt.atk_lv2);
        atkIdList.Add(_hero.heroAtt.atk_lv3);
        atkIdList.Add(_hero.heroAtt.atk_lv4);
        atkIdList.Add(_hero.heroAtt.atk_lv5);
        atkIdList.Add(_hero.heroAtt.atk_lv6);
        atkIdList.Add(_hero.heroAtt.atk_lv7);
        atkIdList.Add(_hero.heroAtt.atk_lv8);
        atkIdList.Add(_hero.heroAtt.atk_lv9);
        atkIdList.Add(_hero.heroAtt.atk_lv10);
        List<int> hpIdList = new List<int>();
        hpIdList.Add(_hero.heroAtt.hp_lv1);
        hpIdList.Add(_hero.heroAtt.hp_lv2);
        hpIdList.Add(_hero.heroAtt.hp_lv3);
        hpIdList.Add(_hero.heroAtt.hp_lv4);
        hpIdList.Add(_hero.heroAtt.hp_lv5);
        hpIdList.Add(_hero.heroAtt.hp_lv6);
        hpIdList.Add(_hero.heroAtt.hp_lv7);
        hpIdList.Add(_hero.heroAtt.hp_lv8);
        hpIdList.Add(_hero.heroAtt.hp_lv9);
        hpIdList.Add(_hero.heroAtt.hp_lv10);
        int atkLevel = _hero.Lv;
        // Scans forward from the current level for the first level whose value differs from the
        // current one. With Lv 3 and attack values 5, 5, 7 at levels 3–5, the result is 5; if
        // nothing differs it stays at Lv.
        for (int i = _hero.Lv - 1; i < atkIdList.Count; i++)
        {
            if (atkIdList[_hero.Lv - 1] != atkIdList[i])
            {
                atkLevel = i + 1;
                break;
            }
        }
        int hpLevel = _hero.Lv;
        for (int i = _hero.Lv - 1; i < hpIdList.Count; i++)
        {
            if (hpIdList[_hero.Lv - 1] != hpIdList[i])
            {
                hpLevel = i + 1;
                break;
            }
        }
        // If either stat never changes, the larger level (the stat that does change) is returned;
        // if both change, the earlier one is. Attack 5 with HP unchanged at 3 gives 5, while
        // attack 5 with HP 4 gives 4.
        if (atkLevel == _hero.Lv || hpLevel == _hero.Lv)
        {
            return atkLevel > hpLevel ? atkLevel : hpLevel;
        }
        else
        {
            return atkLevel > hpLevel ? hpLevel : atkLevel;
        }
    }

    private static int EffectLevel(Card _effect)
    {
        List<int> effVauleIdList = new List<int>();
        // Skill ids come from CardUtil for the card's current level.
        List<int> skillIdLsit = CardUtil.GetSkillIds(_effect.card, _effect.Lv);
        List<int> skillEffectIdList = new List<int>();
        int newLevel = _effect.Lv;
        // Level 10 is the last entry of the ten-value tables, so there is nothing further to scan.
        if(newLevel == 10)
        {
            return newLevel;
        }
        else
        {

            SkillConfig.skill skillConfig;
            SkillEffectConfig.skilleffect skillEffectConfig;
            for (int j = 0; j < skillIdLsit.Count; j++)
            {
                if (effVauleIdList != null)
                {
                    if (effVauleIdList.Count != 0)
                    {
                        effVauleIdList.Clear();
                    }
                }
                skillConfig = SkillConfig.FindskillById(skillIdLsit[j]);
                if (skillConfig != null)
                {
                    if (skillConfig.relevance_value != string.Empty)
                    {
                        // relevance_value holds one or several '~'-separated effect ids; int.Parse
                        // throws on any non-numeric piece.
                        if (skillConfig.relevance_value.Contains("~"))
                        {
                            string[] tempStr = skillConfig.relevance_value.Split('~');
                            for (int k = 0; k < tempStr.Length; k++)
                            {
                                skillEffectIdList.Add(int.Parse(tempStr[k]));
                            }
                        }
                        else
                        {
                            skillEffectIdList.Add(int.Parse(skillConfig.relevance_value));
                        }
                    }
                }
                // skillEffectIdList is never cleared, so ids from earlier skills pile up and the
                // whole list is scanned again for each later skill.
                if (skillEffectIdList.Count != 0)
                {
                    for (int i = 0; i < skillEffectIdList.Count; i++)
                    {
                        skillEffectConfig = SkillEffectConfig.FindskilleffectById(skillEffectIdList[i]);
                        if (skillEffectConfig != null)
                        {
                            //skillEffectConfig不为空时才返回升级
                            effVauleIdList.Clear();
                            effVauleIdList.Add(skillEffectConfig.eff_lv1);
                            effVauleIdList.Add(skillEffectConfig.eff_lv2);
                            effVauleIdList.Add(skillEffectConfig.eff_lv3);
                            effVauleIdList.Add(skillEffectConfig.eff_lv4);
                            effVauleIdList.Add(skillEffectConfig.eff_lv5);
                            effVauleIdList.Add(skillEffectConfig.eff_lv6);
                            effVauleIdList.Add(skillEffectConfig.eff_lv7);
                            effVauleIdList.Add(skillEffectConfig.eff_lv8);
                            effVauleIdList.Add(skillEffectConfig.eff_lv9);
                            effVauleIdList.Add(skillEffectConfig.eff_lv10);
                            // Looks for the first level after Lv whose effect value differs from
                            // the value at Lv.
                            for (int l = _effect.Lv - 1; l < effVauleIdList.Count; l++)
                            {
                                if (effVauleIdList[l] != effVauleIdList[_effect.Lv - 1])
                                {
                                    // The first change found sets newLevel; later ones replace it
                                    // only at a higher level, so the result is the highest
                                    // first-change level over all effects. Changes at levels 4 and
                                    // 6 with Lv 3 give 6; no change returns Lv.
                                    if (newLevel == _effect.Lv)
                                    {
                                        newLevel = l + 1;
                                    }
                                    else if (newLevel - 1 < l)
                                    {
                                        newLevel = l + 1;
                                    }
                                    break;
                                }

                            }
                        }
                    }
                }

            }
            return newLevel;
        }
    }

    /// <summary>
    /// 数字转汉字，后面转中文要重写这个方法，可以根据语言控制相应的转化
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static string NumberToChinese(int number)
    {
        string snumber = string.Empty;
        string n = number.ToString();
        // Maps the leading digit; 0 and any non-digit fall to the default zero character.
        switch (n.Substring(0, 1))
        {
            case "1":
                snumber = "一";
                break;
            case "2":
                snumber = "二";
                break;
            case "3":
                snumber = "三";
                break;
            case "4":
                snumber = "四";
                break;
            case "5":
                snumber = "五";
                break;
            case "6":
                snumber = "六";
                break;
            case "7":
                snumber = "七";
                break;
            case "8":
                snumber = "八";
                break;
            case "9":
                snumber = "九";
                break;
            default:
                snumber = "零";
                break;
        }
        if (n.Length > 1)
        {
            // The unit depends on digit count: 2 or 6 digits give 十, 3 or 7 give 百, 4 gives 千, 5
            // gives 万, and eight or more add none.
            switch (n.Length)
            {
                case 2:
                case 6:
                    snumber += "十";
                    break;
                case 3:
                case 7:
                    snumber += "百";
                    break;
                case 4:
                    snumber += "千";
                    break;
                case 5:
                    snumber += "万";
                    break;
                default:
                    break;
            }
            // Recurses on the remaining digits; int.Parse drops leading zeros, so 25 gives 二十五 and
            // 105 gives 一百 followed by 五.
            snumber += NumberToChinese(int.Parse(n.Substring(1, n.Length - 1)));
        }
        return snumber;
    }
    /// <summary>
    /// 判断该商品是否在打折
    /// </summary>
    /// <returns><c>true</c> if is discounting the specified _shop; otherwise, <c>false</c>.</returns>
    /// <param name="_shop">Shop.</param>
    public static bool IsDiscounting(ShopConfig.shop _shop)
    {

        bool value = false;

        // An empty start or end leaves that side open. Beoverdue(t) is true while t is still
        // ahead, so !Beoverdue(start) means the sale has begun and Beoverdue(end) means it has not
        // ended; with neither set the result is false.
        if (_shop.sale_start_time != string.Empty)
        {
            if (_shop.sale_end_time != string.Empty)
            {
                // A start of yesterday with an end of tomorrow gives true; both strings go through
                // Convert.ToDateTime and GetTimeStamp first.
                if (!Beoverdue(GetTimeStamp(Convert.ToDateTime(_shop.sale_start_time))) &&
                    Beoverdue(GetTimeStamp(Convert.ToDateTime(_shop.sale_end_time))))
                {
                    value = true;
                }
            }
            else
            {
                if (!Beoverdue(GetTimeStamp(Convert.ToDateTime(_shop.sale_start_time))))
                {
                    value = true;
                }
            }
        }
        else
        {
            if (_shop.sale_end_time != string.Empty)
            {
                if (Beoverdue(GetTimeStamp(Convert.ToDateTime(_shop.sale_end_time))))
                {
                    value = true;
                }
            }
        }
        return value;
    }

    /// <summary>
    /// 得到光耀之城称谓
    /// </summary>
    /// <param name="value">参与值</param>
    /// <param name="_color">色块类型</param>
    /// <returns></returns>
    public static string GetGloryName(int value, int _color)
    {
        Dictionary<int, GloryTitleConfig.glorytitle> gloryTitleDict = GloryTitleConfig.GetDict();
        string gloryStr = string.Empty;
        GloryTitleConfig.glorytitle tempValue = null;
        // Takes the first title whose inclusive lower_limit–upper_limit range holds value, in the
        // dictionary's enumeration order.
        foreach (var item in gloryTitleDict.Values)
        {
            if (value >= item.lower_limit && value <= item.upper_limit)
            {
                tempValue = item;
                break;
            }
        }
        // Out-of-range values fall back to key 1 when negative and to the key equal to the
        // dictionary's Count when above that entry's upper limit; either lookup throws
        // KeyNotFoundException if the key is absent.
        if (tempValue == null)
        {
            if (value < 0)
            {
                tempValue = gloryTitleDict[1];
            }
            if (value > gloryTitleDict[gloryTitleDict.Count].upper_limit)
            {
                tempValue = gloryTitleDict[gloryTitleDict.Count];
            }

        }
        if (tempValue != null)
        {
            // TextUtil picks the title text by language and color type.
            gloryStr = TextUtil.GetGloryTitleByLanguage(tempValue, _color);
        }
        return gloryStr;
    }

    /// <summary>
    /// 根据等级获得卡牌特效值拓展
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetValueByLevel(this SkillEffectConfig.skilleffect effect, int level)
    {
        int eff_Lv = 0;
        if (effect != null)
        {
            // Levels 1–10 map to eff_lv1 through eff_lv10; any other level, or a null effect, logs
            // an error and returns 0.
            switch (level)
            {
                case 1:
                    eff_Lv = effect.eff_lv1;
                    break;
                case 2:
                    eff_Lv = effect.eff_lv2;
                    break;
                case 3:
                    eff_Lv = effect.eff_lv3;
                    break;
                case 4:
                    eff_Lv = effect.eff_lv4;
                    break;
                case 5:
                    eff_Lv = effect.eff_lv5;
                    break;
                case 6:
                    eff_Lv = effect.eff_lv6;
                    break;
                case 7:
                    eff_Lv = effect.eff_lv7;
                    break;
                case 8:
                    eff_Lv = effect.eff_lv8;
                    break;
                case 9:
                    eff_Lv = effect.eff_lv9;
                    break;
                case 10:
                    eff_Lv = effect.eff_lv10;
                    break;
                default:
                    RENMERIODebuger.LogError("Don't find Effect Value By Level :" + level);
                    break;
            }
        }
        else
        {
            RENMERIODebuger.LogError("SkillEffectConfig.skilleffect is null");
        }

        return eff_Lv;
    }

    /// <summary>
    /// Built on the first FilterWord call and reused afterwards, so the word dictionary loads only
    /// once.
    /// </summary>
    private static FilterHelper _filter;
    /// <summary>
    /// 屏蔽字过滤
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    public static string FilterWord(string word)
    {
        if (_filter == null)
        {
            _filter = new FilterHelper();
            _filter.LoadDictionary();
        }
        _filter.SourctText = word;
        // Returns the text with blocked words masked by '*'.
        return _filter.Filter('*');
    }

    /// <summary>
    /// 是否屏蔽字
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    public static bool IsBlackWord(string word)
    {
        // Runs the filter for its side effect, then reads IllegalWords from the same shared
        // _filter, relying on FilterWord to have filled it for this word.
        ToolUtils.FilterWord(word);
        return _filter.IllegalWords.Count > 0;
    }

    /// <summary>
    /// 上传文件(主要wwwform 无法独立上传二进制的方法太少了，要自己实现)
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="path"></param>
    /// <param name="cdnpath"></param>
    public static void PostFile(string ip, string path, string cdnpath, OnRequestFinishedDelegate postFileFinish, string uid = "", string playerId = "")
    {
        string folderPath = string.Empty;
        string[] getFileName = path.Split('/');
        if (getFileName == null || getFileName.Length <= 0)
        {
            Debug.LogError("路径错误");
            return;
        }
        // The uploaded file's name is the last '/' segment of path.
        string fileName = getFileName[getFileName.Length - 1];
        // folderPath is cdnpath minus the file name and then minus the project root (dataPath
        // without "Assets"). With dataPath "/proj/Assets" and cdnpath "/proj/Res/a.png" this
        // leaves "Res/".
        folderPath = cdnpath.Replace(fileName, string.Empty);
        folderPath = folderPath.Replace(Application.dataPath.Replace("Assets", string.Empty), string.Empty);

        Debug.LogError("ip : " + ip);
        Debug.LogError("path : " + path);
        Debug.LogError("cdnpath : " + cdnpath);
        Debug.LogError("folderPath : " + folderPath);

        // A missing or empty file aborts after logging, and postFileFinish is then never called.
        if (!System.IO.File.Exists(path))
        {
            Debug.LogError("文件不存在, path : " + path);
            return;
        }
        byte[] bytes = System.IO.File.ReadAllBytes(path);
        if (bytes == null || bytes.Length == 0)
        {
            Debug.LogError("字节流为空");
            return;
        }

        // Multipart POST with form fields path, uid and player_id plus the file bytes under
        // "content"; BestHTTP calls postFileFinish when the request finishes.
        HTTPRequest hTTPRequest = new HTTPRequest(new Uri(ip), HTTPMethods.Post, postFileFinish);
        hTTPRequest.AddField("path", folderPath);
        hTTPRequest.AddField("uid", uid);
        hTTPRequest.AddField("player_id", playerId);
        hTTPRequest.AddBinaryData("content", bytes, fileName);
        hTTPRequest.Send();
    }


    /// <summary>
    /// 创建文本
    /// </summary>
    /// <param name="path"></param>
    /// <param name="content"></param>
    public static void CreateTxt(string path, string content)
    {
        if (File.Exists(path))
        {
            File.Delete(path); //如果之前已经存在文本则先将其删除，然后重新创建。
        }
        string[] getFileName = path.Split('/');
        if (getFileName == null || getFileName.Length <= 0)
        {
            return;
        }
        // The folder is path minus its last segment, created when it does not exist yet.
        string folderPath = path.Replace(getFileName[getFileName.Length - 1], string.Empty);
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        // The file was deleted above, so OpenOrCreate always starts a new file; WriteLine adds a
        // trailing newline.
        FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs);
        sw.WriteLine(content);
        // Closing the writer flushes its buffer before the underlying stream is closed.
        sw.Close();
        fs.Close();
    }

    /// <summary>
    /// 检查牌组是否全部为推荐卡牌
    /// </summary>
    /// <param name="_cards"></param>
    /// <returns></returns>
    public static bool IsRecommend(List<Card> _cards)
    {
        bool result = false;//默认为自己的卡牌
        // True as soon as any card has Uid 0; an empty list gives false, and a null list throws.
        foreach (var card in _cards)
        {
            if (card.Uid == 0)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    public static List<int> FindCardDateByStrID(List<int> StrID)
    {
        List<int> result = new List<int>();
        // Adds a config card's id once for each matching entry in StrID, so duplicates repeat it;
        // order follows the config dictionary, not StrID.
        foreach (var item in CardConfig.GetDict().Values)
        {
            for (int i = 0; i < StrID.Count; i++)
            {
                if (StrID[i] == item.str_id)
                {
                    result.Add(item.id);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 从卡牌列表中获取指定稀有度的卡牌
    /// </summary>
    /// <param name="_cards"></param>
    /// <param name="_cardGrade"></param>
    /// <returns></returns>
    public static List<Card> GetCardByGrade(List<Card> _cards, Define.CardGradeType _cardGrade)
    {
        List<Card> tempCards = new List<Card>();
        if (_cards != null && _cards.Count != 0)
        {
            foreach (var card in _cards)
            {
                // Compares the card's configured grade with the enum's int value.
                if (card.card.grade == (int)_cardGrade)
                {
                    tempCards.Add(card);
                }
            }
        }
        return tempCards;
    }
    /// <summary>
    /// 获得牌组卡牌ID
    /// </summary>
    /// <param name="_cardDeck"></param>
    /// <returns></returns>
    public static List<int> GetCardDeck(CardDeckConfig.carddeck _cardDeck)
    {
        List<int> _cardIds = new List<int>();
        if (_cardDeck != null)
        {
            // Collects the twenty slots in order and skips zero or negative ids; a null deck gives
            // an empty list.
            if (_cardDeck.card_id_1 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_1);
            }
            if (_cardDeck.card_id_2 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_2);
            }
            if (_cardDeck.card_id_3 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_3);
            }
            if (_cardDeck.card_id_4 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_4);
            }
            if (_cardDeck.card_id_5 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_5);
            }
            if (_cardDeck.card_id_6 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_6);
            }
            if (_cardDeck.card_id_7 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_7);
            }
            if (_cardDeck.card_id_8 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_8);
            }
            if (_cardDeck.card_id_9 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_9);
            }
            if (_cardDeck.card_id_10 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_10);
            }
            if (_cardDeck.card_id_11 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_11);
            }
            if (_cardDeck.card_id_12 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_12);
            }
            if (_cardDeck.card_id_13 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_13);
            }
            if (_cardDeck.card_id_14 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_14);
            }
            if (_cardDeck.card_id_15 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_15);
            }
            if (_cardDeck.card_id_16 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_16);
            }
            if (_cardDeck.card_id_17 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_17);
            }
            if (_cardDeck.card_id_18 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_18);
            }
            if (_cardDeck.card_id_19 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_19);
            }
            if (_cardDeck.card_id_20 > 0)
            {
                _cardIds.Add(_cardDeck.card_id_20);
            }
        }
        return _cardIds;
    }

    public static string GetMonthCard()
    {
        // Fixed product key string returned to callers.
        return "monthcard_1";
    }

    /// <summary>
    /// 抽卡消耗(额外功能卡牌自带)
    /// </summary>
    /// <returns></returns>
    public static List<int> GetPropID(List<Card> _cards)
    {
        List<int> tempPropIdData = new List<int>();
        // Prop id 1 always comes first in the result.
        tempPropIdData.Add(1);
        //额外功能卡牌自带消耗
        List<Card> thirdFuncCard = GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), Define.CardGradeType.Grade1);

        foreach (var card in _cards)
        {
            List<int> tempConvertValue = new List<int>();//处理多个额外功能卡功能
            // Only grade 1 cards that also appear in the current grade 1 break-card list add a
            // cost.
            if (card.card.grade == 1)
            {
                //在额外功能礼包里面 就是1级卡牌
                if (thirdFuncCard.Contains(card) == true)
                {
                    // Colour 1–5 picks the matching eat_item string; after ConvertStrToInt its
                    // first number is the prop id.
                    if (card.colour == 1)
                    {
                        tempConvertValue = ConvertStrToInt(card.cardGrade.eat_item1);
                    }
                    else if (card.colour == 2)
                    {
                        tempConvertValue = ConvertStrToInt(card.cardGrade.eat_item2);
                    }
                    else if (card.colour == 3)
                    {
                        tempConvertValue = ConvertStrToInt(card.cardGrade.eat_item3);
                    }
                    else if (card.colour == 4)
                    {
                        tempConvertValue = ConvertStrToInt(card.cardGrade.eat_item4);
                    }
                    else if (card.colour == 5)
                    {
                        tempConvertValue = ConvertStrToInt(card.cardGrade.eat_item5);
                    }
                    // Adds the id only when not already present, so the result holds no
                    // duplicates.
                    if (tempPropIdData.Contains(tempConvertValue[0]) == false)
                    {
                        tempPropIdData.Add(tempConvertValue[0]);
                    }
                }
            }
        }

        return tempPropIdData;

    }
    /// <summary>
    /// 获取光耀之城排名
    /// </summary>
    /// <param name="golryType"></param>
    /// <returns></returns>
    public static GolryType GetGlory(GolryType golryType)
    {
        GolryType type = GolryType.None;
        if (golryType == GolryType.AllColor)
        {
            // Honor values per color come from the rank sync message and must not be empty, since
            // element 0 is read first.
            List<int> honorIds = Singleton<ProxyRank>.Instance.SyncRankMsg.use_cards_honor;
            int max = honorIds[0];
            for (int i = 0, length = honorIds.Count; i < length; i++)
            {
                if (honorIds[i] > max)
                {
                    max = honorIds[i];
                }
            }
            // FindIndex returns the first maximum, so ties go to the lowest index; the enum value
            // is index + 1, so [3, 8, 8] gives index 1 and type 2.
            int index = honorIds.FindIndex(item => item.Equals(max));
            type = (GolryType)(index + 1);
        }
        else
        {
            // Any type other than AllColor is returned unchanged.
            type = golryType;
        }
        return type;
    }

    /// <summary>
    /// 判断是否限购
    /// </summary>
    /// <param name="shop"></param>
    /// <returns></returns>
    public static bool IsLimitBuy(ShopConfig.shop shop)
    {
        bool islimit = false;
        // True when any daily, weekly, monthly or total limit is positive.
        if (shop.daily_buy_limit > 0)
        {
            islimit = true;
        }
        else if (shop.week_buy_limit > 0)
        {
            islimit = true;
        }
        else if (shop.month_buy_limit > 0)
        {
            islimit = true;
        }
        else if (shop.buy_limit > 0)
        {
            islimit = true;
        }
        return islimit;
    }
    /// <summary>
    /// 获得道具类型
    /// </summary>
    /// <param name="shop"></param>
    /// <returns></returns>
    public static int GetPropType(ShopConfig.shop shop)
    {
        int type = 0;
        // subtype_id is a config string whose first number is the item id; an unknown item gives
        // type 0.
        ItemConfig.item itm = ItemConfig.FinditemById(ConvertToInt(shop.subtype_id));
        if (itm != null)
        {
            type = itm.type;
        }
        return type;
    }

    /// <summary>
    /// 是否是限购礼包
    /// </summary>
    /// <param name="shop"></param>
    /// <returns></returns>
    public static bool LimitBuyShopItem(ShopConfig.shop shop)
    {
        bool islimit = false;
        // Same test as IsLimitBuy, but a null shop returns false instead of throwing.
        if (shop != null)
        {
            if (shop.daily_buy_limit > 0)
            {
                islimit = true;
            }
            if (shop.week_buy_limit > 0)
            {
                islimit = true;
            }
            if (shop.month_buy_limit > 0)
            {
                islimit = true;
            }
            if (shop.buy_limit > 0)
            {
                islimit = true;
            }
        }
        return islimit;
    }

    /// <summary>
    /// 物品ID和数量
    /// </summary>
    /// <param name="itemvalue"></param>
    /// <returns></returns>
    public static List<ItemModel> GetItemModels(string itemvalue)
    {
        List<ItemModel> itemModelList = new List<ItemModel>();
        StringBuilder sb = new StringBuilder();
        // On an empty builder no '|' is prefixed, so the string passed on equals itemvalue, or ""
        // when that is null or empty.
        AppendAwardString(sb, itemvalue);
        itemModelList = ItemHelper.ConvertToItemModels(sb.ToString());
        return itemModelList;
    }

    /// <summary>
    /// 商品ID是否在有限期
    /// </summary>
    /// <param name="shopId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool ShopItemExpire(int shopId, int type = 11)
    {
        Dictionary<int, ItemConfig.item> itemData = ItemConfig.GetDict();
        foreach (ItemConfig.item key in itemData.Values)
        {
            // Scans items of the given type (default 11) whose parameter's first '~' piece equals
            // shopId.
            if (key.type == type)
            {
                if (!string.IsNullOrEmpty(key.parameter))
                {
                    var cardId = key.parameter.Split('~');
                    if (cardId.Length > 0 && int.Parse(cardId[0]) == shopId)
                    {
                        ShopConfig.shop cardItem = ShopHelper.GetShopConfig(key.id);
                        if (cardItem != null)
                        {
                            if (!string.IsNullOrEmpty(cardItem.out_time))
                            {
                                DateTime curTime = Singleton<ProxyLogin>.Instance.GetServerTime();
                                DateTime outTime = Convert.ToDateTime(cardItem.out_time);
                                // True only when server time is strictly past out_time and returns
                                // at the first such match; otherwise false.
                                if (DateTime.Compare(curTime, outTime) > 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Black apart from a blue channel of 1/255, one 8-bit step.
    /// </summary>
    public static Color UIGrayColor = new Color(0f, 0f, 0.003921569f);
    public static Color UIDarkColor = Color.grey;
    public static Color UIWhiteColor = Color.white;
}
