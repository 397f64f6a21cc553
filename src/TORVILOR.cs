using UnityEngine;

namespace TORVILOR
{
    // Gives every TReader one shared settings asset of type TAsset, made on first use.
    public class IScriptableObjectReader<TReader, TAsset> where TAsset : UnityEngine.ScriptableObject
    {
        private static TAsset sAsset;

        public static TAsset ScriptableObject
        {
            get
            {
                if (sAsset == null)
                {
                    sAsset = UnityEngine.ScriptableObject.CreateInstance<TAsset>();
                }
                return sAsset;
            }
        }
    }

    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
    }

    public class SettingAsset : UnityEngine.ScriptableObject
    {
        // The game speaks Chinese or English: any Chinese device language gives Chinese, every other one English.
        public SystemLanguage Language
        {
            get
            {
                return Application.systemLanguage.ToString().StartsWith("Chinese") ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }
    }
}
