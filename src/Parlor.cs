#region File Description
//-----------------------------------------------------------------------------
// Parlor.cs
//
// Class containing names for tables that promote gaming.
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace BingoParty
{
    ///<summary>
    ///The super amazing class that holds the names for game tables. Parlors, if you will
    ///</summary>
    public static class Parlor
    {
        //How many names are stored in each enum
        public static int TYPE_COUNT = 13;
        /// <summary>
        /// CreateGameState uses these counts as the exclusive upper bound of Random.Next for
        /// session properties 6 and 7, so the type index falls in 0 to 12 and the name index in 0
        /// to 14. These match the 13 cases in GetParlorType and the 15 cases in GetParlorName. If a
        /// case is added without raising the count, it is never picked at random.
        /// </summary>
        public static int NAME_COUNT = 15;
        

        /// <summary>
        /// Returns the first word of a table name. It keeps a trailing space so that it can be
        /// joined directly to GetParlorName, for example CAT and DEN give "Cat Den".
        /// </summary>
        public static string GetParlorType(ParlorType type)
        {
            // A value with no matching case falls out of the switch to the default below instead
            // of throwing, so an index past the listed names still gives a usable word.
            switch (type)
            {
                case ParlorType.BINGO:
                    return "Bingo ";
                case ParlorType.PURPLE:
                    return "Purple ";
                case ParlorType.PARTY:
                    return "Party ";
                case ParlorType.HAPPY:
                    return "Happy ";
                case ParlorType.AVIAN:
                    return "Avian ";
                case ParlorType.CAT:
                    return "Cat ";
                case ParlorType.CARD:
                    return "Card ";
                case ParlorType.BEAR:
                    return "Bear ";
                case ParlorType.VIDEO:
                    return "Video ";
                case ParlorType.GAME:
                    return "Game ";
                case ParlorType.BLUE:
                    return "Blue ";
                case ParlorType.APPLE:
                    return "Apple ";
                case ParlorType.GLASS:
                    return "Glass ";
            }
            return "Bingo ";//Default if no matches
        }

        /// <summary>
        /// Returns the second word, with no trailing space. Any value without a case falls back to
        /// "Parlor", so unknown input ends up as a "Bingo Parlor" style name when both methods fall
        /// back.
        /// </summary>
        public static string GetParlorName(ParlorName name)
        {
            switch (name)
            {
                case ParlorName.PARLOR:
                    return "Parlor";
                case ParlorName.BAR:
                    return "Bar";
                case ParlorName.SPOT:
                    return "Spot";
                case ParlorName.PALACE:
                    return "Palace";
                case ParlorName.LODGE:
                    return "Lodge";
                case ParlorName.INN:
                    return "Inn";
                case ParlorName.MANOR:
                    return "Manor";
                case ParlorName.PIT:
                    return "Pit";
                case ParlorName.HALL:
                    return "Hall";
                case ParlorName.HOUSE:
                    return "House";
                case ParlorName.LOUNGE:
                    return "Lounge";
                case ParlorName.CENTER:
                    return "Center";
                case ParlorName.HARBOR:
                    return "Harbor";
                case ParlorName.SHACK:
                    return "Shack";
                case ParlorName.DEN:
                    return "Den";
            }
            return "Parlor";//Default if no matches
        }
    }
}
