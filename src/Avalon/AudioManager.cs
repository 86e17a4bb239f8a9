/*
 * Wraps the XACT audio objects in static fields. Initialize must run once before GetCue, because
 * GetCue reads the sound bank Initialize creates. Initialize also registers a component that
 * updates the engine each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
    public static class AudioManager
    {
        static AudioEngine audioEngine;
        static WaveBank waveBank;
        static SoundBank soundBank;

        public static void Initialize(Game game, string settingsFile, string waveBankFile, string soundBankFile)
        {
            // The wave and sound banks are built on the engine made just before them, so this
            // order matters.
            audioEngine = new AudioEngine(settingsFile);
            waveBank = new WaveBank(audioEngine, waveBankFile);
            soundBank = new SoundBank(audioEngine, soundBankFile);

            // The engine must be updated every frame
            game.Components.Add(new AudioUpdater(game));
        }

        public static Cue GetCue(string cueName)
        {
            // Looks up the named cue in the sound bank; callers such as Ambivalence then call Play
            // on it.
            return soundBank.GetCue(cueName);
        }

        class AudioUpdater : GameComponent
        {
            public AudioUpdater(Game game)
                : base(game)
            {
            }

            public override void Update(GameTime gameTime)
            {
                audioEngine.Update();
            }
        }
    }
}
