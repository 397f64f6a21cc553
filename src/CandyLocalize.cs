/*
 * Picks the language variant of a UISprite at Awake: for Chinese it ensures a "_cn" suffix,
 * otherwise it removes it, then applies the name through HfNGUITools.
 */
using UnityEngine;
using TORVILOR;

[RequireComponent(typeof(UISprite))]
public class CandyLocalize : MonoBehaviour {

    void Awake () {
        var sprite = GetComponent<UISprite>();
        var spriteName = sprite.spriteName;
        // The configured language's enum name is lowercased before comparing.
        var lan = TORVILOR.IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        if (lan == "chinese")
        {
            if (!spriteName.EndsWith("_cn")) spriteName += "_cn";
        }
        else
        {
            if (spriteName.EndsWith("_cn")) spriteName = spriteName.Replace("_cn", string.Empty);
        }
        sprite.spriteName = spriteName;

        HfNGUITools.ChangeUISprite(sprite, spriteName, true, null);
    }

    void OnLocalize()
    {
       
    }
}
