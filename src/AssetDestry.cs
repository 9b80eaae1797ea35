using UnityEngine;
using System.Collections;
/// <summary>
/// 大图片一使用完毕就立刻销毁 避免内存浪费
/// </summary>
public class AssetDestry : MonoBehaviour {
    public string texname;
    float waitTime = 0.3f;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// This releases the texture named by texname and then clears the name, so a second disable, or
    /// an empty name, does nothing.
    /// </summary>
    void OnDisable()
    {
        if (texname == string.Empty)
        {
            return;
        }
        HttpHelp.Unload(texname);
        texname = string.Empty;
    }

    /// <summary>
    /// 慢慢销毁自己
    /// </summary>
    /// <returns></returns>
    private IEnumerator DestryMyself()
    {
        
        yield return new WaitForSeconds(waitTime);
        HttpHelp.Unload(texname);
    }
}
