/*
 * Builds the client's game world: it spawns the local player model and keeps a dictionary of
 * remote player models keyed by their network ID. Awake prepares the dictionary and finds the
 * player container. Start looks up the local client, registers socket handlers and then spawns the
 * local player. Spawn commands add entries to the dictionary, disconnect commands destroy and
 * remove them, and PlayerTransformReceiver reads the dictionary to place remote models. Without a
 * local client, Start returns early and no handlers are registered.
 */
using System.Collections.Generic;
using UnityEngine;
using SocketIO;
using System;
using NeverRageServer.Utility;

//This Is The First Underlying Logical Script For All Client-Side CalnoNex-NeverRage  Codes. 
//Holds All GameWorld Dependance & Brain Functions To Be Carriedout On The Client Side When/If Needed).

namespace _CalnoNex_NeverRage
{
    public class NeverRageGameWorld : MonoBehaviour
    {
        public static NeverRageGameWorld GameWorld;

        /// <summary>
        /// Holds remote players only. The local model is never added, so transform messages for its
        /// ID are skipped.
        /// </summary>
        public Dictionary<string, GlobalPlayer> localNetworkPlayersContainerDictionary;

        private LocalClientIdentity LocalClientIdentity;
        public GameObject LocalClientInstance;

        public GameObject PlayerPrefab;
        public Transform SpawnPoint;

        private LoginCleint LoginCleint;
        public GameObject loginClientObject;

        private NetworkPlayersContainer NetworkPlayersContainer;
        public GameObject networkPlayerContainerObject;

        void OnEnable()
        {
            // The first enabled instance becomes GameWorld; a later one destroys itself.
            if (GameWorld == null)
            {
                GameWorld = this;
            }
            else if (GameWorld != this)
            {
                // Destroy(this) removes only this component; the duplicate's GameObject stays in
                // the scene.
                Destroy(this);
            }
        }

        void Awake()
        {
            // Awake runs before Start, so the dictionary exists before any handler registered in
            // Start can add to it.
            SetUpLocalNetworkPlayersContainerDictionary();
            SetUpNetworkContainers();
        }

        void Start()
        {
            print("Game World Loaded Successfully!");

            if (Client.LocalClientInstance == null)
            {
                print("Client Not Found By GameWorld");
                return;
            }

            if (Client.LocalClientInstance != null)
            {
                print("Player Joined GameWorld!");
            }

            loginClientObject = LoginCleint.localLoginClient.gameObject;
            LocalClientInstance = Client.LocalClientInstance.gameObject;
            LocalClientIdentity = LocalClientInstance.GetComponent<LocalClientIdentity>();
            // Handlers are in place before LoadedLevel is emitted, so commands sent after it
            // already have listeners.
            SocketReceiver(); //Load Socket.on(event_name)

            if (LocalClientIdentity.isMine())
            {
                LocalClientIdentity.SocketConnection().Emit("LoadedLevel");
                print("Instantiating localPlayerModel");
                // The local model is parented under the client object, and its GlobalPlayer and
                // GlobalPlayerModel components are disabled so they do not run on it.
                GameObject createdlocalPlyerModel = Instantiate(PlayerPrefab, LocalClientInstance.transform); //Instantiate My Player Client
                createdlocalPlyerModel.GetComponent<LocalPlayer>().SetLocalPlayerSocketConnection(LocalClientIdentity.SocketConnection());
                createdlocalPlyerModel.GetComponent<LocalPlayer>().SetNetworkID(LocalClientIdentity.LocalPlayerID());
                createdlocalPlyerModel.GetComponent<GlobalPlayer>().enabled = false;
                createdlocalPlyerModel.GetComponentInChildren<GlobalPlayerModel>().enabled = false;
                createdlocalPlyerModel.name = LocalClientIdentity.LocalPlayerID();

                print("Positioning LocalPlayerModel In Game World");
                // Position and rotation are copied from SpawnPoint after parenting, so they are
                // set in world space.
                createdlocalPlyerModel.gameObject.transform.position = SpawnPoint.transform.position;
                createdlocalPlyerModel.gameObject.transform.rotation = SpawnPoint.transform.rotation;
            }
        }

        void SetUpLocalNetworkPlayersContainerDictionary()
        {
            localNetworkPlayersContainerDictionary = new Dictionary<string, GlobalPlayer>();
        }

        void SetUpNetworkContainers()
        {
            // If the container has not registered by now, networkPlayerContainerObject stays null,
            // and every later spawn command logs and is skipped.
            if (NetworkPlayersContainer.localNetworkPlayersContainer == null)
            {
                print("No Network Player Container Script/Object Available");
                return;
            }
            networkPlayerContainerObject = NetworkPlayersContainer.localNetworkPlayersContainer.gameObject;
        }

        void SocketReceiver()
        {
            LocalClientIdentity.SocketConnection().On("SpawnGlobalPlayerModel_Command", E =>
            {
                // The ID is read as a string with its quotes removed, and it also becomes the
                // GameObject's name.
                string GplayerID = E.data["GlobalPlayerID_Data"].ToString().RemoveQuotes();
                print(GplayerID);
                if (networkPlayerContainerObject == null)
                {
                    print("NetworkPlayersContainer Reference Missing...Cant Instantiate GlobalPlayer");
                    return;
                }
                // Remote models use the same prefab, placed under the container object, and keep
                // their GlobalPlayer components enabled.
                GameObject createdGlobalPlayerModel = Instantiate(PlayerPrefab, networkPlayerContainerObject.transform); //Instantiate My Player Client
                createdGlobalPlayerModel.GetComponent<GlobalPlayer>().SetNetworkID(GplayerID);
                createdGlobalPlayerModel.name = GplayerID;
                createdGlobalPlayerModel.gameObject.transform.position = SpawnPoint.transform.position;
                createdGlobalPlayerModel.gameObject.transform.rotation = SpawnPoint.transform.rotation;

                GlobalPlayer createdGlobalPlayer = createdGlobalPlayerModel.GetComponent<GlobalPlayer>();
                // Dictionary.Add throws ArgumentException for an ID that is already present, and
                // by then the model has already been instantiated.
                localNetworkPlayersContainerDictionary.Add(GplayerID, createdGlobalPlayer);
            });

            LocalClientIdentity.SocketConnection().On("LoggedInClientDisconnetion_Command", E =>
            {
                string disconnectedLoggedInClientID = E.data["DisconnectedLoggedInClientID_Data"].ToString().RemoveQuotes();
                print("Server Command: Disconnect LoggedInClient" + disconnectedLoggedInClientID);
                // An ID that was never spawned here has nothing to remove.
                if (!localNetworkPlayersContainerDictionary.ContainsKey(disconnectedLoggedInClientID))
                {
                    return;
                }
                // Destroy takes effect at the end of the frame, while Remove is immediate.
                Destroy(localNetworkPlayersContainerDictionary[disconnectedLoggedInClientID].gameObject);
                localNetworkPlayersContainerDictionary.Remove(disconnectedLoggedInClientID);
            });
        }
    }

}
