/*
 * Holds optional display hints for one setting; the nullable fields stay null when unset, which
 * keeps unset apart from false or 0.
 */
using System;
using BepInEx.Configuration;

namespace PassiveTree
{
    public class ConfigurationManagerAttributes
    {
        public int? Order;
        public bool? IsAdvanced;
        public string Category;
        public string DispName;
        public bool? Browsable;
        /// <summary>
        /// Receives the setting being drawn as a ConfigEntryBase.
        /// </summary>
        public Action<ConfigEntryBase> CustomDrawer;
        public bool? HideDefaultButton;
    }
}
