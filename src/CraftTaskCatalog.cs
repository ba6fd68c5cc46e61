/*
 * Holds one readonly dictionary keyed by string whose entries can still change; Load fills it at
 * Awake from the catalog shipped in the plug-in (CraftTaskCatalog.json).
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace PassiveTree
{
    public static class CraftTaskCatalog
    {
        public static readonly Dictionary<string, CraftTaskSpec> All = new Dictionary<string, CraftTaskSpec>();

        public static void Load()
        {
            using (StreamReader reader = new StreamReader(typeof(CraftTaskCatalog).Assembly.GetManifestResourceStream("CraftTaskCatalog.json")))
                foreach (CraftTaskSpec spec in JsonConvert.DeserializeObject<CraftTaskSpec[]>(reader.ReadToEnd())) All[spec.Id] = spec;
        }
    }
}
