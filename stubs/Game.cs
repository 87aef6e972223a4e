// Stand-in for the game: its pickup catalog (filled by the host), console commands, and the
// network manager that hosts a local game, whose lobby wakes a pre-game controller.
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

        private void Awake()
        {
            instance = this;
        }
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
                // Hosts the local game: the lobby loads and its pre-game controller wakes.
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
