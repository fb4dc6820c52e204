/*
 * Picks a line of shopkeeper dialogue for a shop type and a situation. Init reads the localized
 * line to avoid, groups every template row into a list keyed by the pair (shop_type, speak_type),
 * and has TPLManager run the grouping again after the template reloads. GetSpeak draws a random
 * line from the list for the requested pair.
 */
using System.Collections.Generic;
using JZWLEngine.Managers;
using UnityEngine;

    public class ShopBossSpeakManager
    {
        public enum SpeakType
        {
            NORMAL = 1,
            SELL_OUT = 2
        }

        /// <summary>
        /// Null until InitTpl builds it, so Init must run before GetSpeak.
        /// </summary>
        private Dictionary<KeyValuePair<int, int>, List<string>> m_BossSpeak;
        private static ShopBossSpeakManager instance = null;

        private string strIgnoreSpeak;                      // 歧路商人固定需要避免的话

        public ShopBossSpeakManager ()
        {
        }

        public void Init()
        {
            strIgnoreSpeak = OTManager.Get("shop_vip_ignore_speak");
            InitTpl();
            TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.shopBossSpeakTplItems.ToString(), AddItemToDictionary);
        }

        public void InitTpl()
        {
            m_BossSpeak = new Dictionary<KeyValuePair<int, int>, List<string>>();
            AddItemToDictionary();
        }

        private void AddItemToDictionary()
        {
            foreach (ShopBossSpeakTplItem tpl in TPLManager.instance.shopBossSpeakTplItems)
            {
                KeyValuePair<int, int> key = new KeyValuePair<int, int>(tpl.shop_type, tpl.speak_type);
                // Rows sharing a shop and speak type collect into one list in template order.
                if (m_BossSpeak.ContainsKey(key))
                {
                    m_BossSpeak[key].Add(tpl.speak);
                    continue;
                }
                var listT = new List<string> { tpl.speak };
                m_BossSpeak.Add(key, listT);
            }
        }
        /// <summary>
        /// 根据歧路商人的类型与想要说话的类型获得一个对应的话
        /// </summary>
        /// <param name="shopType">歧路商人的类型</param>
        /// <param name="speakType">说话的类型</param>
        /// <param name="ignore">true:避免出现固定话；false：随机出现固定话</param>
        /// <returns>和指定歧路商人匹配的某一句话；如没找到则返回string.empty</returns>
        public string GetSpeak(ShopCommodity.ShopType shopType, SpeakType speakType, bool ignore = false)
        {
            List<string> listSpeak;
            bool isFind = m_BossSpeak.TryGetValue(new KeyValuePair<int, int>((int)shopType, (int)speakType), out listSpeak);
            // 找到指定类型的话
            if (isFind)
            {
                int count = listSpeak.Count;
                // 如果总共没有自己匹配的话
                if (count == 0)
                {
                    return string.Empty;
                }
                // Random.Range with int arguments excludes the upper bound, so index falls in
                // 0..count-1.
                int index = Random.Range(0, count);
                string speak = listSpeak[index];
                // 循环选择话，直到选出不是固定话的话。如没有其他话，则固定选择固定话
                while (ignore && speak.Equals(strIgnoreSpeak) && listSpeak.Exists(s => s != strIgnoreSpeak))
                {
                    index = Random.Range(0, count);
                    speak = listSpeak[index];
                }
                return speak;
            }
            return string.Empty;
        }

        public static ShopBossSpeakManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ShopBossSpeakManager();
                }
                return instance;
            }
        }
    }
