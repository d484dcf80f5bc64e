/*
 * Drives the game's start-up as a state machine advanced one step per frame by Update: a timed
 * splash, the login screen, a server version check, a chain of ten asset-bundle downloads, a begin
 * button, loading the saved player, resuming an unfinished battle or starting the tutorial, a
 * queue of announcement images, and finally loading the Main scene. Each step runs work that
 * finishes later, through tween callbacks, coroutines or dialog answers, and then calls NextStep
 * to move to the next enum value. Results are written into static fields on MainGameRoot for later
 * scenes to use. The class relies on the order of the InitState values and on child objects found
 * by path under its own transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hilbert;

/// <summary>
/// Attach to the start-up root, whose children include the objects named SelmeZa, LoginScreen,
/// Activity and Background, which the steps look up by path.
/// </summary>
public class Sprite_Init : MonoBehaviour
{
        /// <summary>
        /// Values mostly come in pairs: a "To" value that Update acts on, followed by the waiting
        /// value Update switches to while that step runs. NextStep adds one to the value, so a
        /// finished waiting value always lands on the next "To" value. A new step must be inserted
        /// as such a pair in this order, or the sequence will skip or stall.
        /// </summary>
        private enum InitState
        {
                Begin,
                SplashScreen,
                ToBeginScreen,
                BeginScreen,
                ToDatabase,
                Database,
                ToAssetBundle,
                AssetBundling,
                ToBeginButton,
                BeginButton,
                ToPlayerData,
                PlayerData,
                ToEnterGame,
                EnterGame,
                ToAnnounce,
                Announce,
                MainScene,
                Done
        }
        
        void OnGUI()
        {
                GUI.contentColor = new Color(0,0,0,0);                
                GUILayout.Label("Test");
        }
        
        /// <summary>
        /// The only progress record; it moves forward only through Update's switch and NextStep.
        /// </summary>
        InitState m_currentState = InitState.Begin;
        
        /// <summary>
        /// Update acts only on the "To" values, Begin and MainScene; waiting values fall through
        /// and do nothing. The state is set before the step method is called because a step may
        /// call NextStep before returning. InitializeDatabase, for example, can do this, moving
        /// Database on to ToAssetBundle. Calling the method first would instead push ToDatabase to
        /// Database and stall there.
        /// </summary>
        void Update()
        {
                switch(m_currentState)
                {
                case InitState.Begin:
                        m_currentState = InitState.SplashScreen;                        
                        ShowSplashScreen();
                        break;
                case InitState.ToBeginScreen:
                        m_currentState = InitState.BeginScreen;
                        ShowBeginScreen();
                        break;
                case InitState.ToDatabase:
                        m_currentState = InitState.Database;                        
                        InitializeDatabase();                        
                        break;
                case InitState.ToAssetBundle:
                        m_currentState = InitState.AssetBundling;
                        InitializeAssetBundle();
                        break;
                case InitState.ToBeginButton:
                        m_currentState = InitState.BeginButton;
                        ShowBeginScreenButton();
                        break;
                case InitState.ToPlayerData:
                        m_currentState = InitState.PlayerData;        
                        InitializePlayerData();
                        break;
                case InitState.ToEnterGame:
                        m_currentState = InitState.EnterGame;
                        EnterGame();
                        break;
                case InitState.ToAnnounce:
                        m_currentState = InitState.Announce;
                        Announce();
                        break;
                case InitState.MainScene:
                        // Moves to Done before the scene load, so later frames never reach this
                        // case and Main is requested only once.
                        NextStep();
                        MainGameRoot.LoadScene("Main");
                        break;
                }
        }

        /// <summary>
        /// The guard keeps the value from going past Done, the last enum value, so extra calls
        /// after the end have no effect.
        /// </summary>
        void NextStep()
        {
                if(m_currentState != InitState.Done)
                        ++m_currentState;
        }

        /// <summary>
        /// First stage of the splash: a 0.5 s wait, a 1.5 s fade in, a 1 s hold and a 1.5 s fade
        /// out, about 4.5 s in all, each stage started from the previous one's callback.
        /// </summary>
        void ShowSplashScreen()
        {                
            StartCoroutine(WaitForSecondsAndDo(0.5f, PopSplash));
        }
        
                   
        void PopSplash()
        {
                // The child is already inactive at this point and is activated here before its
                // fade begins.
                GameObject screen = transform.Find("SelmeZa").gameObject;
                screen.SetActive(true);                        
                
                Alphator.Begin(screen, 0f, 1f, 1.5f, CleanSplash);
                
                SoundPlayer.PlayFromResources("FX/Logo");
        }

        void CleanSplash()
        {
                StartCoroutine(WaitForSecondsAndDo(1f, OnFinishPop));                
        }

        void OnFinishPop()
        {
                GameObject screen = transform.Find("SelmeZa").gameObject;
          
                Alphator.Begin(screen, 1f, 0f, 1.5f, OnFinishSplash);                                          
        }
        
        /// <summary>
        /// Hides the splash child again and moves SplashScreen on to ToBeginScreen.
        /// </summary>
        void OnFinishSplash()
        {
                GameObject screen = transform.Find("SelmeZa").gameObject;
                screen.SetActive(false);
                NextStep();
        }
        
        void ShowBeginScreen()
        {
                // Show Screen
                GameObject screen = transform.Find("LoginScreen").gameObject;
                screen.SetActive(true);
                
                // Scales the widget height to the screen shape using a base of 1334. For a
                // 1920x1080 screen, 1080/1920 = 0.5625, and 1334 × 0.5625 = 750.375, which the int
                // cast truncates to 750.
                float aspectRatio = (float) Screen.height / Screen.width;
                screen.GetComponent<UIWidget>().height = (int) (1334 * aspectRatio);
                               
                
                // Show Version
                const int refBuild = 23;
                
                // Builds "Version 1.0.1 Build 23"; " (Virtual)" is appended when the virtual
                // server type is selected.
                string ver = "Version " + 1 + "." + 0 + "." + 1 + " Build " + refBuild;
                
                if(MainGameRoot.ServerType == ServerType.ST_VIRTUAL)
                        ver += " (Virtual)";
                
                Transform versionTransform = screen.transform.Find("Version");
                
                versionTransform.GetComponent<UILabel>().text = ver;
                
                // Alpha Tween
                Alphator.Begin(screen, 0f, 1f, 0.1f,  NextStep);
                                                
                // Music                
                MusicManager.s_this.PlayByIndex(BGMusicIndex.PrologueScreen, 5f);
        }
        
        /// <summary>
        /// Retry dialogs call this method again, so it must be safe to re-enter, which is why an
        /// already initialized database is torn down first. It ends by calling NextStep, or by
        /// leaving the state at Database while a dialog waits for the player.
        /// </summary>
        void InitializeDatabase()
        {
                if(MainGameRoot.s_initializedDatabase == true)
                        DB_VersionManager.UninitializeDB();
                
                IO_Server server = ServerFactory.GetServer();
                
                // If the redirect reply carries an address, the connector is pointed at it and
                // both port settings take the same port. Otherwise the current Settings values
                // stay in use.
                ReturnGSRedirect rdt = server.RequestGSRedirect(10001);
                if(rdt != null && rdt.ipport != null)
                {
                        Settings.IP = rdt.ipport.ip;
                        Settings.PORT = rdt.ipport.port;
                        Settings.PORT2 = rdt.ipport.port;
                        server.SetConnectorIP(Settings.IP);
                }
                
                // The local data and picture versions must be read before they are sent to the
                // server for comparison.
                DB_VersionManager.CheckDataVersion();
                ReturnCheckVersion ret = server.RequestVersionComparison(DB_VersionManager.s_currentDataVersion, DB_VersionManager.s_currentPicVersion); 
                                               
                DB_VersionManager.VersionCondition condition = DB_VersionManager.InitializeDB(ret);
                MainGameRoot.s_initializedDatabase = true;    
                                
                // Without the Succeed bit, at most one blocking message from the chain below is
                // shown. Earlier checks take precedence: a missing bundle version beats a missing
                // data reply, which beats a forced update, and so on.
                if((condition & DB_VersionManager.VersionCondition.Succeed) == 0)
                {
                        if((condition & DB_VersionManager.VersionCondition.CanUpdate) != 0)
                                MessageDialog.ShowBegin("New version available! Please update your game version.", NotifyCanUpdateVersion);
                
                        if((condition & DB_VersionManager.VersionCondition.BandleNull) != 0)
                        {
                                // Dismissing this message reruns the whole database step.
                                MessageDialog.ShowNoOptBegin("Fail to retrieve bundle version.", InitializeDatabase);
                        }
                        else if((condition & DB_VersionManager.VersionCondition.DataNull) != 0)
                        {
                                MessageDialog.ShowNoOptBegin("Fail to connect to server.\nPlease make sure you are online and try again later.", InitializeDatabase);
                        }
                        else if((condition & DB_VersionManager.VersionCondition.MustUpdate) != 0)
                        {
                                // Forced update: the dialog's only action opens the store page,
                                // and nothing calls NextStep, so start-up does not continue.
                                MessageDialog.ShowNoOptBegin("Game version is out of date.\nPlease update your game to latest version.", OpenUpdateURL);
                        }
                        else if((condition & DB_VersionManager.VersionCondition.ServerRest) != 0)
                        {
                                // The server's maintenance text is shown with the same message
                                // repeating forever.
                                string restString = server.RequestServerRestString(Settings.Language.enUS);
                                EternalNotifyVersion(restString);
                        }
                        else if((condition & DB_VersionManager.VersionCondition.ILLEGAL) != 0)
                        {
                                EternalNotifyVersion("Invalid game client, please download the game client from a legal source.");
                        }
                        else
                        {
                                // When several update flags are set, each later check overwrites
                                // the message. moreError is set only when a data flag follows a
                                // message already set. For example, LackUpdPic plus ErrorUpdData
                                // switches to the generic text with the condition value formatted
                                // in. LackUpdPic plus ErrorUpdPic just shows the last picture
                                // message.
                                string errString = string.Empty;
                                bool moreError = false;
                        
                                if((condition & DB_VersionManager.VersionCondition.LackUpdPic) != 0)
                                        errString = "Losing updating data of game images";
                                
                                if((condition & DB_VersionManager.VersionCondition.ErrorUpdPic) != 0)
                                        errString = "Fail to initialize game images";
                        
                                if((condition & DB_VersionManager.VersionCondition.LackUpdData) != 0)
                                {
                                        if(errString != string.Empty)
                                                moreError = true;
                                        errString = "Updating data is missing.\nPlease try again later.";
                                }

                                if((condition & DB_VersionManager.VersionCondition.ErrorUpdData) != 0)
                                {
                                        if(errString != string.Empty)
                                                moreError = true;
                                        errString = "Fail to retrieve informations of your game version.\nPlease try again later.";
                                }
                        
                                if(moreError)
                                        errString = string.Format("Fail to initialize version data[ {0} ].\nPlease try again later.", condition);
                        
                                // After this message, start-up still continues to the bundle
                                // downloads through CheckVersionNotify.
                                MessageDialog.ShowNoOptBegin(errString, CheckVersionNotify);
                        }
                }
                else if((condition & DB_VersionManager.VersionCondition.CanUpdate) != 0)
                {
                        // An optional update on a successful check: accepting opens the store
                        // page, and declining continues start-up.
                        MessageDialog.ShowBegin("New version available! Please update your game version.", NotifyCanUpdateVersionAndRun);
                }
                else
                        NextStep();
        }
        
        /// <summary>
        /// Opens the game's store page in the system browser or store app.
        /// </summary>
        void OpenUpdateURL()
        {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.selmezastudio.hilbertsinma");                
        }                

        void NotifyCanUpdateVersion(bool value)
        {
                if(value)
                        OpenUpdateURL();
        }

        /// <summary>
        /// When the player accepts, the state stays at Database, so start-up does not go on after
        /// the store page opens.
        /// </summary>
        void NotifyCanUpdateVersionAndRun(bool value)        
        {               
                if(value)
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.selmezastudio.hilbertsinma");
                else
                        NextStep();
        }
        
        /// <summary>
        /// The dialog's callback is this method with the same message as data, so every dismissal
        /// shows the message again and start-up never continues.
        /// </summary>
        void EternalNotifyVersion(object message)
        {                
                MessageDialog.ShowNoOptBegin(message.ToString(), EternalNotifyVersion, message);
        }
        
        /// <summary>
        /// Continues from Database to ToAssetBundle.
        /// </summary>
        void CheckVersionNotify()
        {
                NextStep();
        }

        /// <summary>
        /// Any bundles left from an earlier pass are unloaded with Unload(true), which also unloads
        /// objects already loaded from them, before the ten bundles are fetched again in sequence.
        /// </summary>
        void InitializeAssetBundle()
        {
                // Unload AssetBundles
                if(MainGameRoot.s_ab_Cards != null )
                        MainGameRoot.s_ab_Cards.Unload(true);

                if(MainGameRoot.s_ab_Jewelry != null )
                        MainGameRoot.s_ab_Jewelry.Unload(true);
                
                if(MainGameRoot.s_ab_Atlas != null )
                        MainGameRoot.s_ab_Atlas.Unload(true);
                
                if(MainGameRoot.s_ab_Fonts != null)
                        MainGameRoot.s_ab_Fonts.Unload(true);
                
                if(MainGameRoot.s_ab_Character != null)
                        MainGameRoot.s_ab_Character.Unload(true);
                        
                if(MainGameRoot.s_ab_Sound != null)
                        MainGameRoot.s_ab_Sound.Unload(true);
                
                if(MainGameRoot.s_ab_Effect != null)
                        MainGameRoot.s_ab_Effect.Unload(true);
                
                if(MainGameRoot.s_ab_Skin != null)
                        MainGameRoot.s_ab_Skin.Unload(true);

                if(MainGameRoot.s_ab_Widget != null)
                        MainGameRoot.s_ab_Widget.Unload(true);     
                        
                if(MainGameRoot.s_ab_Updatable != null)
                        MainGameRoot.s_ab_Updatable.Unload(true);

                // Starts the chain: each completion handler stores its bundle in MainGameRoot and
                // starts the next download. The last one calls FinishLoadAllAssetBundles.
                AssetBundle_Cards();
                
        }
        
        /// <summary>
        /// A null error is shown as "Unknown error". The callback is the download step that failed,
        /// so only that bundle is retried and the ones already stored are kept.
        /// </summary>
        void AssetBundle_ShowError(string error, VoidDelegate callback)
        {
                string wholeError = string.Format("Fail to download...\n({0})\nPlease try again later.", error == null ? "Unknown error" : error);
                
                MessageDialog.ShowNoOptBegin(wholeError, callback);
        }

        void AssetBundle_Cards()
        {
                // The progress numbers are fixed in each step; adding or removing a bundle means
                // renumbering every "(n/10)" text.
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 1, 10));
                
                // The version from DB_VersionManager is passed to the loader along with the bundle
                // name; the loader calls the handler with either a bundle or an error.
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("cards.ld", DB_VersionManager.GetBundleVersion(BundleType.Cards), OnFinishLoadAssetBundle_Cards));
        }
        
        /// <summary>
        /// A null bundle counts as failure whatever the error string says; success stores the
        /// bundle and moves to bundle 2 of 10.
        /// </summary>
        void OnFinishLoadAssetBundle_Cards(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Cards = bundle;
                        AssetBundle_Jewelry();
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Cards);
        }

        void AssetBundle_Jewelry()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 2, 10));
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("jewelry.ld", DB_VersionManager.GetBundleVersion(BundleType.Jewelry), OnFinishLoadAssetBundle_Jewelry));
        }
        
        void OnFinishLoadAssetBundle_Jewelry(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Jewelry = bundle;
                        AssetBundle_Atlas();
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Jewelry);
        }
        
        void AssetBundle_Atlas()
        {                
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 3, 10));
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("atlas.ld", DB_VersionManager.GetBundleVersion(BundleType.Atlas), OnFinishLoadAssetBundle_Atlas));
        }
        
        void OnFinishLoadAssetBundle_Atlas(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Atlas = bundle;
                        AssetBundle_Fonts();
                }       
                else
                        AssetBundle_ShowError(error, AssetBundle_Atlas);
        }
        
        void AssetBundle_Fonts()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 4, 10));
                
                // The font bundle name is fixed to "fontsenus.ld".
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("fontsenus.ld", DB_VersionManager.GetBundleVersion(BundleType.Fonts), OnFinishLoadAssetBundle_Fonts));
        }

        void OnFinishLoadAssetBundle_Fonts(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Fonts = bundle;
                        AssetBundle_Character();
                }       
                else
                        AssetBundle_ShowError(error, AssetBundle_Fonts);
        }

        void AssetBundle_Character()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 5, 10));            
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("character.ld", DB_VersionManager.GetBundleVersion(BundleType.Character), OnFinishLoadAssetBundle_Character));                      
        }
        
        void OnFinishLoadAssetBundle_Character(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Character = bundle;
                        AssetBundle_Sound();
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Character);
        }

        void AssetBundle_Sound()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 6, 10));
               
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("sound.ld", DB_VersionManager.GetBundleVersion(BundleType.Sound), OnFinishLoadAssetBundle_Sound));
        }
        
        void OnFinishLoadAssetBundle_Sound(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Sound = bundle;
                        AssetBundle_Effect();
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Sound);
        }
        
        void AssetBundle_Effect()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 7, 10));                            
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("effect.ld", DB_VersionManager.GetBundleVersion(BundleType.Effect), OnFinishLoadAssetBundle_Effect));                        
        }
        
        void OnFinishLoadAssetBundle_Effect(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Effect = bundle;
                        AssetBundle_Skin();
                }  
                else
                        AssetBundle_ShowError(error, AssetBundle_Effect);
        }
        
        void AssetBundle_Skin()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 8, 10));                            
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("skin.ld", DB_VersionManager.GetBundleVersion(BundleType.Skin), OnFinishLoadAssetBundle_Skin));                                                
        }
        
        void OnFinishLoadAssetBundle_Skin(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Skin = bundle;
                        AssetBundle_Widget();
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Skin);
        }

        void AssetBundle_Widget()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 9, 10));                                
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("widget.ld", DB_VersionManager.GetBundleVersion(BundleType.Widget), OnFinishLoadAssetBundle_Widget));                                                
        }
        
        void OnFinishLoadAssetBundle_Widget(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Widget = bundle;                        
                        AssetBundle_Updatable();                        
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Widget); 
        }
        
        void AssetBundle_Updatable()
        {
                transform.Find("LoginScreen/Message").GetComponent<Sprite_LoadingText>().SetText(string.Format("Downloading resources ({0}/{1})", 10, 10));                                
                
                StartCoroutine(AssetBundleLoader.LoadAssetBundle("updatable.ld", DB_VersionManager.GetBundleVersion(BundleType.Updatable), OnFinishLoadAssetBundle_Updatable));                                                
        }
        
        /// <summary>
        /// Success on the tenth bundle ends the chain.
        /// </summary>
        void OnFinishLoadAssetBundle_Updatable(AssetBundle bundle, string error)
        {
                if(bundle != null)
                {
                        MainGameRoot.s_ab_Updatable = bundle;
                        FinishLoadAllAssetBundles();
                }
                else
                        AssetBundle_ShowError(error, AssetBundle_Updatable);
        }
        
        /// <summary>
        /// Runs once all ten bundles are stored; it builds the atlas holder under this object,
        /// records in MainGameRoot that bundles are ready, and moves AssetBundling on to
        /// ToBeginButton.
        /// </summary>
        void FinishLoadAllAssetBundles()
        {
                // Create Atlases Holder Object
                GameObject atlasInitializerPrefab = Resources.Load<GameObject>("Prefabs/Initialization/AtlasInitializer");
                UITools.AddGameObject(atlasInitializerPrefab, transform);
                
                MainGameRoot.s_initializedAssetBundle = true;
                
                // One more step
                NextStep();
        }
        
        /// <summary>
        /// Swaps the download progress text for the begin button and waits for the tap; the state
        /// stays at BeginButton until then.
        /// </summary>
        void ShowBeginScreenButton()
        {                
                // Hide Message
                transform.Find("LoginScreen/Message").gameObject.SetActive(false);
                
                // Show Begin Button
                GameObject beginButton = transform.Find("LoginScreen/Begin").gameObject;
                beginButton.SetActive(true);
                                
                UIEventListener listener = beginButton.GetComponent<UIEventListener>();
                listener.onClick += OnBeginScreenButtonClicked;                
        }
        
        /// <summary>
        /// Unsubscribes first so that further taps during the shake and fade cannot start the
        /// sequence twice. The login screen fades out over 0.8 s, and the shake's callback moves
        /// on.
        /// </summary>
        void OnBeginScreenButtonClicked(GameObject go)
        {       
                Transform beginButton = transform.Find("LoginScreen/Begin");                                                
                
                UIEventListener listener = beginButton.GetComponent<UIEventListener>();
                listener.onClick -= OnBeginScreenButtonClicked;                 
                

                // Shaker
                Shaker.Begin(go, go.transform.localPosition, 1f, 0f, 0.2f, 10f, true, 0.8f, AfterBeginScreenButtonClicked);
        
                // Alpha
                Transform loginScreen = transform.Find("LoginScreen");
                Alphator.Begin(loginScreen.gameObject, 1f, 0f, 0.8f);
        }
        
        /// <summary>
        /// Hides the faded login screen and moves BeginButton on to ToPlayerData.
        /// </summary>
        void AfterBeginScreenButtonClicked()
        {
                Transform loginScreen = transform.Find("LoginScreen");                
                loginScreen.gameObject.SetActive(false);
                NextStep();    
        }
        
        /// <summary>
        /// Loads the locally saved ID pair. A positive player ID saved under the current
        /// MainGameRoot.s_version counts as a returning player; any other pair goes straight on
        /// with null player data, which EnterGame treats as a new player.
        /// </summary>
        void InitializePlayerData()
        {                                        
                string userDataPath = MainGameRoot.GetPlayerDataPath();
                                
                IDPair idPair = IOExtensions.LoadJsonData<IDPair>(userDataPath);
                                                
                PlayerData playerData = null;
                if(idPair.m_playerID > 0 && idPair.m_version == MainGameRoot.s_version)
                {
                        // Pending purchase backups are sent only when a non-empty GUID was saved.
                        if(idPair.m_guid != Guid.Empty)
                        {
                                PurchaseBackUp.CheckAndSendBackUp(idPair.m_guid);
                        }
                
                        playerData = ServerFactory.GetServer().RequestOldPlayerData(idPair.m_guid, true);
                        if(playerData == null)
                        {
                                // A failed fetch returns without NextStep; HandleErrorMessage then
                                // decides between retrying, stopping, or going on as a new player.
                                HandleErrorMessage(idPair.m_guid);
                                return;
                        }                                        
                }
  
                FinishPlayerData(playerData);
        }
        
        /// <summary>
        /// Branches on the result code of the server's last request. A timeout offers a retry after
        /// 2 s. Maintenance shows the text with no callback, so start-up waits there. A failed data
        /// check asks whether to start over: yes drops the account, and no retries.
        /// </summary>
        void HandleErrorMessage(System.Guid guid)
        {
                switch(ServerFactory.GetServer().m_lastRequestMessage)
                {
                case ServerReturnType.SRT_TimeOut:
                        MessageDialog.ShowNoOptBegin("Server timeout,\nPlease try again later.", OnRetry, guid);
                        break;
                case ServerReturnType.SRT_Resting:
                        string restString = ServerFactory.GetServer().RequestServerRestString(Settings.Language.enUS);
                        MessageDialog.ShowBegin(restString, null);
                        break;
                case ServerReturnType.SRT_DataExamFalse:
                        MessageDialog.ShowBegin("Invalid account.\nWould you like to restart the game?\n[ff1010]NOTE: Old account data will be erased.", OnFailed, guid);
                        break;
                default:
                        // Any other failure continues with null data, the same as a player with no
                        // save.
                        FinishPlayerData(null);
                        break;
                }
        }
        
        void OnRetry(object data)
        {
                StartCoroutine(WaitForSecondsAndRetry(2f, (Guid) data));
        }
        
        void OnFailed(bool val, object data)
        {
                if(val)
                        FinishPlayerData(null);
                else
                        StartCoroutine(WaitForSecondsAndRetry(2f, (Guid) data)); 
        }
        
        /// <summary>
        /// Retries the player fetch after the delay. Another failure goes back through
        /// HandleErrorMessage, so retries repeat until the fetch works or the player chooses to
        /// start over.
        /// </summary>
        IEnumerator WaitForSecondsAndRetry(float seconds, Guid guid)
        {
                yield return new WaitForSeconds(seconds);
                        
                PlayerData playerData = ServerFactory.GetServer().RequestOldPlayerData(guid, true);
                if(playerData == null)
                        HandleErrorMessage(guid);                
                else
                        FinishPlayerData(playerData);
        }
                 
        /// <summary>
        /// Stores the player, which may be null, in MainGameRoot. The platform details are sent to
        /// the server only when SetPlatformInfo returns true. The method then moves PlayerData on
        /// to ToEnterGame.
        /// </summary>
        void FinishPlayerData(PlayerData playerData)
        {                
                MainGameRoot.SetPlayerData(playerData);
                
                if(playerData != null)
                {
                        PlatformInfo.Platform platform = Macro.GetPlatformType();
                        if(playerData.SetPlatformInfo(platform, SystemInfo.deviceModel, SystemInfo.operatingSystem, true, Settings.Language.enUS))
                        {                                
                                playerData.PlayerUid = SystemInfo.deviceUniqueIdentifier;                        
                                ServerFactory.GetServer().UpdatePlatformInfo(playerData.PlayerGuid, playerData.PlatformInfo);
                        }                        
                }
                
                NextStep();
        }
        
        /// <summary>
        /// With no player data, a fresh PlayerData is stored and the Tutorial scene is loaded. The
        /// state stays at EnterGame, so the Main scene is not loaded from this path.
        /// </summary>
        void EnterGame()
        {                
                if(MainGameRoot.s_playerData == null)
                {
                        Handheld.PlayFullScreenMovie("http://203.0.113.10:8086/LeagueOfMagic/video/sinma/init_hd.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
                        
                                              
                        MainGameRoot.SetPlayerData(new PlayerData());
                        MainGameRoot.LoadScene("Tutorial");                                                                        
                }
                else
                {
                        string backupPath = MainGameRoot.GetStepBackupPath();
                        // A saved step file whose seed is above -1 marks a battle that can be
                        // resumed; a missing file or a seed of -1 or less goes on to the
                        // announcements.
                        BattleRoot.StepData stepData = IOExtensions.LoadJsonData<BattleRoot.StepData>(backupPath);
                        if(stepData != null && stepData.m_seed > -1)
                        {
                                MessageDialog.ShowBegin("There is an incomplete battle,\nresume it?", OnConfirmBattleRecover, stepData);
                        }
                        else
                        {
                                NextStep();
                        }
                }                
        }
        
        /// <summary>
        /// A resume restores the battle only if the saved game data matches the step file's seed
        /// and stage and the stage still exists in DB_Level. Any failed check clears the saved
        /// steps and continues after an apology dialog.
        /// </summary>
        void OnConfirmBattleRecover(bool value, object data)
        {
                if(value)
                {
                        BattleRoot.StepData stepData = (BattleRoot.StepData) data;
        
                        GameData gameData = stepData.m_gameData;
                
                        bool recovered = false;
                
                        if(gameData != null && gameData.m_seed == stepData.m_seed && gameData.m_stageID == stepData.m_stageID)
                        {
                                StageData stageData = null;
                                if(DB_Level.s_stageDataMap.TryGetValue(stepData.m_stageID, out stageData))
                                {
                                        recovered = true;
                        
                                        MainGameRoot.s_gameData = gameData;        
                                        MainGameRoot.s_recoverStep = stepData.m_steps;   
                                        // Auto combat is locked unless the player has already
                                        // completed this stage.
                                        MainGameRoot.s_lockAutoCombat = !stageData.GetCompleted(MainGameRoot.s_playerData, true);
                                        
                                        // The Battle scene is loaded directly, with the state left
                                        // at EnterGame, so the announcements and Main are skipped.
                                        MainGameRoot.LoadScene("Battle");                                          
                                }                        
                                
                        }
                
                        if(!recovered)
                        {
                                MessageDialog.ShowNoOptBegin("Sorry!\nYour previous combat has been time-out.\nPlease restart a new one.", OnConfirm);                                                                                                                                
                                BattleRoot.ClearBattleSteps();
                        }
                }
                else
                {                        
                        // Declining also deletes the saved battle, so the question is not asked
                        // again on the next start.
                        BattleRoot.ClearBattleSteps();
                        NextStep();
                }
        }
        
        void OnConfirm()
        {
                NextStep();
        }
        
        /// <summary>
        /// Shows the currently active announcement images one at a time unless the player ticked
        /// the skip box before. It ends with NextStep to MainScene once the queue is empty, which
        /// can happen at once.
        /// </summary>
        void Announce()
        {                
                // Logic check
                // If the player had checked the flag before,
                if(MainGameRoot.s_playerSettings != null && MainGameRoot.s_playerSettings.m_dontShowFlash)
                {
                        // Next Time To Announce has not arrived yet, skip this step.
                        if(DateTime.UtcNow < MainGameRoot.s_playerSettings.m_nextTimeToShow)
                        {
                                // Skipping moves Announce on to MainScene without showing the
                                // panel.
                                NextStep();
                                return;
                        }
                        else // Next day!
                        {
                                // Once the stored time has passed, the flag is cleared and
                                // Invalidate is called, so announcements show until the box is
                                // ticked again.
                                MainGameRoot.s_playerSettings.m_dontShowFlash = false;       
                                MainGameRoot.s_playerSettings.Invalidate();
                        }
                }
                                
                List<ActivityField> fields = DB_Activity.GetActiveActivities(DateTime.UtcNow, ActivityField.ActivityType.Flash);
                foreach(ActivityField field in fields)
                {
                        activityFieldQueue.Enqueue(field);       
                }
                                
                transform.Find("Activity").gameObject.SetActive(true);                              
                transform.Find("Background").gameObject.SetActive(true);
                
                transform.Find("Activity/TextFrame/Skip").gameObject.SetActive(true);
                // Assigns with "=" rather than "+=", so the skip handler replaces any handler
                // already on that listener.
                transform.Find("Activity/TextFrame/Skip").GetComponent<UIEventListener>().onClick = OnSkip;                                              
                ShowFirstActivity();     
        }
        
        /// <summary>
        /// Each tap flips the checkbox. Ticking it sets the next showing time to the value
        /// TimeUtility.FindNextDay returns for the current UTC time, and unticking clears the flag.
        /// </summary>
        void OnSkip(GameObject go)
        {
                toggle = !toggle;
                go.transform.Find("Check").GetComponent<UISprite>().spriteName = toggle ? "CheckOn" : "CheckOff";                

                if(MainGameRoot.s_playerSettings != null)
                {
                        MainGameRoot.s_playerSettings.m_dontShowFlash = toggle;     
                        if(toggle)
                                MainGameRoot.s_playerSettings.m_nextTimeToShow = TimeUtility.FindNextDay(DateTime.UtcNow);
                        MainGameRoot.s_playerSettings.Invalidate();
                }
                                
        }
        /// <summary>
        /// Starts unchecked each time, whatever the stored setting is, so the first tap always
        /// ticks the box.
        /// </summary>
        bool toggle = false;
        
        /// <summary>
        /// The announcements still to show, in the order GetActiveActivities returned them.
        /// </summary>
        Queue<ActivityField> activityFieldQueue = new Queue<ActivityField>();
        
        /// <summary>
        /// Shows the first announcement in Text0, sets the image from a 512x512 JPG named after the
        /// activity, then fades and scales the image in while the text frame slides from x 951 to
        /// 443.
        /// </summary>
        void ShowFirstActivity() 
        {                                                                                                                  
                if(activityFieldQueue.Count > 0)
                {      
                        ActivityField field = activityFieldQueue.Dequeue();

                        m_currentIndex = 0;                        
                        Transform imageFrame = transform.Find("Activity/OuterPanel/ImageFrame");                                                                                                
                        imageFrame.Find("Panel/Image").GetComponent<UI2DSprite>().sprite2D = ExternalLoader.LoadSprite("Advert", field.m_activityName, 512, 512, ExternalLoader.ImageType.JPG);
                        // The click handler is attached only when this fade ends, so clicks during
                        // the animation are ignored.
                        Alphator.Begin(imageFrame.gameObject, 0f, 1f, 0.5f, WaitingForClick);
                        Scalator.Begin(imageFrame.gameObject, 0.5f, 1f, 0.3f);                     

                        Transform textFrame = transform.Find("Activity/TextFrame");                                        
                        textFrame.Find("Text0/Title").GetComponent<UILabel>().text = field.m_title;
                        textFrame.Find("Text0/Content").GetComponent<UILabel>().text = field.m_description;
                        Translationer.Begin(textFrame.gameObject, new Vector3(951, -27, 0), new Vector3(443, -27, 0), 0.4f);                                                                                                                                
                      
                        SoundPlayer.Play("CharacterDetail");
                }                                
                else
                        NextStep();                           
        }
        
        /// <summary>
        /// Alternates between the Text0 and Text1 frames: from index 0, (0 + 1) % 2 = 1, and from
        /// 1, (1 + 1) % 2 = 0. The new text fades in while the old one fades out.
        /// </summary>
        void ShowNextActivity()
        {
                if(activityFieldQueue.Count > 0)
                {      
                        ActivityField field = activityFieldQueue.Dequeue();                                          
                                                                                                                        
                        int nextIndex = (m_currentIndex + 1) % 2;                                                                                        
                          
                        // Next() returns a non-negative value, so "% 4" picks one of four
                        // transition styles, 0 to 3.
                        ImageSwapper.Begin(transform.Find("Activity/OuterPanel/ImageFrame/Panel/Image").gameObject, field.m_activityName, (ImageSwapper.Style) (MainGameRoot.s_rng.Next() % 4), 0.5f, WaitingForClick);
                      
                        Transform nextTextFrame = transform.Find("Activity/TextFrame/Text" + nextIndex);                                                                                        
                        nextTextFrame.Find("Title").GetComponent<UILabel>().text = field.m_title;
                        nextTextFrame.Find("Content").GetComponent<UILabel>().text = field.m_description;
                        Alphator.Begin(nextTextFrame.gameObject, 0f, 1f, 0.5f);                                               
                       
                        Transform currTextFrame = transform.Find("Activity/TextFrame/Text" + m_currentIndex);                        
                        Alphator.Begin(currTextFrame.gameObject, 1f, 0f, 0.5f);

                        SoundPlayer.Play("CharSel", 4);
                                                                        
                        // Once the queue is empty, NextStep moves Announce on to MainScene, and
                        // the next Update loads the Main scene.
                        m_currentIndex = nextIndex;                                                                                                                        
                }                                
                else
                        NextStep();                          
        }
        
        /// <summary>
        /// Called from the end of each image transition, which attaches exactly one handler per
        /// shown announcement.
        /// </summary>
        void WaitingForClick()
        {                                          
                // Delegate
                transform.Find("Activity").GetComponent<UIEventListener>().onClick += Hide;                        
        }
        
        /// <summary>
        /// Removes itself before moving on, so one click advances exactly one announcement.
        /// </summary>
        void Hide(GameObject go)
        {
                transform.Find("Activity").GetComponent<UIEventListener>().onClick -= Hide;                                                
                ShowNextActivity();                
        }
        
        void CompleteHide()
        {
                ShowNextActivity();
        }
        
        /// <summary>
        /// Which of the two text frames, Text0 or Text1, is currently shown.
        /// </summary>
        int m_currentIndex = 0;
        
        /// <summary>
        /// Waits the given number of seconds inside a coroutine, then calls the delegate; the
        /// splash sequence uses it for its pauses.
        /// </summary>
        IEnumerator WaitForSecondsAndDo(float seconds, VoidDelegate doSomething) 
        {
                yield return new WaitForSeconds(seconds);
                doSomething();
        }
}
