/*
 * Loads the plugin's asset bundle at startup and registers the render_pickup console command,
 * which picks a pickup by name on the title screen, stores it for PickupObject and starts a
 * single-player local host that then switches to the render scene. The choice lives in a static
 * field, and the coroutine only changes scene once the pre-game controller exists, so
 * PickupObject.Awake reads the choice when the scene's objects are created.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using BepInEx;
using RoR2;
using RoR2.Networking;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace PickupRenderer
{
    [BepInDependency("com.KingEnderBrine.ItemDisplayPlacementHelper", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin(guid, modName, version)]
    public class PickupRenderer : BaseUnityPlugin
    {
        internal const string guid = "com.FentaRex.PickupRenderer";
        internal const string modName = "PickupIconRenderer";
        internal const string version = "0.1";
        internal const string assetbundleName = "pickuprenderer";
        internal static PickupRenderer instance;

        public void Awake()
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var assetBundlePath = Path.Combine(Path.GetDirectoryName(assembly.Location), assetbundleName);
            // The returned bundle is not kept, and a missing file is skipped without any message.
            if (File.Exists(assetBundlePath)) AssetBundle.LoadFromFile(assetBundlePath);
            instance = this;
            Debug.Log("Pickup Icon Renderer Loaded.");
        }

        [ConCommand(commandName = "render_pickup", flags = ConVarFlags.None, helpText = "Sets up the renderer for an icon. Input is the name of the Pickup Def.")]
        public static void RenderPickupIcon(ConCommandArgs args)
        {
            // Only allowed from the title screen
            if (SceneManager.GetActiveScene().name != "title")
            {
                Debug.Log("Error: cannot load render scene while run is in progress. Quit to main menu and try again.");
                return;
            }

            var input = args.TryGetArgString(0);
            if (string.IsNullOrEmpty(input))
            {
                Debug.Log("Invalid input. Input the name of the ItemDef/EquipmentDef");
                return;
            }
            // Find the pickup from the input
            foreach (PickupDef pickup in PickupCatalog.allPickups)
            {
                // Remove ItemIndex./EquipmentIndex. from def and compare to input
                var lookupName = pickup.internalName.Substring(pickup.internalName.IndexOf(".") + 1).ToLower();
                if (lookupName.Contains(input.ToLower()) && !pickup.internalName.StartsWith("Artifact"))
                {
                    // Load the render scene
                    PickupRenderer.instance.StartCoroutine(StartRendererScene());
                    PickupObject.pickupDef = pickup;
                    return;
                }
            }
            Debug.Log($"Error: pickup with name {input} not found.");
        }

        internal static IEnumerator StartRendererScene()
        {
            // Already in the render scene, so no new host is requested.
            if (NetworkManager.networkSceneName == "PickupRenderer")
            {
                yield break;
            }

            // Host a local single-player game
            GameNetworkManager.singleton.desiredHost = new GameNetworkManager.HostDescription(new GameNetworkManager.HostDescription.HostingParameters
            {
                listen = false,
                maxPlayers = 1
            });

            // Wait until the pre-game controller exists
            yield return new WaitUntil(() => PreGameController.instance != null);

            // Load the render scene
            NetworkManager.singleton.ServerChangeScene("PickupRenderer");
        }
    }
}
