using UnityEngine;
using UnityEngine.UI;

public class TestCCC : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Requires a Text component on the same object; sets a fixed two-line sample string.
        GetComponent<Text>().text = "此位置可以处理很多东西噢噢噢噢噢噢噢噢哦哦哦\n额外若翁人22222222222222222222无色若翁肉肉erwer";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
