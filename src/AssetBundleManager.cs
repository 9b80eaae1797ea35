/*
 * Caches Unity AssetBundles in memory, keyed by URL plus version. The coroutine
 * downloadAssetBundle fills the cache, getAssetBundle only reads from it, and Unload unloads a
 * bundle and drops its entry. A separate list of url/version/picname records is read lazily from
 * an XML text file through abteList, and GetABbyPicName searches that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 包管理流程记录.
/// 1.每次申请包的时候,查看原來包是否存在.
/// 2.a.如果存在这个包，查看包的版本，和现在要申请的包的版本是否一致，
/// 如果不一致，释放这个包，重新申请一个包.数据相应更新.
/// 如果一致的话，就直接引用，这样.
/// b.如果不存在这个包的话，就直接申请这个新包.
/// c．如果这个包的版本是-1，就直接申请这个包.不需要比较.
/// 释放包：比较整体引用  和关联片引用 .如果都没有关联的 就进行销毁.
/// </summary>
public static class AssetBundleManager
{
  /// <summary>
  /// Each entry holds the live bundle for one URL and version pair. Entries are added only by
  /// downloadAssetBundle and removed only by Unload.
  /// </summary>
  public  static Dictionary<string, AssetBundleAssist> dictAssetBundleRefs;
  private static List<AssetBundleRef_bravadex> _abList = null;
    private static object lockojb = new object();
  static AssetBundleManager()
    {
        dictAssetBundleRefs = new Dictionary<string, AssetBundleAssist>();
  }

    public static AssetBundle getAssetBundle(string url, int version)
  {
        // The key is the URL text with the version digits appended, so "pics/a" at version 3
        // becomes "pics/a3". This method never downloads, so a bundle that has not been fetched
        // yet gives null.
        string keyName = url + version.ToString();
        AssetBundleAssist abTmp;
      if (  dictAssetBundleRefs.TryGetValue(keyName, out abTmp))
      {
          return abTmp.assetBundle;
      }
      return null;
  }

    public static System.Collections.IEnumerator downloadAssetBundle(string url, int version)
  {
        lock (lockojb)
        {
            string keyName = url + version.ToString();
            // A key already in the cache makes the coroutine yield once and end without a request.
            if (dictAssetBundleRefs.ContainsKey(keyName))
            {
                yield return null;
            }
            else
            {
                // The using block disposes the WWW once the bundle reference has been copied into
                // the cache entry.
                using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
                {
                    // Yielding the WWW suspends the coroutine until the download or cache load
                    // finishes.
                    yield return www;

                    try
                    {
                        #region //下载失败
                        if (www.error != null)
                        {
                            Debug.LogWarning(www.error + ":www.error  : " + url);

                        }
                        #endregion
                        #region //下载成功
                        else
                        {

                            AssetBundleAssist abRef = new AssetBundleAssist(url, version);
                            abRef.assetBundle = www.assetBundle;
                            // The key is checked again because the coroutine was suspended during
                            // the download and another run may have cached the same key. In that
                            // case the newer bundle is unloaded with false, so objects already
                            // loaded from it stay alive.
                            if (!dictAssetBundleRefs.ContainsKey(keyName))
                            {
                                dictAssetBundleRefs.Add(keyName, abRef);
                            }
                            else
                            {
                                abRef.assetBundle.Unload(false);
                            }
                        }

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        ErrorRecord.Record(ex, " 201306281423 ");
                    }
                }
            }
        }
    }

    public static void Unload(string url, int version, bool allObjects)
    {
        lock (lockojb)
        {
            string keyName = url + version.ToString();
            AssetBundleAssist abRef;

            // An unknown key does nothing. Passing true for allObjects also destroys the objects
            // that were loaded from the bundle.
            if (dictAssetBundleRefs.TryGetValue(keyName, out abRef))
            {
                abRef.assetBundle.Unload(allObjects);
                abRef.assetBundle = null;
                dictAssetBundleRefs.Remove(keyName);
            }
        }
    }
    public static List<AssetBundleRef_bravadex> abteList
    {
        get
        {
            // The file is parsed only once. While its text is empty, each call returns a fresh
            // empty list and _abList stays null, so the next call reads the file again.
            if (_abList == null)
            {
                string xmlString = MyPersistentData.ReadFile("assetbundleref10001.txt");
                if (xmlString == string.Empty)
                {
                    return new List<AssetBundleRef_bravadex>();
                }
                // XmlSerializer maps the public fields of AssetBundleRef_bravadex to XML elements,
                // so the file has to use those field names.
                _abList = (List<AssetBundleRef_bravadex>)new System.Xml.Serialization.XmlSerializer(typeof(List<AssetBundleRef_bravadex>)).Deserialize(new System.IO.StringReader(xmlString));
            }
            return _abList;
        }
    }

    /// <summary>
    /// 直接删除保存的列表文件
    /// </summary>
    public static void SaveOnece(List<AssetBundleRef_bravadex> _aList)
    {
        if (_aList == null)
        {
            return;
        }

        // The argument only decides whether the file is deleted; its contents are never read, and
        // the cached _abList stays as it was loaded.
        MyPersistentData.DeleteFile("assetbundleref10001.txt");
    }

    //从列表中获取地址
    public static AssetBundleRef_bravadex GetABbyPicName(string name)
    {
        // Reading abteList here triggers the lazy load. The first record whose picname matches
        // exactly is returned, or null if none match.
        foreach (var item in abteList)
        {
            if (item.picname == name)
            {
                return item;
            }
        }
        return null;
    }
}
/// <summary>
/// 自已数据保存类
/// </summary>
public class AssetBundleRef_bravadex
{
    public int version;
    public string url;
    public string picname;
    /// <summary>
    /// XmlSerializer needs this parameterless constructor to build records during deserialization.
    /// </summary>
    public AssetBundleRef_bravadex() { }
    public AssetBundleRef_bravadex(string strUrlIn, int intVersionIn, string _picname)
    {
        url = strUrlIn;
        version = intVersionIn;
        picname = _picname;
    }
}
/// <summary>
/// 数据类型分成两个类 一个用于程序内部处理 一个用于序列化 和反序列化
/// </summary>
public class AssetBundleAssist
{
    public AssetBundle assetBundle;
    public int version;
    public string url;
    public string picname;
    public AssetBundleAssist(string strUrlIn, int intVersionIn)
    {
        url = strUrlIn;
        version = intVersionIn;
    }
}
