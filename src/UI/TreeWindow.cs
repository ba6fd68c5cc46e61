/*
 * Holds the tree window's shared state and small entry points, plus the node view's refresh logic.
 * The static shortcuts scratch, bought, tree, zoom, canvasSize, offset and viewSize all read
 * through Current, so switching trees changes what every member sees. Clicks arrive at
 * NodeClicked, which routes them to magnet pickup, refund toggling or queueing. Queries such as
 * IsPending and MasteryLit combine the scratch progress, the bought progress and the model.
 * NodeView.Refresh reads Window.Model to pick a state, then sets sprites, colours and overlays in
 * a fixed order.
 */
using BepInEx;
using HarmonyLib;
using PathOfSelnotix.Gui;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static ItemSets;

namespace PassiveTree.UI
{
    public partial class TreeWindow : MonoBehaviour, IWikiHost
    {
        /// <summary>
        /// IsOpen, WheelShouldScroll and TypingInSearch treat a null Instance as a closed window
        /// rather than throwing.
        /// </summary>
        public static TreeWindow Instance;
        public static bool IsOpen => Instance != null && Instance.open;
        /// <summary>
        /// Reads through the static Instance rather than this object; Root_ in turn resolves to
        /// Current.Content.
        /// </summary>
        public Transform Root => Instance.Root_;
        public static bool EscapeOwned => false;

        /// <summary>True while the portals are still shouting for attention.</summary>
        public bool Flashing => flashing;

        public void FlashPortals(bool sound = false)
        {
            // Zeroing the age and step index restarts the sequence from its first step, even when
            // a flash is already running.
            flashing = true; flashAge = 0f; flashNext = 0;
            if (sound) Beep(Sfx.PortalFlash);
        }

        /// <summary>
        /// Both only raise flags, leaving the recomputation for later.
        /// </summary>
        public void MarkCullDirty() { cullDirty = true; }
        public void MarkVisibleDirty() { visibleDirty = true; }
        /// <summary>
        /// Unscaled delta time keeps the hover animating even when the game's time scale is zero.
        /// </summary>
        public void AnimateHover(NodeView node) { RefreshViews(node.Node); node.TickHover(Time.unscaledDeltaTime); }

        public bool LowDetail => Lod != 0;
        public int Lod => lod;

        /// <summary>
        /// If no hovered object carries a ScrollRect, the wheel goes to pan and zoom. Otherwise it
        /// does only when the window is missing or closed, has no rect, or the pointer lies outside
        /// that rect. The null camera is the one used for an overlay canvas. Example: with the
        /// pointer over a scroll list inside the open window, this returns false and the list keeps
        /// the wheel.
        /// </summary>
        internal static bool WheelShouldScroll(PointerEventData e)
        {
            if (!e.hovered.Any(o => o.GetComponent<ScrollRect>() != null)) return true;
            return !Instance || !Instance.open || Instance.Rect_ == null
                || !RectTransformUtility.RectangleContainsScreenPoint(Instance.Rect_, e.position, null);
        }

        public static bool TypingInSearch => Instance && Instance.open && Instance.Searching;

        public int LitChoice(string id) => model.ChoiceOf(id);

        /// <summary>
        /// Lit when any taken gift in the scratch progress has this pick and its choice matches the
        /// owning node's current choice. It is also lit when any mastery widget under the content
        /// shows the pick; inactive widgets count, because of the true argument.
        /// </summary>
        public bool MasteryLit(string id)
        {
            foreach (var kv in scratch.Taken)
                foreach (var g in kv.Value)
                    if (g.Gift != null && g.Gift.Pick == id && model.ChoiceOf(kv.Key) == g.Choice) return true;
            foreach (var w in Content_.GetComponentsInChildren<MasteryView>(true))
                if (w.Gift != null && w.Gift.Pick == id) return true;
            return false;
        }

        public bool IsPending(string id)
        {
            // Null or empty ids are never pending. Otherwise the id is pending if either progress
            // lists it. It is also pending if Has is false and the id names a node that is neither
            // a keystone nor a socket. An unknown id that is in neither list is not pending.
            return !string.IsNullOrEmpty(id)
                && (scratch.Pending.Contains(id) || bought.Pending.Contains(id)
                || !Has(id) && nodes.TryGetValue(id, out var n) && n.Kind != NodeKind.Keystone && n.Kind != NodeKind.Socket);
        }

        public void NodeClicked(Node n, bool left, bool right)
        {
            // Order matters. A socket click with the magnet power on goes to the tray first, and
            // it becomes a middle click only if Grab succeeds. Otherwise shift with left, or right
            // alone, toggles a refund, and plain left queues. A click with neither flag does
            // nothing.
            if (n.Kind == NodeKind.Socket && Powers.MagnetOn && powerTray.Grab(n.Id))
                MiddleClicked(n);
            else if (left && shiftHeld) ToggleRefund(n);
            else if (left) Queue(n);
            else if (right) ToggleRefund(n);
        }

        /// <summary>
        /// These forward to Current, so every read follows the active tree; offset is the only one
        /// that can be written.
        /// </summary>
        static Progress scratch => Current.Scratch;
        static Progress bought => Current.Bought;
        static CraftTree tree => Current.Tree;
        static float zoom => Current.Zoom;
        static Vector2 canvasSize => Current.CanvasSize;
        static Vector2 offset { get => Current.Offset; set => Current.Offset = value; }
        static Vector2 viewSize => Current.ViewSize;

        RectTransform rect;
        Transform zone;
        Transform panzoom;
        Camera eyes;
        PhysicsRaycaster pick;
        /// <summary>
        /// This is -1 until a detail level is set, and LowDetail counts that as low detail; only 0
        /// is full detail.
        /// </summary>
        int lod = -1;
        int pathPage;
        readonly List<LinkView> links = new List<LinkView>();
        readonly List<NodeView> views = new List<NodeView>();
        /// <summary>
        /// A fixed square grid with kTiles cells per side; every slot starts null.
        /// </summary>
        readonly Tile[,] tiles = new Tile[kTiles, kTiles];

        Transform Root_ => Current.Content;

        /// <summary>
        /// One cell of the canvas grid. Its links and its nodes sit under separate objects and
        /// canvases, so Show can hide both together. Body and Halo each draw all of the cell's
        /// links as a single mesh.
        /// </summary>
        class Tile
        {
            public GameObject Links_, Nodes_;
            public LinkMesh Body, Halo;
            public readonly List<NodeView> Nodes = new List<NodeView>();
            public readonly List<LinkView> Links = new List<LinkView>();
            public Rect Bounds;
            public bool On, Dirty;
            public Canvas LinksCanvas, NodesCanvas;
            public GraphicRaycaster NodesRay;
            public void Show(bool on)
            {
                // On is recorded even when both objects are missing.
                On = on;
                if (Links_ != null) Links_.SetActive(on);
                if (Nodes_ != null) Nodes_.SetActive(on);
            }
        }

        class CraftNodeView
        {
            public CraftTree.CNode Node;
            public GameObject Go;
            public NodeView View;
            public bool Shown, Initialized;
            public int Key;
        }

        /// <summary>
        /// Base for the fog, dots and ring of a socket's zone, so all three share one set of
        /// placement, timing and style fields and colour pairs.
        /// </summary>
        public abstract class JewelZoneGraphic : MaskableGraphic
        {
            public Vector2 C;
            public float R, Inner, Time, Fade, Zoom;
            public int Seed;
            public bool Calm, Grow, Choir, Red;
            protected static readonly Color FogLow;
            protected static readonly Color FogHigh;
            protected static readonly Color ChoirLow;
            protected static readonly Color ChoirHigh;
            protected static readonly Color RedLow;
            protected static readonly Color RedHigh;
        }

        public class JewelFog : JewelZoneGraphic
        {
            public bool Clouds;
            public Texture Tex;

            class Patch
            {
                public Vector2 At;
                public float Size, Alpha, Phase;
            }
        }

        public class JewelRing : JewelZoneGraphic
        {
        }

        public class JewelDots : JewelZoneGraphic
        {
            public Texture Tex;
            public int Count;

            class Dot
            {
                public Vector2 Home;
                public float Born, Life, Phase, W1, W2, A1, A2;
            }
        }

        public class JewelLinkGlow : MaskableGraphic
        {
            /// <summary>
            /// The tuple elements are unnamed, so entries must keep the same order everywhere they
            /// are built and read.
            /// </summary>
            public List<(Vector2, float, float)> Circles;
            public List<LinkView> Links;
            public float Zoom;
        }

        class CraftKeeper : MonoBehaviour
        {
            public TreeWindow Window;
        }

        class CraftBadgeView
        {
            public CraftTree.Chunk Chunk;
            public Image Arc, PaperFill;
            public GameObject Medal, Paper, PaperLock, PaperCheck;
            public int Index;
            public CanvasGroup Group;
            public RectTransform Root;
        }

        sealed class CraftLinkPart
        {
            public LinkMesh Halo, Body;
            public readonly List<LinkView> Links = new List<LinkView>();
        }

        class CraftStroke
        {
            public string Key;
            public Vector2 K, V, From;
            public Vector2[] Pts;
            public float Start, From01, To01;
        }

        sealed class DmgRowUi
        {
            public Image icon;
            public TextMeshProUGUI name;
            public TextMeshProUGUI[] k;
            public TextMeshProUGUI[] v;
        }

        class Hand
        {
            public Image Img;
            public float Born, Phase, Peak;
        }

        /// <summary>
        /// Everything the window asks of a tree's rules: holding, choices, queueing, committing,
        /// refunds and tooltip text.
        /// </summary>
        internal interface ITreeModel
        {
            bool IsHeld(string id);
            int ChoiceOf(string id);
            bool IsAnchor(string id);
            int Available { get; }
            int ExtraPendingCost { get; }
            bool CanQueue(Node n);
            void DropOrphanPending();
            bool OptionTaken(Node n, int index, string except);
            List<string> Hanging(ICollection<string> removing);
            bool Commit(List<string> bought);
            IEnumerable<string> Refundable { get; }
            int RefundCost(ICollection<string> ids);
            void Celebrate(List<string> bought);
            void Queued(string id, bool on);
            void Changed();
            bool Choose(string id, int index);
            bool CycleChoice(string id);
            int SwitchCost(Node n);
            bool TakeNow(string id);
            bool CanDropNow(string id);
            bool DropNow(string id);
            string TitleOf(Node n);
            string KindLine(Node n, string kind);
            string DescriptionOf(Node n);
            string FootNote(Node n);
            int ChosenFor(Node n);
            (string, string, RowPick) OptionRow(Node n, int index, int chosen);
            string AllTakenNote(Node n, int chosen);
        }

        /// <summary>
        /// Groups the graphics of one socket's zone: two fog layers, the dots, the ring, and lists
        /// of prints and runners.
        /// </summary>
        class JewelZoneView
        {
            public string Socket;
            public Vector2 C;
            public float R, Inner;
            public string Skin;
            public GameObject Root;
            public JewelFog Base, Clouds;
            public JewelDots Dots;
            public JewelRing Ring;
            public readonly List<Print> Prints = new List<Print>();
            public readonly List<Runner> Runners = new List<Runner>();
            public float Fade;
            public bool Want;
        }

        class Print
        {
            public Image Img;
            public float Period, Phase, Peak;
        }

        class Runner
        {
            public Image Img;
            public Vector2[] Pts;
            public float Len, At, Speed, Alpha, Px;
        }

        class TaskRow
        {
            public Button Follow;
            public Image Check;
            public TextMeshProUGUI Text, Count;
            public Button Reroll;
            public string Key;
        }

        class Wisp
        {
            public Image Img;
            public Vector2 Home, Amp;
            public float Period, Phase, Alpha, Px;
        }

        /// <summary>
        /// The tree is switched only when the requested kind differs, and Toggle runs in both
        /// cases. Asking for the tree already shown therefore acts as a plain toggle.
        /// </summary>
        public void ToggleTree(bool craft) { if (Current.Tree.IsCraft != craft) SwitchTree(craft); Toggle(); }

        public bool CarryingJewel => Current.CarryingJewel;
        public void CarryFromInventory(ItemDrop.ItemData item) => Current.CarryFromInventory(item);
        public int JewelZoneCount => Current.JewelZoneCount;
        public int JewelMarkCount => Current.JewelMarkCount;

        // ----- the craft tree: dev switches ----------------------------------------------

        public void TestFocus(Vector2 at, float z)
        {
            // The zoom target is set first so that FocusOn and ApplyZoom use it; the author
            // receives the resulting center, view size and detail level last.
            focusZoom = z;
            FocusOn(at);
            ApplyZoom();
            RefreshViews(null);
            author.SetFocus(center, viewSize, lod);
        }

        public int SwitchChoiceOf(string id) => model.ChoiceOf(id);
        /// <summary>
        /// Marks are keyed as id#choice. For example, node a1 with choice 2 is looked up as a1#2,
        /// and another choice of the same node is a separate mark.
        /// </summary>
        public bool SwitchMarked(string id) => marks.Contains($"{id}#{model.ChoiceOf(id)}");

        public void TestCraft(bool on)
        {
            // On focuses one fixed craft chunk and runs a craft cycle; off sets the focus back to
            // 0.
            if (on) { FocusChunk("craft-fold-c0-f0-ash"); CraftCycle(false, true); }
            else SetFocus(0);
        }

        // ----- paths ----------------------------------------------------------------------

        internal enum RowPick { Free, Here, Elsewhere, Broken }

        /// <summary>
        /// True only while a path is active and a picker head exists.
        /// </summary>
        public bool PathPickerShown => pathActive && pathHead != null;

        public void TestPreviewPath(string key)
        { ShowPathPicker(key); pathActive = true; EnsureMasteryPanel(null); scratch.Mastery.Clear(); EnsureMasteryPanel(null); RefreshViews(null); }
        public void TestChoosePath() => pathActive = false;

        public void OpenForOath()
        {
            var key = PathPrompt.KeyOf(tree.OathOutcome);
            // Nothing happens when the oath outcome maps to no key; Render runs only after
            // ShowPathPicker reports success.
            if (!string.IsNullOrEmpty(key) && ShowPathPicker(key)) Render();
        }
    }

    // ================================================================================

    public partial class NodeView : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public Node Node;
        public Image Bg, Ring, Icon, Dot, Glow, Mark, Shadow, AvailableBadge, MasteryMark, MasteryBack;
        public bool Framed;
        public Image SocketBack, JewelFree;
        public string CraftHalo;
        public TextMeshProUGUI Label;
        public TreeWindow Window;
        public Sprite BaseIcon;
        public PortalSpin Spin;

        enum State { Locked, Available, Taken }

        /// <summary>The tint a node carrying this pick should have.</summary>
        public static Color AttrColour(Node n, int choice)
        {
            // The choice must be a valid index into the node's options. A group without an
            // attribute falls back to the node's own colour; otherwise the attribute's catalog
            // colour is used.
            var opts = CraftTree.Options(n);
            string a = opts[choice].Group.Attribute;
            return a == null ? n.Colour : StatCatalog.Find(a).Colour;
        }

        /// <summary>
        /// From p only IsPath is read; every other state comes from Window.Model and tree.
        /// </summary>
        public void Refresh(Progress p)
        {
            // Held wins over anchor, so a node that is both shows as taken; anything else is
            // locked.
            State st = Window.Model.IsHeld(Node.Id) ? State.Taken
                     : Window.Model.IsAnchor(Node.Id) ? State.Available
                     : State.Locked;
            Shows = st.ToString().ToLowerInvariant();
            int chosen = Window.Model.ChoiceOf(Node.Id);

            // SwitchClosed nodes keep their frame but never get a choice ring.
            bool chooses = Framed && Node.Kind != NodeKind.SwitchClosed;

            BaseIcon = IconFor(Node);

            bool socket = Node.Kind == NodeKind.Socket;
            // Debug locations are ignored, so such a node gets no portal.
            var portal = tree.LocationOf(Node.Id) is { IsDebug: false } loc ? TreeWindow.PortalForZone(loc.Zone) : null;

            Sprite back = null, empty = null, freeWant = null;
            if (socket)
            {
                empty = Jewel.BackFor(Node.Id);
                if (tree.IsVacant(Node.Id))
                {
                    // For a vacant socket the tree wants filled, the portal's Want sprite shows
                    // when the chosen circle matches and its Miss sprite shows otherwise. Without
                    // a portal, both cases leave it null.
                    string need = Window.TreeWantsHere(Node.Id);
                    if (need != null)
                        freeWant = Window.Model.ChoiceOf(Node.Id) == TreeWindow.WantedCircle(need) ? portal?.Want : portal?.Miss;
                    else
                        freeWant = null;
                }
                else
                {
                    freeWant = null;
                }
                // When a want sprite exists, back stays null and a framed socket gets the empty
                // sprite in dark grey. Otherwise back is the portal's back, or the empty sprite
                // when there is no portal.
                back = freeWant != null ? null : (portal != null ? portal.Back : empty);
            }

            Icon.sprite = BaseIcon;
            Icon.enabled = BaseIcon != null;
            if (Framed)
            {
                if (socket) Icon.rectTransform.localRotation = Quaternion.identity;
                Ring.enabled = chooses;
                if (chooses)
                {
                    // No attribute gives the plain ring; otherwise the sprite is built from the
                    // attribute's catalog index and the option count.
                    int n = CraftTree.Options(Node).Count;
                    string a = CraftTree.Options(Node)[chosen].Group.Attribute;
                    Ring.sprite = a == null ? UiAssets.Ring : SpheresOnRing.Circle(StatCatalog.Index(a), n);
                    Ring.color = AttrColour(Node, chosen);
                }

                if (back != null)
                {
                    Bg.sprite = back;
                    Bg.color = freeWant != null
                        ? new Color(0.55f, 0.55f, 0.55f, 0.85f)
                        : (st == State.Taken && Node.Kind != NodeKind.Keystone ? Color.white : new Color(0.8f, 0.8f, 0.8f, 0.95f));
                }
                else if (socket)
                {
                    Bg.sprite = empty;
                    Bg.color = new Color(0.3f, 0.3f, 0.3f, 0.9f);
                }
                else
                {
                    Bg.sprite = UiAssets.Node;
                    // The colour steps down by state: a taken keystone is white, other taken nodes
                    // light grey, available nodes mid grey and locked nodes dark grey.
                    Bg.color = st == State.Taken
                        ? Node.Kind == NodeKind.Keystone ? Color.white : new Color(0.8f, 0.8f, 0.8f, 0.95f)
                        : st == State.Available ? new Color(0.55f, 0.55f, 0.55f, 0.80f)
                        : new Color(0.30f, 0.30f, 0.30f, 0.90f);
                }
            }
            else
            {
                // Unframed nodes show neither a ring nor a background sprite.
                Ring.enabled = false;
                Bg.sprite = null;
            }

            // Never shown in path mode or on unframed nodes.
            MasteryMark.enabled = !p.IsPath && Framed
                && Window.MasteryLit(Node.Id);

            Hexes.Recolour(Bg.sprite);

            // Portal icons spin only at full detail, and Elapsed is reset whenever the spin is off.
            bool portalSpins = PortalIcon.IsPortal(Icon.sprite) && FullDetail;
            Spin.enabled = portalSpins;
            if (!portalSpins) Spin.Elapsed = 0f;

            NodeScale.Apply(Bg, Node.Kind == NodeKind.Small);
            Shadow.enabled = FullDetail; Window.ApplyOffset(Shadow, null);
            // The socket back, jewel marker and glyph are cleared before ApplyJewelWants and
            // ApplyWisps run.
            SocketBack.enabled = false;
            JewelFree.enabled = false;
            GlyphMark.enabled = false;
            GlyphMark.sprite = null;
            // The frame shows on the onset node of a pending or queue-error message, and on the
            // manual pending node.
            Frame.enabled =
                ((Window.PendingText ?? Window.QueueErrorText) != null && Window.PendingOnset == Node.Id) ||
                Window.ManualPending == Node.Id;

            ApplyJewelWants(chosen);

            ApplyWisps();
        }
    }
}
