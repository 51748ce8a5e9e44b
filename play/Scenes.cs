/*
 * Builds each scene in code from plain GameObjects: Register maps the scene names to builder
 * methods, which the engine runs when a scene loads, and registers twenty level prefabs as
 * resources. Each builder makes objects with Obj, sets the fields that the scripts read, and then
 * calls Fill, which gives each object, Transform or engine-component field still unset a blank
 * child named after the field. Objects meant as prefabs are passed to Engine.Asset, which takes
 * them out of the scene so that they are neither updated nor found, and so that a scene load does
 * not destroy them. Fields set before a Fill call are kept, so the order "set the fields, then
 * Fill" matters throughout.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds in code, for each scene, the plain objects that its scripts name (there are no scene or prefab
/// files and no art), and registers the level assets that LevelSpawner loads.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MenuScene", MenuScene);
        Engine.RegisterScene("LoadingScene", LoadingScene);
        Engine.RegisterScene("GamePlay", GamePlay);
        // Levels 1 to 20 are built here, before any scene exists, and become assets at once, so
        // the scene loads that follow never destroy them.
        for (int n = 1; n <= 20; n++) Engine.RegisterResource("LevelDetails/lvl" + n, Level(n));
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root.
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>Fills the component's unset object fields with blank children named after the field.</summary>
    static T Fill<T>(T component) where T : Component
    {
        foreach (var f in component.GetType().GetFields())
        {
            // Fields marked HideInInspector and fields already set are skipped, so callers set the
            // fields they care about before calling Fill. Fields typed as a MonoBehaviour, arrays
            // and value fields are left unchanged.
            if (f.GetCustomAttribute<HideInInspector>() != null || f.GetValue(component) != null) continue;
            // The child is named after the field, so the HUD's pauseScreen becomes a child
            // "pauseScreen" that can be reached as HUD/pauseScreen.
            if (f.FieldType == typeof(GameObject)) f.SetValue(component, Obj(f.Name, component.gameObject));
            else if (f.FieldType == typeof(Transform)) f.SetValue(component, Obj(f.Name, component.gameObject).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !typeof(MonoBehaviour).IsAssignableFrom(f.FieldType))
                f.SetValue(component, Obj(f.Name, component.gameObject).AddComponent(f.FieldType));
        }
        return component;
    }

    /// <summary>
    /// A new Image here starts at fill 1, so the bar is set to 0 and starts empty.
    /// </summary>
    static void Splash() => Fill(Obj("startLoading").AddComponent<startLoading>()).loadingBar.fillAmount = 0;

    static void LoadingScene() => Fill(Obj("LoadingScene").AddComponent<LoadingScene>()).loadingBar.fillAmount = 0;

    static void MenuScene()
    {
        var menu = Obj("Menu").AddComponent<Menu>();
        // playBtn is the first of menuBtns, the same object and not a copy.
        menu.menuBtns = new[] { Obj("playBtn"), Obj("exitBtn"), Obj("rateBtn"), Obj("moreAppsBtn") };
        menu.playBtn = menu.menuBtns[0];
        // The screens start inactive, so their scripts do not wake until the menu shows them.
        menu.exitScreen = Obj("exitScreen", active: false);
        menu.PlayerSelectionScreen = Obj("PlayerSelectionScreen", active: false);
        menu.MissionSelectionScreen = Obj("MissionSelectionScreen", active: false);
        menu.LevelSelectionScreen = Obj("LevelSelectionScreen", active: false);
        // Card i costs prices[i] and is named i+1, so the card "2" has PlayerIndex 1 and costs
        // 150.
        int[] prices = { 0, 150, 600 };
        for (int i = 0; i < 3; i++)
        {
            var card = Obj((i + 1).ToString(), menu.PlayerSelectionScreen).AddComponent<CharacterSelection>();
            card.PlayerIndex = i;
            card.price = prices[i];
            card.PlayerSelectionScreen = menu.PlayerSelectionScreen;
            card.MissionSelectionScreen = menu.MissionSelectionScreen;
            // Fill runs after both screens are set, so only the card's other fields get blank
            // children.
            Fill(card);
        }
        menu.MissionSelectionScreen.AddComponent<MissionSelection>().levelsContent =
            Enumerable.Range(1, 4).Select(n => LockedButton("MissionBtn" + n, menu.MissionSelectionScreen, "Lock")).ToArray();
        var groups = Enumerable.Range(1, 4).Select(n => Obj("Mission" + n, menu.LevelSelectionScreen, false)).ToArray();
        (menu.Mission1, menu.Mission2, menu.Mission3, menu.Mission4) = (groups[0], groups[1], groups[2], groups[3]);
        menu.LevelSelectionScreen.AddComponent<LevelIndex>().levels =
            Enumerable.Range(1, 20).Select(n => LockedButton("Level" + n, groups[(n - 1) / 5], "Current", "Lock")).ToArray();
        // Fill runs last, so the screens and mission groups assigned above are kept and only the
        // fields still unset, such as loadingBar, get blank children.
        Fill(menu).loadingBar.fillAmount = 0;
        var rotating = Obj("RotatingObject").AddComponent<ObjectRotation>();
        rotating.speed = 30;
        rotating.y = true;
        Obj("RotationHelper").AddComponent<RotationHelper>();
    }

    /// <summary>A button that starts locked, with its children in order; only the lock shows.</summary>
    static GameObject LockedButton(string name, GameObject parent, params string[] children)
    {
        var button = Obj(name, parent);
        button.AddComponent<Button>().interactable = false;
        // Only the child named "Lock" is made active.
        foreach (var child in children) Obj(child, button, child == "Lock");
        return button;
    }

    static void GamePlay()
    {
        var hud = Fill(Obj("HUD").AddComponent<Hudscript>());
        // Fill made these as active children of the HUD, so they are switched off here to start
        // hidden.
        foreach (var screen in new[] { hud.pauseScreen, hud.levelFailedScreen, hud.levelCompleteScreen, hud.timesUpScreen,
                     hud.gameplayUI, hud.controlFreakUI, hud.LiftBtn, hud.ThrowBtn })
            screen.SetActive(false);
        var ins = Obj("Instructions").AddComponent<instructions>();
        // The Text sits under a root object "InstructionPanel", whose reference is not kept.
        ins.text = Obj("InstructionText", Obj("InstructionPanel")).AddComponent<Text>();
        ins.gamescreen = hud.gameplayUI;
        ins.controlFreakUI = hud.controlFreakUI;
        var spawner = Obj("LevelSpawner").AddComponent<LevelSpawner>();
        spawner.ins = ins;
        // The three player characters are made inactive and tagged "Player"; the camera follows
        // the first.
        spawner.Player = new[] { Character("Player1"), Character("Player2"), Character("Player3") };
        spawner.Enemy = Fighter("Enemy");
        spawner.Gangster = Fighter("Gangster");
        spawner.finish = Obj("Finish");
        // Engine.Trigger refuses objects that have no collider, so the finish gets one.
        spawner.finish.AddComponent<Collider>();
        spawner.finish.AddComponent<Finish>();
        Fill(spawner);
        // The environment is a prefab, taken out of the scene as an asset.
        Obj("EnvLoader").AddComponent<EnvLoader>().Environment = Environment();
        Fill(Obj("SpecialAttackLoading").AddComponent<SpecialAttackLoading>());
        var camera = Obj("Camera");
        camera.transform.position = new Vector3(0, 3, -6);
        camera.AddComponent<Camera>();
        camera.AddComponent<LookAtCamera>().Player = spawner.Player[0];
    }

    static GameObject Character(string name)
    {
        // Made inactive with the "Player" tag, which Finish and the enemy weapons check.
        var character = Obj(name, active: false, tag: "Player");
        character.AddComponent<Collider>();
        character.AddComponent<Animator>();
        var health = character.AddComponent<HealthController>();
        health.isPlayer = true;
        health.power = 100;
        Fill(health);
        var hand = Obj("Hand", character);
        hand.AddComponent<Collider>();
        // The hand deals 10 damage to objects tagged "Enemy".
        Weapon(hand, "Enemy");
        var reach = Obj("Reach", character);
        // The reach is a trigger collider that carries the CarLift.
        reach.AddComponent<Collider>().isTrigger = true;
        var lift = reach.AddComponent<CarLift>();
        lift.carTransform = Obj("carTransform", character).transform;
        // The carry point is 2 units above the origin, and its collider starts off.
        lift.carTransform.position = new Vector3(0, 2, 0);
        lift.carTransform.gameObject.AddComponent<BoxCollider>().enabled = false;
        lift.liftCarParent = Obj("liftCarParent", character);
        return character;
    }

    static void Weapon(GameObject limb, string otherTag)
    {
        var weapon = Fill(limb.AddComponent<WeaponDamage>());
        weapon.OtherTag = otherTag;
        weapon.damage = 10;
    }

    /// <summary>An enemy prefab: it waits, AI and agent off, until the instructions end.</summary>
    static GameObject Fighter(string name)
    {
        var fighter = Obj(name, tag: "Enemy");
        fighter.AddComponent<Collider>();
        fighter.AddComponent<Animator>();
        // The agent and the AI start disabled, so a spawned fighter stands still.
        fighter.AddComponent<NavMeshAgent>().enabled = false;
        var ai = fighter.AddComponent<EnemyAI>();
        ai.enabled = false;
        ai.followThreshold = 15;
        // The AI follows within 15 units and attacks within 1.5.
        ai.attackThreshold = 1.5f;
        GameObject Limb(string limb)
        {
            var part = Obj(limb, fighter);
            // Limb colliders start off, so a touch command with a limb is refused ("the collider
            // of L_Arm is off") until the code turns that collider on.
            part.AddComponent<Collider>().enabled = false;
            Weapon(part, "Player");
            return part;
        }
        (ai.L_Arm, ai.R_Arm, ai.Leg) = (Limb("L_Arm"), Limb("R_Arm"), Limb("Leg"));
        // The blood effect is a prefab of its own, outside the scene.
        ai.bloodSplashEffect = Engine.Asset(Obj("bloodSplashEffect"));
        Fill(ai);
        var health = fighter.AddComponent<HealthController>();
        health.reward = 10;
        health.healthBar = Obj("healthBar", fighter);
        health.healthBar.AddComponent<Image>();
        Fill(health);
        fighter.AddComponent<bl_MiniMapItem>();
        // The whole fighter, with its limbs and health bar, becomes an asset, so it takes no part
        // in frames until it is cloned.
        return Engine.Asset(fighter);
    }

    static GameObject Environment()
    {
        var environment = Obj("Environment");
        var car = Obj("LiftCar", environment, tag: "LiftCar");
        // The liftable car stands at (3, 0, 2) with the "LiftCar" tag, a Rigidbody and a box
        // collider.
        car.transform.position = new Vector3(3, 0, 2);
        car.AddComponent<BoxCollider>();
        car.AddComponent<Rigidbody>();
        var killer = Obj("enemyKiller", car);
        // The killer's collider starts off, so it hits nothing until turned on.
        killer.AddComponent<BoxCollider>().enabled = false;
        Fill(killer.AddComponent<KillEverything>());
        Obj("CarBody", car).AddComponent<BoxCollider>();
        var module = car.AddComponent<ThrowingCarModule>();
        module.enemyKiller = killer;
        module.Fire = Obj("Fire", car, false);
        Fill(module);
        var traffic = Obj("TrafficCar", environment, tag: "Car");
        traffic.AddComponent<Collider>();
        // The traffic car, tagged "Car", has a wreck prefab as its destruction replacement.
        traffic.AddComponent<NavMeshMovementTraffic>().DestructionPrefab = Engine.Asset(Obj("WreckedCar"));
        return Engine.Asset(environment);
    }

    /// <summary>A plain placeholder level: 1 + (n-1)/5 enemies and a gangster; every fifth is an escape level.</summary>
    static GameObject Level(int n)
    {
        var level = Obj("lvl" + n).AddComponent<LevelDetails>();
        level.player = Obj("PlayerStart", level.gameObject).transform;
        level.player.position = new Vector3(0, 0, -1);
        // A level gets 1 + (n-1)/5 enemies: 1 for levels 1 to 5, 2 for levels 6 to 10 and 4 for
        // level 20. They stand 2 units apart along x at z = 5, such as (0, 0, 5) and (2, 0, 5),
        // each with health 20.
        level.enemies = Enumerable.Range(0, 1 + (n - 1) / 5).Select(i => Spot<EnemyData>(level, new Vector3(2 * i, 0, 5))).ToArray();
        foreach (var enemy in level.enemies) enemy.health = 20;
        level.gangsters = new[] { Spot<GangstersData>(level, new Vector3(-3, 0, 6)) };
        level.gangsters[0].health = 30;
        level.timer = 90;
        level.reward = 50;
        level.mainString = new[] { "Punch and kick every enemy down.", "Lift a car and throw it at them." };
        // Levels 5, 10, 15 and 20 are escape levels, with the finish point 30 units ahead.
        if (n % 5 == 0)
        {
            level.isEscapelevel = true;
            level.finish = Obj("FinishPoint", level.gameObject).transform;
            level.finish.position = new Vector3(0, 0, 30);
        }
        return level.gameObject;
    }

    static T Spot<T>(LevelDetails level, Vector3 position) where T : Component
    {
        // The spot is named after the component type, for example "EnemyData".
        var spot = Obj(typeof(T).Name, level.gameObject);
        spot.transform.position = position;
        return spot.AddComponent<T>();
    }
}
