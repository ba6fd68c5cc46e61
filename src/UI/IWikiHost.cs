/*
 * Contract for a host that shows a tip for a key at a screen position and hides it again.
 */
using UnityEngine;

namespace PassiveTree.UI {
    public interface IWikiHost {
        void ShowWikiTip(string key, Vector2 screenPos);
        void HideWikiTip();
    }
}
