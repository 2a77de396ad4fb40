using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;


namespace GalteNix
{
    // this class manages the storageDevice switching between player one and two.
    // it asks the user to pick the storage device and if she disconnected it
    // or failed to enter a storage device provided from a diffrent console.

    class ALTANIAStorageDevice
    {
        private Game myGame;

        private StorageDevice device;
        private IAsyncResult result;
        private bool storageDeviceSelected;


        /// <summary>
        /// Set on any loss of the device. Only setStorageDeviceWasDisconnected clears it.
        /// </summary>
        private bool storageDeviceWasDisconnected;


        /// <summary>
        /// Counts selector dialogs that ended with no device after the first selection. Above 1,
        /// saving is disabled and the selector is no longer shown.
        /// </summary>
        private int abortCount;

        /// <summary>
        /// Stays true until a connected device is picked once. While true, a cancelled selector
        /// never raises abortCount.
        /// </summary>
        private bool initialSelectionOfStorageDevice = true;

        private bool savingDisabled;
        private bool userWantsToSaveToDeviceAgain;

        //********************************************

        public void Initialize(Game g)
        {
            myGame = g;


        }


        //******************** Public Functions *************


        public StorageDevice getDevice()
        {
            return device;
        }

        public IAsyncResult getResult()
        {
            return result;
        }

        //needed to prevent the game to try to connect again after the 
        //device is disconnected. Update() is still running although
        //the device is disconnceted.
        public void storageDeviceDisconnected()
        {
            device = null;
            storageDeviceSelected = false;
            storageDeviceWasDisconnected = true;
            abortCount = 0;
            result = null;
            // Unlike playerDisconnected, this also allows the selector to be shown again and
            // saving to be re-enabled.
            userWantsToSaveToDeviceAgain = true;

        }


        public void playerDisconnected()
        {
            device = null;
            storageDeviceSelected = false;
            storageDeviceWasDisconnected = true;
            abortCount = 0;
            result = null;
        }

        public bool getStorageDeviceWasDisconnected()
        {
            return storageDeviceWasDisconnected;
        }

        public bool getSavingDisabledBool()
        {
            return savingDisabled;
        }

        public void setSavingDisabledBool(bool b)
        {
            savingDisabled = b;
        }

        public void setStorageDeviceWasDisconnected(bool b)
        {
            storageDeviceWasDisconnected = b;
        }



        //** this is called when the user cancled a "GameState sync." with a MU-removaland did not select an new one
        public void simulateMURemovalAndNotSelectingNewDevice()
        {
            // Before the first successful selection this does nothing. Afterwards abortCount = 2
            // forces tryToConnectStorageDevice to disable saving at once.
            if (!initialSelectionOfStorageDevice)
            {
                device = null;
                storageDeviceSelected = false;
                storageDeviceWasDisconnected = true;
                abortCount = 2;
            }
        }
        //*************************
        

        public bool tryToConnectStorageDevice(PlayerIndex startUpPlayer)
        {

            // try again if user re-entereds "select mode"
            if (userWantsToSaveToDeviceAgain && device != null && device.IsConnected)
            {
                savingDisabled = false;
                userWantsToSaveToDeviceAgain = false;
            } 


            

            if (device != null && device.IsConnected)
            {
               
                return false;
            }

            if (abortCount > 1)
            {
                

                savingDisabled = true;

                return false;
            }


            if (device != null && !device.IsConnected)
            {
                
                device = null;
                storageDeviceSelected = false;
                storageDeviceWasDisconnected = true;

                savingDisabled = true;
            }




            if (device == null && !storageDeviceSelected)
            {
                
            try
            {

                // After the first pick, the selector opens only when the user asked to save again;
                // otherwise device stays null.
                if (initialSelectionOfStorageDevice || userWantsToSaveToDeviceAgain)
                {
                    // Marked after Begin so later frames poll the same pending dialog. If Begin
                    // throws, the flag stays clear and a later call tries again.
                    result = Guide.BeginShowStorageDeviceSelector(null, null);
                    storageDeviceSelected = true;
                }
            }
            catch
            {
            }

			} // end: if (device == null && !storageDeviceSelected)


            if (storageDeviceSelected && result.IsCompleted)
            {

                try
                {
                    // Cleared first so an exception from EndShowStorageDeviceSelector still lets a
                    // new dialog be opened on a later call.
                    storageDeviceSelected = false;


                    device = Guide.EndShowStorageDeviceSelector(result);

                    
                    if (device == null && !initialSelectionOfStorageDevice)
                    {
                        abortCount++;
                    }



                    if (device != null && device.IsConnected)
                    {
                        initialSelectionOfStorageDevice = false;

                        return true;

                    }
                    else
                    {
                        
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
            }

            return false;


        }


    }
}
