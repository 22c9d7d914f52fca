using UnityEngine ;
using System ;
#if NETFX_CORE
#endif
#if UNITY_EDITOR
using UnityEditor ;
#endif

namespace I2.Loc
{
	[Serializable]
	public struct TranslationRequest
	{
		public string Term ;
		public string Text ;
		public string LanguageCode ;
		public string[] TargetLanguagesCode ;
		public string[] Results ;
    }
    [Flags]
    public enum eLanguageDataFlags
    {
        DISABLED = 1,
    }
    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }

    [Serializable]
    public enum eTermType
    {
        Text = 0,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Material,
        Object
    }
}
