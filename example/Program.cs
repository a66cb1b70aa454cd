// The start: builds the game's scene in code, as the engine would load it, then reads one command a
// line from standard input, runs frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MainGame;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Workshop;

public static class Program
{
    private static GameObject player, mainCamera;
    private static Inventory inventory;
    private static RawImage[] slots;
    /// <summary>
    /// Handed to the inventory through SetListItem in BuildScene and read by Show, which prints "-"
    /// while it is empty.
    /// </summary>
    private static List<Item> listed = new List<Item>();
    private static Item[] items;
    private static TextMeshPro dialogue;

    public static void Main()
    {
        // With the invariant culture, float.Parse reads "0.5" with a point and every printed
        // number uses a point too, as the tests' expected strings assume.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        BuildScene();
        // One frame before any command flushes the pending Start calls of every script added in
        // BuildScene, so input never reaches a script that has not started.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // An empty or blank line splits to an empty array, so words[0] throws and the line
                // is reported as an unknown command.
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception)
            {
                // Any failure, such as an unknown key name, a number that does not parse or a
                // missing word, only prints the line on standard error; the loop goes on with the
                // next line.
                Console.Error.WriteLine("unknown command: " + line);
            }
        }
    }

    private static void Run(string[] words)
    {
        // key, scroll and stick only set input and break to the single frame after the switch;
        // press, wait and show return because they run their own frames or none.
        switch (words[0])
        {
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "scroll":
                Engine.Scroll(float.Parse(words[1]));
                break;
            case "stick":
                // The stick keeps its value until the next stick command; "stick 0 0" sets the
                // zero vector, which fires canceled instead of performed.
                InputAction.SetControl("<Gamepad>/leftStick", new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                break;
            case "press":
                // The button is held for exactly one frame and then released with 0f, which fires
                // canceled; no further frame runs after the release.
                InputAction.SetControl("<Gamepad>/" + words[1], 1f);
                Engine.Frame();
                InputAction.SetControl("<Gamepad>/" + words[1], 0f);
                return;
            case "wait":
                // "wait 0" or a negative count runs no frame.
                for (int frame = int.Parse(words[1]); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                return;
            case "show":
                Show();
                return;
            default:
                throw new ArgumentException(words[0]);
        }
        Engine.Frame();
    }

    private static void Show()
    {
        PlayerControlScript control = player.GetComponent<PlayerControlScript>();
        Console.WriteLine($"player x={At(player, " y=")} ground={control.isGround} wall={control.isOnWall} dashes={control.dashCount}");
        Console.WriteLine($"camera x={At(mainCamera, " y=")}");
        string names = listed.Count == 0 ? "-" : string.Join(",", listed.Select(item => item.gameObject.name));
        string icons = string.Join(",", slots.Select(slot => slot.texture?.name ?? "-"));
        // ItemChoisi is a non-public field read through reflection; the cursor x is rounded to a
        // whole number, as in cursor=-150.
        Console.WriteLine($"inventory {names} chosen={Field(inventory, "ItemChoisi").GetValue(inventory)} cursor={inventory.curseur.anchoredPosition.x:0} slots={icons}");
        Console.WriteLine($"dialogue \"{dialogue.text}\"");
        Console.WriteLine("items " + string.Join(" ", items.Select(item => item.gameObject.name + "="
            + (item.gameObject.activeSelf ? At(item.gameObject, ",") : "hidden"))));
    }

    private static string At(GameObject shown, string between) => $"{shown.transform.position.x:0.00}{between}{shown.transform.position.y:0.00}";

    /// <summary>
    /// Finds non-public instance fields but not private ones declared on a base type, and gives
    /// null when there is none, so a misspelled name makes GetValue or SetValue throw.
    /// </summary>
    private static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    private static GameObject Box(string name, float x, float y, float width, float height, string tag = null, bool trigger = false)
    {
        // Without a tag the tag stays null, so CompareTag is false for every tag name.
        GameObject box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y);
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    private static Item MakeItem(string name, float x)
    {
        // Items are trigger boxes, so the player walks through them; y=0.5 sets a 1-unit box on
        // the ground's top at y=0.
        Item item = Box(name, x, 0.5f, 1, 1, trigger: true).AddComponent<Item>();
        // The sprite's texture carries the item's name, which is what Show prints for a filled
        // slot.
        Field(item, "icone").SetValue(item, new Sprite { texture = new Texture2D { name = name } });
        return item;
    }

    private static void BuildScene()
    {
        // The ground spans x from -20 to 20 with its top at y=0; layer 8 is the one bit of
        // groundLayerMask, 1 << 8 = 256, so a raycast with that mask sees only this box.
        Box("ground", 0, -0.5f, 40, 1, "Ground").layer = 8;
        // The wall covers x from 9.5 to 10.5 and y from 0 to 4.
        Box("wall", 10, 2, 1, 4, "Wall");

        // A 1 by 1 body centred at y=0.5 starts resting on the ground's top.
        player = Box("Player", 0, 0.5f, 1, 1, "Player");
        player.AddComponent<Rigidbody2D>();
        PlayerControlScript control = player.AddComponent<PlayerControlScript>();
        control.speed = 5;
        control.jumpForce = 7;
        control.wallJumpForce = 8;
        control.dashTime = 0.2f;
        control.dashForce = 15;
        control.groundLayerMask = 1 << 8;
        control.combinaisons = new List<Vector2>();
        control.konamiCode = new List<Vector2>();
        inventory = player.AddComponent<Inventory>();
        inventory.SetListItem(listed);
        // Four slots named Slot0 to Slot3; a slot with no texture shows as "-".
        slots = Enumerable.Range(0, 4).Select(i => new GameObject("Slot" + i).AddComponent<RawImage>()).ToArray();
        Field(inventory, "imageItemUI").SetValue(inventory, slots.Select(slot => slot.gameObject).ToArray());
        // Only named and placed at x=0, y=-200; nothing here hands it to the inventory.
        new GameObject("Curseur").AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -200);

        // The Potion lies behind the player at x=-3; the Sword and Shield lie ahead at x=3 and
        // x=5, on the way to the wall.
        items = new[] { MakeItem("Sword", 3), MakeItem("Shield", 5), MakeItem("Potion", -3) };

        mainCamera = new GameObject("Main Camera");
        mainCamera.transform.position = new Vector3(0, 0.5f, -10);
        CameraFollow follow = mainCamera.AddComponent<CameraFollow>();
        follow.player = player.transform;
        follow.followTime = 0.3f;

        // The zone spans x from -8.5 to -5.5 and y from 0 to 2; its Trigger, on the same object,
        // receives the player's enter and exit messages.
        GameObject npc = Box("NPC", -7, 1, 3, 2, trigger: true);
        Structure structure = npc.AddComponent<Structure>();
        structure.timePerText = 0.02f;
        structure.speedText = 0.02f;
        structure.readingTime = 0.1f;
        structure.trigger = npc.AddComponent<Trigger>();
        // The chained assignment also keeps the text component in dialogue for Show.
        structure.dialogueText = dialogue = new GameObject("Dialogue").AddComponent<TextMeshPro>();
        structure.textUI = new GameObject("TextUI");
    }
}
