// Stand-in for the XNA 3.1 GamerServices billing and sign-in service, which MonoGame lacks.
// It answers unpaid: IsTrialMode is true unless a test sets SimulateTrialMode to false. Nobody is
// signed in, the Guide is never visible, and ShowMarketplace and ShowSignIn change nothing. The
// storage device selector completes at once with the one device, as on a PC with one drive.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Task<StorageDevice> task = Task.FromResult(new StorageDevice());
            if (callback != null)
            {
                callback(task);
            }
            return task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public class SignedInGamer
    {
        public GamerPrivileges Privileges
        {
            get { return new GamerPrivileges(); }
        }
    }

    public class SignedInGamerCollection
    {
        // Nobody is signed in on any controller.
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers
        {
            get { return new SignedInGamerCollection(); }
        }
    }
}
