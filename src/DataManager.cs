/*
 * Keeps in-memory key-value data at three scopes: one global table that lasts the whole run, and
 * two per-scene tables, scene data and user data, keyed by scene name and dropped when that scene
 * unloads. A static field initializer creates the single instance. Its constructor subscribes to
 * scene load and unload events and seeds tables for the scene active at that moment. Save methods
 * create a missing table for the active scene, but Get, Remove, Clear and Contains index it
 * directly. DataManagerShortcuts stores transform snapshots and per-object values in the active
 * scene's user table under hash-code keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 这里存的所有的是，场景中所有的值 需要添加 = null
/// </summary>
public class DataManager
{
    private static readonly DataManager s_Instance = new DataManager();

    /// <summary>
    /// Scene events never clear these global values; only RemoveGlobleData and ClearGlobleData
    /// remove them.
    /// </summary>
    private Hashtable m_GlobleData;
    /// <summary>
    /// Both per-scene maps go from scene name to a Hashtable. Because they key on the name, two
    /// loaded scenes with the same name share one table.
    /// </summary>
    private Dictionary<object, Hashtable> m_SceneDataDictionary;
    private Dictionary<object, Hashtable> m_UserDataDictionary;

    #region 构造函数，获取实例方法
    private DataManager()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;

        m_GlobleData = new Hashtable();
        m_SceneDataDictionary = new Dictionary<object, Hashtable>();
        m_UserDataDictionary = new Dictionary<object, Hashtable>();

        // Seeds the active scene's tables, since its sceneLoaded event may have fired before the
        // instance existed.
        m_SceneDataDictionary[SceneManager.GetActiveScene().name] = new Hashtable();
        m_UserDataDictionary[SceneManager.GetActiveScene().name] = new Hashtable();
    }

    public static DataManager GetInstance()
    {
        return s_Instance;
    }

    public static DataManager instance
    {
        get
        {
            return s_Instance;
        }
    }

    #endregion 构造函数，获取实例方法

    #region 场景规划处理函数
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Additive loads get no tables here. Their data goes to whichever scene is active, and a
        // Save call creates that table on demand. Existing tables are kept, not reset.
        if(mode != LoadSceneMode.Additive)
        {
            if (!m_SceneDataDictionary.ContainsKey(scene.name))
            {
                m_SceneDataDictionary[scene.name] = new Hashtable();
            }

            if (!m_UserDataDictionary.ContainsKey(scene.name))
            {
                m_UserDataDictionary[scene.name] = new Hashtable();
            }
        }
    }

    private void OnSceneUnloaded(Scene scene)
    {
        // Both tables of the unloaded scene are cleared and removed, so all scene and user data
        // saved under its name is gone. While that name is active, Get, Remove, Clear or Contains
        // then throw KeyNotFoundException until a load or a Save creates a new table.
        if (m_SceneDataDictionary.ContainsKey(scene.name))
        {
            m_SceneDataDictionary[scene.name].Clear();
            m_SceneDataDictionary.Remove(scene.name);
        }

        if (m_UserDataDictionary.ContainsKey(scene.name))
        {
            m_UserDataDictionary[scene.name].Clear();
            m_UserDataDictionary.Remove(scene.name);
        }
    }
    #endregion 场景规划处理函数

    #region 全局数据存储、获取方法
    public void SaveGlobleData(object key, object value)
    {
        m_GlobleData[key] = value;
    }

    public object GetGlobleData(object key)
    {
        // Hashtable's indexer returns null for a missing key.
        return m_GlobleData[key];
    }

    public void RemoveGlobleData(object key)
    {
        m_GlobleData.Remove(key);
    }

    public void ClearGlobleData()
    {
        m_GlobleData.Clear();
    }

    public bool ContainsGlobleData(object key)
    {
        return m_GlobleData.ContainsKey(key);
    }
    #endregion 全局数据存储、获取方法

    #region 场景数据存储、获取方法
    public void SaveSceneData(object key, object value)
    {
        // Only the save paths create the active scene's table. The methods below assume it exists
        // and throw KeyNotFoundException otherwise.
        if (!m_SceneDataDictionary.ContainsKey(SceneManager.GetActiveScene().name))
        {
            m_SceneDataDictionary[SceneManager.GetActiveScene().name] = new Hashtable();
        }

        m_SceneDataDictionary[SceneManager.GetActiveScene().name][key] = value;
    }

    public object GetSceneData(object key)
    {
        // Returns null for a missing key when the scene's table exists.
        return m_SceneDataDictionary[SceneManager.GetActiveScene().name][key];
    }

    public void RemoveSceneData(object key)
    {
        m_SceneDataDictionary[SceneManager.GetActiveScene().name].Remove(key);
    }

    public void ClearSceneData()
    {
        m_SceneDataDictionary[SceneManager.GetActiveScene().name].Clear();
    }

    public bool ContainsSceneData(object key)
    {
        return m_SceneDataDictionary[SceneManager.GetActiveScene().name].ContainsKey(key);
    }
    #endregion 场景数据存储、获取方法

    #region 用户数据存储、获取方法
    public void SaveUserData(object key, object value)
    {
        // User data mirrors scene data in storage and lifetime but keeps a separate key space, and
        // it has no Clear method.
        if (!m_UserDataDictionary.ContainsKey(SceneManager.GetActiveScene().name))
        {
            m_UserDataDictionary[SceneManager.GetActiveScene().name] = new Hashtable();
        }

        m_UserDataDictionary[SceneManager.GetActiveScene().name][key] = value;
    }

    public object GetUserData(object key)
    {
        return m_UserDataDictionary[SceneManager.GetActiveScene().name][key];
    }

    public void RemoveUserData(object key)
    {
        m_UserDataDictionary[SceneManager.GetActiveScene().name].Remove(key);
    }

    public bool ContainsUserData(object key)
    {
        return m_UserDataDictionary[SceneManager.GetActiveScene().name].ContainsKey(key);
    }
    #endregion 用户数据存储、获取方法
}

/// <summary>
/// Keys are the object's hash code plus a fixed suffix, such as 12345[SavedLocalPosition], stored
/// in the active scene's user table. A snapshot can only be read while that scene is active, and it
/// is lost when the scene unloads.
/// </summary>
internal static class DataManagerShortcuts
{
    public static void SaveCurrentLocalPosition(this GameObject target)
    {
        DataManager.GetInstance().SaveUserData(target.GetHashCode() + "[SavedLocalPosition]", target.transform.localPosition);
    }

    public static Vector3 GetSavedLocalPositon(this GameObject target)
    {
        // Unboxing to Vector3 throws NullReferenceException if nothing was saved, so check
        // ContainsSavedLocalPositon first.
        return (Vector3)DataManager.GetInstance().GetUserData(target.GetHashCode() + "[SavedLocalPosition]");
    }

    public static void DeleteSavedLocalPositon(this GameObject target)
    {
        DataManager.GetInstance().RemoveUserData(target.GetHashCode() + "[SavedLocalPosition]");
    }

    public static bool ContainsSavedLocalPositon(this GameObject target)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedLocalPosition]");
    }

    public static void SaveCurrentPosition(this GameObject target)
    {
        // For a GameObject, target.gameObject is target itself, so this key matches the one
        // ContainsSavedPositon builds from target directly.
        DataManager.GetInstance().SaveUserData(target.gameObject.GetHashCode() + "[SavedPosition]", target.transform.position);
    }

    public static Vector3 GetSavedPositon(this GameObject target)
    {
        return (Vector3)DataManager.GetInstance().GetUserData(target.gameObject.GetHashCode() + "[SavedPosition]");
    }

    public static void DeleteSavedPositon(this GameObject target)
    {
        DataManager.GetInstance().RemoveUserData(target.gameObject.GetHashCode() + "[SavedPosition]");
    }

    public static bool ContainsSavedPositon(this GameObject target)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedPosition]");
    }

    public static void SaveCurrentLocalScale(this GameObject target)
    {
        DataManager.GetInstance().SaveUserData(target.gameObject.GetHashCode() + "[SavedLocalScale]", target.transform.localScale);
    }

    public static Vector3 GetSavedLocalScale(this GameObject target)
    {
        return (Vector3)DataManager.GetInstance().GetUserData(target.gameObject.GetHashCode() + "[SavedLocalScale]");
    }

    public static void DeleteSavedLocalScale(this GameObject target)
    {
        DataManager.GetInstance().RemoveUserData(target.gameObject.GetHashCode() + "[SavedLocalScale]");
    }

    public static bool ContainsSavedLocalScale(this GameObject target)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedLocalScale]");
    }

    public static void SaveCurrentLossyScale(this GameObject target)
    {
        DataManager.GetInstance().SaveUserData(target.gameObject.GetHashCode() + "[SavedLossyScale]", target.transform.lossyScale);
    }

    public static Vector3 GetSavedLossyScale(this GameObject target)
    {
        return (Vector3)DataManager.GetInstance().GetUserData(target.gameObject.GetHashCode() + "[SavedLossyScale]");
    }

    public static void DeleteSavedLossyScale(this GameObject target)
    {
        DataManager.GetInstance().RemoveUserData(target.gameObject.GetHashCode() + "[SavedLossyScale]");
    }

    public static bool ContainsSavedLossyScale(this GameObject target)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedLossyScale]");
    }

    public static void SaveCurrentLocalRotation(this GameObject target)
    {
        DataManager.GetInstance().SaveUserData(target.gameObject.GetHashCode() + "[SavedLocalRotation]", target.transform.localRotation);
    }

    public static Quaternion GetSavedLocalRotation(this GameObject target)
    {
        // Rotations are stored as Quaternions and unboxed on read, with the same missing-key rule
        // as positions.
        return (Quaternion)DataManager.GetInstance().GetUserData(target.gameObject.GetHashCode() + "[SavedLocalRotation]");
    }

    public static void DeleteSavedLocalRotation(this GameObject target)
    {
        DataManager.GetInstance().RemoveUserData(target.gameObject.GetHashCode() + "[SavedLocalRotation]");
    }

    public static bool ContainsSavedLocalRotation(this GameObject target)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedLocalRotation]");
    }

    public static void SaveCurrentRotation(this GameObject target)
    {
        DataManager.GetInstance().SaveUserData(target.gameObject.GetHashCode() + "[SavedRotation]", target.transform.rotation);
    }

    public static Quaternion GetSavedRotation(this GameObject target)
    {
        return (Quaternion)DataManager.GetInstance().GetUserData(target.gameObject.GetHashCode() + "[SavedRotation]");
    }

    public static void DeleteSavedRotation(this GameObject target)
    {
        DataManager.GetInstance().RemoveUserData(target.gameObject.GetHashCode() + "[SavedRotation]");
    }

    public static bool ContainsSavedRotation(this GameObject target)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedRotation]");
    }

    public static void SaveUserData(this Object target, object key, object value)
    {
        // Works for any UnityEngine.Object and appends the key as text: hash 12345 with key score
        // gives 12345[SavedUserData]score. Keys with equal ToString output therefore share an
        // entry, and a null key becomes an empty suffix.
        DataManager.GetInstance().SaveUserData(target.GetHashCode() + "[SavedUserData]" + key, value);
    }

    public static object GetUserData(this Object target, object key)
    {
        return DataManager.GetInstance().GetUserData(target.GetHashCode() + "[SavedUserData]" + key);
    }

    public static void RemoveUserData(this Object target, object key)
    {
        DataManager.GetInstance().RemoveUserData(target.GetHashCode() + "[SavedUserData]" + key);
    }

    public static bool ContainsUserData(this Object target, object key)
    {
        return DataManager.GetInstance().ContainsUserData(target.GetHashCode() + "[SavedUserData]" + key);
    }
}
