using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
    //A Class that holds everything about the gallery mode object
    public class GalleryModeObject
    {
        /// <summary>
        /// numImagePerPage must equal numImagePerRow * numImagePerColumn. Draw walks row × column
        /// slots, while the navigation and index maths use numImagePerPage.
        /// </summary>
        public const int numImagePerRow = 4;
        public const int numImagePerColumn = 3;
        public const int numImagePerPage = 12; //equals to numImagePerRow * numImagePerColumn

        /// <summary>
        /// This is in seconds. Update subtracts elapsed milliseconds / 1000 from the timer.
        /// </summary>
        private const float justChangedSelectionTimerValue = .5f; //a smaller value indicates a smaller delay between each selection when continuously manipulating the analog stick

        public GamePadState currGPS;
        public KeyboardState currKBS;
        public GamePadState prevGPS;
        public KeyboardState prevKBS;
        
        //Variables for an Image
        public int numImages;//holds the number of images 

        public int numPages;//the total number of pages required to show all images in this gallery mode
        public int currPage;//the id of the page that is currently selected

        public int currSelectedImage;//the id of the image that is currently selected

        private bool inThumbNailMode;//determines whether we are currently browsing all images at thumb-nail scale or we are currently examining/reading a specific image, default=true

        /// <summary>
        /// The A button that opened the gallery from the title screen is released here. The first A
        /// release after entering is therefore swallowed instead of opening an image.
        /// </summary>
        private bool justInFromTitleScreen;//a logic boolean to make sure the gamer game get out of this gallery mode when they get into this mode from the title screen by holding buttonA

        private bool justChangedSelection;
        private float justChangedSelectionTimer;

        private Game gm;

        public Cue cue;
        
        //The list of all the images that can be viewed in this mode (This is in case we want to build this with XML, we'll just add the Images to the XML file and load them in the code)
        public string[] imageList;

        public bool[] isImageUnlocked;//determines whether the image is currently unlocked or not

        public string[] imgDescription;//holds the description of the images to be viewed
        
        //images holder
        public Texture2D[] textureList;

        //Images
        public Texture2D selectedMask;
        public Texture2D lockedImage;
        
        //sets this to true when this content manager is done loading
        public bool isContentLoaded;

        //create a new content manager memory for this Gallery Mode
        public ContentManager cm;

        //Initializes Class    
        public GalleryModeObject(Game game)
        {
            inThumbNailMode = true;
            justInFromTitleScreen = true;
            justChangedSelectionTimer = justChangedSelectionTimerValue;
            // imageList, isImageUnlocked and imgDescription are parallel arrays of 26 entries in
            // the same order. The index numbers passed to unlockImage refer to positions in this
            // list, and entry 0 (the index image) starts unlocked.
            imageList = new string[]{
                "GalleryArt\\Index", "GalleryArt\\Arthur",
                "GalleryArt\\Enemy\\Ambivalence", "GalleryArt\\Enemy\\Anger", "GalleryArt\\Enemy\\Anxiety","GalleryArt\\Enemy\\Apathy", "GalleryArt\\Enemy\\Denial", "GalleryArt\\Enemy\\Despair", "GalleryArt\\Enemy\\Doubt", "GalleryArt\\Enemy\\Emptiness", "GalleryArt\\Enemy\\Fear", "GalleryArt\\Enemy\\Rage", 
                "GalleryArt\\Item\\Crystal", "GalleryArt\\Item\\Heart",
                "GalleryArt\\Knight\\KnightsConcepts", "GalleryArt\\Knight\\KnightKayAttack", "GalleryArt\\Knight\\KnightKayDefence", "GalleryArt\\Knight\\KnightLancelotAttack", "GalleryArt\\Knight\\KnightLancelotDefence", "GalleryArt\\Knight\\KnightGuinevereAttack", "GalleryArt\\Knight\\KnightGuinevereDefence", "GalleryArt\\Knight\\KnightMerlinAttack", "GalleryArt\\Knight\\KnightMerlinDefence", 
                "GalleryArt\\Level\\LevelConcept1", "GalleryArt\\Level\\LevelConcept2", "GalleryArt\\Level\\LevelConcept3"
            };
            
            //by default, all images are locked except the index
            isImageUnlocked = new bool[26] { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
            imgDescription = new string[] { 
                "Gallery Index", "Main Character Arthur",
                "Enemy: Ambivalence", "Enemy: Anger", "Enemy: Anxiety",  "Enemy: Apathy", "Enemy: Denial", "Enemy: Despair", "Enemy: Doubt", "Enemy: Emptiness", "Enemy: Fear", "Enemy: Rage",
                "Item: Crystal","Item: Heart",
                "Knight: Knight Concepts", "Knight: Kay Attack", "Knight: Kay Defence", "Knight: Lancelot Attack", "Knight: Lancelot Defence", "Knight: Guinevere Attack", "Knight: Guinevere Defence", "Knight: Merlin Attack", "Knight: Merlin Defence",
                "Level: Level Concept 1", "Level: Level Concept 2", "Level: Level Concept 3"
            };
          
            gm = game;

            //get number of Images and Pages
            numImages = imageList.Length;
            // With 26 images and 12 per page this is ceil(2.17) = 3 pages. The last page holds
            // only images 24 and 25.
            numPages = (int)Math.Ceiling((double)numImages / (double)numImagePerPage);
        }

        ~GalleryModeObject()
        {
        }

        /**
         * This method is same as the one from all of the other scenes. :
         * Loads all textures dependent on the verticies created.
         * As we want it to be a seperate content manager we are not loading the textures here.
         * That is handled once the scene is successfuly inserted into the stack.
         */

        public void LoadContent(Game game)
        {
        }
        //Overriden Loaded Textures from the Screen.Content
        //THIS IS CALLED FROM THE COMPARTMENTALIZED CONTENT MANAGER
        public void myLoadContent()
        {
            //initialize
            textureList = new Texture2D[numImages];
            //loop through all images and load them
            for (int i = 0; i < numImages; i++)
            {
                // Gallery textures go through galleryStoryCM, a separate content manager, so
                // myUnloadContent can release them without touching other content.
                textureList[i] = Game1.galleryStoryCM.Load<Texture2D>(imageList[i]);
            }

            //images we need to paste on the images
            selectedMask = Game1.galleryStoryCM.Load<Texture2D>(@"GalleryArt\galleryModeSelectedMask");
            lockedImage = Game1.galleryStoryCM.Load<Texture2D>(@"GalleryArt\locked");
            // Loaded after the textures, and each time the gallery content is loaded. The saved
            // settings array must have at least 26 entries.
            LoadUnlockStatus();
            isContentLoaded = true;
        }

        public void LoadUnlockStatus()
        {
            for (int i = 0; i < isImageUnlocked.Length;i++ )
            {
                isImageUnlocked[i] = Game1.currGameSetting.isImageUnlocked[i];
            }
        }
        //THIS IS CALLED FROM THE COMPARTMENTALIZED CONTENT MANAGER
        public void myUnloadContent()
        {
            for (int i = 0; i < numImages; i++)
            {
                // Each texture is disposed and its slot cleared before the whole content manager
                // is unloaded.
                textureList[i].Dispose();
                textureList[i] = null;
            }

            //Dispose the memory taken up by the Gallery CM   
            Game1.galleryStoryCM.Unload();
            isContentLoaded = false;

            // Forces a full garbage collection right after the gallery content has been released.
            System.GC.Collect();
        }

        /// <summary>
        /// Runs on every Update. The checks are independent and unlockImage does nothing for images
        /// already unlocked, so each reward is announced only once. One run can unlock several
        /// images: a multiplier of 25 unlocks both the Crystal and the Heart.
        /// </summary>
        public void checkUnlockStatus()
        {
            //Store Total Enemies Killed by Sword and SwordShot >= 200, Show Arthur
            if (Game1.pc.totalEnemyKilledBySword + Game1.pc.totalEnemyKilledBySwordShot >= 200)
            {
                unlockImage(1);
            }

            //Ambivalence Killed >= 300, Show Ambivalence
            if (Game1.pc.numAmbivalenceKilled >= 300)
            {
                unlockImage(2);
            }

            //Anger Killed >= 300, Show Anger
            if (Game1.pc.numAngerKilled >= 300)
            {
                unlockImage(3);
            }

            //Anxiety Killed >= 200, Show Anxiety
            if (Game1.pc.numAnxietyKilled >= 200)
            {
                unlockImage(4);
            }

            //Apathy Killed >= 100, Show Apathy
            if (Game1.pc.numApathyKilled >= 100)
            {
                unlockImage(5);
            }

            //Denial Killed >= 30, Show Denial
            if (Game1.pc.numDenialKilled >= 30)
            {
                unlockImage(6);
            }

            //Despair Killed >= 100, Show Despair
            if (Game1.pc.numDespairKilled >= 100)
            {
                unlockImage(7);
            }

            //Doubt Killed >= 200, Show Doubt
            if (Game1.pc.numDoubtKilled >= 200)
            {
                unlockImage(8);
            }

            //Total Enemies Killed >= 3000, Show Emptiness
            if (Game1.pc.totalEnemyKilled >= 3000)
            {
                unlockImage(9);
            }

            //Fear Killed >= 300, Show Fear
            if (Game1.pc.numFearKilled >= 300)
            {
                unlockImage(10);
            }

            //Rage Killed >= 1, Show Rage
            if (Game1.pc.numRageKilled >= 1)
            {
                unlockImage(11);
            }

            //Multiplier reached 25, Show Crystal
            if (Game1.pc.multiplier >= 25)
            {
                unlockImage(12);
            }

            //Multiplier reached 5, Show Heart
            if (Game1.pc.multiplier >= 5)
            {
                unlockImage(13);
            }
            
            //Multiplier reached 20 & in middle game mode, Show KnightsConcepts
            if (Game1.pc.multiplier >= 20 && Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE)
            {
                // This one also requires the middle game mode. The same multiplier in other modes
                // does not unlock it.
                unlockImage(14);
            }

            //KayKnight killed > 1500, Show KayAttack
            if ((Game1.pc.totalEnemyKilledByKayKnightAttackMode + Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByKayKnightDefenseMode + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial) > 1500)
            {
                // The knight rewards use strictly greater than (1501 and 501 kills). Each sums all
                // four attack/defence kill counters for that knight, so the defence image always
                // unlocks before the attack image.
                unlockImage(15);
            }

            //KayKnight killed > 500, Show KayDefense
            if ((Game1.pc.totalEnemyKilledByKayKnightAttackMode + Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByKayKnightDefenseMode + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial) > 500)
            {
                unlockImage(16);
            }

            //LancelotKnight killed > 1500, Show LancelotAttack
            if ((Game1.pc.totalEnemyKilledByLancelotKnightAttackMode + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByLancelotKnightDefenseMode + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial) > 1500)
            {
                unlockImage(17);
            }

            //LancelotKnight killed > 500, Show LancelotDefense
            if ((Game1.pc.totalEnemyKilledByLancelotKnightAttackMode + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByLancelotKnightDefenseMode + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial) > 500)
            {
                unlockImage(18);
            }

            //GuineverKnight killed > 1500, Show GuineverAttack
            if ((Game1.pc.totalEnemyKilledByGuinevereKnightAttackMode + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByGuinevereKnightDefenseMode + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial) > 1500)
            {
                unlockImage(19);
            }

            //GuinevereKnight killed > 500, Show GuinevereDefense
            if ((Game1.pc.totalEnemyKilledByGuinevereKnightAttackMode + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByGuinevereKnightDefenseMode + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial) > 500)
            {
                unlockImage(20);
            }

            //MerlinKnight killed > 1500, Show MerlinAttack
            if ((Game1.pc.totalEnemyKilledByMerlinKnightAttackMode + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByMerlinKnightDefenseMode + Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial) > 1500)
            {
                unlockImage(21);
            }

            //MerlinKnight killed > 500, Show MerlinDefense
            if ((Game1.pc.totalEnemyKilledByMerlinKnightAttackMode + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial +
                Game1.pc.totalEnemyKilledByMerlinKnightDefenseMode + Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial) > 500)
            {
                unlockImage(22);
            }

            //Score >= 5,000,000, Show 1st Rendering
            if (Game1.pc.currScore >= 5000000)
            {
                // The score rewards use greater than or equal, checked against the current score.
                unlockImage(23);
            }

            //Score >= 15,000,000, Show 2nd Rendering
            if (Game1.pc.currScore >= 15000000)
            {
                unlockImage(24);
            }

            //Score >= 30,000,000, Show 3rd Rendering
            if (Game1.pc.currScore >= 30000000)
            {
                unlockImage(25);
            }
        }

        /// <summary>
        /// i must be a valid index into the 26-entry arrays. The flag is written both here and into
        /// Game1.currGameSetting, so it survives the next LoadUnlockStatus.
        /// </summary>
        private void unlockImage(int i)
        {
            if (!isImageUnlocked[i])//if the image is locked, we will unlock it
            {
                //unlock the image
                isImageUnlocked[i] = true;
              
                //store into storage
                Game1.currGameSetting.isImageUnlocked[i] = true;
                
                //show a notification and play a sound indicating gallery image unlocked
                Game1.imageUnlockNotificationMessage = "Reward: " + imgDescription[i] + ", unlocked!";
                Game1.displayNotiMessage = true;

                cue = AudioManager.GetCue("achiUnlock");
                cue.Play();
            }
        }
        
        
        /*
        Resets the gallery Mode
        */
        public void galleryModeReset()
        {
            // The stick repeat state (justChangedSelection and its timer) is left as it was.
            currPage = 0;
            currSelectedImage = 0;
            inThumbNailMode = true;
            justInFromTitleScreen = true;
        }

        /**
         * Handles the input and the navigation through the gallery.
         */
        public void Update(GameTime gameTime, Game game)
        {
            //handle input
            currKBS = Keyboard.GetState();
            // Only the controlling player's pad drives the gallery.
            currGPS = GamePad.GetState(Game1.controllingPlayer);

            //check for newly unlocked images
            checkUnlockStatus();

            //test esc to force close the entire game
            if (currKBS.IsKeyDown(Keys.Escape))
            {
                game.Exit();
            }

            // && binds tighter than ||, so this means "B released" or "Back held". Back acts on
            // every frame it is held, while B acts once on release.
            if (prevGPS.IsButtonDown(Buttons.B) && currGPS.IsButtonUp(Buttons.B) ||//press B to get out of this screen
                (currGPS.IsButtonDown(Buttons.Back)))//press Back to also get out of this screen
            {
                // Leaving from the thumbnails frees the gallery textures and the title content
                // manager. It then pushes a fresh title screen flagged with removeGMO and sets the
                // game type to hard.
                if (inThumbNailMode)
                {
                    myUnloadContent();
                    Game1.titleCM.Unload();
                    TitleScreen titleScreen = new TitleScreen();
                    titleScreen.removeGMO = true;
                    Game1.gametype = _GAMETYPE_.GAME_MODE_HARD;
                    Game1.screenManager.AddScreen(titleScreen);
                }
                else//if we are in viewing mode for the images (not the thumbnails), go back to the thumbnail mode
                {
                    inThumbNailMode = true;
                }
            }

            //pressing A while in main gallery mode will open up the image such that we can read it with more attention
            if (currGPS.IsButtonUp(Buttons.A) && prevGPS.IsButtonDown(Buttons.A))
            {
                // Consumes the first A release after entering the gallery, as described for
                // justInFromTitleScreen.
                if (justInFromTitleScreen)
                {
                    justInFromTitleScreen = false;
                }
                else
                {
                   // The page-relative slot is turned into an absolute image index. For example,
                   // page 2, slot 1 gives 1 + 2 * 12 = 25. Locked images cannot be opened.
                   int imageIndex = currSelectedImage + (currPage * numImagePerPage);//get the correct image
                   if (isImageUnlocked[imageIndex])
                    inThumbNailMode = false;
                }
                
            }


            //page up (previous page)
            if (inThumbNailMode)
            {
                // Changing page sends the selection back to slot 0. This keeps it from pointing
                // past the last image on the shorter final page.
                if (currGPS.IsButtonUp(Buttons.LeftShoulder) && prevGPS.IsButtonDown(Buttons.LeftShoulder))
                {
                    currPage--;
                    if (0 > currPage)
                    {
                        currPage = 0;
                    }
                    currSelectedImage = 0;//reset currSelectedImage
                }

                //page down (next page)
                if (currGPS.IsButtonUp(Buttons.RightShoulder) && prevGPS.IsButtonDown(Buttons.RightShoulder))
                {
                    currPage++;
                    if (numPages <= currPage)
                    {
                        currPage = numPages - 1;
                    }
                    currSelectedImage = 0;//reset currSelectedImage
                }

                //going left
                if (prevGPS.IsButtonDown(Buttons.DPadLeft) && currGPS.IsButtonUp(Buttons.DPadLeft))
                {
                    currSelectedImage--;
                    if (0 > currSelectedImage)
                    {
                        currSelectedImage = 0;
                    }
                }

                //going right
                if (prevGPS.IsButtonDown(Buttons.DPadRight) && currGPS.IsButtonUp(Buttons.DPadRight))
                {
                    currSelectedImage++;
                    // distLeft is the number of images from this page's first slot onward, capped
                    // at 12. The selection is clamped to the last filled slot. On page 2: 26 − 24
                    // = 2, so the highest slot is 1; on pages 0 and 1 it is 11.
                    int distLeft = numImages - (currPage * numImagePerPage);
                    //we cannot exceed this limit because otherwise we exceed the total number of images on that page
                    if (distLeft > numImagePerPage)//distLeft is the # of images that can be displayed in that page
                    {
                        distLeft = numImagePerPage;
                    }
                    if (currSelectedImage >= distLeft - 1)
                    {
                        currSelectedImage = distLeft - 1;
                    }
                }

                //going up
                if (prevGPS.IsButtonDown(Buttons.DPadUp) && currGPS.IsButtonUp(Buttons.DPadUp))
                {
                    // Moving up one row is undone if it would leave the top row.
                    currSelectedImage -= numImagePerRow;
                    if (0 > currSelectedImage)
                    {
                        currSelectedImage += numImagePerRow;
                    }
                }

                //going down
                if (prevGPS.IsButtonDown(Buttons.DPadDown) && currGPS.IsButtonUp(Buttons.DPadDown))
                {
                    // Moving down from a row with nothing below lands on the page's last image.
                    // For example, slot 0 on page 2 goes to 4, then is clamped to 1.
                    currSelectedImage += numImagePerRow;
                    int distLeft = numImages - (currPage * numImagePerPage);
                    //we cannot exceed this limit because otherwise we exceed the total number of images on that page
                    if (distLeft > numImagePerPage)//distLeft is the # of images that can be displayed in that page
                    {
                        distLeft = numImagePerPage;
                    }
                    if (currSelectedImage >= distLeft - 1)
                    {
                        currSelectedImage = distLeft - 1;
                    }
                }

                //left thumbstick
                Vector2 joystickLeft = new Vector2(currGPS.ThumbSticks.Left.X, currGPS.ThumbSticks.Left.Y);
                float joystickLeftLength = joystickLeft.Length();
                // A dead zone of 0.15 on stick length applies. Each deflection moves the selection
                // by one step, then waits for the repeat timer before the next.
                if (!justChangedSelection && joystickLeftLength > .15f)
                {
                    justChangedSelection = true;

                    joystickLeft.Normalize();
                    //refer to block here http://msdn.microsoft.com/en-us/library/microsoft.xna.framework.vector2.dot.aspx to calculate the angle between two Vector2 values
                    float dotProduct = Vector2.Dot(joystickLeft, new Vector2(0, 1));
                    // Acos gives the angle from straight up in degrees, 0 to 180. It cannot tell
                    // left from right, so the sideways branch uses the sign of X. Below 45 is up,
                    // 45 to under 135 is sideways, and 135 to 180 is down.
                    float angle = 180f * (float)Math.Acos(dotProduct) / MathHelper.Pi;//get the angle of the u,v up to 180 degree

                    //going up
                    if (0 <= angle && angle < 45)
                    {
                        currSelectedImage -= numImagePerRow;
                        if (0 > currSelectedImage)
                        {
                            currSelectedImage += numImagePerRow;
                        }
                    }
                    //going sideway
                    else if (45 <= angle && angle < 135)
                    {
                        //right
                        if (joystickLeft.X > 0)
                        {
                            currSelectedImage++;
                            int distLeft = numImages - (currPage * numImagePerPage);
                            //we cannot exceed this limit because otherwise we exceed the total number of images on that page
                            if (distLeft > numImagePerPage)//distLeft is the # of images that can be displayed in that page
                            {
                                distLeft = numImagePerPage;
                            }
                            if (currSelectedImage >= distLeft - 1)
                            {
                                currSelectedImage = distLeft - 1;
                            }
                        }
                        //left
                        else
                        {
                            currSelectedImage--;
                            if (0 > currSelectedImage)
                            {
                                currSelectedImage = 0;
                            }
                        }
                    }
                    //going down
                    else if (135 <= angle && angle <= 180)
                    {
                        currSelectedImage += numImagePerRow;
                        int distLeft = numImages - (currPage * numImagePerPage);
                        //we cannot exceed this limit because otherwise we exceed the total number of images on that page
                        if (distLeft > numImagePerPage)//distLeft is the # of images that can be displayed in that page
                        {
                            distLeft = numImagePerPage;
                        }
                        if (currSelectedImage >= distLeft - 1)
                        {
                            currSelectedImage = distLeft - 1;
                        }
                    }
                }
                else
                {
                    // The timer runs on every frame without a stick step, including while the
                    // stick is centred. It is not restarted when a step is taken, so the wait
                    // after a step is whatever remains of the current 0.5 s cycle.
                    justChangedSelectionTimer -= (float)gameTime.ElapsedGameTime.Milliseconds / 1000;
                    if (justChangedSelectionTimer < 0f)
                    {
                        justChangedSelectionTimer = justChangedSelectionTimerValue;
                        justChangedSelection = false;
                    }
                }
            }
            
            
            // Saved last, so next frame's release checks compare against this frame.
            prevKBS = currKBS;
            prevGPS = currGPS;
        }



        //draws the thumb-nail image scale
        public void Draw(GameTime gameTime)
        {
            // startCount is the absolute index of the image in the page's first slot. It advances
            // once per slot, including empty ones.
            int startCount = currPage * numImagePerPage;//tells which image it will start drawing
            //image coordinates
            int xOffset = 35;
            int yOffset = 50;
            int xSpacer = 70;
            int ySpacer = 50;
            //image width and height
            int xImageSize = 250;
            int yImageSize = 170;
            //draw image to the screen when it is loaded
            if (isContentLoaded)
            {
                Game1.spriteBatch.Begin();
                //if we are in thumbnail mode, load all the images it possibly can.
                if (inThumbNailMode)
                {
                    //draw image in thumb-nail mode
                    for (int j = 0; j < numImagePerColumn; j++)
                    {
                        for (int i = 0; i < numImagePerRow; i++)
                        {
                            // On the final page the slots beyond image 25 are left blank.
                            if (startCount < imageList.Length)
                            {
                                if (isImageUnlocked[startCount])
                                {
                                    // Slot position is x = 35 + i * (250 + 70), y = 50 + j * (170
                                    // + 50). The bottom-right slot (i = 3, j = 2) starts at (995,
                                    // 490), and its caption sits just below the image, at y = 662.
                                    Game1.spriteBatch.Draw(textureList[startCount], new Rectangle(xOffset + i * xImageSize + i * xSpacer,
                                                                                                  yOffset + j * yImageSize + j * ySpacer,
                                                                                                  xImageSize,
                                                                                                  yImageSize), Color.White);
                                }
                                else
                                {
                                    Game1.spriteBatch.Draw(lockedImage, new Rectangle(xOffset + i * xImageSize + i * xSpacer,
                                                                                                  yOffset + j * yImageSize + j * ySpacer,
                                                                                                  xImageSize,
                                                                                                  yImageSize), Color.White);
                                }

                                //if this is the selected image, draw the selected mask
                                if (currSelectedImage == startCount % numImagePerPage)
                                {
                                    //draw the selected mask on top
                                    Game1.spriteBatch.Draw(selectedMask, new Rectangle(xOffset + i * xImageSize + i * xSpacer-5,
                                                                                            yOffset + j * yImageSize + j * ySpacer-5,
                                                                                              xImageSize+10,
                                                                                              yImageSize+10), Color.White);
                                }

                                //draw description
                                Game1.spriteBatch.DrawString(Game1.spriteFont, imgDescription[startCount],
                                           new Vector2(xOffset + i * xImageSize + i * xSpacer +5, yOffset + (j + 1) * yImageSize + j * ySpacer + 2),
                                            Color.White, 0f, Vector2.Zero, .7f, SpriteEffects.None, 0f);
                            }

                            // Because this advances for every slot, startCount % numImagePerPage
                            // in the mask check is the slot number on the page. That is the same
                            // scale as currSelectedImage.
                            startCount++;
                        }
                    }

                    //draw the page number
                    Vector2 pageNumberPosition = new Vector2(594, 700);
                    // The page number is shown 1-based.
                    Game1.spriteBatch.DrawString(Game1.spriteFont, "Page: " + (currPage+1) + "/" + numPages,
                                               pageNumberPosition,
                                                Color.White, 0f, Vector2.Zero, .7f, SpriteEffects.None, 0f);
                    Game1.spriteBatch.DrawString(Game1.spriteFont, "NEXT PAGE >> [RB]",
                                              new Vector2(pageNumberPosition.X + 400, pageNumberPosition.Y - 20),
                                                Color.Yellow, 0f, Vector2.Zero, .7f, SpriteEffects.None, 0f);

                    Game1.spriteBatch.DrawString(Game1.spriteFont, " [LB] << PREV PAGE ",
                                              new Vector2(pageNumberPosition.X - 450, pageNumberPosition.Y - 20),
                                                Color.Yellow, 0f, Vector2.Zero, .7f, SpriteEffects.None, 0f);
                }
                else//we are looking at one single image, this is when we are in magnification mode
                {
                    // This view can only be reached after the lock check on A, so the full-window
                    // draw does not check the lock again.
                    int selectedImageIndex = currSelectedImage + (currPage * numImagePerPage);
                    
                    //draw the full version of the image
                        Game1.spriteBatch.Draw(textureList[selectedImageIndex], new Rectangle(0,
                                                                                      0,
                                                                                      Game1.w_width,
                                                                                      Game1.w_height), Color.White);
                }
             
                Game1.spriteBatch.End();
            }
            
            // 3D render state is restored after the SpriteBatch pass. This runs even when the
            // content is not loaded and nothing was drawn.
            Game1.resetRenderstateFor3D();
        }
    }
}
