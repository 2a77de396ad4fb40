/*
 * Holds fixed, ordered lists of content paths for five kinds of level objects and steps through
 * each list as a ring. Given a current path, a next or previous lookup scans the matching list for
 * it and returns its neighbour, wrapping from the end to the start and back. A path that is not in
 * the list gives the fallback path in the error field, so no exception is thrown. The first-name
 * getters give the starting point of each ring, so a caller can begin there and then step either
 * way. The arrays are private and none of the shown methods writes to them, so the same call
 * always gives the same answer, whatever the order of calls. getNewLevelName builds the path of a
 * numbered level file.
 */
using System;
using Microsoft.Xna.Framework;

namespace AstroTaxi
{
    public class AssetNames
    {
        /// <summary>
        /// Fallback path returned by every next and previous lookup when the given path is not in
        /// the list it searches. Callers always get a path string back and never null.
        /// </summary>
        string error = "graphics/error";

        /// <summary>
        /// Ring order for platform paths, with no path repeated, so each lookup finds exactly one
        /// slot. The house_platform entries and some advertising_space entries also appear in
        /// obstacleNames, so their neighbour depends on which lookup is called. For example, the
        /// next platform after graphics/house_platform24 is
        /// graphics/AdvertisingTables/advertising_space2, while the next obstacle is
        /// graphics/streetlight.
        /// </summary>
        string[] platformNames = {
                                    "graphics/redPlatform",
                                    "graphics/redPlatform_left",
                                    "graphics/orangePlatform",
                                    "graphics/orangePlatform_left",
                                    "graphics/platform2",
                                    "graphics/platform3",
                                    "graphics/platform4",
                                    "graphics/platform5",
                                    "graphics/platform6",
                                    "graphics/platform7",
                                    "graphics/platform8",
                                    "graphics/platform9",
                                    "graphics/house_platform1",
                                    "graphics/house_platform2",
                                    "graphics/house_platform3",
                                    "graphics/house_platform4",                                      
                                    "graphics/house_platform5",
                                    "graphics/house_platform6",
                                    "graphics/house_platform7",
                                    "graphics/house_platform8",
                                    "graphics/house_platform9",
                                    "graphics/house_platform10",
                                    "graphics/house_platform11",
                                    "graphics/house_platform12",
                                    "graphics/house_platform13",
                                    "graphics/house_platform14",                                    
                                    "graphics/house_platform15",
                                    "graphics/house_platform16",
                                    "graphics/house_platform17",
                                    "graphics/house_platform18",
                                    "graphics/house_platform19",
                                    "graphics/house_platform20",
                                    "graphics/house_platform21",
                                    "graphics/house_platform22",
                                    "graphics/house_platform23",
                                    "graphics/house_platform24",
                                    "graphics/AdvertisingTables/advertising_space2",
                                    "graphics/AdvertisingTables/advertising_space3",
                                    "graphics/AdvertisingTables/advertising_space4",
                                    "graphics/AdvertisingTables/advertising_space7",
                                    "graphics/AdvertisingTables/advertising_space8",
                                    "graphics/AdvertisingTables/advertising_space9"
                                    };

        /// <summary>
        /// Ring order for obstacle paths. It starts with graphics/house1, which
        /// getFirstObstacleName returns, and ends with graphics/tree, whose next name wraps back to
        /// graphics/house1. It includes graphics/AdvertisingTables/advertising_space, which the
        /// platform list does not.
        /// </summary>
        string[] obstacleNames =    {
                                    "graphics/house1",
                                    "graphics/house2",
                                    "graphics/house3",
                                    "graphics/house4",
                                    "graphics/house5",
                                    "graphics/house6",
                                    "graphics/house7",
                                    "graphics/house8",
                                    "graphics/house9",
                                    "graphics/house10",
                                    "graphics/house_platform1",
                                    "graphics/house_platform2",
                                    "graphics/house_platform3",
                                    "graphics/house_platform4",                                      
                                    "graphics/house_platform5",
                                    "graphics/house_platform6",
                                    "graphics/house_platform7",
                                    "graphics/house_platform8",
                                    "graphics/house_platform9",
                                    "graphics/house_platform10",
                                    "graphics/house_platform11",
                                    "graphics/house_platform12",
                                    "graphics/house_platform13",
                                    "graphics/house_platform14",                                    
                                    "graphics/house_platform15",
                                    "graphics/house_platform16",
                                    "graphics/house_platform17",
                                    "graphics/house_platform18",
                                    "graphics/house_platform19",
                                    "graphics/house_platform20",
                                    "graphics/house_platform21",
                                    "graphics/house_platform22",
                                    "graphics/house_platform23",
                                    "graphics/house_platform24",
                                    "graphics/streetlight",
                                    "graphics/streetlight2",
                                    "graphics/streetlight_small",
                                    "graphics/streetlight_small2",
                                    "graphics/AdvertisingTables/advertising_space",
                                    "graphics/AdvertisingTables/advertising_space2",
                                    "graphics/AdvertisingTables/advertising_space3",
                                    "graphics/AdvertisingTables/advertising_space4",
                                    "graphics/AdvertisingTables/advertising_space5",
                                    "graphics/AdvertisingTables/advertising_space6",
                                    "graphics/AdvertisingTables/advertising_space7",
                                    "graphics/AdvertisingTables/advertising_space8",
                                    "graphics/AdvertisingTables/advertising_space9",
                                    "graphics/tree"
                                    };

        /// <summary>
        /// Ring order for border paths. The blank lines only group entries visually and mean
        /// nothing to the code. Stepping moves one entry at a time across group edges, for example
        /// from graphics/wall_top_quad_blue_750 to graphics/wall_side_250_ryo.
        /// </summary>
        string[] borderNames =  {
                                    "graphics/wall_side_quad_blue_150",
                                    "graphics/wall_top_quad_blue_750",

                                    "graphics/wall_side_250_ryo",
                                    "graphics/wall_top_250_ryo",
                                    
                                    "graphics/wall_side_quad_blueWhite_250",
                                    "graphics/wall_top_quad_blueWhite_250",

                                    "graphics/wall_diagonal_red_yellow",
                                    "graphics/wall_diagonal_red_yellow2",
                                    "graphics/wall_diagonal_red_yellow3",
                                    "graphics/wall_diagonal_red_yellow4",

                                    "graphics/wall_side_50_ryo",
                                    "graphics/wall_side_50_bbg",
                                    "graphics/wall_side_50_bbg2",

                                    "graphics/wall_top_50_ryo",
                                    "graphics/wall_top_50_bbg",
                                    "graphics/wall_top_50_bbg2",

                                    "graphics/wall_side_blue_white_90",
                                    "graphics/wall_top_blue_white_90",

                                    "graphics/wall_top_quad_orange_750",
                                    "graphics/wall_side_quad_orange_500",

                                    "graphics/border_violet",
                                    "graphics/border_green",
                                    "graphics/border_blue",
                                    "graphics/border_gold",
                                    
                                    "graphics/wall_side_50_violet",
                                    "graphics/wall_top_50_violet",

                                    "graphics/wall_side_125_violet",
                                    "graphics/wall_top_125_violet",

                                    "graphics/wall_diag_75_violet",
                                    "graphics/wall_diag_75_violet2",

                                    "graphics/wall_side_125_green",
                                    "graphics/wall_top_125_green",

                                    "graphics/wall_diag_75_green",
                                    "graphics/wall_diag_75_green2",

                                     "graphics/border_darkblue",
                                     "graphics/border_darkblue2",

                                     "graphics/wall_brickwall_100x28",
                                     "graphics/wall_brickwall_150",

                                     "graphics/wall_brickwall_100x28_grey",
                                     "graphics/wall_brickwall_150_grey"
                                    };

        /// <summary>
        /// With a single entry, both the next and the previous lookup return graphics/asteroid
        /// itself.
        /// </summary>
        string[] movableNames = { 
                                  "graphics/asteroid"
                                };

        /// <summary>
        /// This list also has a single entry, so stepping either way returns the same path.
        /// </summary>
        string[] nonCollidableNames = { 
                                          "graphics/nonCollidable1"
                                      };


        /// <summary>
        /// Scans from the start and stops at the first string equal to old, using the ordinal,
        /// case-sensitive comparison of string.Equals. old must not be null, because Equals is
        /// called on it. For example, graphics/platform9 is found and graphics/house_platform1
        /// comes back, while graphics/redplatform differs only in case, is not found, and gives the
        /// error path.
        /// </summary>
        public string getNextPlaformName(string old)
        {
            for (int i = 0; i < platformNames.Length; i++)
            {
                if (old.Equals(platformNames[i]))
                {
                    // The last slot has no successor, so the ring wraps: the next name after
                    // graphics/AdvertisingTables/advertising_space9 is graphics/redPlatform.
                    if (i + 1 >= platformNames.Length)
                    {
                        return platformNames[0];
                    }
                    else
                    {
                        return platformNames[i + 1];
                    }
                }
            }


            return error;
        }

        /// <summary>
        /// Steps backwards in the same way. The name before graphics/redPlatform wraps to the last
        /// entry, graphics/AdvertisingTables/advertising_space9, and the name before
        /// graphics/redPlatform_left is graphics/redPlatform.
        /// </summary>
        public string getLastPlaformName(string old)
        {
            for (int i = 0; i < platformNames.Length; i++)
            {
                if (old.Equals(platformNames[i]))
                {
                    if (i - 1 < 0)
                    {
                        return platformNames[platformNames.Length - 1];
                    }
                    else
                    {
                        return platformNames[i - 1];
                    }
                }
            }


            return error;
        }


        /// <summary>
        /// Forward ring step over obstacleNames. For example, the next name after graphics/house10
        /// is graphics/house_platform1, and the next name after graphics/tree wraps to
        /// graphics/house1.
        /// </summary>
        public string getNextObstacleName(string old)
        {
            for (int i = 0; i < obstacleNames.Length; i++)
            {
                if (old.Equals(obstacleNames[i]))
                {
                    if (i + 1 >= obstacleNames.Length)
                    {
                        return obstacleNames[0];
                    }
                    else
                    {
                        return obstacleNames[i + 1];
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Backward step over obstacleNames. The name before graphics/house1 wraps to
        /// graphics/tree, and the name before graphics/streetlight is graphics/house_platform24.
        /// </summary>
        public string getLastObstacleName(string old)
        {
            for (int i = 0; i < obstacleNames.Length; i++)
            {
                if (old.Equals(obstacleNames[i]))
                {
                    if (i - 1 < 0)
                    {
                        return obstacleNames[obstacleNames.Length - 1];
                    }
                    else
                    {
                        return obstacleNames[i - 1];
                    }
                }
            }


            return error;
        }

        /// <summary>
        /// Forward step over borderNames. The next name after the last entry,
        /// graphics/wall_brickwall_150_grey, wraps to graphics/wall_side_quad_blue_150.
        /// </summary>
        public string getNextBorderName(string old)
        {
            for (int i = 0; i < borderNames.Length; i++)
            {
                if (old.Equals(borderNames[i]))
                {
                    if (i + 1 >= borderNames.Length)
                    {
                        return borderNames[0];
                    }
                    else
                    {
                        return borderNames[i + 1];
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Backward step over borderNames. The name before graphics/wall_side_quad_blue_150 wraps
        /// to graphics/wall_brickwall_150_grey.
        /// </summary>
        public string getLastBorderName(string old)
        {
            for (int i = 0; i < borderNames.Length; i++)
            {
                if (old.Equals(borderNames[i]))
                {
                    if (i - 1 < 0)
                    {
                        return borderNames[borderNames.Length - 1];
                    }
                    else
                    {
                        return borderNames[i - 1];
                    }
                }
            }


            return error;
        }

        /// <summary>
        /// Forward step over movableNames. The list has one entry, so i + 1 always reaches the
        /// length and the wrap branch returns that same entry; any other string gives the error
        /// path.
        /// </summary>
        public string getNextMovableName(string old)
        {
            for (int i = 0; i < movableNames.Length; i++)
            {
                if (old.Equals(movableNames[i]))
                {
                    if (i + 1 >= movableNames.Length)
                    {
                        return movableNames[0];
                    }
                    else
                    {
                        return movableNames[i + 1];
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Backward step over movableNames. i - 1 is negative for the only slot, so the last entry,
        /// which is also the first, is returned.
        /// </summary>
        public string getLastMovableName(string old)
        {
            for (int i = 0; i < movableNames.Length; i++)
            {
                if (old.Equals(movableNames[i]))
                {
                    if (i - 1 < 0)
                    {
                        return movableNames[movableNames.Length - 1];
                    }
                    else
                    {
                        return movableNames[i - 1];
                    }
                }
            }


            return error;
        }


        /// <summary>
        /// Forward step over nonCollidableNames, which behaves like the movable one: the single
        /// entry maps to itself and any other string to the error path.
        /// </summary>
        public string getNextNonCollidableName(string old)
        {
            for (int i = 0; i < nonCollidableNames.Length; i++)
            {
                if (old.Equals(nonCollidableNames[i]))
                {
                    if (i + 1 >= nonCollidableNames.Length)
                    {
                        return nonCollidableNames[0];
                    }
                    else
                    {
                        return nonCollidableNames[i + 1];
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Backward counterpart, which gives the same results as the forward step while the list
        /// has one entry.
        /// </summary>
        public string getLastNonCollidableName(string old)
        {
            for (int i = 0; i < nonCollidableNames.Length; i++)
            {
                if (old.Equals(nonCollidableNames[i]))
                {
                    if (i - 1 < 0)
                    {
                        return nonCollidableNames[nonCollidableNames.Length - 1];
                    }
                    else
                    {
                        return nonCollidableNames[i - 1];
                    }
                }
            }


            return error;
        }


        /// <summary>
        /// Starting point for stepping through platforms. Index 0 exists because the array
        /// initializer fills the list.
        /// </summary>
        public string getFirstPlatformName()
        {
            return platformNames[0];
        }

        public string getFirstObstacleName()
        {
            return obstacleNames[0];
        }

        /// <summary>
        /// Gives graphics/wall_side_quad_blue_150, the slot the border ring wraps to from its last
        /// entry.
        /// </summary>
        public string getFirstBorderName()
        {
            return borderNames[0];
        }


        /// <summary>
        /// Gives graphics/asteroid, which is also what every movable lookup on a known path
        /// returns.
        /// </summary>
        public string getFirstMovableName()
        {
            return movableNames[0];
        }

        public string getFirstNonCollidableName()
        {
            return nonCollidableNames[0];
        }


        /// <summary>
        /// Builds a relative level file path by putting the number into the name: nr = 3 gives
        /// Content/Level/level3.n1crt, and nr = -1 gives Content/Level/level-1.n1crt. There is no
        /// range check and no check that the file exists.
        /// </summary>
        public string getNewLevelName(int nr)
        {
            return "Content/Level/level" + nr + ".n1crt";
        }


    }
}
