/*
 * Holds one player's state: a name, whether this is the first player, the player's own Taxi,
 * counters for customers and won levels, new-taxi bookkeeping and a controller index. All of these
 * are public fields that callers read and write directly. Initialize creates the Taxi and zeroes
 * the customer counters, so it must run before taxi is used. The private platform pair records
 * which platform the player is on and since when, so a caller can measure how long the player has
 * stayed on one platform.
 */
using Microsoft.Xna.Framework;

namespace AstroTaxi
{
    class Multiplayer_PlayerData
    {
        #region Variables

        Game myGame;

        public string playerName = "Player";

        public bool isFirstPlayer = true;

        public Taxi taxi;

        public int killedCustomers;
        public int drivenCustomers;
        public int totalDrivenCustomers;

        public int earnedMoneyForNewTaxi;
        public bool earnedANewTaxi;
        public double newTaxiEarnedTime;

        public int levelsWon;

        public PlayerIndex playerIndex;

        /// <summary>
        /// -1 in both fields means that no platform is recorded.
        /// </summary>
        int actualPlatform = -1;
        double onPlatformSince = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Only the three customer counters are reset here. levelsWon and the new-taxi fields keep
        /// their earlier values if the same object is initialised again.
        /// </summary>
        public void Initialize(Game g, bool firstPlayer, SoundFx sfx)
        {
            myGame = g;
            
            isFirstPlayer = firstPlayer;

            killedCustomers = 0;
            drivenCustomers = 0;
            totalDrivenCustomers = 0;

            taxi = new Taxi();
            taxi.initialize(myGame, sfx, true);
        }
        #endregion

        /// <summary>
        /// Only a change of platform restarts the timer. setToPlaform(2, 1000) followed by
        /// setToPlaform(2, 1500) keeps the start at 1000, while a later setToPlaform(3, 1600) moves
        /// it to 1600.
        /// </summary>
        public void setToPlaform(int platformNr, double time)
        {
            if (actualPlatform != platformNr)
            {
                actualPlatform = platformNr;
                onPlatformSince = time;
            }
        }

        /// <summary>
        /// Returns the recorded start time only for the platform currently held, and -1 otherwise.
        /// After the calls above, getPlatformTime(3) gives 1600 and getPlatformTime(2) gives -1.
        /// </summary>
        public double getPlatformTime(int platformNr)
        {
            if (platformNr == actualPlatform)
            {
                return onPlatformSince;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Clears the record, so the next setToPlaform starts a fresh time even for the same
        /// platform number.
        /// </summary>
        public void resetSetToPlatform()
        {
            actualPlatform = -1;
            onPlatformSince = -1;
        }

    }
}
