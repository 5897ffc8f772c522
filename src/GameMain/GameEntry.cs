/*
 * On Start, copies the framework's components into static properties, then starts the game: it
 * subscribes to the boss-scene load event, starts the timed countdowns, the UFO and the
 * interstitial ads, resumes any base upgrade under way and shows MainUIForm. The statics are set
 * first because the later calls read them, for example ResumeBaseUpgrade reads
 * GameEntry.OtherData. A boss scene is loaded on top of the main scene, which stays loaded while
 * the battle runs.
 */
using GameFramework.Event;
using Main;
using SUIFW;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGameFramework.Runtime;

namespace GameMain
{
    /// <summary>
    /// The game's start: takes its components from the framework and sets the game going.
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        public static EventComponent Event { get; private set; }
        public static OtherFrameWorkDataComponent OtherData { get; private set; }
        public static AdmobComponent MyAdmobComponent { get; private set; }
        public static GoogleAdmobComponent MyGoogleAdmobComponent { get; private set; }
        public static FaceBookComponent MyFaceBookComponent { get; private set; }
        public static AppsFlyerComponent MyAppsFlyer { get; private set; }
        public static HotFixComponent MyHotFixComponent { get; private set; }
        public static IAPComponent MyIAPComponent { get; private set; }

        private void Start()
        {
            Event = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            OtherData = UnityGameFramework.Runtime.GameEntry.GetComponent<OtherFrameWorkDataComponent>();
            MyAdmobComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<AdmobComponent>();
            MyGoogleAdmobComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<GoogleAdmobComponent>();
            MyFaceBookComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<FaceBookComponent>();
            MyAppsFlyer = UnityGameFramework.Runtime.GameEntry.GetComponent<AppsFlyerComponent>();
            MyHotFixComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<HotFixComponent>();
            MyIAPComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<IAPComponent>();

            // The handler is subscribed under LoadBossSceneEventSets.EventId, so the cast in
            // OnLoadBossScene matches the events it receives.
            Event.Subscribe(LoadBossSceneEventSets.EventId, OnLoadBossScene);
            OtherData.StartCountDown();
            OtherData.StartExcuteUFO();
            OtherData.StartExcuteTriggerUIInterstitialAdmob();
            BaseSystem.Instance.ResumeBaseUpgrade();
            UIManager.GetInstance().ShowUIForms(nameof(MainUIForm));
        }

        /// <summary>
        /// Loads the boss scene over the main scene.
        /// </summary>
        private void OnLoadBossScene(object sender, GameEventArgs e)
        {
            LoadBossSceneEventSets args = (LoadBossSceneEventSets)e;
            PlayerController.InBossScene = true;
            // Counts each boss scene load, whether or not the battle is won.
            OtherData.BossBattleCount++;
            // Additive loading keeps the main scene; BossBattleUIForm.EndBattle unloads the boss
            // scene by its "Boss_" name.
            SceneManager.LoadScene(args.SceneName, LoadSceneMode.Additive);
        }
    }
}
