/*
 * Holds one title's text, image, award count and display timer, and computes the score it grants
 * each time it is earned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Avalon {
    public class TitleObject {

        public string text;
        public int maxScore;
        public int currScore;
        public int nextScore;
        public int titleReceivedTimes;
        public bool isDrawing;
        public int drawingTimer;
        public Microsoft.Xna.Framework.Vector2 positionToDraw;
        public Texture2D titleImage;
        public Cue cue;

        public TitleObject(string title_text, int max_score) {
            text = title_text;
            maxScore = max_score;
            initialise();
        }

        ~TitleObject() {

        }

        /// <summary>
        /// Restores the award value to maxScore and clears the award count and display state;
        /// TitleSystem.initialise calls this on reset.
        /// </summary>
        public void initialise() {
            isDrawing = false;
            drawingTimer = 0;
            currScore = maxScore;
            nextScore = maxScore;
            titleReceivedTimes = 0;
            positionToDraw = Vector2.Zero;
        }

        /// <summary>
        /// Counts the award before asking for the unique-title total, so a first award counts
        /// itself. The score added is nextScore times that total, after which nextScore halves with
        /// a floor of 100: 3000, 1500, 750, 375, 187, then 100.
        /// </summary>
        public void titleAchieved() {
            titleReceivedTimes++;
            int uniqueTitleNum = Game1.titleMgr.getNumUniqueTitleReceived();
            Game1.pc.currScore += (nextScore*uniqueTitleNum);
            
            isDrawing = true;
            drawingTimer = 0;
            currScore = nextScore;
            nextScore /= 2;
            if (nextScore <= 100) {
                nextScore = 100;
            }

            cue = AudioManager.GetCue("title");
            cue.Play();
        }
    }
}
