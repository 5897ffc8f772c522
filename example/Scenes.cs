// Does the engine's part at the start: builds the main scene as Unity would load it, and the
// boss and Entry scenes that the game loads by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using GameMain;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

/// <summary>
/// Builds the scenes' objects in code, with every script's object and component fields filled with
/// blank children.
/// </summary>
public static class Scenes
{
    /// <summary>How many elements the code indexes in each array or list field; 3 where not named.</summary>
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int> { ["m_goRewards"] = 5, ["costText"] = 4, ["AirShips"] = 0 };

    /// <summary>Objects that the prefabs keep inactive until the code shows them.</summary>
    static readonly HashSet<string> inactive = new HashSet<string>
    {
        "upgradeBtn", "countDowm", "m_goEffects", "lockLvTips", "landingBtn", "threeDUI", "m_goRewardEffect", "m_cgTip",
        "m_goGetRewardPanel", "m_goTip", "m_goBossTip", "m_btnUFO", "m_goCoin", "m_goDiamond", "m_goEffect0", "m_goStars",
        "m_goDiscounts", "m_tfPanel",
    };

    /// <summary>
    /// Each of these forms is made inactive under UIRoot.
    /// </summary>
    static readonly Type[] forms =
    {
        typeof(MainUIForm), typeof(BaseViewUIForm), typeof(BaseLvUIForm), typeof(UFOUIForm), typeof(AppraisUIForm),
        typeof(GetUIForm), typeof(Get1UIForm), typeof(UpCarUIForm), typeof(TurntableUIForm), typeof(NewCarUIForm),
        typeof(BackUIForm), typeof(SetUIForm), typeof(SignUIForm), typeof(UpgraderUIForm), typeof(TaskUIForm),
        typeof(VIPUIForm), typeof(PropUIForm), typeof(ShopUIForm), typeof(IllustrationUIForm),
    };

    public static void Register()
    {
        Engine.RegisterScene("Main", BuildMain);
        // The three boss scenes, Boss_0 to Boss_2, share one builder.
        for (int i = 0; i < 3; i++) Engine.RegisterScene("Boss_" + i, BuildBoss);
        Engine.RegisterScene("Entry", () => new GameObject("Entry").AddComponent<Entry>());
    }

    static void BuildMain()
    {
        var framework = new GameObject("GameFramework");
        // The object stays inactive while its components are added and AdmobType is set, so no
        // component wakes before the setting is in place.
        framework.SetActive(false);
        foreach (var type in new[] { typeof(GameMain.GameEntry), typeof(EventComponent), typeof(OtherFrameWorkDataComponent), typeof(AdmobComponent),
            typeof(GoogleAdmobComponent), typeof(FaceBookComponent), typeof(AppsFlyerComponent), typeof(HotFixComponent),
            typeof(IAPComponent), typeof(LocalPushComponent) })
            framework.AddComponent(type);
        framework.GetComponent<AdmobComponent>().AdmobType = CurrentAdmobType.GoogleAdmob;
        framework.SetActive(true);
        new GameObject("UmengAndroidLifeCycleCallBack").AddComponent<UmengAndroidLifeCycleCallBack>();

        var cameraRoot = new GameObject("3DUIRoot");
        var camera = new GameObject("3DUICamera") { tag = "_3DUICamera" };
        camera.AddComponent<Camera>();
        camera.transform.SetParent(cameraRoot.transform);
        new GameObject("MainUIForm3DUI").transform.SetParent(cameraRoot.transform);

        var root = new GameObject("UIRoot");
        root.AddComponent<UIManager>();
        // All the listed forms start hidden; GameTipUIForm and SuperMineResultUIForm are made
        // active.
        foreach (var type in forms) Make(type, root.transform, false);
        Make(typeof(GameTipUIForm), root.transform, true);
        Make(typeof(SuperMineResultUIForm), root.transform, true);
        // Make names each object after its type, so the form is found as a direct child by its
        // type name.
        root.transform.Find(nameof(MainUIForm)).GetComponent<MainUIForm>().renderTexture = new RenderTexture();

        // These are made as active root objects, so their Awake methods run and set Instance where
        // the script does so.
        foreach (var type in new[] { typeof(UFOEnter), typeof(GuideManager), typeof(TimerCtrl), typeof(GetAnimationManager),
            typeof(TimePropManager), typeof(BaseEffectController), typeof(BaseAdmobController) })
            Make(type, null, true);
        var sound = new GameObject(nameof(SoundManager));
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
    }

    static void BuildBoss()
    {
        // The boss stays inactive until its Animator and HP are set. m_boss is set before the form
        // is activated because BossBattleUIForm's Awake subscribes to m_boss.OnHPChanged; Make
        // leaves BossController fields empty for this.
        var boss = (BossController)Make(typeof(BossController), null, false);
        boss.gameObject.AddComponent<Animator>();
        boss.m_hp = boss.m_currentHP = 100;
        Make(typeof(PlayerController), null, true);
        var form = (BossBattleUIForm)Make(typeof(BossBattleUIForm), null, false);
        form.m_boss = boss;
        form.gameObject.SetActive(true);
        boss.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds an object as its prefab would: the script, and a blank child named after each field
    /// that holds an object or component (element by element for arrays and lists).
    /// </summary>
    static Component Make(Type type, Transform parent, bool active)
    {
        // The object stays inactive while its fields are filled, and the requested state is
        // applied at the end, so the script wakes with every field already set.
        var go = new GameObject(type.Name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        var script = go.AddComponent(type);
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var fieldType = field.FieldType;
            // Gives the element type of an array or List<T>, or else the field's own type:
            // GameObject[] m_goStars gives GameObject, and Text m_txtLv gives Text.
            var element = fieldType.IsArray ? fieldType.GetElementType() : fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>) ? fieldType.GetGenericArguments()[0] : fieldType;
            // && binds tighter than ||, so fields are skipped when they hold neither a GameObject
            // nor a Component, and also whenever they hold a BossController.
            if (element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element) || element == typeof(BossController)) continue;
            if (element == fieldType)
            {
                // A single field gets one child with the field's name.
                field.SetValue(script, Child(go, field.Name, field.Name, element));
                continue;
            }
            // Without an entry in lengths, a collection gets 3 children, named after the field
            // plus 0, 1 and 2; a List is made by passing the filled array to its constructor.
            int count = lengths.TryGetValue(field.Name, out var n) ? n : 3;
            var items = Array.CreateInstance(element, count);
            for (int i = 0; i < count; i++) items.SetValue(Child(go, field.Name + i, field.Name, element), i);
            field.SetValue(script, fieldType.IsArray ? items : Activator.CreateInstance(fieldType, items));
        }
        go.SetActive(active);
        return script;
    }

    static object Child(GameObject parent, string name, string field, Type type)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // A child starts active unless its field name is listed in inactive.
        go.SetActive(!inactive.Contains(field));
        // Button children get an Image; "upLock" gets an Image and a Button whatever its field
        // type, and "zeroBtn" gets a DBtn.
        if (type == typeof(Button) || name == "upLock") go.AddComponent<Image>();
        if (name == "upLock") go.AddComponent<Button>();
        if (name == "zeroBtn") go.AddComponent<DBtn>();
        if (type == typeof(GameObject)) return go;
        // Returns the transform for Transform fields; otherwise it reuses a component already
        // added above, such as the Image on a Button child, or adds one.
        return type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
    }
}
