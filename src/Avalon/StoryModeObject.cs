/*
 * Runs a story gallery of 39 images, grouped as journal, white book, black book and titles
 * entries, shown either as a 4x3 thumbnail grid over four pages or as one image full screen.
 * myLoadContent loads every texture and copies the saved unlock flags from Game1.currGameSetting,
 * and Draw shows nothing until it has run. Each Update first checks Game1.pc statistics against
 * unlock thresholds, then reads the keyboard and the gamepad of Game1.controllingPlayer, acting
 * mostly on button releases found by comparing with the previous frame. Leaving from the grid
 * unloads all gallery content before a new TitleScreen is added.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avalon
{
    public class StoryModeObject
    {
        public enum ViewMode
        {
            _MAIN_MENU,
            _JOURNAL,
            _WHITE_BOOK,
            _BLACK_BOOK
        };
        /// <summary>
        /// A page holds 4 x 3 = 12 images. currSelectedImage is a slot from 0 to 11 within the
        /// current page, and the image index is slot + currPage * 12.
        /// </summary>
        public const int numImagePerRow = 4;
        public const int numImagePerColumn = 3;
        public const int numImagePerPage = (numImagePerRow * numImagePerColumn);
        /// <summary>
        /// inThumbNailMode switches between the grid and full-screen view. justInFromTitleScreen
        /// makes the next A release after construction or storyModeReset do nothing but clear
        /// itself.
        /// </summary>
        bool inThumbNailMode = true;
        bool justInFromTitleScreen = true;


        /// <summary>
        /// Thumbstick repeat lock: after the stick moves the selection, justChangedSelection blocks
        /// further stick moves until justChangedSelectionTimer, counted down in Update, drops below
        /// zero and is refilled to 0.5 s.
        /// </summary>
        const float justChangedSelectionTimerValue = 0.5f;
        float justChangedSelectionTimer = justChangedSelectionTimerValue;
        bool justChangedSelection;


        /// <summary>
        /// Buttons mostly act on release, detected as down in prevGPS and up in currGPS, so the
        /// previous state must be stored at the end of every Update.
        /// </summary>
        public GamePadState currGPS;
        public KeyboardState currKBS;
        public GamePadState prevGPS;
        public KeyboardState prevKBS;

        /// <summary>
        /// numImages and numPages are fixed in the constructor from imageList; currPage stays
        /// within 0..numPages-1.
        /// </summary>
        public int numImages;
        public int numPages;
        public int currPage;
        public int currSelectedImage;


        Game gm;

        /// <summary>
        /// Holds the last unlock sound started by unlockImage.
        /// </summary>
        public Cue cue;

        /// <summary>
        /// imageList, isImageUnlocked and imgDescription are parallel arrays of 39 entries indexed
        /// by image number, and textureList is filled in the same order, so an added image needs an
        /// entry in all three.
        /// </summary>
        public string[] imageList = {  "StoryModeArt\\JournalEntry\\Journal0", //0
                                       "StoryModeArt\\JournalEntry\\Journal1", //1
                                       "StoryModeArt\\JournalEntry\\Journal2", //2
                                       "StoryModeArt\\JournalEntry\\Journal3", //3
                                       "StoryModeArt\\JournalEntry\\Journal4", //4
                                       "StoryModeArt\\JournalEntry\\Journal5", //5
                                       "StoryModeArt\\JournalEntry\\Journal6", //6
                                       "StoryModeArt\\JournalEntry\\Journal7", //7
                                       "StoryModeArt\\JournalEntry\\Journal8", //8
                                       "StoryModeArt\\JournalEntry\\Journal9", //9
                                       "StoryModeArt\\JournalEntry\\Journal10", //10
                                       "StoryModeArt\\JournalEntry\\Journal11", //11
                                       "StoryModeArt\\JournalEntry\\Journal12", //12

                                       "StoryModeArt\\JournalEntry\\Journal13", //13
                                       "StoryModeArt\\JournalEntry\\Journal14", //14
                                       "StoryModeArt\\JournalEntry\\Journal15", //15
                                       "StoryModeArt\\JournalEntry\\Journal16", //16
                                       "StoryModeArt\\JournalEntry\\Journal17", //17
                                       "StoryModeArt\\JournalEntry\\Journal18", //18

                                       "StoryModeArt\\WhiteBook\\WhiteBook0",  //19
                                       "StoryModeArt\\WhiteBook\\WhiteBook1", //20
                                       "StoryModeArt\\WhiteBook\\WhiteBook2", //21
                                       "StoryModeArt\\WhiteBook\\WhiteBook3", //22
                                       "StoryModeArt\\WhiteBook\\WhiteBook4", //23
                                       "StoryModeArt\\WhiteBook\\WhiteBook5", //24
                                       "StoryModeArt\\WhiteBook\\WhiteBook6", //25
                                       "StoryModeArt\\WhiteBook\\WhiteBook7", //26
                                       "StoryModeArt\\WhiteBook\\WhiteBook8", //27

                                       "StoryModeArt\\BlackBook\\BlackBook0", //28

                                       "StoryModeArt\\BlackBook\\BlackBook1", //29
                                       "StoryModeArt\\BlackBook\\BlackBook2", //30
                                       "StoryModeArt\\BlackBook\\BlackBook3", //31
                                       "StoryModeArt\\BlackBook\\BlackBook4", //32
                                       "StoryModeArt\\BlackBook\\BlackBook5", //33
                                       "StoryModeArt\\BlackBook\\BlackBook6", //34
                                       "StoryModeArt\\BlackBook\\BlackBook7", //35
                                       "StoryModeArt\\BlackBook\\BlackBook8", //36
                                       "StoryModeArt\\BlackBook\\BlackBook9", //37
                                       "StoryModeArt\\BlackBook\\BlackBook10" //38

                                       };
        /// <summary>
        /// Allocated by myLoadContent with one slot per image and emptied again by myUnloadContent.
        /// </summary>
        public Texture2D[] textureList;

        public Texture2D selectedMask;
        public Texture2D lockedImage;
        /// <summary>
        /// Draw checks this before drawing any gallery content.
        /// </summary>
        public bool isContentLoaded;
        /// <summary>
        /// These defaults hold only until LoadUnlockStatus overwrites every entry from the saved
        /// settings. checkUnlockStatus never unlocks 0, 19, 28 or 38, so those four depend on these
        /// values or the saved ones.
        /// </summary>
        public bool[] isImageUnlocked = {   true, //0
                                            false,  //1
                                            false, //2
                                            false, //3
                                            false, //4
                                            false, //5
                                            false, //6
                                            false, //7
                                            false, //8
                                            false, //9
                                            false, //10
                                            false, //11
                                            false, //12

                                            false, //13
                                            false,  //14
                                            false, //15
                                            false, //16
                                            false, //17
                                            false, //18

                                            true, //19
                                            false,  //20
                                            false, //21
                                            false, //22
                                            false, //23
                                            false,  //24
                                            false,  //25
                                            false, //26
                                            false, //27

                                            true, //28

                                            false, //29
                                            false,  //30
                                            false, //31
                                            false, //32
                                            false, //33
                                            false,  //34
                                            false,  //35
                                            false, //36
                                            false, //37
                                            true  //38
                                           }; //Make this 38 so that the "Titles" index at the last image will be always unlocked
        /// <summary>
        /// Used as the caption under each thumbnail and inside the unlock message, in the same
        /// index order as imageList.
        /// </summary>
        public string[] imgDescription = {  "Journal 00: Index", //0
                                            "Journal 01: Arthur's Dream",  //1
                                            "Journal 02: Sword in the Stone", //2
                                            "Journal 03: The Dark Ages", //3
                                            "Journal 04: Demons", //4
                                            "Journal 05: Song of Tallesin", //5
                                            "Journal 06: City of the Legion", //6
                                            "Journal 07: Excalibur", //7
                                            "Journal 08: Sir Kay", //8
                                            "Journal 09: Knights of the Round",  //9
                                            "Journal 10: The Knife of Severance",  //10
                                            "Journal 11: Demons II", //11

                                            "Journal 12: The Questing Beast", //12
                                            "Journal 13: Prydwen", //13
                                            "Journal 14: The Coronation", //14
                                            "Journal 15: The Holy Grail", //15
                                            "Journal 16: Victory at Badon Hill", //16
                                            "Journal 17: Strife at Camlann", //17
                                            "Journal 18: Avalon", //18

                                            "White Book 00: White Book Index", //19
                                            "White Book 01: Sir Kay I", //20
                                            "White Book 02: Sir Lancelot I", //21
                                            "White Book 03: Lady Guinevere I",  //22
                                            "White Book 04: Master Merlin I",  //23
                                            "White Book 05: Sir Kay II",  //24
                                            "White Book 06: Sir Lancelot II", //25
                                            "White Book 07: Lady Guinevere II", //26
                                            "White Book 08: Master Merlin II", //27

                                            "Black Book 00: Index", //28

                                            "Black Book 01: Ambivalence",  //29
                                            "Black Book 02: Anger",  //30
                                            "Black Book 03: Fear", //31
                                            "Black Book 04: Despair", //32
                                            "Black Book 05: Anxiety", //33
                                            "Black Book 06: Doubt", //34
                                            "Black Book 07: Apathy", //35
                                            "Black Book 08: Denial", //36
                                            "Black Book 09: Rage", //37

                                            "Titles Index " //Make this "Titles Index" for titles selection

                                        };

        public StoryModeObject(Game game)
        {
            gm = game;
            numImages = imageList.Length;
            // With 39 images and 12 per page, numPages = ceil(39 / 12) = ceil(3.25) = 4, and the
            // last page holds only images 36, 37 and 38.
            numPages = (int)Math.Ceiling((double)numImages / (double)numImagePerPage);
        }

        ~StoryModeObject()
        {
        }

        public void LoadContent(Game game)
        {
        }


        public void myLoadContent()
        {
            // Every texture is loaded up front through Game1.galleryStoryCM, so neither the grid
            // nor the full view loads anything on demand.
            textureList = new Texture2D[numImages];
            for (int i = 0; i < numImages; i++)
            {
                textureList[i] = Game1.galleryStoryCM.Load<Texture2D>(imageList[i]);
            }

            selectedMask = Game1.galleryStoryCM.Load<Texture2D>("StoryModeArt\\galleryModeSelectedMask");
            lockedImage = Game1.galleryStoryCM.Load<Texture2D>("StoryModeArt\\locked");

            //Load the unlock status from game setting XML
            LoadUnlockStatus();

            // Set last, so Draw only starts once all textures, the mask, the locked image and the
            // unlock flags are in place.
            isContentLoaded = true;

        }

        /// <summary>
        /// Copies flag by flag for the length of isImageUnlocked, so storyModeImageUnlockStatus
        /// must hold at least 39 entries.
        /// </summary>
        public void LoadUnlockStatus()
        {
            for (int i = 0; i < isImageUnlocked.Length; i++)
                isImageUnlocked[i] = Game1.currGameSetting.storyModeImageUnlockStatus[i];
        }

        /// <summary>
        /// Each texture is disposed and its slot nulled before Game1.galleryStoryCM.Unload.
        /// Clearing isContentLoaded stops Draw from touching the released textures until
        /// myLoadContent runs again.
        /// </summary>
        public void myUnloadContent()
        {
            for (int i = 0; i < numImages; i++)
            {
                textureList[i].Dispose();
                textureList[i] = null;
            }

            Game1.galleryStoryCM.Unload();

            isContentLoaded = false;

            // Forces a full garbage collection right after the gallery content is released.
            GC.Collect();

        }

        //Check the unlock status and unlock those which meet the criteria
        //So I did not put in in the image description table
        public void checkUnlockStatus()
        {
            //Story mode journal images
            if (Game1.pc.currScore > 1000000) //1M score
            {
                // Runs on every Update. Each test compares a Game1.pc total with a fixed threshold
                // and calls unlockImage, which ignores images already unlocked, so a met condition
                // is announced only once. Score tests are strictly greater: a score of exactly
                // 1,000,000 does not unlock image 1.
                unlockImage(1);
            }

            // Sword and sword-shot kills are summed, so 300 in any mix unlocks image 2.
            if ((Game1.pc.totalEnemyKilledBySword + Game1.pc.totalEnemyKilledBySwordShot) >= 300) //300 demons by sword (sword attack + sword slot)
            {
                unlockImage(2);
            }

            // Strictly more than 900 is needed, so exactly 900 does not unlock image 3; the kill
            // counts use at-or-above tests.
            if (Game1.pc.totalPlaytime > 900f) //15 mins playtime
            {
                unlockImage(3);
            }

            if (Game1.pc.totalEnemyKilled >= 999) //999 demons finished (according to player)
            {
                unlockImage(4);
            }

            // Image 5 needs the multiplier at exactly 10, while images 9 and 17 accept any value
            // at or above their threshold. Each of these also requires the matching
            // Game1.gametype.
            if (Game1.pc.multiplier == 10 && Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL) //Get x10 multiplier in normal mode
            {
                unlockImage(5);
            }

            if (Game1.pc.totalEnemyKilled >= 1999) //1999 demon finished
            {
                unlockImage(6);
            }

            if (Game1.pc.totalEnemyKilledBySwordShot >= 99) //99 demons killed by sword shot
            {
                unlockImage(7);
            }
            if (Game1.pc.highestContinuousTimeInDefenceMode >= 300f) //5 mins in defense mode
            {
                unlockImage(8);
            }

            if (Game1.pc.multiplier >= 15 && Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE) //Get x15 multiplier in middle mode
            {
                unlockImage(9);
            }

            if (Game1.pc.highestContinuousTimeInAttackMode >= 300f) //5 mins in attack mode
            {
                unlockImage(10);
            }

            if (Game1.pc.totalEnemyKilledByWeakness >= 999) //999 demons killed by weakness
            {
                unlockImage(11);
            }

            // Score thresholds rise with the mode: 2M in normal, 10M in middle and 20M in hard,
            // each counted only while that mode is the current Game1.gametype.
            if (Game1.pc.currScore > 2000000 && Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL) //2M normal score
            {
                unlockImage(12);
            }

            if (Game1.pc.currScore > 10000000 && Game1.gametype == _GAMETYPE_.GAME_MODE_MIDDLE) //10M score
            {
                unlockImage(13);
            }

            if (Game1.pc.totalCrystalCollected >= 1500) //Collected 1500 crystals
            {
                unlockImage(14);
            }

            // The eight knight special totals are summed, so 999 kills spread over any mix of
            // knights and modes is enough.
            if (Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial
                + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial
                + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial
                + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial + Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial >= 999) //Killed 999 demons using different knight specials
            {
                unlockImage(15);
            }

            if (Game1.pc.currScore > 20000000 && Game1.gametype == _GAMETYPE_.GAME_MODE_HARD) //20M score
            {
                unlockImage(16);
            }


            if (Game1.pc.multiplier >= 21 && Game1.gametype == _GAMETYPE_.GAME_MODE_HARD) //Get x21 multiplier in hard mode
            {
                unlockImage(17);
            }

            // Image 18 needs images 0 through 17 all set. Because the checks above run first in
            // the same call, unlocking 17 can unlock 18 on the same frame.
            if (isImageUnlocked[0] && isImageUnlocked[1] && isImageUnlocked[2] && isImageUnlocked[3] && isImageUnlocked[4] && isImageUnlocked[5]
                && isImageUnlocked[6] && isImageUnlocked[7] && isImageUnlocked[8] && isImageUnlocked[9] && isImageUnlocked[10] && isImageUnlocked[11]
                && isImageUnlocked[12] && isImageUnlocked[13] && isImageUnlocked[14] && isImageUnlocked[15] && isImageUnlocked[16] && isImageUnlocked[17]) //All journal pages
            {
                unlockImage(18);
            }

            //WhiteBook images (character story)

            //Kay
            //1000 kill when Kay attack mode
            if (Game1.pc.totalEnemyKilledByKayKnightAttackMode + Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial >= 1000)
            {
                // White book entries 20 to 23 each count one knight's attack-mode kills plus
                // attack-mode special kills; entries 24 to 27 do the same for defense mode.
                unlockImage(20);
            }

            //Lancelot
            //1000 kill when Lancelot attack mode
            if (Game1.pc.totalEnemyKilledByLancelotKnightAttackMode + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial >= 1000)
            {
                unlockImage(21);
            }

            //Guinevere
            //1000 kill when Guinevere attack mode
            if (Game1.pc.totalEnemyKilledByGuinevereKnightAttackMode + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial >= 1000)
            {
                unlockImage(22);
            }

            //Merlin
            //1000 kill when Merlin attack mode
            if (Game1.pc.totalEnemyKilledByMerlinKnightAttackMode + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial >= 1000)
            {
                unlockImage(23);
            }

            //Kay
            //1000 kill when Kay defense mode
            if (Game1.pc.totalEnemyKilledByKayKnightDefenseMode + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial >= 1000)
            {
                unlockImage(24);
            }

            //Lancelot
            //1000 kill when Lancelot defense mode
            if (Game1.pc.totalEnemyKilledByLancelotKnightDefenseMode + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial >= 1000)
            {
                unlockImage(25);
            }

            //Guinevere
            //1000 kill when Guinevere defense mode
            if (Game1.pc.totalEnemyKilledByGuinevereKnightDefenseMode + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial >= 1000)
            {
                unlockImage(26);
            }

            //Merlin
            //1000 kill when Merlin defense mode
            if (Game1.pc.totalEnemyKilledByMerlinKnightDefenseMode + Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial >= 1000)
            {
                unlockImage(27);
            }

            //EMPTINESS
            //BlackBook images
            if (Game1.pc.numAmbivalenceKilledByWeakness >= 200) //200 Ambivalence killed by weakness
            {
                // Black book entries 29 to 36 each count weakness kills of one enemy type, while
                // 37 counts numRageKilled with no weakness requirement.
                unlockImage(29);
            }

            if (Game1.pc.numAngerKilledByWeakness >= 300) //300 Anger killed by weakness
            {
                unlockImage(30);
            }

            if (Game1.pc.numFearKilledByWeakness >= 300) //300 Fear killed by weakness
            {
                unlockImage(31);
            }

            if (Game1.pc.numDespairKilledByWeakness >= 50) //50 Despair killed by weakness
            {
                unlockImage(32);
            }

            if (Game1.pc.numAnxietyKilledByWeakness >= 100) //100 Anxiety killed by weakness
            {
                unlockImage(33);
            }

            if (Game1.pc.numDoubtKilledByWeakness >= 100) //100 Doubt killed by weakness
            {
                unlockImage(34);
            }

            if (Game1.pc.numApathyKilledByWeakness >= 50) //50 Apathy killed by weakness
            {
                unlockImage(35);
            }

            if (Game1.pc.numDenialKilledByWeakness >= 20) //20 Denial killed by weakness
            {
                unlockImage(36);
            }

            if (Game1.pc.numRageKilled >= 5) //5 Rage killed
            {
                unlockImage(37);
            }
        }

        /// <summary>
        /// Does nothing for an image already unlocked. Otherwise it sets the flag here and in
        /// Game1.currGameSetting, raises the notification and plays the achiUnlock cue. For i = 7
        /// the message reads "Reward: Journal 07: Excalibur, unlocked!".
        /// </summary>
        private void unlockImage(int i)
        {
            if (isImageUnlocked[i] == false)
            {
                isImageUnlocked[i] = true;
                Game1.currGameSetting.storyModeImageUnlockStatus[i] = true; //for xml saving
                Game1.imageUnlockNotificationMessage = "Reward: " + imgDescription[i] + ", unlocked!";
                Game1.displayNotiMessage = true;
                cue = AudioManager.GetCue("achiUnlock");
                cue.Play();
            }
        }

        #region standard menu item update and render

        /// <summary>
        /// Leaves isContentLoaded and the unlock flags untouched, so content still has to be loaded
        /// separately with myLoadContent.
        /// </summary>
        public void storyModeReset()
        {

            // Reset story mode every time user goes in
            currPage = 0;
            currSelectedImage = 0;

            // Reset display mode
            inThumbNailMode = true;
            justInFromTitleScreen = true;
        }

       

        /// <summary>
        /// The order of steps matters. Unlock checks come first, then exit and back, then A, then
        /// grid navigation. The current input becomes the previous input only at the end, so next
        /// frame's release tests compare against this frame.
        /// </summary>
        public void Update(GameTime gameTime, Game game)
        {
            currKBS = Keyboard.GetState();
            currGPS = GamePad.GetState(Game1.controllingPlayer);

            checkUnlockStatus(); // Check if achievement has been met, then unlock the image

            // Escape exits the whole game at once, without unloading the gallery.
            if (currKBS.IsKeyDown(Keys.Escape))
            {
                game.Exit();
            }


            //Leave the full view or go back to the title screen
            if ((prevGPS.IsButtonDown(Buttons.Start) == true && currGPS.IsButtonUp(Buttons.Start) == true)
                || currGPS.IsButtonDown(Buttons.B) == true)
            {
                // Start acts on release, but B acts whenever it is held down. From the grid,
                // gallery content and Game1.titleCM are unloaded, Game1.gametype is set to
                // GAME_MODE_HARD, and a new TitleScreen with removeSMO set is added to
                // Game1.screenManager. From full view it only returns to the grid.
                if (inThumbNailMode)
                {
                    myUnloadContent();
                    Game1.titleCM.Unload();

                    TitleScreen smTitleScreen = new Avalon.TitleScreen();
                    smTitleScreen.removeSMO = true;
                    Game1.gametype = _GAMETYPE_.GAME_MODE_HARD;
                    Game1.screenManager.AddScreen(smTitleScreen); // Move to title screen
                    

                }
                else
                {
                    //Back to thumbnail mode
                    inThumbNailMode = true;

                }
            }

            if (currGPS.IsButtonUp(Buttons.A) == true && prevGPS.IsButtonDown(Buttons.A) == true)
            {
                if (justInFromTitleScreen == true)
                {
                    justInFromTitleScreen = false;
                }
                else
                {
                    // Example: page 2, slot 5 gives image 5 + 2 * 12 = 29. A locked image keeps
                    // the grid view.
                    int i = currSelectedImage + (currPage * numImagePerPage);
                    if (isImageUnlocked[i] == true)
                    {
                        inThumbNailMode = false;
                    }
                    
                }
                
            }

            // Grid navigation only runs in thumbnail view, so in full view the selection cannot
            // change.
            if (inThumbNailMode == true)
            {
                //Go to prev page
                if (currGPS.IsButtonUp(Buttons.LeftShoulder) == true && prevGPS.IsButtonDown(Buttons.LeftShoulder) == true)
                {
                    // Page changes clamp to 0..numPages-1 (0..3 here) and reset the selection to
                    // slot 0, so a page change never leaves the slot pointing past a short last
                    // page.
                    currPage--;
                    if (currPage < 0) { currPage = 0; }
                    currSelectedImage = 0;
                    
                }

                //Go to next page
                if (currGPS.IsButtonUp(Buttons.RightShoulder) == true && prevGPS.IsButtonDown(Buttons.RightShoulder) == true)
                {
                    currPage++;
                    if (currPage >= numPages) { currPage = numPages - 1; }
                    currSelectedImage = 0;
                }

                //Left arrow key
                if (prevGPS.IsButtonDown(Buttons.DPadLeft) == true && currGPS.IsButtonUp(Buttons.DPadLeft) == true)
                {
                    // Left moves one slot back in page order, so from the first slot of a row it
                    // lands on the last slot of the row above. Slot 0 is the floor.
                    currSelectedImage--;
                    if (currSelectedImage < 0) { currSelectedImage = 0; }
                }

                //Right arrow key
                if (prevGPS.IsButtonDown(Buttons.DPadRight) == true && currGPS.IsButtonUp(Buttons.DPadRight) == true)
                {
                    currSelectedImage++;
                    // Slots on this page are min(39 - currPage * 12, 12): 12 on pages 0 to 2 and 3
                    // on page 3. On the last page, Right therefore stops at slot 2.
                    int numImageLeftInPage = numImages - (currPage * numImagePerPage);
                    if (numImageLeftInPage > numImagePerPage)
                    {
                        numImageLeftInPage = numImagePerPage;
                    }
                    if (currSelectedImage >= numImageLeftInPage - 1)
                    {
                        currSelectedImage = numImageLeftInPage - 1;
                    }
                }

                //Up arrow key
                if (prevGPS.IsButtonDown(Buttons.DPadUp) == true && currGPS.IsButtonUp(Buttons.DPadUp) == true)
                {
                    // Up subtracts 4, and in the top row it adds the 4 back, leaving the slot
                    // unchanged. From slot 6 it goes to 2.
                    currSelectedImage = currSelectedImage - numImagePerRow;
                    if (currSelectedImage < 0) { currSelectedImage += numImagePerRow; }
                }

                //Down arrow key
                if (prevGPS.IsButtonDown(Buttons.DPadDown) == true && currGPS.IsButtonUp(Buttons.DPadDown) == true)
                {
                    // Down clamps to the last slot instead of staying put. On a full page, slot 9
                    // becomes 13 and is pulled back to 11; on the last page, slot 1 becomes 5 and
                    // is pulled back to 2.
                    currSelectedImage = currSelectedImage + numImagePerRow;
                    int numImageLeftInPage = numImages - (currPage * numImagePerPage);
                    if (numImageLeftInPage > numImagePerPage)
                    {
                        numImageLeftInPage = numImagePerPage;
                    }
                    if (currSelectedImage >= numImageLeftInPage - 1)
                    {
                        currSelectedImage = numImageLeftInPage - 1;
                    }
                }

                //Left Joystick Direction bar
                Vector2 trimmedLeft = new Vector2(currGPS.ThumbSticks.Left.X, currGPS.ThumbSticks.Left.Y);


                float lLength = trimmedLeft.Length();

                // The stick moves the selection only when its tilt length exceeds 0.15 and the
                // repeat lock is clear. Every other frame falls to the else branch, which runs the
                // lock countdown.
                if (!justChangedSelection && lLength > 0.15f)
                {
                    // The lock is set before the direction is worked out, so even a move that the
                    // clamps turn into no change starts the lock.
                    justChangedSelection = true;
                    trimmedLeft.Normalize();
                    float s;
                    // After normalizing, the dot product with (0, 1) is the stick's Y, and Acos
                    // turns it into the angle from straight up in degrees, 0 to 180. Full up gives
                    // 0, full right or left gives 90, and full down gives 180.
                    float dotProduct = Vector2.Dot(trimmedLeft, new Vector2(0, 1));
                    float theta = 180f * (float)Math.Acos(dotProduct) / MathHelper.Pi;

                    // Below 45 degrees counts as up; 45 to under 135 counts as sideways, with the
                    // sign of X choosing right or left; 135 to 180 counts as down. Each case
                    // repeats the D-pad clamping.
                    s = theta;

                    // Calculate Angle
                    if (0 <= s && s < 45)
                    {
                        //Up
                        currSelectedImage = currSelectedImage - numImagePerRow;
                        if (currSelectedImage < 0) { currSelectedImage += numImagePerRow; }
                    }
                    else if (45 <= s && s < 135)
                    {
                        if (trimmedLeft.X > 0)
                        {
                            //Right
                            currSelectedImage++;
                            int numImageLeftInPage = numImages - (currPage * numImagePerPage);
                            if (numImageLeftInPage > numImagePerPage)
                            {
                                numImageLeftInPage = numImagePerPage;
                            }
                            if (currSelectedImage >= numImageLeftInPage - 1)
                            {
                                currSelectedImage = numImageLeftInPage - 1;
                            }
                        }
                        else
                        {
                            //Left
                            currSelectedImage--;
                            if (currSelectedImage < 0) { currSelectedImage = 0; }
                        }
                    }
                    else if (135 <= s && s <= 180)
                    {
                        //Down
                        currSelectedImage = currSelectedImage + numImagePerRow;
                        int numImageLeftInPage = numImages - (currPage * numImagePerPage);
                        if (numImageLeftInPage > numImagePerPage)
                        {
                            numImageLeftInPage = numImagePerPage;
                        }
                        if (currSelectedImage >= numImageLeftInPage - 1)
                        {
                            currSelectedImage = numImageLeftInPage - 1;
                        }
                    }

                }

                else
                {
                    // ElapsedGameTime.Milliseconds is the millisecond part of the frame time, so a
                    // 16.7 ms frame subtracts 0.016, and the 32nd such frame takes the timer from
                    // 0.5 below zero.
                    justChangedSelectionTimer = justChangedSelectionTimer - ((float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f);
                    if (justChangedSelectionTimer < 0)
                    {
                        justChangedSelectionTimer = justChangedSelectionTimerValue;
                        justChangedSelection = false;
                    }
                }
            }

            prevKBS = currKBS;
            prevGPS = currGPS;
        }

        /// <summary>
        /// When content isn't loaded, it draws nothing but still resets the render state. Otherwise
        /// it draws either the current grid page or the selected image stretched over the
        /// Game1.w_width by Game1.w_height window.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            int currImage = currPage * numImagePerPage;

            // Cell origin is (35 + x * 320, 50 + y * 220): 250x170 images with 70 and 50 pixel
            // gaps, so the bottom-right cell (x 3, y 2) starts at (995, 490).
            int sx = 35;
            int sy = 50;

            int gapx = 70;
            int gapy = 50;

            int width = 250;
            int height = 170;

            if (isContentLoaded == true)
            {
                Game1.spriteBatch.Begin();

                if (inThumbNailMode == true)
                {
                    for (int y = 0; y < numImagePerColumn; y++)
                    {
                        for (int x = 0; x < numImagePerRow; x++)
                        {
                            // currImage starts at the page's first index and steps once per cell,
                            // even past the end. On the last page only the first 3 cells, images
                            // 36 to 38, are drawn and the rest stay empty.
                            if (currImage < imageList.Length)
                            {
                                if (isImageUnlocked[currImage] == true)
                                {
                                    Game1.spriteBatch.Draw(textureList[(currImage)], new Rectangle((sx) + (x * width) + (x * gapx), (sy) + (y * height) + (y * gapy), width, height), Color.White);
                                }
                                else
                                {
                                    Game1.spriteBatch.Draw(lockedImage, new Rectangle((sx) + (x * width) + (x * gapx), (sy) + (y * height) + (y * gapy), width, height), Color.White);
                                }

                                // currImage % 12 gives the cell's slot on the page to match
                                // against currSelectedImage. The mask is drawn 5 pixels larger on
                                // every side of the thumbnail.
                                if (currSelectedImage == (currImage % numImagePerPage))
                                {
                                    Game1.spriteBatch.Draw(selectedMask, new Rectangle((sx) + (x * width) + (x * gapx) - 5, (sy) + (y * height) + (y * gapy) - 5, width + 10, height + 10), Color.White);
                                }

                                // The caption sits 2 pixels under the image's bottom edge and 5 in
                                // from its left, at 0.7 scale; for the top-left cell that is (40,
                                // 222).
                                Game1.spriteBatch.DrawString(Game1.spriteFont, imgDescription[currImage],
                                    new Vector2((sx) + (x * width) + (x * gapx)+5, (sy) + ((y + 1) * height) + (y * gapy)+2),
                                    Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                                
                            }
                            currImage++;
                        }
                    }

                    //Draw other information like page number
                    Vector2 stringPos = new Vector2(594, 700);

                    // The page number is shown one-based, for example "Page: 1/4" on the first
                    // page. The RB and LB hints sit 20 pixels above it, at x 994 and 144.
                    Game1.spriteBatch.DrawString(Game1.spriteFont, "Page: " + (currPage + 1) + "/" + numPages,
                        stringPos, Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);

                    
                    
                    Game1.spriteBatch.DrawString(Game1.spriteFont, "NEXT PAGE >> [RB]" ,
                        new Vector2(stringPos.X + 400, stringPos.Y - 20), Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);

                    Game1.spriteBatch.DrawString(Game1.spriteFont, " [LB] << PREV PAGE ",
                        new Vector2(stringPos.X - 450, stringPos.Y - 20), Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                    
                }
                else
                {
                    // Rebuilds the image index from page and slot the same way Update does; Update
                    // only switches to this view for an unlocked image.
                    int currSelectionImageID = currSelectedImage + (currPage * numImagePerPage);

                    // The image is stretched to the window size without keeping its aspect ratio.
                    Game1.spriteBatch.Draw(textureList[currSelectionImageID],
                        new Rectangle(0,0, Game1.w_width, Game1.w_height), Color.White);
                }
                Game1.spriteBatch.End();
            }
            // Game1.resetRenderstateFor3D runs on every call, after the sprite batch has ended,
            // whether content is loaded or not.
            Game1.resetRenderstateFor3D();
        }

        #endregion
    }


}
