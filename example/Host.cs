// The host's part: the game, the mod loader, the console and the scene "PickupRenderer".
using System;
using System.Linq;
using System.Reflection;
using ItemDisplayPlacementHelper.AxisEditing;
using PickupRenderer;
using RoR2;
using RoR2.Networking;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Holds the objects later steps reach into; label, icon and counter stay null until the
    /// PickupRenderer scene loads and LayOut fills them.
    /// </summary>
    public static class Host
    {
        public static TMP_Text label;
        public static RenderPickupIcon icon;
        public static AdvancedCounter counter;

        public static void Start()
        {
            // Four catalog entries, each with an empty display object named after the part behind
            // the dot, so "ItemIndex.Hoof" gives "DisplayHoof".
            PickupCatalog.allPickups = new[] { "ItemIndex.Mushroom", "ItemIndex.Hoof", "EquipmentIndex.Fruit", "ArtifactIndex.Command" }
                .Select(name => new PickupDef { internalName = name, displayPrefab = new GameObject("Display" + name.Split('.')[1]) }).ToArray();
            NetworkManager.singleton = new GameObject("NetworkManager").AddComponent<GameNetworkManager>();
            NetworkManager.networkSceneName = "";
            // Assigned rather than added, so calling Start again, as every test does, replaces the
            // handler instead of running LayOut twice per load.
            SceneManager.sceneLoaded = LayOut;
            // The title scene is already active when the plug-in wakes on the next line; LayOut
            // returns early for it.
            SceneManager.LoadScene("title");
            new GameObject("Loader").AddComponent<PickupRenderer.PickupRenderer>();
        }

        /// <summary>Runs a console line, then frames until the scene "PickupRenderer" has loaded.</summary>
        public static void RunConsoleLine(string line)
        {
            // Empty entries are dropped, so a doubled space still gives two words; an empty line
            // leaves no words[0] and throws.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Finds the command by its ConCommand name among the static methods of the plug-in's
            // assembly and passes the remaining words as arguments; First throws when no method
            // has that name.
            typeof(PickupObject).Assembly.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                .First(method => method.GetCustomAttribute<ConCommandAttribute>()?.commandName == words[0])
                .Invoke(null, new object[] { new ConCommandArgs { userArgs = words.Skip(1).ToList() } });
            // At most three frames, ending early once the render scene is active; a command that
            // loads no scene runs all three.
            for (var frame = 0; frame < 3 && SceneManager.GetActiveScene().name != "PickupRenderer"; frame++) PlayerLoop.RunFrame();
        }

        private static void LayOut(Scene scene)
        {
            if (scene.name != "PickupRenderer") return;
            new GameObject("AxisEditor").AddComponent<EditorAxisController>();
            new GameObject("PickupObject").AddComponent<PickupObject>();
            var iconObject = new GameObject("Icon");
            // Kept inactive while its parts are added, so RawImage and RenderPickupIcon only wake
            // at SetActive(true), after camera3D is set.
            iconObject.SetActive(false);
            iconObject.AddComponent<RawImage>();
            icon = iconObject.AddComponent<RenderPickupIcon>();
            icon.camera3D = new GameObject("Camera").AddComponent<Camera>();
            iconObject.SetActive(true);
            label = new GameObject("Label").AddComponent<TMP_Text>();
            var parser = label.gameObject.AddComponent<ResolutionParser>();
            counter = new GameObject("ResolutionCounter").AddComponent<AdvancedCounter>();
            counter.minValue = 8;
            counter.maxValue = 12;
            // The tests show the value acting as a power of two: stepping 10 to 11 labels 2048 x
            // 2048.
            counter.value = 10;
            // The label is parsed before the icon resizes, in the order these listeners are added.
            counter.onValueChanged.AddListener(parser.ParseResolution);
            counter.onValueChanged.AddListener(icon.Resize);
            // Where the scene greys out its - and + buttons
            counter.onMinValue.AddListener(value => Debug.Log("Resolution at its min."));
            counter.onMaxValue.AddListener(value => Debug.Log("Resolution at its max."));
        }
    }
}
