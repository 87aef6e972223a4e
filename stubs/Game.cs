// Stand-in for the game: the pickup catalog, console commands, and hosting a local game.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace RoR2
{
    public class PickupDef
    {
        public string internalName;
        public GameObject displayPrefab;
    }

    public static class PickupCatalog
    {
        public static PickupDef[] allPickups;
    }

    public class ConCommandAttribute : Attribute
    {
        public string commandName;
        public ConVarFlags flags;
        public string helpText;
    }

    public enum ConVarFlags { None }

    public struct ConCommandArgs
    {
        public List<string> userArgs;

        public string TryGetArgString(int index) => index < userArgs.Count ? userArgs[index] : null;
    }

    public class PreGameController : MonoBehaviour
    {
        public static PreGameController instance;

        private void Awake() => instance = this;
    }
}

namespace RoR2.Networking
{
    public class GameNetworkManager : NetworkManager
    {
        public static new GameNetworkManager singleton => (GameNetworkManager)NetworkManager.singleton;
        public HostDescription desiredHost
        {
            set
            {
                // The lobby loads and its pre-game controller wakes.
                SceneManager.LoadScene("lobby");
                new GameObject("PreGameController").AddComponent<PreGameController>();
            }
        }

        public struct HostDescription
        {
            public HostDescription(HostingParameters hostingParameters) { }

            public struct HostingParameters
            {
                public bool listen;
                public int maxPlayers;
            }
        }
    }
}
