/*
 * Holds one player's saved profile as a serializable value. It records the chosen frame, table,
 * mark and ink styles, an unlocked byte per category, a fireball count, games won and played kept
 * separately for the suffixes 30, 75, 80 and 90, games miscalled and cards played. Because it is a
 * struct, it is copied on assignment, and default(Profile) has every counter at zero.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    [Serializable]
    public struct Profile
    {
        public ParticleType frameType;
        public Table tableType;
        public MarkType markType;
        public InkColor inkColor;

        /// <summary>
        /// These are bytes, so each unlocked value is limited to 0 to 255.
        /// </summary>
        public byte unlockedFrame;
        public byte unlockedTable;
        public byte unlockedMark;
        public byte unlockedInk;

        public int fireballs;

        public int gamesWon30;
        public int gamesWon75;
        public int gamesWon80;
        public int gamesWon90;

        public int gamesMiscalled;

        public int gamesPlayed30;
        public int gamesPlayed75;
        public int gamesPlayed80;
        public int gamesPlayed90;

        public int cardsPlayed;

        /// <summary>
        /// Parameters follow field order. Many are consecutive ints, so swapped arguments, such as
        /// won and played counts, still compile without error.
        /// </summary>
        public Profile(ParticleType newFrame,
            Table newTable, MarkType newMark, InkColor newInk,
            byte newUFrame,
            byte newUTable, byte newUMark, byte newUInk,
            int newFireballs,
            int newGamesWon30, int newGamesWon75, int newGamesWon80, int newGamesWon90,
            int newGamesMiscalled,
            int newGamesPlayed30, int newGamesPlayed75, int newGamesPlayed80, int newGamesPlayed90,
            int newCardsPlayed)
        {
            frameType = newFrame;
            tableType = newTable;
            markType = newMark; inkColor = newInk;

            unlockedFrame = newUFrame;
            unlockedTable = newUTable;
            unlockedMark = newUMark;
            unlockedInk = newUInk;

            fireballs = newFireballs;

            gamesWon30 = newGamesWon30;
            gamesWon75 = newGamesWon75;
            gamesWon80 = newGamesWon80;
            gamesWon90 = newGamesWon90;

            gamesMiscalled = newGamesMiscalled;

            gamesPlayed30 = newGamesPlayed30;
            gamesPlayed75 = newGamesPlayed75;
            gamesPlayed80 = newGamesPlayed80;
            gamesPlayed90 = newGamesPlayed90;

            cardsPlayed = newCardsPlayed;
        }
    }
}
