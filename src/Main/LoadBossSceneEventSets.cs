/*
 * Carries a request to load a boss scene over the main scene through the Game Framework event
 * system. Id returns EventId, so handlers subscribed under EventId receive these args; the
 * constructor fills every property.
 */
using GameFramework.Event;

namespace Main
{
    public enum LoadSceneStatus
    {
        BeginLoad
    }

    /// <summary>
    /// Asks for a boss scene to be loaded over the main scene.
    /// </summary>
    public sealed class LoadBossSceneEventSets : GameEventArgs
    {
        /// <summary>
        /// A type's hash code stays the same only for the current run, so code must read EventId
        /// rather than store its number.
        /// </summary>
        public static readonly int EventId = typeof(LoadBossSceneEventSets).GetHashCode();

        public LoadBossSceneEventSets(int sceneIndex, string sceneName, LoadSceneStatus status, object userData)
        {
            SceneIndex = sceneIndex;
            SceneName = sceneName;
            Status = status;
            UserData = userData;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public int SceneIndex { get; private set; }

        public string SceneName { get; private set; }

        public LoadSceneStatus Status { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
            SceneIndex = 0;
            SceneName = null;
            UserData = null;
        }
    }
}
