// Stand-in for Microsoft.Xna.Framework.GamerServices (XNA 3.1 Xbox LIVE Guide and gamers), which MonoGame does not have.
// Only what the game calls. The game stays a trial and nobody is signed in unless a test says otherwise;
// the storage selector and message box complete at once and call their callbacks.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public enum MessageBoxIcon
    {
        None,
    }

    public static class Guide
    {
        // Purchase check: trial (unpaid) until a test sets it otherwise.
        public static bool IsTrialMode = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(new GuideResult(state), callback);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(state);
            result.button = focusButton;
            return Complete(result, callback);
        }

        // The button chosen: the focus button, as nobody is there to pick another.
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((GuideResult)result).button;
        }

        private static IAsyncResult Complete(GuideResult result, AsyncCallback callback)
        {
            if (callback != null)
                callback(result);
            return result;
        }

        private class GuideResult : IAsyncResult
        {
            public int? button;
            private object state;

            public GuideResult(object state)
            {
                this.state = state;
            }

            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    // Empty (nobody signed in) until a test signs a gamer in: Gamer.SignedInGamers[PlayerIndex.One] = new SignedInGamer();
    public class SignedInGamerCollection
    {
        private SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            set { gamers[(int)index] = value; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive;
        public GamerPrivileges Privileges = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent;
    }
}
