/*
 * Static helpers for this game. They cover screen-fit math against a 1363 by 768 reference size,
 * lock checks that send a clicked item to a reward video or the store, and random picks with and
 * without repeats. They also save PNG, XML and binary files under Application.persistentDataPath
 * and pick sprite names and label text by language. Most methods stand alone: the random helpers
 * all go through RandomInt, and each persistent-file helper builds a path and hands it to a plain
 * file helper. SetCameraRect narrows camera viewports on wide screens, and ClipCaptureTexture
 * later reads Camera.main.rect to cut the matching black bars out of a screenshot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using UnityEngine;
using DG.Tweening;

using Object = UnityEngine.Object;
using Random = System.Random;

/// <summary>
/// 编写工具类方便自己或是协同等等
/// </summary>
public class CandyUtils : MonoBehaviour 
{
    //仅参考
    static private Vector3 origin = Vector3.zero;

    //解锁方式
    public enum LockType
    {
        /// <summary>
        /// GetLockType casts raw template values 0 to 2 straight onto these members.
        /// </summary>
        NONE=0,
        GETFREE=1,
        IAP=2,
    }

    //层级特定值 统一
    public enum SortOrderType
    {
        BG = 0,
        Game = 1000,
        GameUI = 2000,
        Tips = 3000,
        POPUPMENU = 7000,
        GAME_LOCK_LAYER = 8000,
        /// <summary>
        /// GetSortOrder returns these values as ints; this one is 8001, one above GAME_LOCK_LAYER,
        /// so it sorts over the lock layer.
        /// </summary>
        GAME_UNLOCK_PARTICLE = 8000+1,
        ADS_LAYER=10000,
        NextBtn = 10999,
        SNAPSHOT = 11000,
        HomeBtn = 11001,
        POPUP=12000,
    }
    //世界坐标的左上角
    static public Vector3 getOrigin()
    {
        // Using the larger ratio for both axes scales the 1363 by 768 area to cover the screen, so
        // one axis overflows. The origin is half of the hidden span on each axis, divided by 100.
        // For 1920x1080 the ratios are 1.4087 and 1.4063, the visible area is 1363 by 766.7, and
        // the origin is (0, 0.0067, 0). An exactly matching aspect gives zero, which is not cached
        // and is recomputed on every call.
        if(origin == Vector3.zero)
        {    
            float widthRate = UnityEngine.Screen.width / 1363.0F;
            float heightRate = UnityEngine.Screen.height / 768.0F;    

            widthRate = heightRate = Mathf.Max(widthRate, heightRate);
            origin = new Vector3((1363.0F - UnityEngine.Screen.width / widthRate) / 2.0F, (768.0F - UnityEngine.Screen.height / heightRate) / 2.0F, 0) / 100.0F;
        }

        return origin;
    }

    //返回对象是 新创建的对象(非预制体) 将会有销毁组件 播放结束之后进行销毁
    static public ParticleSystem ShowParticles(string name,GameObject parent,float destroyDelay=-1f, bool isSoundEffect = false)
    {
        ParticleSystem ps;
        // With a parent, the particle object is generated under it; otherwise it is placed at the
        // world origin. Either way Play starts the new instance at once.
        if (parent != null)
        {
            ps = AutoDestructParticleSystem.Generate(parent, name, false);
        }
        else
        {
            ps = AutoDestructParticleSystem.Generate(name, Vector3.zero);
        }

        ps.Play();

        // The sound key is the last path segment of name: "Particles/Star" plays "Effect:Star". A
        // name with no slash uses the whole name, since LastIndexOf returns -1.
        if (isSoundEffect)
        {
            string te = name.Substring(name.LastIndexOf('/') + 1);
            Common.PlaySoundEffect("Effect:" + te);
        }

        return ps;
    }

    #region 上锁，解锁，购买流程处理
    /// <summary>
    /// 当解锁条件是 改为观看视频的 则该皮肤将是可购买项目 且根据广告策略可能强制进行观看
    /// </summary>
    static public LockType GetLockType(string key)
    {
        int lockType = 0;

        // Common.IsGetFreeType1 decides which template column supplies the raw value.
        if (Common.IsGetFreeType1())
        {
            lockType = GetFreeTemplate.Tem(key).lockType;
        }
        else
        {
            lockType = GetFreeTemplate.Tem(key).lockType2;
        }

        // A raw 1 is first promoted to 2 (IAP), and then, when the new Android ad rule is on, any
        // 2 becomes 1 (GETFREE). So raw 1 yields IAP with the rule off and GETFREE with it on,
        // while raw 0 stays NONE.
        if (lockType == 1)
        {
            lockType = 2;
        }

        if (WJUtils.IsUseNewAndroidAdRule() && lockType == 2)
        {
            lockType = 1;
        }

        return (LockType)lockType;
    }

    //the clicked content may be skin or catalog
    //return a result whether the item is locked
    static public bool CheckItemLock(GameObject go)
    {
        // Items without a LockObject count as unlocked. A true result means the click was taken
        // over by a video, the store or a level lock.
        LockObject lockObject = go.GetComponent<LockObject>();
        if (lockObject == null)
            return false;


        // The state is read before SetItemOld runs, so the switch acts on the state the item had
        // when it was clicked.
        LockObject.State state = lockObject.mCurState;
        lockObject.SetItemOld();

        switch (state)
        {
            case LockObject.State.Unlock:
                return false;
            case LockObject.State.GetFree:
                WJUtils.PlayGetFreeRewardVideo(lockObject.GetFreeKey, true, null);
                return true;
            case LockObject.State.IapLock:
                //弹出购买
                Store.ShowMainStore(lockObject.IapKey);
                return true;
            case LockObject.State.LevelLock:
                return true;
            default:
                return false;
        }
    }
    #endregion 上锁


    // 从列表中返回随机物体
    static public T RandomList<T>(List<T> list)
    {
        // RandomInt's max is inclusive, hence Count - 1. An empty list yields default(T), which is
        // null for reference types, rather than an exception.
        if (list.Count != 0)
        {
            //返回随机下标在列表长度范围内
            int randNum = RandomInt(0, list.Count - 1);

            //返回下标对应的物体
            T t = list[randNum];

            return t;
        }
        return default(T);
    }

    /// <summary>
    /// The caller keeps the set of indices already returned across calls. Once every index has been
    /// used, RandomIntNotRepeat clears the set and a new round starts.
    /// </summary>
    static public T RandomListNotRepeat<T>(List<T> list, HashSet<int> set)
    {
        if (list.Count != 0)
        {
            //返回随机下标在列表长度范围内
            int randNum = RandomIntNotRepeat(0, list.Count - 1, set);

            //返回下标对应的物体
            T t = list[randNum];

            return t;
        }
        return default(T);
    }

    //随机返回一个范围内的数 距离正 或者 负
    static public int RandomIntOPP(int min, int max)
    {
        // A coin flip picks the sign: with min 3 and max 5 the result is one of -5 to -3 or 3 to
        // 5.
        int rand = RandomInt(0, 1);
        if (rand > 0)
            return RandomInt(min, max);
        else
            return -RandomInt(min, max);
    }

    /// <summary>
    /// Check-and-insert: returns true if value was already in the set; otherwise it adds value and
    /// returns false, so a false result has already recorded it.
    /// </summary>
    static private bool IsExit(HashSet<int> set, int value)
    {
        if (!set.Contains(value))
        {
            set.Add(value);
            return false;
        }
        else
            return true;
    }

    //随机返回一个范围内的数 不重复
    static public int RandomIntNotRepeat(int min, int max, HashSet<int> set)
    {
        // Counts the integers in the range inclusive, whatever the argument order: min 0 and max 2
        // give 3. When the set already holds that many, the round is complete and the set is
        // cleared so draws can start again.
        int length = Mathf.Max(min, max) - Mathf.Min(min, max) + 1;

        if (length == set.Count)
            set.Clear();

        int num = RandomInt(min, max);

        //循环得到不重复的数
        while (IsExit(set, num))
        {
            num = RandomInt(min, max);
        }

        return num;
    }

    static public HashSet<int> RandomIntNotRepeat(int min, int max)
    {
        HashSet<int> set = new HashSet<int>();
        int length = Mathf.Max(min, max) - Mathf.Min(min, max) + 1;
        // Each pass draws one unseen value. The set count never reaches length inside the loop, so
        // no clear happens and the set ends up holding every integer from min to max. The extra
        // Add does nothing for a value already present.
        for (int i = 0; i < length; i++)
        {
            int num = RandomIntNotRepeat(min,max,set);
            set.Add(num);
        }

        return set;
    }
    //随机概率 1/2
    static public bool Hit()
    {
        // RandomInt(0, 1) returns 0 or 1 with equal odds.
        var rand = RandomInt(0, 1);
        if (rand == 1)
        {
            return true;
        }

        return false;
    }

    static public int RandomInt(int min, int max)
    {
        // Each call builds a fresh Random seeded from four cryptographic bytes, so calls in quick
        // succession don't share a clock-based seed. Next excludes its upper bound, so max + 1
        // makes max inclusive.
        Random random = new Random(GetRandomSeed());
        return random.Next(min, max + 1);
    }

    static public void Reshuffle<T>(List<T> listtemp)
    {
        Random rand = new Random();

        int randIndex;
        T temp;
        for(int i=0;i<listtemp.Count;i++)
        {
            // Fisher-Yates from the back: pass i picks from the first Count - i slots and swaps
            // the pick into slot Count - 1 - i, which is then fixed. For three items, pass 0 picks
            // among 0 to 2 into slot 2, pass 1 picks among 0 to 1 into slot 1, and pass 2 leaves
            // slot 0.
            randIndex = rand.Next(0, listtemp.Count - i);
            temp = listtemp[randIndex];
            listtemp[randIndex] = listtemp[listtemp.Count - 1 - i];
            listtemp[listtemp.Count - 1 - i] = temp;
        }
    }

    static private int GetRandomSeed()
    {
        byte[] bytes = new byte[4];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        // The four bytes become any int, negative values included, which the Random constructor
        // accepts as a seed.
        return BitConverter.ToInt32(bytes, 0);
    }

    //////////////////////////////     屏蔽UI事件      //////////////////////////////
    //////////////////解决屏幕双击穿透，单击按钮又被穿透的情况
    //屏蔽UI事件
    static public void CancelCurrentTouch()
    {
        // Acts on UICamera.current and differs from EndCurrentTouch only in the first ProcessTouch
        // argument, which is true here.
        UICamera.current.ProcessTouch(true, true);
    }
    //允许响应UI事件
    static public void EndCurrentTouch()
    {
        UICamera.current.ProcessTouch(false, true);
    }

    //////////////////////////////保存图片文件////////////////////////////////
    static public bool SaveTexture(Texture2D texture, string toFileNameFullPath)
    {
        if (texture != null)
        {
            // Encodes as PNG and overwrites any existing file. A null texture writes nothing and
            // returns false.
            File.WriteAllBytes(toFileNameFullPath, texture.EncodeToPNG());
            return true;
        }

        return false;
    }

    //获取图片根据相对路径

    static public Texture2D GetTexture(string toFileNameFullPath)
    {
        if (File.Exists(toFileNameFullPath))
        {
            byte[] bytes = File.ReadAllBytes(toFileNameFullPath);
            // The 2x2 size is a placeholder; LoadImage resizes the texture to the image's own
            // dimensions. A missing file gives null.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            texture.LoadImage(bytes);
            return texture;
        }
        return null;
    }

    static public bool RemoveTexture(string toFileNameFullPath)
    {
        if (File.Exists(toFileNameFullPath))
        {
            File.Delete(toFileNameFullPath);
            return true;
        }

        return false;
    }

    static public bool RenameTexture(string fromFileNameFullPath, string toFileNameFullPath)
    {
        if (File.Exists(fromFileNameFullPath))
        {
            // File.Move throws if the destination already exists. False is returned only when the
            // source is missing.
            File.Move(fromFileNameFullPath, toFileNameFullPath);
            return true;
        }

        return false;
    }

    static public Sprite GetSprite(string name)
    {
        Texture2D texture = GetTextureFrom(name);
        if (!texture)
            return null;

        // The sprite covers the whole texture with a centred pivot, and every call loads a new
        // texture from disk.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        return sprite;
    }

    static public bool SaveTextureToPersistent(ref Texture2D texture, string name)
    {
        // Every persistent helper builds persistentDataPath/name.png, so one name reaches the same
        // file across save, load, remove and rename.
        return SaveTexture(texture, Application.persistentDataPath + "/" + name + ".png");
    }

    static public Texture2D GetTextureFrom(string name)
    {
        return GetTexture(Application.persistentDataPath + "/" + name + ".png");
    }

    static public bool RemoveTextureToPersistent(string name)
    {
        return RemoveTexture(Application.persistentDataPath + "/" + name + ".png");
    }

    static public bool RenameTexturePersistent(string fromName, string toName)
    {
        string from = Application.persistentDataPath + "/" + fromName + ".png";
        string to = Application.persistentDataPath + "/" + toName + ".png";

        return RenameTexture(from, to);
    }

    //////////////////////////////保存图片文件////////////////////////////////

    ///////////////////////////////保存《xml文件》//////////////////////////////////

    static public void SaveToXml(string filePath, object sourceObj)
    {
        string filePathName = Application.persistentDataPath + "/" + filePath + ".xml";
        Debug.Log(filePathName);

        if (!string.IsNullOrEmpty(filePathName) && sourceObj != null)
        {
            using (StreamWriter writer = new StreamWriter(filePathName))
            {
                // Serializes with the object's runtime type, so LoadFromXml needs that same type
                // to read it back. StreamWriter replaces any existing file.
                XmlSerializer xmlSerializer = new XmlSerializer(sourceObj.GetType());
                xmlSerializer.Serialize(writer, sourceObj);
            }
        }
    }

    static public object LoadFromXml(string filePath, System.Type type)
    {
        string filePathName = Application.persistentDataPath + "/" + filePath + ".xml";
        object resultObj = null;
        // A missing file returns null rather than throwing.
        if (File.Exists(filePathName))
        {
            using (StreamReader reader = new StreamReader(filePathName))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(type);
                resultObj = xmlSerializer.Deserialize(reader);
            }
        }

        return resultObj;
    }

    static public string Serializer(object obj)
    {
        //Serialize  
        MemoryStream memStream = new MemoryStream();
        XmlSerializer xml = new XmlSerializer(obj.GetType());
        xml.Serialize(memStream, obj);
        // The rewind is required: after Serialize the stream sits at its end, and ReadToEnd would
        // return an empty string.
        memStream.Position = 0;

        StreamReader reader = new StreamReader(memStream);

        string strData = reader.ReadToEnd();

        reader.Dispose();
        memStream.Dispose();

        return strData;
    }
    ///////////////////////////////保存《xml文件》//////////////////////////////////

    ///////////////////////////////保存二进制《.dat文件》/////////////////////////////////
    static public void SaveObject(object obj, string objName)
    {
        string filePathName = Application.persistentDataPath + "/" + objName + ".dat";

        MemoryStream memoryStream = new MemoryStream();

        BinaryFormatter bf = new BinaryFormatter();

        // BinaryFormatter needs the object graph marked [Serializable]. The bytes are buffered in
        // memory and written to objName.dat in one call, replacing any earlier file.
        bf.Serialize(memoryStream, obj);

        File.WriteAllBytes(filePathName, memoryStream.ToArray());
    }

    static public object LoadObject(string objName)
    {
        string filePathName = Application.persistentDataPath + "/" + objName + ".dat";

        object resultObj = null;
        if (File.Exists(filePathName))
        {
            using (FileStream fs = new FileStream(filePathName, FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();

                // Returns null when the file is absent; the caller casts the result back to the
                // saved type.
                resultObj = bf.Deserialize(fs);
            }
        }
        return resultObj;
    }
    ///////////////////////////////保存二进制《.dat文件》/////////////////////////////////

    static public bool IsChinese()
    {
        // True only when the configured language enum's name, lowercased, equals chinese.
        if(TORVILOR.SettingReader.ScriptableObject.Language.ToString().ToLower() == "chinese")
        {
            return true;
        }
        return false;
    }

    static public string GetSpriteNameByLang(string spriteNameNormal)
    {
        // Idempotent both ways. In Chinese, title becomes title_cn and title_cn stays as it is;
        // otherwise title_cn becomes title and title stays as it is.
        if (IsChinese())
        {
            if (!spriteNameNormal.EndsWith("_cn"))
            {
                return spriteNameNormal + "_cn";
            }
            return spriteNameNormal;
        }
        else
        {
            if (spriteNameNormal.EndsWith("_cn"))
            {
                return spriteNameNormal.Substring(0, spriteNameNormal.Length - "_cn".Length);
            }
            return spriteNameNormal;
        }
    }

    static public void SetSpriteNameByLang(GameObject gameObject)
    {
        if(gameObject == null)
        {
            return;
        }

        // Null objects and objects without a UISprite are left unchanged.
        var sprite = gameObject.GetComponent<UISprite>();
        if (sprite)
        {
            sprite.spriteName = GetSpriteNameByLang(sprite.spriteName);
        }
    }

    //get a string from the string table by a key
    static public void AutoSetLabel(GameObject go)
    {
        UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            // Passing true includes inactive children. Only labels whose name starts with @ are
            // filled, and the full name, @ included, is the string table key. A missing key logs a
            // warning and leaves the text as it is.
            if (label.name.StartsWith("@"))
            {
                var item = StringsTemplate.Tem(label.name);
                if (item != null)
                    label.text = item.text;
                else
                    Debug.LogWarning("the key " + label.name + " is missing");
            }
        }
    }

    static public void ResetTransform(GameObject go)
    {
        Transform transform = go.transform;
        // Resets only local values, so the object takes on its parent's position, rotation and
        // scale.
        transform.localScale = Vector3.one;
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
    }

    //在此父节点下，查找子节点(包括孙子)
    //找非Active对象
    static public GameObject FindGameObject(GameObject parent, string name)
    {
        return WJUtils.FindGameObjectByNameInAllChildren(parent, name);
    }

    static public GameObject FindGameObject(string parent, string name)
    {
        // GameObject.Find only locates active objects; when none matches, null is passed on as the
        // parent.
        GameObject p = GameObject.Find(parent);
        return WJUtils.FindGameObjectByNameInAllChildren(p, name);
    }

    static public int GetSortOrder(SortOrderType type)
    {
        return (int)type;
    }

    static public void SetCameraRect()
    {
        float screenRate = 1f * Screen.width / Screen.height;
        // Screens wider than 1363/768 get letterboxed. For 2340x1080 the rate is 2.167, the active
        // width is (int)(1.7747 x 1080) = 1916 px, widthRate is 0.8188 and the margin is 0.0906 on
        // each side. Every camera except UnclampCamera gets that viewport and a black background,
        // while narrower screens keep their rects.
        const float iPhone5Rate = 1363f / 768;

        if (screenRate > iPhone5Rate)
        {
            //iPhone5应占的像素宽度
            int activeWidth = (int)(iPhone5Rate * Screen.height);
            float widthRate = 1f * activeWidth / Screen.width;
            float totalMargin = 1 - widthRate;
            float margin = totalMargin / 2;

            Camera[] allCameras = Camera.allCameras;
            foreach (Camera item in allCameras)
            {
                if (item.name == "UnclampCamera")
                {
                    continue;
                }

                Rect newRect = item.rect;
                newRect.width = widthRate;
                newRect.x = margin;
                item.rect = newRect;
                item.backgroundColor = Color.black;
            }
        }

        // For two channel names a persistent UnclampCamera is created if none exists. It is made
        // after the loop, so this call leaves its rect untouched, and DontDestroyOnLoad keeps it
        // across scene loads.
        if (WJUtils.GetChannelName() == "OPPO" || WJUtils.GetChannelName() == "VIVO")
        {
            var unclampCamera = GameObject.Find("UnclampCamera");
            if (unclampCamera == null)
            {
                var camera = Common.InstantiateDump("UI/GeneralUI/Prefabs/UnclampCamera");
                camera.name = "UnclampCamera";
                DontDestroyOnLoad(camera);
            }
        }
    }




    /// <summary>
    /// 因为Application.isFullScreen 全屏 还是会有缺项，就截图时将黑边remove掉
    /// </summary>
    /// <param name="texture"></param>
    static public Texture2D ClipCaptureTexture(Texture2D texture)
    {
        // Assumes the texture is a full-screen capture. When the main camera was narrowed, only
        // the viewport's column band is kept across the full height: with x 0.0906 and width
        // 0.8188 on a 2340 px screen, that is pixels 212 to 2127.
        Rect cameraRect = Camera.main.rect;
        if (cameraRect.width != 1)
        {
            Rect clipRect = new Rect(Screen.width * cameraRect.x, 0, Screen.width * cameraRect.width, Screen.height);

            Color[] pixels = texture.GetPixels((int)clipRect.x, (int)clipRect.y, (int)clipRect.width, (int)clipRect.height);
            var cilpedTexture = new Texture2D((int)clipRect.width, (int)clipRect.height, texture.format, false);

            // The input texture is destroyed here, so callers must use the returned texture and
            // drop their old reference.
            Destroy(texture);

            cilpedTexture.SetPixels(pixels);
            cilpedTexture.Apply();

            texture = cilpedTexture;
        }

        return texture;
    }
}
