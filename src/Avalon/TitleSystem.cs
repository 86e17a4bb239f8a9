/*
 * Awards named titles when counters on Game1.pc, Game1.comboMgr and its own collection counters
 * cross thresholds, and shows recently earned titles along the bottom of the screen. Each frame
 * Update checks every rule; an award calls TitleObject.titleAchieved, which adds score scaled by
 * getNumUniqueTitleReceived, and queues the title in drawingTitles. Queued titles show for 2000 ms
 * before Update drops them, and Draw lays out at most three. Other code feeds the counters through
 * collectedHealth, collectedCrystal and HitByEnemy, and initialise resets everything for a new
 * run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;


namespace Avalon {
    public class TitleSystem : DrawableGameComponent {

        /// <summary>
        /// Indexed by TITLE_SYSTEM values; every slot below NUMTITLETYPE must be filled, since the
        /// constructor and the loops dereference each entry.
        /// </summary>
        TitleObject[] titles = new TitleObject[(int)TITLE_SYSTEM.NUMTITLETYPE];
        Texture2D[] titleImage = new Texture2D[(int)TITLE_SYSTEM.NUMTITLETYPE];

        /// <summary>
        /// Thresholds: kill counts, combo lengths, item counts and durations in milliseconds.
        /// </summary>
        private const int constEnemy1 = 100;
        private const int constEnemy2 = 300;
        private const int constEnemy3 = 1000;
        private const int constEnemy4 = 1999;
        private const int constCombo1 = 50;
	    private const int constCombo2 = 100;
        private const int constCombo3 = 200;
        private const int constTime30Sec = 30000;
        private const int constTime120Sec = 120000;
        /// <summary>
        /// Milliseconds a newly earned title stays on screen.
        /// </summary>
        private const int titleDisplayTime = 2000;
        private const int constResourceCollected = 500;
        private const int constSpecialCollected = 9;

        /// <summary>
        /// Counters fed by collectedHealth, collectedCrystal and HitByEnemy, plus the per-frame
        /// low-health timer.
        /// </summary>
        private int healthCollected;
        private int crystalCollected;
        private int timerNotHit;
        private int timerLowHP;
        
        private Vector2 imageDimension = new Vector2(180 , 120);
        List<TITLE_SYSTEM> drawingTitles = new List<TITLE_SYSTEM>();
        /// <summary>
        /// One flag per combo tier, set when that tier's title is awarded during the current combo
        /// and cleared when the combo count drops to 0.
        /// </summary>
        bool[] comboStatus = new bool[(int)COMBO_NUM.NUMCOMBONUM];
        private int titleMultiplier;
        
        /// <summary>
        /// Creates each title with its first award value, then loads one texture per title from
        /// "TitleClassImage/" plus its text, so content names must match the text exactly. A new
        /// instance starts with an empty array, so the creation block runs here.
        /// </summary>
        public TitleSystem(Game game) : base(game) {
            if (titles[0] == null) {
                titles[(int)TITLE_SYSTEM.TITLE_FOOL] = new TitleObject("Fool", 10000);
                titles[(int)TITLE_SYSTEM.TITLE_MAGICIAN] = new TitleObject("Magician", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_PRIESTESS] = new TitleObject("Priestess", 5000);
                titles[(int)TITLE_SYSTEM.TITLE_EMPRESS] = new TitleObject("Empress", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_EMPEROR] = new TitleObject("Emperor", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_HIEROPHANT] = new TitleObject("Hierophant", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_LOVERS] = new TitleObject("Lovers", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_CHARIOT] = new TitleObject("Chariot", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_STRENGTH] = new TitleObject("Strength", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_HERMIT] = new TitleObject("Hermit", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_WHEEL_OF_FORTUNE] = new TitleObject("WheelofFortune", 5000);
                titles[(int)TITLE_SYSTEM.TITLE_JUSTICE] = new TitleObject("Justice", 3000);
                titles[(int)TITLE_SYSTEM.TITLE_HANGED_MAN] = new TitleObject("HangedMan", 50000);
                titles[(int)TITLE_SYSTEM.TITLE_DEATH] = new TitleObject("Death", 20000);
                titles[(int)TITLE_SYSTEM.TITLE_TEMPERANCE] = new TitleObject("Temperance", 80000);
                titles[(int)TITLE_SYSTEM.TITLE_DEVIL] = new TitleObject("Devil", 5000);
                titles[(int)TITLE_SYSTEM.TITLE_TOWER] = new TitleObject("Tower", 100000);
                titles[(int)TITLE_SYSTEM.TITLE_STAR] = new TitleObject("Star", 1000);
                titles[(int)TITLE_SYSTEM.TITLE_MOON] = new TitleObject("Moon", 5000);
                titles[(int)TITLE_SYSTEM.TITLE_SUN] = new TitleObject("Sun", 10000);
                titles[(int)TITLE_SYSTEM.TITLE_JUDGEMENT] = new TitleObject("Judgement", 50000);
                titles[(int)TITLE_SYSTEM.TITLE_WORLD] = new TitleObject("World", 150000);
            }

            for (int i = 0; i < (int)TITLE_SYSTEM.NUMTITLETYPE; i++) {
                titles[i].titleImage = Game.Content.Load<Texture2D>("TitleClassImage/" + titles[i].text);
            }

            base.LoadContent();

            initialise();
        }

        /// <summary>
        /// Resets every title, the combo flags and the counters, and empties the display queue.
        /// </summary>
        public void initialise() {
            for (int i = 0; i < (int)TITLE_SYSTEM.NUMTITLETYPE; i++) {
                titles[i].initialise();
            }

            for (int i = 0; i < (int)COMBO_NUM.NUMCOMBONUM; i++) {
                comboStatus[i] = false;
            }

            healthCollected = 0;
            crystalCollected = 0;
            timerNotHit = 0;
            timerLowHP = 0;
            titleMultiplier = 1;
            drawingTitles.Clear();
        }

        ~TitleSystem() {

        }

        /// <summary>
        /// Runs every title rule once per frame and does nothing while the game-over animation
        /// plays. Each award calls titleAchieved and appends the title to drawingTitles for
        /// display.
        /// </summary>
        public override void Update(GameTime gameTime) {
            if (Game1.pc.playGameOverAnimation) {
                //do nothing since time stopped
                return;
            }

            int comboNum = Game1.comboMgr.GetCurrentComboNum();

            // The else-if chain tests the highest tier first and awards at most one combo title
            // per frame. Jumping to 200 with no flags set gives Sun on one frame, then Moon and
            // Star on the next two, since each award sets its flag.
            if (comboNum == 0) {
                for (int i = 0; i < (int)COMBO_NUM.NUMCOMBONUM; i++) {
                    comboStatus[i] = false;
                }
            } else {
                if (comboNum >= constCombo3 && comboStatus[(int)COMBO_NUM.COMBO_3] == false) {
                    testIfMeetRequirementCombo(TITLE_SYSTEM.TITLE_SUN, COMBO_NUM.COMBO_3);
                }
                else if (comboNum >= constCombo2 && comboStatus[(int)COMBO_NUM.COMBO_2] == false) {
                    testIfMeetRequirementCombo(TITLE_SYSTEM.TITLE_MOON, COMBO_NUM.COMBO_2);
                }
                else if (comboNum >= constCombo1 && comboStatus[(int)COMBO_NUM.COMBO_1] == false) {
                    testIfMeetRequirementCombo(TITLE_SYSTEM.TITLE_STAR, COMBO_NUM.COMBO_1);
                }
            }

            // Each weapon's or knight mode's kill total combines normal and special kills, and
            // every further 100 earns the matching title again.
            int numEnemyKilled = Game1.pc.totalEnemyKilledByMerlinKnightAttackMode + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_MAGICIAN);
            
            numEnemyKilled = Game1.pc.totalEnemyKilledByGuinevereKnightAttackMode + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_EMPRESS);

            numEnemyKilled = Game1.pc.totalEnemyKilledBySword + Game1.pc.totalEnemyKilledBySwordShot;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_EMPEROR);

            numEnemyKilled = Game1.pc.totalEnemyKilledByMerlinKnightDefenseMode + Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_HIEROPHANT);

            numEnemyKilled = Game1.pc.totalEnemyKilledByGuinevereKnightDefenseMode + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_LOVERS);

            numEnemyKilled = Game1.pc.totalEnemyKilledByKayKnightAttackMode + Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_CHARIOT);

            numEnemyKilled = Game1.pc.totalEnemyKilledByKayKnightDefenseMode + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_STRENGTH);

            numEnemyKilled = Game1.pc.totalEnemyKilledByLancelotKnightAttackMode + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_HERMIT);

            numEnemyKilled = Game1.pc.totalEnemyKilledByLancelotKnightDefenseMode + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial;
            testIfMeetRequirementEnemyKills(constEnemy1, numEnemyKilled, TITLE_SYSTEM.TITLE_JUSTICE);

            // Repeatable: healing that totals at least 200 (the constCombo3 value) awards
            // Priestess and restarts the count at 0, dropping any surplus.
            if (healthCollected >= constCombo3) {
                titles[(int)TITLE_SYSTEM.TITLE_PRIESTESS].titleAchieved();
                drawingTitles.Add(TITLE_SYSTEM.TITLE_PRIESTESS);
                healthCollected = 0;
            }

            // Repeatable every 500 crystals, with the count restarting at 0.
            if (crystalCollected >= constResourceCollected) {
                titles[(int)TITLE_SYSTEM.TITLE_WHEEL_OF_FORTUNE].titleAchieved();
                drawingTitles.Add(TITLE_SYSTEM.TITLE_WHEEL_OF_FORTUNE);
                crystalCollected = 0;
            }

            // One-time titles are guarded by titleReceivedTimes being 0.
            if (titles[(int)TITLE_SYSTEM.TITLE_HANGED_MAN].titleReceivedTimes == 0) {
                if (Game1.pc.specialMoves >= constSpecialCollected) {
                    titles[(int)TITLE_SYSTEM.TITLE_HANGED_MAN].titleAchieved();
                    drawingTitles.Add(TITLE_SYSTEM.TITLE_HANGED_MAN);
                }
            }

            // Awarded once every knight has at least one special kill in both attack and defence
            // mode.
            if (titles[(int)TITLE_SYSTEM.TITLE_TEMPERANCE].titleReceivedTimes == 0) {
                if (   Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial > 0
                    && Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial > 0)
                {
                    titles[(int)TITLE_SYSTEM.TITLE_TEMPERANCE].titleAchieved();
                    drawingTitles.Add(TITLE_SYSTEM.TITLE_TEMPERANCE);                    
                }
            }

            // Earned again for every 300 weakness kills.
            numEnemyKilled = Game1.pc.totalEnemyKilledByWeakness;
            testIfMeetRequirementEnemyKills(constEnemy2, numEnemyKilled, TITLE_SYSTEM.TITLE_DEVIL);

            // Needs 120 s of accumulated time without a call to HitByEnemy; the timer only runs
            // until Fool is first earned.
            if (titles[(int)TITLE_SYSTEM.TITLE_FOOL].titleReceivedTimes == 0) {
                timerNotHit += gameTime.ElapsedGameTime.Milliseconds;
                if (timerNotHit >= constTime120Sec) {
                    titles[(int)TITLE_SYSTEM.TITLE_FOOL].titleAchieved();
                    drawingTitles.Add(TITLE_SYSTEM.TITLE_FOOL);
                }
            }

            // Needs more than 100 kills for the sword and for each knight mode; the kill check
            // then grants it once total kills reach 100, and the guard keeps it to one award.
            if (titles[(int)TITLE_SYSTEM.TITLE_WORLD].titleReceivedTimes == 0) {
                if (   (Game1.pc.totalEnemyKilledBySword + Game1.pc.totalEnemyKilledBySwordShot) > 100
                    && (Game1.pc.totalEnemyKilledByMerlinKnightDefenseMode + Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByMerlinKnightAttackMode + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByLancelotKnightDefenseMode + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByLancelotKnightAttackMode + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByKayKnightDefenseMode + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByKayKnightAttackMode + Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByGuinevereKnightDefenseMode + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial) > 100
                    && (Game1.pc.totalEnemyKilledByGuinevereKnightAttackMode + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial) > 100) 
                {
                    testIfMeetRequirementEnemyKills(constEnemy1, Game1.pc.totalEnemyKilled, TITLE_SYSTEM.TITLE_WORLD);
                }
            }

            // Death needs 30 s of unbroken low health. Any frame at or above the warning level
            // restarts the timer, and so does an award, so Death can repeat every 30 s.
            if (Game1.pc.currHealth < Game1.pc.lowHealthWarningLevel) {
                timerLowHP += gameTime.ElapsedGameTime.Milliseconds;
            }
            else {
                timerLowHP = 0;
            }

            if (timerLowHP >= constTime30Sec) {
                titles[(int)TITLE_SYSTEM.TITLE_DEATH].titleAchieved();
                drawingTitles.Add(TITLE_SYSTEM.TITLE_DEATH);
                timerLowHP = 0;
            }

            // Tower: 999 special kills in total across all knights and modes, awarded once.
            if (titles[(int)TITLE_SYSTEM.TITLE_TOWER].titleReceivedTimes == 0) {
                numEnemyKilled = 
                          Game1.pc.totalEnemyKilledByMerlinKnightDefenseModeSpecial 
                        + Game1.pc.totalEnemyKilledByMerlinKnightAttackModeSpecial
                        + Game1.pc.totalEnemyKilledByLancelotKnightDefenseModeSpecial
                        + Game1.pc.totalEnemyKilledByLancelotKnightAttackModeSpecial
                        + Game1.pc.totalEnemyKilledByKayKnightDefenseModeSpecial
                        + Game1.pc.totalEnemyKilledByKayKnightAttackModeSpecial
                        + Game1.pc.totalEnemyKilledByGuinevereKnightDefenseModeSpecial
                        + Game1.pc.totalEnemyKilledByGuinevereKnightAttackModeSpecial;

                testIfMeetRequirementEnemyKills(constEnemy3-1, numEnemyKilled, TITLE_SYSTEM.TITLE_TOWER);
            }

            // Judgement: 1999 total kills, awarded once.
            if (titles[(int)TITLE_SYSTEM.TITLE_JUDGEMENT].titleReceivedTimes == 0) {
                numEnemyKilled = Game1.pc.totalEnemyKilled;
                testIfMeetRequirementEnemyKills(constEnemy4, numEnemyKilled, TITLE_SYSTEM.TITLE_JUDGEMENT);
            }

            // Counts display time for queued titles; past 2000 ms a title stops showing.
            foreach (TITLE_SYSTEM type in drawingTitles) {
                if (titles[(int)type].isDrawing) {
                    titles[(int)type].drawingTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (titles[(int)type].drawingTimer > titleDisplayTime) {
                        titles[(int)type].drawingTimer = 0;
                        titles[(int)type].isDrawing = false;
                        
                    }
                }
            }

            // Drops finished titles from the queue; List.Remove takes out only the first matching
            // entry, so each type loses at most one queue entry per frame.
            for (int i = 0; i < (int)TITLE_SYSTEM.NUMTITLETYPE; i++) {
                if (titles[i].isDrawing == false) {
                    drawingTitles.Remove((TITLE_SYSTEM)i);
                }
            }
        }

        /// <summary>
        /// Draws up to three queued titles in queue order, centred horizontally above the bottom
        /// edge, each with its score and multiplier text.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            if (Game1.pc.playGameOverAnimation) {
                //do nothing since time stopped
                return;
            }

            if (Game1.device != null) {
                int gap = 5; 
                SpriteBatch spriteBatch = Game1.spriteBatch;
                spriteBatch.Begin();

                int num = drawingTitles.Count;
                if (num > 3) num = 3;

                // The row is num images wide plus num - 1 gaps. With a 1280-pixel width and three
                // titles, (1280 - 540 - 10) / 2 = 365, so the images start at x 365, 550 and 735.
                float x_upperleft = Game1.w_width - imageDimension.X * num - gap * (num - 1);
                x_upperleft /= 2;

                for (int i = 0; i < num; i++) {
                    titles[(int)drawingTitles[i]].positionToDraw.X = x_upperleft + imageDimension.X * i + gap * i;
                    // Images sit 155 pixels above the bottom edge: their 120-pixel height, a
                    // 5-pixel gap and 30 more.
                    titles[(int)drawingTitles[i]].positionToDraw.Y = Game1.w_height - gap - imageDimension.Y - 30;
                    spriteBatch.Draw(titles[(int)drawingTitles[i]].titleImage, new Rectangle((int)titles[(int)drawingTitles[i]].positionToDraw.X, (int)titles[(int)drawingTitles[i]].positionToDraw.Y, 180, 120), Color.White);

                    // The multiplier shown is the current unique-title count, the same value
                    // titleAchieved multiplied by.
                    int multiplier = Game1.titleMgr.getNumUniqueTitleReceived();
                    string scoreToDisplay = titles[(int)drawingTitles[i]].currScore.ToString() + " x " + multiplier;
                    int pixelPerLetter = 7;

                    // Text width is estimated at 7 pixels per character to centre it over the
                    // image: "3000 x 2" is 8 characters, or 56 pixels, so it starts 62 pixels into
                    // the 180-pixel image.
                    int widthToDisplay = scoreToDisplay.Length * pixelPerLetter;
                    Vector2 textPosition = Vector2.Zero;
                    textPosition.X = titles[(int)drawingTitles[i]].positionToDraw.X + (imageDimension.X - widthToDisplay) / 2;
                    textPosition.Y = titles[(int)drawingTitles[i]].positionToDraw.Y - 30;


                    // The text is drawn twice, red and then antique white offset one pixel
                    // up-left, so a red edge shows behind it.
                    spriteBatch.DrawString(Game1.spriteFontImpact, scoreToDisplay, textPosition, Color.Red, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(Game1.spriteFontImpact, scoreToDisplay, textPosition - new Vector2(1, 1), Color.AntiqueWhite, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0f);
                }
                
                spriteBatch.End();
            }
        }

        /// <summary>
        /// Hides every title at once without changing award counts; the next Update removes the
        /// queue entries.
        /// </summary>
        public void resetDrawingParam() {
            for (int i = 0; i < (int)TITLE_SYSTEM.NUMTITLETYPE; i++) {
                titles[i].isDrawing = false;
                
                titles[i].drawingTimer = 0;
            }
        }

        /// <summary>
        /// Awards when kills divided by the requirement exceed the times already received. With a
        /// requirement of 100, 250 kills and one award already, 2 &gt; 1 gives another. Each call
        /// awards at most once, so a larger gap closes over several frames. Zero kills are skipped.
        /// </summary>
        public void testIfMeetRequirementEnemyKills(int numRequirement, int numberEnemyKills, TITLE_SYSTEM title) {
            if (numberEnemyKills > 0) {
                int numTimesTitleReceived = numberEnemyKills / numRequirement;
                if (numTimesTitleReceived > titles[(int)title].titleReceivedTimes) {
                    titles[(int)title].titleAchieved();
                    drawingTitles.Add(title);
                }
            } 
        }

        /// <summary>
        /// Marks the tier as used so the chain in Update skips it until the combo count returns to
        /// 0.
        /// </summary>
        public void testIfMeetRequirementCombo(TITLE_SYSTEM title, COMBO_NUM comboNum) {
            comboStatus[(int)comboNum] = true;
            titles[(int)title].titleAchieved();
            drawingTitles.Add(title);
        }

        public void collectedHealth(int healthGain) {
            healthCollected += healthGain;
        }

        public void collectedCrystal() {
            crystalCollected++;
        }

        /// <summary>
        /// Restarts the no-hit timer that Fool depends on.
        /// </summary>
        public void HitByEnemy() {
            timerNotHit = 0;
        }

        /// <summary>
        /// Counts the distinct titles earned at least once; titleAchieved uses it as the score
        /// multiplier and Draw displays it.
        /// </summary>
        public int getNumUniqueTitleReceived() {
            int uniqueTitleReceived = 0;
            for (int i = 0; i < (int)TITLE_SYSTEM.NUMTITLETYPE; i++) {
                if (titles[i].titleReceivedTimes > 0) {
                    uniqueTitleReceived++;
                }
            }
            return uniqueTitleReceived;
        }

    }
}
