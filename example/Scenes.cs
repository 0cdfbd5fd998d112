/*
 * Builds each scene the scripts can load as a set of GameObjects, and records what the host needs:
 * the scene name, its clickable buttons and, for the Arena, the parts that get printed and
 * checked. Open wipes every object and the scores, then registers Build as Host.BuildScene, so a
 * later SceneManager.LoadScene comes back through Build at the end of that frame. Components are
 * added before their fields are set. Because AddComponent runs Awake at once, only Start and later
 * messages see these values. Each Arena build overwrites the Arena fields, and other scenes leave
 * them as they are.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the four scenes that the scripts load, as Unity's scene files would: GameObjects with
/// the real components, their fields set as the scene data sets them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene on screen, and its buttons by name.
    /// </summary>
    public static string Current;
    /// <summary>
    /// Cleared on every Build, so a button from the previous scene can no longer be clicked.
    /// </summary>
    public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

    // The Arena's parts, from the last Arena built.
    public static CharacterMotor Player1;
    public static CharacterMotor Player2;
    public static GM Gm;
    public static Camera Camera;
    public static UIController Ui;
    public static BattleMusicController Music;

    /// <summary>
    /// Starts a run afresh in the scene of that name.
    /// </summary>
    public static void Open(string name)
    {
        // Host.Reset destroys kept objects too, so nothing from an earlier run survives into this
        // one.
        Host.Reset();
        // Scores are read through static GM methods rather than held by any destroyed object, so
        // they are cleared here on their own.
        GM.ResetPlayerScores();
        Host.BuildScene = Build;
        Build(name);
    }

    public static void Build(string name)
    {
        Current = name;
        Buttons.Clear();
        if (name == "Arena")
        {
            BuildArena();
            return;
        }
        // An unknown name throws; when the name arrives through a scene load, the exception
        // propagates out of Host.Step.
        if (name != "Menu" && name != "Player1Win" && name != "Player2Win")
        {
            throw new ArgumentException("no scene named " + name);
        }
        SceneTransition transition = new GameObject("SceneTransition").AddComponent<SceneTransition>();
        if (name == "Menu")
        {
            Buttons["Play"] = transition.TransitionToArena;
        }
        else
        {
            Buttons["Menu"] = transition.TransitionToMenu;
        }
        Buttons["Quit"] = transition.TransitionToQuit;
    }

    private static void BuildArena()
    {
        Gm = new GameObject("GM").AddComponent<GM>();
        Gm.leftBounds = -8;
        Gm.rightBounds = 8;
        Gm.bottomBounds = -1;
        Gm.maxDistance = 10;
        InputManager input = new GameObject("InputManager").AddComponent<InputManager>();

        // Player1 starts at x -3 and Player2 at 3. That puts them 6 apart, inside the maxDistance
        // of 10.
        Player1 = Fighter("Player1", -3, input);
        Player2 = Fighter("Player2", 3, input);
        // Wiring comes after both fighters exist, since each needs the other's GameObject.
        Wire(Player1, Player2);
        Wire(Player2, Player1);

        GameObject cameraObject = new GameObject("Main Camera");
        // The z of -10 only offsets the camera; ViewportToWorldPoint adds the requested z to it.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera = cameraObject.AddComponent<Camera>();
        Camera.orthographicSize = 5;
        // Half the view's width is orthographicSize × aspect = 5 × 1.6 = 8. With the camera
        // starting at x 0, this matches the GM's left and right bounds of -8 and 8.
        Camera.aspect = 1.6f;
        CameraControl control = cameraObject.AddComponent<CameraControl>();
        control.Player1 = Player1.transform;
        control.Player2 = Player2.transform;
        control.gameManager = Gm;
        control.speed = 5;
        control.mincutoff = 2;
        control.maxcutoff = 12;
        control.sizeOffset = 0.5f;
        control.maxSize = 5;

        Ui = new GameObject("UI").AddComponent<UIController>();
        // Three markers per player, all unlit at the start; Describe counts the lit ones.
        Ui.player1Score = Markers("Player1Point");
        Ui.player2Score = Markers("Player2Point");

        GameObject music = new GameObject("BattleMusicController");
        // Added before the controller, so it already exists when the controller's Awake runs.
        music.AddComponent<AudioSource>();
        Music = music.AddComponent<BattleMusicController>();
    }

    private static CharacterMotor Fighter(string name, float x, InputManager input)
    {
        // Example: Player1 with x -3 gets a fighter at -3 whose blade tip, a child at local 1.5,
        // sits at world -1.5. Player2's tip sits at world 1.5.
        GameObject fighter = new GameObject(name);
        fighter.transform.position = new Vector3(x, 0, 0);
        // Narrower than twice raycastOffset, so the collision probe starts outside it.
        fighter.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 2);
        fighter.AddComponent<AudioSource>();
        CharacterMotor motor = fighter.AddComponent<CharacterMotor>();
        WeaponController weapon = fighter.AddComponent<WeaponController>();

        motor.upperBodyAnim = Child(fighter, "UpperBody", 0).AddComponent<UpperBodyAnimController>();
        // The Animator is added after the controller, so it is missing during that controller's
        // Awake and present from Start on.
        motor.upperBodyAnim.gameObject.AddComponent<Animator>();
        motor.lowerBodyAnim = Child(fighter, "LowerBody", 0).AddComponent<LowerBodyAnimController>();
        motor.lowerBodyAnim.gameObject.AddComponent<Animator>();

        motor.attackTimer = 0.5f;
        // The GameObject name must be a PlayerNumber member name, here Player1 or Player2, or
        // Enum.Parse throws.
        Set(motor, "playerNumber", Enum.Parse<InputManager.PlayerNumber>(name));
        Set(motor, "inputManager", input);
        Set(motor, "moveSpeed", 3f);
        Set(motor, "dashSpeed", 8f);
        Set(motor, "dashDuration", 0.4f);
        Set(motor, "dashSlowdown", 20f);
        Set(motor, "attackMovementSpeed", 10f);
        Set(motor, "attackDuration", 0.4f);
        Set(motor, "stepBackSpeed", 10f);
        Set(motor, "stepBackDuration", 0.4f);

        weapon.matchEndDelay = 1;
        weapon.swordSwingAudio = new[] { new AudioClip("swing") };
        weapon.swordClashAudio = new[] { new AudioClip("clash") };
        weapon.swordWhiffAudio = new[] { new AudioClip("whiff") };
        weapon.swordKillAudio = new[] { new AudioClip("kill") };
        Set(weapon, "inputManager", input);
        // The blade tip is 1.5 units ahead, toward the opponent.
        Set(weapon, "weaponTransform", Child(fighter, "BladeTip", x < 0 ? 1.5f : -1.5f).transform);
        Set(weapon, "startDelay", 0.1f);
        Set(weapon, "failDistance", 0.5f);
        return motor;
    }

    private static void Wire(CharacterMotor fighter, CharacterMotor opponent)
    {
        fighter.gameManager = Gm;
        Set(fighter, "opponent", opponent.gameObject);
        Set(fighter.GetComponent<WeaponController>(), "opponent", opponent.gameObject);
    }

    private static GameObject Child(GameObject parent, string name, float x)
    {
        GameObject child = new GameObject(name);
        // The parent is set before localPosition, so the offset is relative to the fighter and the
        // child follows it as it moves.
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    private static GameObject[] Markers(string name)
    {
        GameObject[] markers = new GameObject[3];
        for (int i = 0; i < markers.Length; i++)
        {
            markers[i] = new GameObject(name + (i + 1));
            markers[i].SetActive(false);
        }
        return markers;
    }

    /// <summary>
    /// Sets a serialized field, private or public, by name.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // GetField returns null for a name not found on the runtime type, and private fields of a
        // base class are not searched. In either case SetValue is then called on null and throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
