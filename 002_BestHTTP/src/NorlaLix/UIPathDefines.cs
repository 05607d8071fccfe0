/*
 * Holds path prefixes for UI prefabs, pictures and effects, plus loaders that resolve paths
 * through the ResourcesManager singleton's ResourceLoader. Callers join a prefix with an asset
 * name, e.g. UI_BG plus "Home" gives "Picture/BG/Home", and pass the result to GetSpriteByPath.
 * The sprite loaders log a size-20 rich-text warning when lookup fails and return null.
 */
using UnityEngine;

namespace NorlaLix
{
    /// <summary>
    /// UI相关路径
    /// </summary>
    public static class UIPathDefines
    {
        public const string UI_PREFAB = "UIPrefab/";
        public const string UI_CONTROLS_PREFAB = "UIPrefab/Control/";
        public const string UI_SUBUI_PREFAB = "UIPrefab/SubUI/";
        /// <summary>
        /// Unlike the other prefixes this one has no trailing slash, so callers must add the
        /// separator themselves.
        /// </summary>
        public const string UI_ICON = "UI/Icon";
        public const string CONFIGXML = "config";
        /// <summary>
        /// 预制件路径
        /// </summary>
        public const string UI_ITEM_PREFAB = "Prefabs/UI/Item/";
        public const string UI_PEDESTAL_PREFAB = "Prefabs/Pedestal/";

        #region 图片相关
        public const string UI_PIC_PATH = "Picture/";
        public const string UI_TOPIC_ICON = "Picture/CardTopic/";
        public const string UI_STAGE = "Picture/Stage/";
        public const string UI_FIGURE = "Picture/Figure/";
        public const string UI_SHOP = "Picture/Shop/";
        public const string UI_BATTLERECORD = "Picture/BattleRecord/";
        public const string UI_FACE = "Picture/Face/";
        public const string UI_CARD = "Picture/Card/";
        public const string UI_CARD_NEW = "Picture/CardNew/";
        public const string UI_CARD_COLOR = "Picture/Card/color/";
        public const string UI_MAIL = "Picture/Email/";
        public const string UI_PEDESTAL = "Picture/Pedestal/";
        public const string UI_MAGICCONTAINER = "Picture/MagicConainer/";
        public const string UI_ROLECHOICES = "Picture/RoleChoice/";
        /// <summary>
        /// Same value as UI_FIGURE, so both names load from one folder.
        /// </summary>
        public const string UI_SUMMONER_s = "Picture/Figure/";
        public const string UI_SUMMONER = "Picture/Summoner/";
        public const string UI_SUMMONER_HEAD = "Picture/Summoner/Head/";
        public const string UI_ACHIEVEMENT = "Picture/Achievement/";
        public const string UI_ARENA = "Picture/Arena/";
        public const string UI_BG = "Picture/BG/";
        #endregion

        #region 特效相关
        public const string Fx_PREFABS = "Prefabs/Fx/";
        #endregion

        public static Sprite GetSpriteByPath(string path)
        {
            Sprite spr = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite(path);
            if (spr == null)
                RENMERIODebuger.LogWarning("<size=20>查找不到图片,path:" + path + "</size>");
            return spr;
        }


        public static Sprite GetSpriteByPath(string atlas,string name)
        {
            Sprite sprite = null;
            // Atlases load from "SpriteAtlas/" plus the atlas name; a missing atlas logs a
            // warning, but a missing sprite inside a found atlas returns null without a log.
            var all = Singleton<ResourcesManager>.Instance.ResourceLoader.SpriteAtlasLoader.Load("SpriteAtlas/" + atlas);
            if (all != null)
                sprite = all.GetSprite(name);
            else 
                RENMERIODebuger.LogWarning("<size=20>查找不到SpriteAtlas,name:" + atlas + "</size>");
            return sprite;
        }

        /// <summary>
        /// Passes the path straight to the loader with no null check or warning, unlike the sprite
        /// loaders.
        /// </summary>
        public static GameObject GetGameObjectByPath(string path)
        {
            return Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path);
        }
    }
}
