/*
 * The tree window's state and small actions behind TreeWindow.cs: the two trees it switches
 * between, opening, panning and zooming, craft focus, queueing and refunds, the path picker and
 * the wiki tip; the node view's hover, clicks and jewel marks; and the lookups both read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PassiveTree.UI
{
    public partial class TreeWindow
    {
        /// One tree as the window shows it: its progresses, model, view placement and content.
        sealed class TreeTab
        {
            public readonly CraftTree Tree;
            public readonly Progress Scratch = new Progress();
            public Progress Bought = Progress.Current;
            public ITreeModel Model;
            public float Zoom = 1f;
            public Vector2 CanvasSize, Offset, ViewSize;
            public Transform Content;
            public ItemDrop.ItemData Carried;
            public readonly List<string> JewelZones = new List<string>();
            public readonly List<string> JewelMarks = new List<string>();
            public TreeTab(CraftTree tree) { Tree = tree; }
            public bool CarryingJewel => Carried != null;
            public void CarryFromInventory(ItemDrop.ItemData item) => Carried = item;
            public int JewelZoneCount => JewelZones.Count;
            public int JewelMarkCount => JewelMarks.Count;
        }

        static readonly TreeTab passiveTab = new TreeTab(new CraftTree(false));
        static readonly TreeTab craftTab = new TreeTab(new CraftTree(true));
        static TreeTab Current = passiveTab;
        internal static CraftTree CurrentTree => Current.Tree;

        const int kTiles = 8;
        /// Below this zoom the window drops to low detail.
        const float kLowDetailZoom = 0.5f;

        internal enum Sfx { PortalFlash }
        /// Clips by sound; a sound without a clip stays silent.
        internal static readonly Dictionary<Sfx, AudioClip> Sounds = new Dictionary<Sfx, AudioClip>();
        AudioSource speaker;

        bool open;
        bool flashing;
        float flashAge;
        int flashNext;
        bool cullDirty, visibleDirty;
        bool Searching;
        float focusZoom = 1f;
        Vector2 center;
        string focusChunk;
        int focus;
        int craftCycles;
        readonly CraftAuthor author = new CraftAuthor();
        readonly HashSet<string> marks = new HashSet<string>();
        internal readonly HashSet<string> refunds = new HashSet<string>();
        readonly PowerTray powerTray = new PowerTray();
        bool pathActive;
        string pathKey;
        GameObject pathHead;
        GameObject masteryPanel;
        TextMeshProUGUI wikiTip;
        bool tipPinned;
        /// What the tree wants in each socket, by socket id.
        readonly Dictionary<string, string> wants = new Dictionary<string, string>();
        /// The choice circle each wanted kind asks for.
        internal static readonly Dictionary<string, int> Circles = new Dictionary<string, int>();
        /// The portal art of each zone.
        internal static readonly Dictionary<string, PortalSkin> Portals = new Dictionary<string, PortalSkin>();

        public string PendingText, QueueErrorText, PendingOnset, ManualPending;

        RectTransform Rect_ => rect;
        Transform Content_ => Current.Content;
        ITreeModel model => Current.Model;
        internal ITreeModel Model => model;
        static Dictionary<string, Node> nodes => Tree.Nodes;
        static bool shiftHeld => Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

        public bool CraftMode => Current.Tree.IsCraft;
        public readonly WheelPanel Quest = new WheelPanel();

        void Beep(Sfx s)
        {
            if (speaker != null && Sounds.TryGetValue(s, out var clip)) speaker.PlayOneShot(clip);
        }

        bool Has(string id) => scratch.Nodes.Contains(id) || bought.Nodes.Contains(id);

        /// Refreshes the view of one node, or of every node for null.
        void RefreshViews(Node n)
        {
            foreach (var v in views)
                if (n == null || v.Node == n) v.Refresh(scratch);
        }

        void Render()
        {
            RefreshViews(null);
            visibleDirty = false;
        }

        void SwitchTree(bool craft)
        {
            Current = craft ? craftTab : passiveTab;
            MarkCullDirty();
            Render();
        }

        void Toggle()
        {
            open = !open;
            if (rect != null) rect.gameObject.SetActive(open);
            if (open) MakeViews();
            TreePause.Measure(open);
            if (open) Render();
        }

        /// The window's panel, hidden until opened, with the passive tree's content and model and
        /// the commit button.
        void Awake()
        {
            Instance = this;
            rect = Part<RectTransform>(transform, "Panel");
            rect.gameObject.SetActive(false);
            passiveTab.Content = Part<RectTransform>(rect, "Content");
            passiveTab.Model = new PassiveTreeModel(passiveTab.Scratch);
            Part<Button>(rect, "Commit").onClick.AddListener(CommitQueued);
        }

        static T Part<T>(Transform under, string name) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(under, false);
            return go.AddComponent<T>();
        }

        /// One view per node of the live tree under the content, at the node's place, and one link
        /// view per link.
        void MakeViews()
        {
            foreach (var v in views) Destroy(v.gameObject);
            views.Clear(); links.Clear();
            var seen = new HashSet<string>();
            foreach (var n in nodes.Values)
            {
                var v = Part<NodeView>(Content_, n.Id);
                ((RectTransform)v.transform).anchoredPosition = n.Pos;
                (v.Node, v.Window, v.Spin) = (n, this, v.gameObject.AddComponent<PortalSpin>());
                foreach (var f in typeof(NodeView).GetFields().Where(f => f.FieldType == typeof(Image)))
                    f.SetValue(v, Part<Image>(v.transform, f.Name));
                v.Label = Part<TextMeshProUGUI>(v.transform, "Label");
                v.Label.text = model.TitleOf(n);
                views.Add(v);
                foreach (var l in n.Links ?? new List<string>())
                    if (nodes.TryGetValue(l, out var b) && seen.Add(Tree.LinkKey(n.Id, l)))
                        links.Add(new LinkView { A = n, B = b, Path = new[] { n.Pos, b.Pos } });
            }
        }

        /// The commit button: buys the queued nodes, then drops the marked refunds when none of the
        /// held nodes would hang without them.
        void CommitQueued()
        {
            var buy = scratch.Pending.ToList();
            if (buy.Count > 0 && model.Commit(buy)) { scratch.Pending.Clear(); model.Celebrate(buy); }
            if (refunds.Count > 0 && model.Hanging(refunds).Count == 0)
            {
                foreach (var id in refunds) model.DropNow(id);
                refunds.Clear();
            }
            model.Changed();
            Render();
        }

        public void Pan(Vector2 delta)
        {
            offset += delta;
            MarkCullDirty();
        }

        /// Each wheel step scales the zoom by a tenth of ZoomSpeed.
        public void Zoom(float steps)
        {
            focusZoom = zoom * (1f + 0.1f * Plugin.ZoomSpeed.Value * steps);
            ApplyZoom();
        }

        /// With a craft chunk in focus the wheel zooms about the focus centre; otherwise it is
        /// left to the plain zoom.
        public bool WheelZoom(float steps)
        {
            if (focusChunk == null) return false;
            focusZoom = zoom * (1f + 0.1f * Plugin.ZoomSpeed.Value * steps);
            FocusOn(center);
            ApplyZoom();
            return true;
        }

        void FocusOn(Vector2 at)
        {
            center = at;
            offset = -at * focusZoom;
            MarkCullDirty();
        }

        void ApplyZoom()
        {
            Current.Zoom = focusZoom;
            if (Current.Content != null) Current.Content.localScale = Vector3.one * focusZoom;
            lod = focusZoom >= kLowDetailZoom ? 0 : 1;
            MarkCullDirty();
        }

        void FocusChunk(string key)
        {
            focusChunk = key;
            focus = 1;
        }

        /// One craft cycle: counts it and redraws when animated or forced.
        void CraftCycle(bool animate, bool force)
        {
            craftCycles++;
            if (animate || force) Render();
        }

        /// Focus 0 releases the focused chunk.
        void SetFocus(int index)
        {
            focus = index;
            if (index == 0) focusChunk = null;
        }

        void MiddleClicked(Node n)
        {
            ManualPending = n.Id;
            Render();
        }

        void ToggleRefund(Node n)
        {
            if (!refunds.Remove(n.Id) && model.IsHeld(n.Id)) refunds.Add(n.Id);
            Render();
        }

        /// A queued node is taken off the queue; otherwise it is queued when the model allows.
        void Queue(Node n)
        {
            if (scratch.Pending.Remove(n.Id)) model.Queued(n.Id, false);
            else if (model.CanQueue(n)) { scratch.Pending.Add(n.Id); model.Queued(n.Id, true); }
            Render();
        }

        bool ShowPathPicker(string key)
        {
            if (string.IsNullOrEmpty(key)) return false;
            pathKey = key;
            if (pathHead != null) pathHead.SetActive(true);
            return true;
        }

        void EnsureMasteryPanel(Node n)
        {
            if (masteryPanel != null) masteryPanel.SetActive(n != null || pathActive);
        }

        internal string TreeWantsHere(string socket) => wants.TryGetValue(socket, out var w) ? w : null;
        internal static int WantedCircle(string need) => Circles.TryGetValue(need, out var c) ? c : -1;
        internal static PortalSkin PortalForZone(string zone) => zone != null && Portals.TryGetValue(zone, out var p) ? p : null;

        /// Moves an image by shift, or by the default shadow drop for null.
        internal void ApplyOffset(Image img, Vector2? shift)
        {
            img.rectTransform.anchoredPosition = shift ?? new Vector2(2f, -2f);
        }

        public void ShowWikiTip(string key, Vector2 screenPos)
        {
            if (wikiTip == null) return;
            wikiTip.text = key.Localize();
            wikiTip.rectTransform.position = screenPos;
            wikiTip.gameObject.SetActive(true);
        }

        public void HideWikiTip()
        {
            if (wikiTip != null) wikiTip.gameObject.SetActive(false);
        }

        public void HideTooltipIfFree()
        {
            if (!tipPinned) HideWikiTip();
        }
    }

    /// The art of one zone's portal on a socket.
    public sealed class PortalSkin
    {
        public Sprite Want, Miss, Back;
    }

    /// Where the craft author looks: the focus centre, the view size and the detail level.
    public sealed class CraftAuthor
    {
        public Vector2 Center, View;
        public int Lod;
        public void SetFocus(Vector2 center, Vector2 view, int lod) { Center = center; View = view; Lod = lod; }
    }

    /// Sockets whose jewels the magnet has pulled.
    public sealed class PowerTray
    {
        public readonly List<string> Held = new List<string>();
        public bool Grab(string id)
        {
            if (id == null || Held.Contains(id)) return false;
            Held.Add(id);
            return true;
        }
    }

    /// A panel that takes the wheel while the pointer is over its rect.
    public sealed class WheelPanel
    {
        public RectTransform Rect;
        public float Scroll;
        public bool ScrollAt(Vector2 pos, float dy)
        {
            if (Rect == null || !Rect.gameObject.activeInHierarchy
                || !RectTransformUtility.RectangleContainsScreenPoint(Rect, pos, null)) return false;
            Scroll += dy;
            return true;
        }
    }

    public static class CombatMap { public static readonly WheelPanel Panel = new WheelPanel(); public static bool ScrollAt(Vector2 p, float dy) => Panel.ScrollAt(p, dy); }
    public static class XpBar { public static readonly WheelPanel Panel = new WheelPanel(); public static bool ScrollAt(Vector2 p, float dy) => Panel.ScrollAt(p, dy); }
    public static class Hub { public static readonly WheelPanel Panel = new WheelPanel(); public static bool ScrollAt(Vector2 p, float dy) => Panel.ScrollAt(p, dy); }
    public static class PlayerStatus { public static readonly WheelPanel Panel = new WheelPanel(); public static bool ScrollAt(Vector2 p, float dy) => Panel.ScrollAt(p, dy); }
    public static class Axe { public static readonly WheelPanel Panel = new WheelPanel(); public static bool ScrollAt(Vector2 p, float dy) => Panel.ScrollAt(p, dy); }
    public static class Powers
    {
        public static readonly WheelPanel Panel = new WheelPanel();
        /// The magnet power: a click on a socket pulls its jewel to the tray.
        public static bool MagnetOn;
        public static bool ScrollAt(Vector2 p, float dy) => Panel.ScrollAt(p, dy);
    }

    public class MasteryView : MonoBehaviour
    {
        public Mod Gift;
    }

    /// Turns a portal icon; Elapsed is how long it has turned since it started.
    public class PortalSpin : MonoBehaviour
    {
        public float Elapsed;
        public float Speed = 90f;
        void Update()
        {
            Elapsed += Time.unscaledDeltaTime;
            transform.localRotation = Quaternion.Euler(0f, 0f, -Speed * Elapsed);
        }
    }

    public static class PathPrompt
    {
        /// The path key of each oath outcome.
        public static readonly Dictionary<string, string> Keys = new Dictionary<string, string>();
        public static string KeyOf(string outcome) => outcome != null && Keys.TryGetValue(outcome, out var k) ? k : null;
    }

    public static class UiAssets
    {
        public static Sprite Ring, Node;
        /// Node icons by icon name.
        public static readonly Dictionary<string, Sprite> Icons = new Dictionary<string, Sprite>();
    }

    /// Empty socket art by socket id.
    public static class Jewel
    {
        public static readonly Dictionary<string, Sprite> Backs = new Dictionary<string, Sprite>();
        public static Sprite BackFor(string id) => id != null && Backs.TryGetValue(id, out var s) ? s : null;
    }

    /// Ring sprites with n spheres, tinted by attribute index; built once per pair.
    public static class SpheresOnRing
    {
        static readonly Dictionary<(int, int), Sprite> made = new Dictionary<(int, int), Sprite>();
        public static Sprite Circle(int attribute, int count)
        {
            if (made.TryGetValue((attribute, count), out var s)) return s;
            const int size = 64;
            var t = new Texture2D(size, size);
            var c = new Vector2(size / 2f, size / 2f);
            float r = size * 0.4f;
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                {
                    float d = Vector2.Distance(new Vector2(x, y), c);
                    bool on = Mathf.Abs(d - r) < 1.5f;
                    for (int k = 0; k < count && !on; k++)
                    {
                        float a = k * Mathf.PI * 2f / count;
                        on = Vector2.Distance(new Vector2(x, y), c + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * r) < 4f;
                    }
                    t.SetPixel(x, y, on ? Color.white : new Color(0f, 0f, 0f, 0f));
                }
            t.Apply();
            return made[(attribute, count)] = Sprite.Create(t, new Rect(0f, 0f, size, size), new Vector2(0.5f, 0.5f));
        }
    }

    /// Stats by name: their place in the Stat enum and a colour spread by that place.
    public static class StatCatalog
    {
        public sealed class Entry { public string Name; public int Index; public Color Colour; }
        public static int Index(string name) => Array.IndexOf(Enum.GetNames(typeof(Stat)), name);
        public static Entry Find(string name)
        {
            int i = Index(name);
            int n = Enum.GetNames(typeof(Stat)).Length;
            return new Entry { Name = name, Index = i, Colour = Hue(i < 0 ? 0f : (float)i / n) };
        }
        static Color Hue(float h)
        {
            float r = Mathf.Clamp01(Mathf.Abs(h * 6f - 3f) - 1f);
            float g = Mathf.Clamp01(2f - Mathf.Abs(h * 6f - 2f));
            float b = Mathf.Clamp01(2f - Mathf.Abs(h * 6f - 4f));
            return new Color(r, g, b, 1f);
        }
    }

    /// The hex backdrop takes its tint from the last node background shown.
    public static class Hexes
    {
        public static Color Tint = Color.white;
        public static void Recolour(Sprite back)
        {
            if (back == null || back.texture == null) return;
            Tint = back.texture.GetPixel(back.texture.width / 2, back.texture.height / 2);
        }
    }

    public static class PortalIcon
    {
        public static readonly HashSet<Sprite> Icons = new HashSet<Sprite>();
        public static bool IsPortal(Sprite s) => s != null && Icons.Contains(s);
    }

    /// Small nodes are drawn at a smaller scale than the rest.
    public static class NodeScale
    {
        public static void Apply(Image img, bool small)
        {
            img.rectTransform.localScale = Vector3.one * (small ? 0.6f : 1f);
        }
    }

    public static class NodeColours
    {
        extension(Node n)
        {
            /// The catalog colour of the node's main stat.
            public Color Colour => StatCatalog.Find(n.Stat.ToString()).Colour;
        }
    }

    public partial class NodeView
    {
        public Image GlyphMark, Frame;
        /// The state the last refresh showed: locked, available or taken.
        internal string Shows;
        bool hovered;
        float hover;

        CraftTree tree => TreeWindow.CurrentTree;
        bool FullDetail => Window.Lod == 0;

        static Sprite IconFor(Node n) => n.Icon != null && UiAssets.Icons.TryGetValue(n.Icon, out var s) ? s : null;

        /// Eases the hover towards 1 while the pointer is over the node and back to 0 after, and
        /// grows the node by up to a tenth with it.
        public void TickHover(float dt)
        {
            hover = Mathf.MoveTowards(hover, hovered ? 1f : 0f, dt * 6f);
            transform.localScale = Vector3.one * (1f + 0.1f * hover);
        }

        public void OnPointerEnter(PointerEventData e) { hovered = true; }
        public void OnPointerExit(PointerEventData e) { hovered = false; }
        public void OnPointerClick(PointerEventData e)
        {
            Window.NodeClicked(Node, e.button == PointerEventData.InputButton.Left, e.button == PointerEventData.InputButton.Right);
        }

        /// A socket the tree wants filled shows its back, and the free mark when the chosen
        /// circle is the wanted one.
        void ApplyJewelWants(int chosen)
        {
            if (Node.Kind != NodeKind.Socket) return;
            string need = Window.TreeWantsHere(Node.Id);
            if (need == null) return;
            SocketBack.enabled = true;
            JewelFree.enabled = chosen == TreeWindow.WantedCircle(need);
        }

        /// Pending nodes glow.
        void ApplyWisps()
        {
            Glow.enabled = Window.IsPending(Node.Id);
        }
    }
}
