/*
 * What the plugin offers the build library: the Journeys skill, the allocated points, a folder
 * watcher, a queue of work run on the main thread by Update, which also ticks the local player's
 * gear and the remote tree and values and toggles the tree window on its key, and OnDispose,
 * raised when the plugin is destroyed.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;

namespace PassiveTree
{
    public partial class Plugin
    {
        /// <summary>
        /// The Journeys skill, set where the skill is registered.
        /// </summary>
        public static Skills.SkillType SkJourneys;
        /// <summary>
        /// Milliseconds a changed file is left to settle before FileEvents reports it.
        /// </summary>
        public const int BuildAfter = 250;
        public static event Action OnDispose;
        public static Points Points => new Points(TreeAreas.FreeIds(Progress.Current));
        static readonly ConcurrentQueue<Action> onMain = new ConcurrentQueue<Action>();
        /// <summary>
        /// Runs the action on the main thread at the next Update.
        /// </summary>
        public static void OnMain(Action action) => onMain.Enqueue(action);
        void Update()
        {
            while (onMain.TryDequeue(out var action)) action();
            Gear.UtilitySlots.Tick(Player.m_localPlayer);
            Gear.ToolBar.Tick(Player.m_localPlayer);
            TreeRemote.Tick();
            TreeValues.Tick();
            if (ToggleKey.Value.IsDown()) UI.TreeWindow.Instance.ToggleTree(false);
        }
        void OnDestroy() => OnDispose?.Invoke();

        /// <summary>
        /// Watches one folder and, after a pause, calls back with the name of each file changed,
        /// created, deleted or renamed there, on a worker thread. Dispose stops the watching.
        /// </summary>
        public sealed class FileEvents : IDisposable
        {
            readonly FileSystemWatcher watcher;
            public FileEvents(string dir, Action<string> changed, int after)
            {
                Directory.CreateDirectory(dir);
                watcher = new FileSystemWatcher(dir);
                FileSystemEventHandler on = (s, e) => Task.Delay(after).ContinueWith(t => changed(e.Name));
                watcher.Changed += on; watcher.Created += on; watcher.Deleted += on;
                watcher.Renamed += (s, e) => on(s, e);
                watcher.EnableRaisingEvents = true;
            }
            public void Dispose() => watcher.Dispose();
        }
    }
}
