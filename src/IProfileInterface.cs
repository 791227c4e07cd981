/*
 * Player profile: the current mark, table, frame and ink color, lists of unlocked items of each
 * kind, numeric stats, and loading, creating or saving the profile for a signed-in gamer on a
 * storage device.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace BingoParty
{
    public interface IProfileInterface
    {
        void SetCurrentMark(MarkType mark);

        void SetCurrentTable(Table type);

        void SetCurrentFrame(ParticleType type);

        void SetCurrentInkColor(InkColor color);

        Mark GetCurrentMark();

        Table GetCurrentTable();

        ParticleType GetCurrentFrame();

        InkColor GetCurrentInkColor();

        List<Mark> GetUnlockedMarks();

        List<Table> GetUnlockedTables();

        List<ParticleType> GetUnlockedFrames();

        List<InkColor> GetUnlockedInkColors();

        bool IncrementProfileStat(StatType type);

        int GetProfileStat(StatType type);
        
        bool LoadProfile(SignedInGamer player, StorageDevice newDevice);
        
        bool NewProfile(SignedInGamer player, StorageDevice newDevice);

        /// <summary>
        /// OptionSubstate treats false as a failed save and shows an error box.
        /// </summary>
        bool SaveProfile();

        SignedInGamer CurrentPlayer();
    }
}
