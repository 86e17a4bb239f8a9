/*
 * Central game class that builds every gameplay subsystem, stores them and most shared flags in
 * public static fields, and drives them each frame. The constructor creates the graphics manager,
 * extra content managers and the gallery and story objects. Initialize loads the game constants,
 * builds the subsystems, sets up audio and the back buffer, and pushes the start screen;
 * base.Initialize then runs LoadContent, which loads fonts and textures and fits the camera and qt
 * to the level bounds. Update waits on storage-device callbacks, rotates the music loops and
 * dispatches on gametype to gameplay, tutorial, gallery or story updates. Draw renders the
 * matching scene plus timed overlay images and tutorial text, and save data moves through the
 * storage-selector callbacks as XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;

#region Enumerated Types
/// <summary>
/// Game modes start at 1; Update and Draw both switch on this value, and any value without its own
/// Update case falls to the default branch, which runs GameModeUpdate.
/// </summary>
public enum _GAMETYPE_ : int
{
    GAME_MODE_NORMAL = 1,
    GAME_MODE_MIDDLE = 2,
    GAME_MODE_HARD = 3,
    /// <summary>
    /// Values 4 to 19 select the sixteen tutorial stages, each with its own completion test in
    /// TutorialUpdateN and its own objective text in Draw.
    /// </summary>
    TUTORIAL_MODE_1 = 4,
    TUTORIAL_MODE_2 = 5,
    TUTORIAL_MODE_3 = 6,
    TUTORIAL_MODE_4 = 7,
    TUTORIAL_MODE_5 = 8,
    TUTORIAL_MODE_6 = 9,
    TUTORIAL_MODE_7 = 10,
    TUTORIAL_MODE_8 = 11,
    TUTORIAL_MODE_9 = 12,
    TUTORIAL_MODE_10 = 13,
    TUTORIAL_MODE_11 = 14,
    TUTORIAL_MODE_12 = 15,
    TUTORIAL_MODE_13 = 16,
    TUTORIAL_MODE_14 = 17,
    TUTORIAL_MODE_15 = 18,
    TUTORIAL_MODE_16 = 19,
    /// <summary>
    /// Gallery and story modes bypass the 3D scene: Update hands off to gmo or smo, and Draw clears
    /// to black and lets that object draw.
    /// </summary>
    GALLERY_MODE = 20,
    STORY_MODE = 21,
    /// <summary>
    /// Town mode has an empty case in Update, so while it is selected only base.Update runs, which
    /// drives the registered components such as screenManager.
    /// </summary>
    TOWN_MODE = 22
};
#endregion

namespace Avalon
{
    /// <summary>
    /// Because the constructor overwrites static fields such as graphics and game, a second
    /// instance would replace the first one's shared references; screens and managers reach the
    /// state through Game1's statics.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //Preprogrammed variables
        public int soundIdx;
        //String array of background music
        public string[] soundPool = { "beatloop", "beatvar2", "beatloopbass", "beatvar1"};

        #region Fields
        /// <summary>
        /// Sizes the first pre-built Flame pool, and the same value of 100 is also the kill target
        /// in tutorials 9 and 11 to 14 and in their on-screen counters, so changing it changes
        /// those objectives.
        /// </summary>
        public const int NUM_FLAMES = 100;
        /// <summary>
        /// Sizes the second pre-built Flame pool (20 entries), filled in Initialize the same way as
        /// the first.
        /// </summary>
        public const int NUM_FLAMESWAVES = 20;


        /// <summary>
        /// Back buffer size set in Initialize; Draw also uses it for full-screen overlays and to
        /// place the banners, e.g. the reward image at x = 1280 / 3 = 426 and y = 720 - 144 = 576.
        /// </summary>
        public static int w_width = 1280;
        public static int w_height = 720;
        /// <summary>
        /// Pad polled in the gameplay and tutorial updates and whose vibration conditionMetReset
        /// clears.
        /// </summary>
        public static PlayerIndex controllingPlayer = PlayerIndex.One;
        public static bool marketOK = true;

        //Game Save Section
        public static SaveData[] gameSettings = null;
        /// <summary>
        /// Points at the SaveData last loaded or created; PostLoadEvents copies from it, and any
        /// exception in a storage callback replaces it with a fresh SaveData.
        /// </summary>
        public static SaveData currGameSetting = null;
        public static string saveFilePath = "SavedGames\\SaveDataFile1.xml";

        //Game Constants Load Section
        public static GameConstants[] gameConstantsSettings = null;
        /// <summary>
        /// Element 0 of gameConstantsSettings, set in Initialize; DoSaveGame and DoLoadGame read
        /// the container and file names from it, so it must be set before either callback runs.
        /// </summary>
        public static GameConstants currGameConstantsSetting = null;
        /// <summary>
        /// Resolved against the application base directory rather than the working directory, so
        /// the file must sit in a SavedGames folder beside the executable.
        /// </summary>
        public static string gameConstantsFilePath = Path.Combine(AppContext.BaseDirectory, "SavedGames", "GameConstants.xml");

        //Game
        public static GraphicsDeviceManager graphics;
        /// <summary>
        /// Null until Initialize copies graphics.GraphicsDevice into it; resetRenderstateFor3D
        /// writes through it, so that method is only usable after Initialize.
        /// </summary>
        public static GraphicsDevice device;
        /// <summary>
        /// Update only replaces a finished music loop while this is true; the initial beatloop cue
        /// is fetched in Initialize but not played here.
        /// </summary>
        public static bool gameMusicStarted = false;

        /// <summary>
        /// Shared by every 2D draw in this class; each use opens and closes its own Begin/End pair
        /// instead of one batch per frame.
        /// </summary>
        public static SpriteBatch spriteBatch;
        /// <summary>
        /// The three fonts are loaded in LoadContent; the tutorial text uses spriteFont.
        /// </summary>
        public static SpriteFont spriteFont;
        public static SpriteFont spriteFontBauhaus93;
        public static SpriteFont spriteFontImpact;

        public SafeAreaOverlay safeAreaOverlay;

        /// <summary>
        /// Created in Initialize and added to Components, so base.Update and base.Draw run it;
        /// pause and end-of-tutorial screens are pushed onto it from here.
        /// </summary>
        public static ScreenManager screenManager;

        /// <summary>
        /// Gates gameplay: GameModeUpdate only steps the world while true, and the tutorial updates
        /// do nothing while false. Starts false in Initialize.
        /// </summary>
        public static bool mainGameActive;
        /// <summary>
        /// Chooses which pause screen a Start release pushes, and blocks the re-activation test in
        /// GameModeUpdate's else branch.
        /// </summary>
        public static bool townModeActive;
        /// <summary>
        /// True after Initialize; the first Start release during gameplay only clears it and plays
        /// the pause sound.
        /// </summary>
        public static bool titleScreenOn;
        /// <summary>
        /// Set when a PauseScreen is pushed; a later Start release handled here only clears it.
        /// </summary>
        public static bool pauseScreenOn;

        //Game Mode
        public static _GAMETYPE_ gametype = _GAMETYPE_.GAME_MODE_HARD ;

        //GalleryMode
        public static GalleryModeObject gmo = null;
        public static string imageUnlockNotificationMessage = "";
        /// <summary>
        /// Seconds the reward banner stays up; Draw counts it down while displayNotiMessage is true
        /// and, once it is negative, resets it to 1.0 and clears the flag.
        /// </summary>
        public static float notiMessageDuration = 1.0f;
        public static bool displayNotiMessage = false;

        //StoryMode
        public static StoryModeObject smo = null;
        public static string smoImageUnlockNotificationMessage = "";
        public static float smoNotiMessageDuration = 1.0f;
        public static bool smoDisplayNotiMessage = false;

        //Special Attack Mode
        public static bool isSpecialActivated = false;
        /// <summary>
        /// Length in seconds of the special-activation freeze in the three game modes; the counter
        /// has to exceed it, so at 16 ms per frame it takes 126 frames (126 × 0.016 = 2.016).
        /// </summary>
        public static float specialActivatedDuration = 2;
        /// <summary>
        /// Seconds accumulated in the current special activation; reset to 0 when the freeze ends.
        /// </summary>
        public static float specialActivatedCounter = 0.0f;

        /// <summary>
        /// Single generator seeded in the constructor and used for the music choices in Update.
        /// </summary>
        public static System.Random random;
        /// <summary>
        /// Counts down only in GAME_MODE_NORMAL, while mainGameActive is true and no special
        /// activation is running.
        /// </summary>
        public static float countdownTimer = 500; //in seconds

        /// <summary>
        /// The subsystem references below are assigned once in Initialize and then shared; the
        /// update paths call them in a fixed order.
        /// </summary>
        public static OnScreenKeboardManager onScreenKeboardManager;
        public static Camera cam;
        public static PlayerChar pc;
        public static Level lvl;
        public static GameUI gameUI;
        public static GamePadVibration gamePadVib;
        public static QuadTree qt;
        public static CollisionManager collisionMgr;
        public static ShotProjectileManager shotProjMgr;
        public static EnemyManager enemyMgr;
        public static GameResourceManager gResourceMgr;
        public static ComboSystem comboMgr;
        public static TitleSystem titleMgr;

        /// <summary>
        /// Updated with the world in the gameplay and tutorial steps and drawn in every
        /// non-gallery, non-story frame.
        /// </summary>
        public FrameRateCounter frc;

        /// <summary>
        /// Previous and current input snapshots for edge detection: an action fires on release,
        /// when the previous state is down and the current is up, so holding a key triggers it
        /// once.
        /// </summary>
        public KeyboardState prevKBS;
        public KeyboardState currKBS;
        /// <summary>
        /// The pad snapshots are static, unlike the keyboard ones; Initialize seeds both pairs with
        /// the same state so the first frame sees no false edge.
        /// </summary>
        public static GamePadState prevGPS;
        public static GamePadState currGPS;

        //Explosion Counter
        public static Stopwatch stopwatch;

        //Audio
        public static Cue ambientMusic;
        /// <summary>
        /// Replaced with a newly fetched cue each time it stops, since an XNA Cue can be played
        /// only once.
        /// </summary>
        public static Cue gameMusicLoop;
        /// <summary>
        /// Fetched lazily in Update on the first frame it is null, then replaced whenever a bass
        /// loop is chosen.
        /// </summary>
        public static Cue gameMusicLoop2;
        /// <summary>
        /// Separate ContentManagers on the same Content root; assets loaded through them can be
        /// unloaded independently of the main Content manager, which UnloadContent clears.
        /// </summary>
        public static ContentManager titleCM = null;
        public static ContentManager galleryStoryCM = null;

        //MAIN GAME ELEMENTS
        public static Game game;


        //Test
        public static float tempFPS1 = 0.0f;
        public static float tempFPS2 = 0.0f;
        public static float tempFPS3 = 0.0f;

        //Textures
        public Texture2D KaySpecialAttackActivate;
        /// <summary>
        /// Of these textures, LoadContent assigns the three attack images and RewardUnlocked, and
        /// Draw uses only those four.
        /// </summary>
        public Texture2D KaySpecialDefenseActivate;
        public Texture2D LancelotSpecialAttackActivate;
        public Texture2D LancelotSpecialDefenseActivate;
        public Texture2D GuinevereSpecialAttackActivate;
        public Texture2D GuinevereSpecialDefenseActivate;
        public Texture2D MerlinSpecialAttackActivate;
        public Texture2D MerlinSpecialDefenseActivate;
        public Texture2D RewardUnlocked;

        //Multiplier Up and ManaUp
        public Texture2D MultiplierUp;
        /// <summary>
        /// Banner images drawn near the top of the screen while displayMultiplierUp or
        /// displayManaUp is set.
        /// </summary>
        public Texture2D ManaUp;
        /// <summary>
        /// Each banner duration is in seconds, counts down inside Draw only while its flag is set,
        /// and is reset to 1.0 once it goes negative.
        /// </summary>
        public static float MultiplierUpDuration = 1.0f;
        public static bool displayMultiplierUp = false;
        public static float ManaUpDuration = 1.0f;
        public static bool displayManaUp = false;


        //Particle Effects
        public static int preFlamesCounter = 0;
        /// <summary>
        /// Pools of Flame objects built once in Initialize at the origin with their matrices
        /// updated; both counters are left at 0 after filling.
        /// </summary>
        public static Flame[] preFlamesList = null;
        public static int preFlamesWavesCounter = 0;
        public static Flame[] preFlamesWavesList = null;


        //Xbox Live Saving


        public static object stateobj = null;

        /// <summary>
        /// Set from each selector callback; null after any exception in those callbacks.
        /// </summary>
        public static StorageDevice storageDevice = null;


        /// <summary>
        /// Initialize sets the load request to true and the save request to false; the S key
        /// release in GameModeUpdate sets the save request.
        /// </summary>
        public static bool LoadGameRequested = false;
        public static bool SaveGameRequested = false;
        /// <summary>
        /// Update returns early while this is false; both storage callbacks set it true first, so
        /// an exception later in the callback still lets the game continue.
        /// </summary>
        public static bool DeviceResponded = true;




        /// <summary>
        /// The object DoSaveGame serializes and DoLoadGame replaces; a new SaveData is put here
        /// whenever no file exists or a callback throws.
        /// </summary>
        public static SaveData saveData = null;
        /// <summary>
        /// Overwritten with the full container path of the file each time DoSaveGame runs.
        /// </summary>
        public static string savedFileName = "dey";
        #endregion

        #region Game Mode

        /// <summary>
        /// Gameplay step for the three game modes and the default case. Start releases are tested
        /// in priority order, so one release does at most one thing, and the world systems then
        /// update in a fixed order with collisions after movement. gmo and smo must not be null
        /// here, because their unlock checks run every active frame and removeGMO or removeSMO
        /// leave them null.
        /// </summary>
        protected void GameModeUpdate(GameTime gameTime)
        {
            if (mainGameActive)
            {
                
                // Polled only while gameplay is active; the else branch below reuses the last
                // stored snapshots.
                currKBS = Keyboard.GetState();
                currGPS = GamePad.GetState(controllingPlayer);

                // An S key release requests a save; the release test makes holding the key fire it
                // only once.
                if ((currKBS.IsKeyUp(Keys.S) && prevKBS.IsKeyDown(Keys.S)))
                {
                    SaveGameRequested = true;
                }

                // Only the first matching branch runs. For example, with titleScreenOn and
                // pauseScreenOn both true, one Start release clears titleScreenOn and leaves the
                // pause flag for the next release.
                if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && titleScreenOn)
                {
                    titleScreenOn = false;
                    Cue cue = AudioManager.GetCue("pause");
                    cue.Play();
                }
                else if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && pauseScreenOn)
                {
                    pauseScreenOn = false;
                }
                else if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && !townModeActive)
                {
                    // Clearing mainGameActive before pushing the screen stops the world from
                    // stepping on the next frame while the pushed screen takes the input.
                    mainGameActive = false;
                    pauseScreenOn = true;
                    screenManager.AddScreen(new PauseScreen()); //this is so that the screenManager will add new PauseScreen and be able to use input handling and other useful things
                    Cue cue = AudioManager.GetCue("pause");
                    cue.Play();
                }
                else if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && townModeActive)  
                {
                    // The town pause leaves pauseScreenOn untouched, unlike the normal pause
                    // above.
                    mainGameActive = false;
                    screenManager.AddScreen(new TownPauseScreen()); //this is so that the screenManager will add new PauseScreen and be able to use input handling and other useful things
                    Cue cue = AudioManager.GetCue("pause");
                    cue.Play();
                }
                // Snapshots are copied only after all edge tests, so the next frame compares
                // against this frame's input.
                prevKBS = currKBS;
                prevGPS = currGPS;

                // Camera, pc and level update first; the vibration, frame counter and qt follow
                // before the unlock checks and the managers.
                cam.Update(gameTime);
                pc.Update(gameTime);
                lvl.Update(gameTime);

                gamePadVib.Update(gameTime);
                frc.Update(gameTime);
                qt.Update(gameTime);
                // These unlock checks run each active frame; gallery and story images are both
                // refreshed from the current state.
                gmo.checkUnlockStatus();
                smo.checkUnlockStatus();
                // Collisions are resolved after movement and before projectiles, enemies and
                // resources are advanced.
                collisionMgr.Update(gameTime);
                shotProjMgr.Update(gameTime);
                enemyMgr.Update(gameTime);
                gResourceMgr.Update(gameTime);
                gameUI.Update(gameTime);
                comboMgr.Update(gameTime);
                titleMgr.Update(gameTime);

            }
            else
            {
                // With gameplay inactive, no new input is read here; a Start release seen in the
                // stored snapshots turns gameplay back on unless town mode is active.
                if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && !townModeActive)
                    mainGameActive = true;

                prevKBS = currKBS;
                prevGPS = currGPS;
            }


        }


        
        #endregion


        /// <summary>
        /// GraphicsDeviceManager must be created in the constructor for XNA to build the device.
        /// GamerServicesComponent enables the Guide and Gamer calls used by the storage callbacks
        /// and CanPlayerBuyGame.
        /// </summary>
        public Game1()
        {

            graphics = new GraphicsDeviceManager(this);
            device = null;

            spriteBatch = null;
            // One shared generator for the whole run; the music choices in Update draw from it.
            random = new System.Random();

            Components.Add(new GamerServicesComponent(this));
            Content.RootDirectory = "Content";
            // The two extra content managers share the Services provider, so they load through the
            // same graphics device.
            titleCM = new ContentManager(Services);
            titleCM.RootDirectory = "Content";
            galleryStoryCM = new ContentManager(Services);
            galleryStoryCM.RootDirectory = "Content";


            saveData = null;
            // gmo and smo are built here, before Initialize, so the gameplay unlock checks and
            // PostLoadEvents find them already present.
            gmo = new GalleryModeObject(this);
            smo = new StoryModeObject(this);
            // Static self-reference used by code that needs the Game instance without a Game1
            // reference, such as the Level constructor in Initialize.
            game = this;
        }

        #region Xbox Live Save and Load
        /// <summary>
        /// AsyncCallback for the storage-device selector when saving. A connected device leads
        /// straight to DoSaveGame; a cancel or disconnect changes nothing. Any exception, from
        /// ending the selector or from the save itself, drops the device and installs an empty
        /// SaveData as current.
        /// </summary>
        public static void GetDeviceToSave(IAsyncResult result)
        {
            try
            {
                DeviceResponded = true;
                // EndShowStorageDeviceSelector returns null when the user cancels, which the null
                // test below handles without an exception.
                storageDevice = Guide.EndShowStorageDeviceSelector(result);
                if (storageDevice != null && storageDevice.IsConnected)
                {
                    DoSaveGame(storageDevice);
                }
                else
                {
                    //couldn't connect to device or user cancelled
                }
            }
            catch
            {
                storageDevice = null;
                saveData = new SaveData();
                currGameSetting = saveData;
            }
        }

        /// <summary>
        /// Load counterpart of GetDeviceToSave, with the same exception fallback; on success
        /// DoLoadGame also pushes the loaded values into the game objects.
        /// </summary>
        public static void GetDeviceToLoad(IAsyncResult result)
        {
            try
            {
                DeviceResponded = true;
                storageDevice = Guide.EndShowStorageDeviceSelector(result);
                if (storageDevice != null && storageDevice.IsConnected)
                {
                    DoLoadGame(storageDevice);
                }
                else
                {
                    //couldn't connect to device or user cancelled
                }
            }
            catch
            {
                storageDevice = null;
                saveData = new SaveData();
                currGameSetting = saveData;
            }
        }

        /// <summary>
        /// Opens the container named by the constants, serializes saveData as XML into
        /// SaveDataFileName there, and disposes the container to commit the write. FileMode.Create
        /// truncates an existing file, so each save fully replaces the previous one. An exception
        /// propagates to GetDeviceToSave's catch block.
        /// </summary>
        private static void DoSaveGame(StorageDevice device)
        {
            // Open a storage container.
            StorageContainer container = device.OpenContainer(currGameConstantsSetting.XBoxContainerName);
            // Get the path of the save game.
            string filename = Path.Combine(container.Path, currGameConstantsSetting.SaveDataFileName);
            // Stores the full container path of the file written.
            savedFileName = filename;
            // Open the file.
            FileStream stream = File.Open(filename, FileMode.Create);
            // Convert the object to XML data and put it in the stream.
            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
            // Writes whatever saveData holds at this moment, so a null saveData gives the
            // serializer a null object.
            serializer.Serialize(stream, saveData);
            // Close the file.
            stream.Close();

            // Dispose the container, to commit changes.
            container.Dispose();

        }

        /// <summary>
        /// Reads SaveData from the device, or creates an empty one when no file exists. Only the
        /// success path updates gameSettings and runs PostLoadEvents; the missing-file path just
        /// sets the current setting and disposes the container.
        /// </summary>
        private static void DoLoadGame(StorageDevice storageDevice)
        {
            //Open a storage container.
            StorageContainer container = storageDevice.OpenContainer(currGameConstantsSetting.XBoxContainerName);
            // Get the path of the save game.
            string filename = Path.Combine(container.Path, currGameConstantsSetting.SaveDataFileName);
            // Check to see whether the save exists.
            if (!File.Exists(filename))
            {
                //never info before, give zero values
                saveData = new SaveData();
                // The empty profile becomes current, but PostLoadEvents is not called, so the game
                // objects keep their own starting values.
                currGameSetting = saveData;
                container.Dispose();
            }
            else
            {
                // Open the file.
                FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read); // open file for read only

                // Read the data from the file.
                XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                // Deserialization exceptions propagate to GetDeviceToLoad, which replaces the data
                // with an empty SaveData.
                saveData = (SaveData)serializer.Deserialize(stream);

                // Wraps the one loaded record in a one-element array, the same shape Initialize
                // uses for the constants.
                List<SaveData> saveDataList = new List<SaveData>();
                saveDataList.Add(saveData);
                gameSettings = saveDataList.ToArray();
                currGameSetting = saveData;



                // Runs before the stream is closed; pc, gmo and smo must already exist, so this
                // load has to happen after Initialize has created pc.
                PostLoadEvents();

                // Close the file.
                stream.Close();

                // Dispose the container, to commit changes.
                container.Dispose();
            }

        }


        /// <summary>
        /// Copies the loaded profile into the running objects: the score record and the timing
        /// records into pc, and the unlock flags into gmo and smo. Each loop runs over the object's
        /// own array length, so a saved array shorter than that throws an IndexOutOfRangeException,
        /// and extra saved entries are ignored.
        /// </summary>
        private static void PostLoadEvents()
        {
            // The (int) cast narrows BestScore before storing it.
            pc.currHighScore = (int)currGameSetting.BestScore;
            pc.currContinuousTimeInDefenceMode = currGameSetting.currContinuousTimeInDefenceMode;
            pc.highestContinuousTimeInDefenceMode = currGameSetting.highestContinuousTimeInDefenceMode;

            pc.currContinuousTimeInAttackMode = currGameSetting.currContinuousTimeInAttackMode;
            pc.highestContinuousTimeInAttackMode = currGameSetting.highestContinuousTimeInAttackMode;

            pc.totalPlaytime = currGameSetting.totalPlaytime;

            //gallery mode

            gmo.checkUnlockStatus(); // to refresh the array
            for (int i = 0; i < gmo.isImageUnlocked.Length; ++i)
            {
                gmo.isImageUnlocked[i] = currGameSetting.isImageUnlocked[i];
            }

            //story mode

            smo.checkUnlockStatus();
            // The same copy for story images, from the storyModeImageUnlockStatus array.
            for (int i = 0; i < smo.isImageUnlocked.Length; ++i)
            {
                smo.isImageUnlocked[i] = currGameSetting.storyModeImageUnlockStatus[i];
            }
        }
        #endregion Xbox Live

        /// <summary>
        /// Order matters here: the constants are loaded first because the storage code needs them,
        /// the subsystems are built next, and pc is created after the managers. Audio, screens and
        /// graphics settings follow, and base.Initialize finally triggers LoadContent.
        /// </summary>
        protected override void Initialize()
        {
            List<GameConstants> const_setting = new List<GameConstants>();
            // The single loaded constants object is wrapped in a one-element array, and element 0
            // becomes the current setting.
            const_setting.Add(SettingsSerializer.LoadGameConstants(gameConstantsFilePath));
            gameConstantsSettings = const_setting.ToArray();
            currGameConstantsSetting = (GameConstants)gameConstantsSettings.GetValue(0);
            LoadGameRequested = true;
            // Starting with a load request and no save request keeps a save from writing an empty
            // profile before any load has happened.
            SaveGameRequested = false; // must false first


            cam = new Camera(this);
            lvl = new Level(game, "Ground");
            gameUI = new GameUI(this);
            gamePadVib = new GamePadVibration(this);
            // qt is built from Level's static bounds right after the level is constructed;
            // LoadContent calls updateDimension again once lvl.LoadContent has run.
            qt = new QuadTree(5, Level.min.X, Level.max.X, Level.min.Y, Level.max.Y, game);
            collisionMgr = new CollisionManager(this);
            shotProjMgr = new ShotProjectileManager(this);
            enemyMgr = new EnemyManager(this);
            gResourceMgr = new GameResourceManager(this);
            onScreenKeboardManager = new OnScreenKeboardManager(this);
            comboMgr = new ComboSystem(this);
            titleMgr = new TitleSystem(this);

            
            
            pc = new PlayerChar(this);
            

            //Pre-compute Flames to Use..
            preFlamesList = new Flame[NUM_FLAMES];
            preFlamesCounter = 0;
            for (int i = 0; i < NUM_FLAMES; i++)
            {
                Flame f = new Flame();
                f.position = new Vector3(0f, 0f, 0f);
                f.updateMatrix();
                preFlamesList[preFlamesCounter] = f;
                preFlamesCounter++;
            }
            preFlamesCounter = 0;

            // The second pool is filled with the same pattern, sized by NUM_FLAMESWAVES.
            preFlamesWavesList = new Flame[NUM_FLAMESWAVES];
            preFlamesWavesCounter = 0;
            for (int i = 0; i < NUM_FLAMESWAVES; i++)
            {
                Flame f = new Flame();
                f.position = new Vector3(0f, 0f, 0f);
                f.updateMatrix();
                preFlamesWavesList[preFlamesWavesCounter] = f;
                preFlamesWavesCounter++;
            }
            preFlamesWavesCounter = 0;


            frc = new FrameRateCounter(this);

            //Stopwatch
            stopwatch = new Stopwatch();//Explosion Counter


            //Load Audio
            AudioManager.Initialize(this, "Content\\avalonSounds.xgs", "Content\\Wave Bank.xwb", "Content\\Sound Bank.xsb");
            // The first loop cue is fetched but not played; Update starts music only after
            // gameMusicStarted becomes true and this cue is not playing.
            gameMusicLoop = AudioManager.GetCue("beatloop");

            // Adding the manager to Components makes base.Update and base.Draw run it each frame
            // after this class's own work.
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Start on the title flow with gameplay off; the first Start release during gameplay
            // then only clears titleScreenOn.
            mainGameActive = false;
            townModeActive = false;
            titleScreenOn = true;
            pauseScreenOn = false;

            //Main settings
            graphics.PreferredBackBufferWidth = w_width;
            graphics.PreferredBackBufferHeight = w_height;
            graphics.IsFullScreen = false;                      //SET TUHIS TO FALSE FOR DEBUGGING MODE!!!
            graphics.PreferMultiSampling = false;
            device = graphics.GraphicsDevice;
            device.RasterizerState = new RasterizerState { MultiSampleAntiAlias = false };
            device.PresentationParameters.MultiSampleCount = 16;
            graphics.ApplyChanges();

            this.Window.Title = "Avalon Legend";
            // StartScreen is the first screen on the manager's stack.
            screenManager.AddScreen(new StartScreen());


            safeAreaOverlay = null;
            // Both input pairs begin equal, so nothing counts as released on the first frame.
            prevKBS = Keyboard.GetState();
            currKBS = prevKBS;
            prevGPS = GamePad.GetState(controllingPlayer);
            currGPS = prevGPS;

            gameUI.active = true; // set this to false if u need to turn off all gameUI items

            // base.Initialize initializes the registered components and then calls LoadContent, so
            // everything above is ready when LoadContent runs.
            base.Initialize();

        }

        /// <summary>
        /// Loads the fonts and overlay textures, has the subsystems load their own content, and
        /// then fits the camera and qt to the level bounds that lvl.LoadContent sets. The
        /// projection uses a 45° field of view, the viewport aspect ratio (1280 / 720 ≈ 1.78) and
        /// clip planes at 10 and 30000.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont = Content.Load<SpriteFont>("fonts\\Arial");
            spriteFontBauhaus93 = Content.Load<SpriteFont>("fonts\\Bauhaus93");
            spriteFontImpact = Content.Load<SpriteFont>("fonts\\Impact");

            LancelotSpecialAttackActivate = Content.Load<Texture2D>("SpecialActivate\\KnightLancelotAttack");
            GuinevereSpecialAttackActivate = Content.Load<Texture2D>("SpecialActivate\\KnightGuinevereAttack");
            MerlinSpecialAttackActivate = Content.Load<Texture2D>("SpecialActivate\\KnightMerlinAttack");
            // RewardUnlocked is the banner Draw shows while displayNotiMessage is set.
            RewardUnlocked = Content.Load<Texture2D>("SpecialActivate\\Reward_unlocked"); //special case

            //Muliplier up and ManaUp
            MultiplierUp = Content.Load<Texture2D>("SpecialActivate\\MultiplierUp");
            ManaUp = Content.Load<Texture2D>("SpecialActivate\\ManaUp");

            pc.LoadContent();
            lvl.LoadContent();
            gameUI.LoadContent();
            frc.LoadContent();

            // Runs after lvl.LoadContent, so the camera limit and qt's dimensions use the loaded
            // level bounds rather than the ones read during Initialize.
            cam.updateLookAtLimit();
            qt.updateDimension(Level.min.X, Level.max.X, Level.min.Y, Level.max.Y);
            // pc's grid cell comes from qt: the row from position.Z and the column from
            // position.X.
            pc.gridRow = qt.getGridRowFromPos(pc.position.Z);
            pc.gridCol = qt.getGridColFromPos(pc.position.X);


            Viewport viewport = GraphicsDevice.Viewport;
            float aspectRatio = ((float)viewport.Width) / ((float)viewport.Height);
            cam.proj = Matrix.CreatePerspectiveFieldOfView( MathHelper.PiOver4, aspectRatio, 10f, 30000f);
            base.LoadContent();


        }

        /// <summary>
        /// Replaces the story object with a new one for the given game; any unlock flags held by
        /// the old object are dropped with it.
        /// </summary>
        public static void createSMO(Game game)
        {
            smo = new StoryModeObject(game);
        }

        /// <summary>
        /// Leaves smo null; Draw and Update in story mode, GameModeUpdate and PostLoadEvents all
        /// dereference it, so createSMO must run before those paths are used again.
        /// </summary>
        public static void removeSMO()
        {
            smo = null;
        }

        /// <summary>
        /// Replaces the gallery object with a new one, the same way createSMO does for story mode.
        /// </summary>
        public static void createGMO(Game game)
        {
            gmo = new GalleryModeObject(game);
        }

        /// <summary>
        /// Leaves gmo null, with the same requirement to call createGMO before gallery, gameplay or
        /// load code touches it again.
        /// </summary>
        public static void removeGMO()
        {
            gmo = null;
        }

        /// <summary>
        /// Unloads only the main Content manager; assets loaded through titleCM or galleryStoryCM
        /// are not released here.
        /// </summary>
        protected override void UnloadContent()
        {
            this.Content.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// Each frame: wait for a pending storage callback, keep the music going, then run the
        /// handler for the current gametype. In the three game modes a special activation replaces
        /// the gameplay step until its timer runs out, so the world is frozen during it.
        /// base.Update runs last, after the mode handler.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // The early return also skips base.Update, so the screen manager and the other
            // components freeze until the device selector responds.
            if (!DeviceResponded)
            {
                //Do not perform any updates until the storage device responds
                return;
            }
            else
            {
                // Both cues are fetched once on first use; later replacements happen in the music
                // block below.
                if (ambientMusic == null)
                {
                    ambientMusic = AudioManager.GetCue("ambient");
                }

                if (gameMusicLoop2 == null)
                {
                    gameMusicLoop2 = AudioManager.GetCue(soundPool[2]);
                }


                // NextDouble gives [0, 1), and × 2 then floor gives 0 or 1, so the main loop is
                // soundPool[0] or soundPool[1]. A second coin flip of 1 adds a bass loop from
                // soundPool[2] or soundPool[3] (index + 2), so two loops can play at once.
                if(gameMusicStarted && !gameMusicLoop.IsPlaying)
                {
                    soundIdx = (int)Math.Floor(random.NextDouble() * (2-0) + 0);
                    gameMusicLoop = AudioManager.GetCue(soundPool[soundIdx]);
                    gameMusicLoop.Play();


                    //Play a simultaneous bass loop if the beatloop and beatvar2 are playing
                    int switchLoop = (int)Math.Floor(random.NextDouble() * (2 - 0) + 0);
                    if (switchLoop == 1)
                    {
                        soundIdx = (int)Math.Floor(random.NextDouble() * (2 - 0) + 0);
                        gameMusicLoop2 = AudioManager.GetCue(soundPool[soundIdx + 2]);
                        gameMusicLoop2.Play();
                    }
                    
                }

                // Game modes share the special-freeze pattern; gallery, story and tutorial modes
                // hand the frame to their own handlers.
                switch (Game1.gametype)
                {
                    case _GAMETYPE_.GAME_MODE_NORMAL:
                        {
                            if (isSpecialActivated)
                            {
                                // ElapsedGameTime.Milliseconds is only the 0–999 millisecond part
                                // of the TimeSpan, so 16 ms adds 0.016 s; a frame of a second or
                                // more contributes only its sub-second remainder.
                                specialActivatedCounter += (gameTime.ElapsedGameTime.Milliseconds / 1000.0f);
                                // Restores the 3D device states every frozen frame, because the
                                // special overlay is drawn with SpriteBatch.
                                resetRenderstateFor3D(); //make sure the 2D BEGIN DOSENT MESS WIT THE 3D SEGEMENT

                                if (specialActivatedCounter > specialActivatedDuration)
                                {
                                    isSpecialActivated = false;
                                    specialActivatedCounter = 0;
                                }

                            }
                            else
                            {
                                // Only normal mode runs the countdown, and only while gameplay is
                                // active, so pause and special freezes do not consume time.
                                if (mainGameActive)
                                    countdownTimer = countdownTimer - (gameTime.ElapsedGameTime.Milliseconds / 1000.0f);

                                // Runs after the countdown even when mainGameActive is false,
                                // since GameModeUpdate also handles the resume path.
                                GameModeUpdate(gameTime);

                            }
                            break;
                        }

                    case _GAMETYPE_.GAME_MODE_MIDDLE:
                        {
                            if (isSpecialActivated)
                            {
                                specialActivatedCounter += (gameTime.ElapsedGameTime.Milliseconds / 1000.0f);
                                resetRenderstateFor3D(); //make sure the 2D BEGIN DOSENT MESS WIT THE 3D SEGEMENT

                                if (specialActivatedCounter > specialActivatedDuration)
                                {
                                    isSpecialActivated = false;
                                    specialActivatedCounter = 0;
                                }

                            }
                            else
                            {
                                GameModeUpdate(gameTime);
                            }
                            break;
                        }

                    case _GAMETYPE_.GAME_MODE_HARD:
                        {
                            if (isSpecialActivated)
                            {
                                specialActivatedCounter += (gameTime.ElapsedGameTime.Milliseconds / 1000.0f);
                                resetRenderstateFor3D(); //make sure the 2D BEGIN DOSENT MESS WIT THE 3D SEGEMENT

                                if (specialActivatedCounter > specialActivatedDuration)
                                {
                                    isSpecialActivated = false;
                                    specialActivatedCounter = 0;
                                }

                            }
                            else
                            {
                                GameModeUpdate(gameTime);
                            }
                            break;
                        }
                    // Gallery mode gives the whole frame to gmo, with no world update.
                    case _GAMETYPE_.GALLERY_MODE:
                        {
                            GalleryModeUpdate(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_1:
                        {
                            TutorialUpdate1(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_2:
                        {
                            TutorialUpdate2(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_3:
                        {
                            TutorialUpdate3(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_4:
                        {
                            TutorialUpdate4(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_5:
                        {
                            TutorialUpdate5(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_6:
                        {
                            TutorialUpdate6(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_7:
                        {
                            TutorialUpdate7(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_8:
                        {
                            TutorialUpdate8(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_9:
                        {
                            TutorialUpdate9(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_10:
                        {
                            TutorialUpdate10(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_11:
                        {
                            TutorialUpdate11(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_12:
                        {
                            TutorialUpdate12(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_13:
                        {
                            TutorialUpdate13(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_14:
                        {
                            TutorialUpdate14(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_15:
                        {
                            TutorialUpdate15(gameTime);
                            break;
                        }
                    case _GAMETYPE_.TUTORIAL_MODE_16:
                        {
                            TutorialUpdate16(gameTime);
                            break;
                        }
                    case _GAMETYPE_.STORY_MODE:
                        {
                            StoryModeUpdate(gameTime);
                            break;
                        }
                    // Town mode does no per-frame work here; only base.Update drives the
                    // components.
                    case _GAMETYPE_.TOWN_MODE:
                        {
                            break;
                        }
                    // Any unlisted gametype value runs the normal gameplay step.
                    default:
                        {
                            GameModeUpdate(gameTime);
                            break;
                        }
                }
                
            }
            // Runs the components, including screenManager, after the mode handler for this frame.
            base.Update(gameTime); 
        }



        #region Gallery Mode


        /// <summary>
        /// Passes this instance so the gallery object can reach the game while updating.
        /// </summary>
        protected void GalleryModeUpdate(GameTime gameTime)
        {
            gmo.Update(gameTime, this);
        }

        #endregion

        #region Story Mode


        /// <summary>
        /// Story counterpart of GalleryModeUpdate; smo must not be null.
        /// </summary>
        protected void StoryModeUpdate(GameTime gameTime)
        {
            smo.Update(gameTime, this);
        }

        #endregion

        #region Tutorial Mode

        /// <summary>
        /// Finishes once sword kills reach the baseline in tut1KillCounter plus 10, or health drops
        /// to 0 or below. For example, a baseline of 7 needs 17 sword kills. Success and death both
        /// go to conditionMetReset and the same end screen.
        /// </summary>
        protected void TutorialUpdate1(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (TutorialSelectionScreen.tut1KillCounter + 10 <= pc.totalEnemyKilledBySword || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
                
            }
        }

        /// <summary>
        /// Finishes at 5 sword-shot kills or at 0 health; this counter is compared directly with no
        /// baseline, unlike tutorial 1.
        /// </summary>
        protected void TutorialUpdate2(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (5 <= pc.totalEnemyKilledBySwordShot || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
                
            }
        }
        /// <summary>
        /// Finishes at 10 kills in Kay's defence mode or at 0 health.
        /// </summary>
        protected void TutorialUpdate3(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (10 <= pc.totalEnemyKilledByKayKnightDefenseMode || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
                
            }
        }

        /// <summary>
        /// Finishes once the current continuous time in defence mode reaches 30, the same figure
        /// Draw counts down from, or at 0 health.
        /// </summary>
        protected void TutorialUpdate4(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (30 <= pc.currContinuousTimeInDefenceMode || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Finishes at 10 kills in Kay's attack mode or at 0 health.
        /// </summary>
        protected void TutorialUpdate5(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (10 <= pc.totalEnemyKilledByKayKnightAttackMode || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Finishes as soon as specialMoves is above 0, or at 0 health.
        /// </summary>
        protected void TutorialUpdate6(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (0 < pc.specialMoves || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Finishes when the multiplier reaches 2 or health reaches 0.
        /// </summary>
        protected void TutorialUpdate7(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (2 <= pc.multiplier || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Finishes when currHealth reaches maxHealth or drops to 0 or below; starting at full
        /// health would end the tutorial on its first active frame.
        /// </summary>
        protected void TutorialUpdate8(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (pc.maxHealth <= pc.currHealth || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Finishes at NUM_FLAMES (100) special-attack kills by Kay, or at 0 health.
        /// </summary>
        protected void TutorialUpdate9(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (NUM_FLAMES <= pc.totalEnemyKilledByKayKnightAttackModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Finishes at 10 weakness kills or at 0 health.
        /// </summary>
        protected void TutorialUpdate10(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (10 <= pc.totalEnemyKilledByWeakness || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// The target is the sum of normal and special kills in Lancelot's defence mode, at least
        /// NUM_FLAMES (100); for example, 60 + 40 finishes it.
        /// </summary>
        protected void TutorialUpdate11(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (NUM_FLAMES <= pc.totalEnemyKilledByLancelotKnightDefenseMode + pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Lancelot attack-mode kills, normal plus special, must reach NUM_FLAMES.
        /// </summary>
        protected void TutorialUpdate12(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (NUM_FLAMES <= pc.totalEnemyKilledByLancelotKnightAttackMode + pc.totalEnemyKilledByLancelotKnightAttackModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Guinevere defence-mode kills, normal plus special, must reach NUM_FLAMES.
        /// </summary>
        protected void TutorialUpdate13(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (NUM_FLAMES <= pc.totalEnemyKilledByGuinevereKnightDefenseMode + pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Guinevere attack-mode kills, normal plus special, must reach NUM_FLAMES.
        /// </summary>
        protected void TutorialUpdate14(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (NUM_FLAMES <= pc.totalEnemyKilledByGuinevereKnightAttackMode + pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Merlin defence-mode kills, normal plus special, must reach a fixed 50 rather than
        /// NUM_FLAMES.
        /// </summary>
        protected void TutorialUpdate15(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (50 <= pc.totalEnemyKilledByMerlinKnightDefenseMode + pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }

        /// <summary>
        /// Merlin attack-mode kills must reach 50; on finish the teleport knight's time cue is also
        /// stopped.
        /// </summary>
        protected void TutorialUpdate16(GameTime gameTime)
        {
            if (mainGameActive)
            {
                if (50 <= pc.totalEnemyKilledByMerlinKnightAttackMode + pc.totalEnemyKilledByMerlinKnightAttackModeSpecial || 0 >= pc.currHealth)
                {
                    conditionMetReset();
                    // Both the null test and the IsPlaying test are needed: the cue may never have
                    // been fetched or may already have ended, and Stop is only sent to a playing
                    // cue.
                    if ((pc.knights[(int)KNIGHT.TELEPORT].timeCue != null) && (pc.knights[(int)KNIGHT.TELEPORT].timeCue.IsPlaying))
                    {
                        pc.knights[(int)KNIGHT.TELEPORT].timeCue.Stop(AudioStopOptions.Immediate);
                    }
                }
                else
                {
                    tutorialUpdateCommonCode(gameTime);
                }
            }
        }


        /// <summary>
        /// Shared tutorial step, run only after the caller has checked mainGameActive. It matches
        /// GameModeUpdate's input handling and update order, with three differences: there is no
        /// S-key save request, no gallery or story unlock check, and a NumPad8 release calls
        /// enemyMgr.addOneAnger.
        /// </summary>
        protected void tutorialUpdateCommonCode(GameTime gameTime)
        {
            currKBS = Keyboard.GetState();
            currGPS = GamePad.GetState(controllingPlayer);


            // The same Start-release priority as in GameModeUpdate: title dismissal first, then
            // clearing the pause flag, then the normal or town pause screen.
            if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && titleScreenOn)
            {
                titleScreenOn = false;
                Cue cue = AudioManager.GetCue("pause");
                cue.Play();
            }
            else if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && pauseScreenOn)
            {
                pauseScreenOn = false;
            }
            else if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && !townModeActive)
            {
                mainGameActive = false;
                pauseScreenOn = true;
                screenManager.AddScreen(new PauseScreen()); //this is so that the screenManager will add new PauseScreen and be able to use input handling and other useful things
                Cue cue = AudioManager.GetCue("pause");
                cue.Play();
            }
            else if ((prevGPS.IsButtonDown(Buttons.Start) && currGPS.IsButtonUp(Buttons.Start)) && townModeActive)
            {
                mainGameActive = false;
                screenManager.AddScreen(new TownPauseScreen()); //this is so that the screenManager will add new PauseScreen and be able to use input handling and other useful things
                Cue cue = AudioManager.GetCue("pause");
                cue.Play();
            }

            // A key-release edge, like the other inputs, so holding NumPad8 adds only one.
            if (prevKBS.IsKeyDown(Keys.NumPad8) && currKBS.IsKeyUp(Keys.NumPad8))
            {
                enemyMgr.addOneAnger();
            }

            // Copied after every edge test, so the next frame compares against this frame.
            prevKBS = currKBS;
            prevGPS = currGPS;

            // The same world update order as GameModeUpdate.
            cam.Update(gameTime);
            pc.Update(gameTime);
            lvl.Update(gameTime);

            gamePadVib.Update(gameTime); 
            frc.Update(gameTime);
            qt.Update(gameTime);
            collisionMgr.Update(gameTime);
            shotProjMgr.Update(gameTime);
            enemyMgr.Update(gameTime);
            gResourceMgr.Update(gameTime);
            gameUI.Update(gameTime);
            comboMgr.Update(gameTime);
            titleMgr.Update(gameTime);
            
        }


        /// <summary>
        /// Ends a tutorial: gameplay stops first so the completion test is not re-run on later
        /// frames. Vibration is zeroed, pc's stats are reset, the static resource and enemy lists
        /// are cleared before enemyMgr is reinitialized, and the end-of-tutorial screen is pushed
        /// last.
        /// </summary>
        protected void conditionMetReset()
        {
            mainGameActive = false;
            pc.godMode = false;
            gamePadVib.setVibration(controllingPlayer, 0, 0, 0);
            pc.resetPlayCharStats();
            // The lists are static and shared, so clearing them also empties them for the next
            // mode that starts.
            GameResourceManager.gameResourceList.Clear();
            EnemyManager.enemyList.Clear();
            enemyMgr.initialize();
            pc.stopDrawingAllParticles();
            screenManager.AddScreen(new EndOfTutorialScreen());
        }



        #endregion

        /// <summary>
        /// Story and gallery modes clear to black and delegate to smo or gmo. Every other mode
        /// draws the world in a fixed layer order (level, pc, frame counter, projectiles, enemies,
        /// resources, UI) and then 2D overlays. base.Draw runs last, so components such as the
        /// screen manager draw on top.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            if (gametype == _GAMETYPE_.STORY_MODE)
            {
                base.GraphicsDevice.Clear(Color.Black);

                smo.Draw(gameTime);
            }
            else if (gametype == _GAMETYPE_.GALLERY_MODE)
            {
                base.GraphicsDevice.Clear(Color.Black);

                gmo.Draw(gameTime);
            }
            else
            {
                base.GraphicsDevice.Clear(Color.CornflowerBlue);
                
                // During a special activation only the world and the full-screen image are drawn;
                // the banner timers below are not advanced, so their countdowns pause for the
                // freeze.
                if (isSpecialActivated)
                {
                    lvl.Draw(gameTime, Matrix.Identity);
                    pc.Draw(gameTime, Matrix.Identity);
                    frc.Draw(gameTime);
                    shotProjMgr.Draw(gameTime);
                    enemyMgr.Draw(gameTime);
                    gResourceMgr.Draw(gameTime);
                    gameUI.Draw(gameTime);
                    //display special message
                    {
                        spriteBatch.Begin();

                        // The multiplier picks the image: 5 gives Lancelot, 10 Guinevere and 15
                        // Merlin, and any other value draws no image.
                        if (pc.multiplier == 5)
                        {
                            spriteBatch.Draw(LancelotSpecialAttackActivate, new Rectangle(0, 0, w_width, w_height), null, Color.White);
                        }
                        else if (pc.multiplier == 10)
                        {
                            spriteBatch.Draw(GuinevereSpecialAttackActivate, new Rectangle(0, 0, w_width, w_height), null, Color.White);
                        }
                        else if (pc.multiplier == 15)
                        {
                            spriteBatch.Draw(MerlinSpecialAttackActivate, new Rectangle(0, 0, w_width, w_height), null, Color.White);
                        }
                        
                        spriteBatch.End();


                        // SpriteBatch.Begin changed the blend, depth and sampler states, so they
                        // are restored before the next 3D draw.
                        resetRenderstateFor3D(); //make sure the 2D BEGIN DOSENT MESS WIT THE 3D SEGEMENT
                    }
                }
                else
                {
                    lvl.Draw(gameTime, Matrix.Identity);
                    pc.Draw(gameTime, Matrix.Identity);
                    frc.Draw(gameTime);
                    shotProjMgr.Draw(gameTime);
                    enemyMgr.Draw(gameTime);
                    gResourceMgr.Draw(gameTime);
                    gameUI.Draw(gameTime);

                    //draw Unlocked Notification if not empty
                    if (displayNotiMessage)
                    {
                        spriteBatch.Begin();

                        //code to insert an image
                        spriteBatch.Draw(RewardUnlocked, new Vector2(w_width / 3 , w_height - w_height / 5),
                                            new Rectangle(0, 0, RewardUnlocked.Width, RewardUnlocked.Height),
                                            Color.White);


                        // The banner timer runs in Draw, so it advances once per drawn frame
                        // rather than per update.
                        notiMessageDuration -= gameTime.ElapsedGameTime.Milliseconds / 1000f;
                        
                        spriteBatch.End();
                    }

                    // Checked outside the draw block so the reset happens on the frame the
                    // countdown goes negative; both flag and duration return to their starting
                    // values.
                    if (notiMessageDuration < 0)
                    {
                        notiMessageDuration = 1.0f;
                        displayNotiMessage = false;
                    }

                    //Multiplier up
                    if (displayMultiplierUp)
                    {
                        spriteBatch.Begin();

                        // Placed at x = 426 - 20 = 406 and y = 720 / 20 = 36; the mana banner
                        // below uses x = 411 at the same height, so both can overlap.
                        spriteBatch.Draw(MultiplierUp, new Vector2(w_width / 3 - 20, w_height / 20),
                                            new Rectangle(0, 0, MultiplierUp.Width, MultiplierUp.Height),
                                            Color.White);

                        MultiplierUpDuration -= gameTime.ElapsedGameTime.Milliseconds / 1000f;

                        spriteBatch.End();
                    }

                    if (MultiplierUpDuration < 0)
                    {
                        MultiplierUpDuration = 1.0f;
                        displayMultiplierUp = false;
                    }

                    //Mana up
                    if (displayManaUp)
                    {
                        spriteBatch.Begin();

                        spriteBatch.Draw(ManaUp, new Vector2(w_width / 3 - 15, w_height / 20),
                                            new Rectangle(0, 0, ManaUp.Width, ManaUp.Height),
                                            Color.White);

                        ManaUpDuration -= gameTime.ElapsedGameTime.Milliseconds / 1000f;

                        spriteBatch.End();
                    }

                    if (ManaUpDuration < 0)
                    {
                        ManaUpDuration = 1.0f;
                        displayManaUp = false;
                    }

                    // A scale of 1.0 passed to the scaling DrawMessage overload draws the text at
                    // the font's native size.
                    float fontSize = 1.0f;

                    switch (gametype)
                    {
                        case _GAMETYPE_.TUTORIAL_MODE_1:
                            {
                                // Text rows sit 110 and 81 pixels above the viewport bottom, which
                                // at 720 pixels is y = 610 and y = 639; these use the viewport
                                // height rather than w_height.
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Pull [LT] to wield Excalibur.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // Remaining kills are measured from the same baseline the
                                // completion test uses; for example, a baseline of 7 and 12 sword
                                // kills shows 10 - 5 = 5 left.
                                int counter = 10 - (pc.totalEnemyKilledBySword - TutorialSelectionScreen.tut1KillCounter);
                                DrawMessage(spriteFont, "Objective: Kill 10 Demons with Excalibur. " + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }                            
                        //Test for attack mode rage
                        case _GAMETYPE_.TUTORIAL_MODE_2:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Hold and Release [LT] for a Sword Shot.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = 5 - pc.totalEnemyKilledBySwordShot;
                                DrawMessage(spriteFont, "Objective: Kill 5 Demons with the Sword Shot. " + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for player option Use reaction in defence mode
                        case _GAMETYPE_.TUTORIAL_MODE_3:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Use the Right Analog Stick to Position <Kay Defence> around Arthur.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = 10 - pc.totalEnemyKilledByKayKnightDefenseMode;
                                DrawMessage(spriteFont, "Objective: Kill 10 Demons with <Kay Defence>. " + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for defense mode duration
                        case _GAMETYPE_.TUTORIAL_MODE_4:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: In <Defence Mode>, Arthur's <Health> regains gradually.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // This is a float, so Convert.ToString prints its fractional
                                // digits as well, e.g. 30 - 12.5 shows 17.5.
                                float secondsLeft = 30 - pc.currContinuousTimeInDefenceMode;
                                DrawMessage(spriteFont, "Objective: Survive 30 Seconds in <Defence Mode>." + Convert.ToString(secondsLeft) + " seconds left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for player option Use Kay Attack
                        case _GAMETYPE_.TUTORIAL_MODE_5:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [LB / RB] to switch between <Attack> and <Defence> Modes.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = 10 - pc.totalEnemyKilledByKayKnightAttackMode;
                                DrawMessage(spriteFont, "Objective: Use the Right Analog Stick to mow down 10 Demons with <Kay Attack>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for getting mana
                        case _GAMETYPE_.TUTORIAL_MODE_6:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Kill enemies in <Attack Mode> to obtain <Crystals>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // Shows the gap between maximum and current mana, labelled as
                                // crystals left.
                                int counter = pc.maxMana - pc.currMana;
                                DrawMessage(spriteFont, "Objective: Collect enough <Crystals> to Gain 1 <Mana>." + Convert.ToString(counter) + " crystals left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for multipler meter
                        case _GAMETYPE_.TUTORIAL_MODE_7:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Kill Demons to raise your <Multiplier>. <Multiplier> increases faster in <Attack Mode>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // Chains still needed for the next level: limit × multiplier -
                                // chains, e.g. a limit of 10, a multiplier of 1 and 4 chains shows
                                // 6.
                                int counter = (pc.multiplierLimit * pc.multiplier) - pc.multiplierChains;
                                DrawMessage(spriteFont, "Objective: Raise your <Multiplier> and obtain a <Heart>." + Convert.ToString(counter) + " multiplierChains left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            

                        //Test for activating Mega Shield
                        case _GAMETYPE_.TUTORIAL_MODE_8:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Pull [RT] in <Defence Mode> to activate the <Mega Shield> (Uses 1 Mana).", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                DrawMessage(spriteFont, "Objective: Restore Full <Health>. Tutorial completes when full health is reached.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for activating Special Attack Mode
                        case _GAMETYPE_.TUTORIAL_MODE_9:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Pull [RT] in <Attack Mode> to activate <Giant Kay> (Uses 1 Mana).", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // Uses NUM_FLAMES so the displayed target matches the completion
                                // test in TutorialUpdate9.
                                int counter = Game1.NUM_FLAMES - pc.totalEnemyKilledByKayKnightAttackModeSpecial;
                                DrawMessage(spriteFont, "Objective: Use <Giant Kay> to mow down 100 Demons." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for Weakness Achievement
                        case _GAMETYPE_.TUTORIAL_MODE_10:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Killing a Demon with <Weakness> yields 2x the score (displayed in Yellow).", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = 10 - pc.totalEnemyKilledByWeakness;
                                DrawMessage(spriteFont, "Objective: Kill 10 Demons with <Weakness>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for Lancelot DEFENCE
                        case _GAMETYPE_.TUTORIAL_MODE_11:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [X] to Switch to <Lancelot Defence>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // Sums normal and special kills the same way TutorialUpdate11
                                // does.
                                int counter = Game1.NUM_FLAMES - (pc.totalEnemyKilledByLancelotKnightDefenseMode + pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial);
                                DrawMessage(spriteFont, "Objective: Kill 100 Demons with <Lancelot Defence>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            

                        //Test for Lancelot ATTACK
                        case _GAMETYPE_.TUTORIAL_MODE_12:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [X] to Switch to <Lancelot Attack> in <Attack Mode>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = Game1.NUM_FLAMES - (pc.totalEnemyKilledByLancelotKnightAttackMode + pc.totalEnemyKilledByLancelotKnightAttackModeSpecial);
                                DrawMessage(spriteFont, "Objective: Kill 100 Demons with <Lancelot Attack>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for Guinevere Defend
                        case _GAMETYPE_.TUTORIAL_MODE_13:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [B] to Switch to <Guinevere Defence>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = Game1.NUM_FLAMES - (pc.totalEnemyKilledByGuinevereKnightDefenseMode + pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial);
                                DrawMessage(spriteFont, "Objective: Kill 100 Demons with <Guinevere Defence>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for Guinevere ATTACK
                        case _GAMETYPE_.TUTORIAL_MODE_14:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [B] to Switch to <Guinevere Attack> in <Attack Mode>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = Game1.NUM_FLAMES - (pc.totalEnemyKilledByGuinevereKnightAttackMode + pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial);
                                DrawMessage(spriteFont, "Objective: Kill 100 Demons with <Guinevere Attack>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for Merlin Defence
                        case _GAMETYPE_.TUTORIAL_MODE_15:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [Y] to Switch to <Merlin Defence>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                // Uses the fixed target of 50 that TutorialUpdate15 tests against.
                                int counter = 50 - (pc.totalEnemyKilledByMerlinKnightDefenseMode + pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial);
                                DrawMessage(spriteFont, "Objective: Kill 50 Demons with <Merlin Defence>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                            
                        //Test for MERlin Attack
                        case _GAMETYPE_.TUTORIAL_MODE_16:
                            {
                                Vector2 textPosTutorial = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 110);
                                DrawMessage(spriteFont, "Instructions: Press [Y] to Switch to <Merlin Attack> in <Attack Mode>.", textPosTutorial, Color.White, fontSize);
                                Vector2 textPosTutorial2 = new Vector2(85, graphics.GraphicsDevice.Viewport.Height - 81);
                                int counter = 50 - (pc.totalEnemyKilledByMerlinKnightAttackMode + pc.totalEnemyKilledByMerlinKnightAttackModeSpecial);
                                DrawMessage(spriteFont, "Objective: Kill 50 Demons with <Merlin Attack>." + Convert.ToString(counter) + " left.", textPosTutorial2, Color.Gold, fontSize);
                                break;
                            }
                        // Game modes draw no instruction text.
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            // Components such as the screen manager draw after everything above, so their screens
            // appear over the world and the overlays.
            base.Draw(gameTime);
        }


        #region Extra

        /// <summary>
        /// Draws one string in its own Begin/End batch and then restores the 3D states, so callers
        /// can mix it freely with 3D drawing at the cost of one batch per string.
        /// </summary>
        public static void DrawMessage(SpriteFont font, string msg, Vector2 pos, Color col)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(font, msg, pos, col);
            spriteBatch.End();
            resetRenderstateFor3D(); //make sure the 2D BEGIN DOSENT MESS WIT THE 3D SEGEMENT
        }

        /// <summary>
        /// Same as the overload above but scaled about the top-left corner, with no rotation and
        /// layer depth 0.
        /// </summary>
        public static void DrawMessage(SpriteFont font, string msg, Vector2 pos, Color col, float scaling)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(font, msg, pos, col, 0, Vector2.Zero, scaling, SpriteEffects.None, 0f);

            spriteBatch.End();
            resetRenderstateFor3D(); //make sure the 2D BEGIN DOSENT MESS WIT THE 3D SEGEMENT
        }

        /// <summary>
        /// Undoes the states SpriteBatch.Begin sets: the default depth buffer state, opaque
        /// blending and linear-wrap sampling on slot 0, which 3D drawing needs. It requires device
        /// to be set, so it works only after Initialize.
        /// </summary>
        public static void resetRenderstateFor3D()
        {
            device.DepthStencilState = DepthStencilState.Default;
            device.BlendState = BlendState.Opaque;
            device.SamplerStates[0] = SamplerState.LinearWrap;
        }

        #endregion

        #region In-App Purchase Checker
        /// <summary>
        /// Returns false when no gamer is signed in at that index or the gamer is not on Live;
        /// otherwise the result is the profile's content-purchase privilege.
        /// </summary>
        public static bool CanPlayerBuyGame(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            if (gamer == null)
                return false;
            if (!gamer.IsSignedInToLive)
                return false;

            return gamer.Privileges.AllowPurchaseContent;
        }
        #endregion
    }

}
