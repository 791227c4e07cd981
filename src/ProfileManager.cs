/*
 * Keeps the signed-in gamer and their Profile: the stats, the items unlocked by them and the chosen
 * mark, ink, table and frame. The profile is saved as XML in a container on the gamer's storage
 * device; with no device the game is played without saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace BingoParty
{
    /// <summary>
    /// The constructor builds a fresh profile, so the getters work before any gamer is loaded.
    /// Initialize must run before any Mark is created, because CreateMark uses the asset service
    /// and the projection set there.
    /// </summary>
    public class ProfileManager : GameComponent, IProfileInterface
    {
        /// <summary>
        /// Every gamer's profile is kept in this one container, in a file named after the gamertag.
        /// </summary>
        private const string CONTAINER_NAME = "BingoParty";

        /// <summary>
        /// Frames unlock like the other items, by fireballs: the chase frame at once, the glow
        /// frame at UNLOCKABLE_FIREBALL.
        /// </summary>
        private static readonly int[] UNLOCKABLE_FRAME = new int[] { 0, Constants.UNLOCKABLE_FIREBALL };

        /// <summary>
        /// Built once for the Profile type and shared by loading and saving.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Profile));

        private Profile profile;
        private SignedInGamer gamer;
        private StorageDevice device;

        private IAssetInterface asset;
        private Matrix projMatrix;

        public ProfileManager(Game game)
            : base(game)
        {
            ResetProfile();
        }

        public override void Initialize()
        {
            asset = (IAssetInterface)Game.Services.GetService(typeof(IAssetInterface));
            // The projection takes the viewport's aspect ratio as it is when Initialize runs;
            // every TextureModel made for a mark uses this matrix.
            projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(Constants.FIELD_OF_VIEW), Game.GraphicsDevice.Viewport.AspectRatio, Constants.MIN_VIEWING_DEPTH, Constants.MAX_VIEWING_DEPTH);

            base.Initialize();
        }

        #region Storage

        public SignedInGamer CurrentPlayer()
        {
            return gamer;
        }

        public bool LoadProfile(SignedInGamer player, StorageDevice newDevice)
        {
            gamer = player;
            device = newDevice;
            // Resetting first means every false return leaves a fresh profile with the start items
            // unlocked, never the previous gamer's.
            ResetProfile();

            if (device == null)
            {
                return false;
            }

            try
            {
                using (StorageContainer container = device.OpenContainer(CONTAINER_NAME))
                {
                    string file = Path.Combine(container.Path, gamer.Gamertag + ".xml");
                    if (!File.Exists(file))
                    {
                        return false;
                    }

                    using (FileStream stream = File.OpenRead(file))
                    {
                        // If deserialising throws, this assignment is skipped and the reset
                        // profile stays. The unlocked counts come from the file as stored and are
                        // raised to the stats at the next IncrementProfileStat.
                        profile = (Profile)serializer.Deserialize(stream);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any error, such as an unreadable container or malformed XML, gives false, just
                // as a missing file does.
                return false;
            }
        }

        public bool NewProfile(SignedInGamer player, StorageDevice newDevice)
        {
            gamer = player;
            device = newDevice;
            ResetProfile();

            // The fresh profile is written at once, and File.Create replaces any file already
            // saved under this gamertag. With no device the result is false.
            return device != null && SaveProfile();
        }

        /// <returns>False only when writing fails; with no device there is nothing to write.</returns>
        public bool SaveProfile()
        {
            if (device == null)
            {
                return true;
            }

            try
            {
                // File.Create truncates an existing profile file, so each save rewrites the whole
                // profile.
                using (StorageContainer container = device.OpenContainer(CONTAINER_NAME))
                using (FileStream stream = File.Create(Path.Combine(container.Path, gamer.Gamertag + ".xml")))
                {
                    serializer.Serialize(stream, profile);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void ResetProfile()
        {
            profile = new Profile();
            // Unlock on the zeroed stats opens every item whose threshold is 0. For frames, { 0,
            // UNLOCKABLE_FIREBALL } with 0 fireballs gives an unlocked count of 1 (the chase frame
            // only) when UNLOCKABLE_FIREBALL is above 0.
            Unlock();
        }

        #endregion // Storage

        #region Stats

        public bool IncrementProfileStat(StatType type)
        {
            // The ++ goes through the ref returned by Stat, so it writes the profile field itself;
            // the change reaches storage only at SaveProfile.
            Stat(type)++;
            return Unlock();
        }

        public int GetProfileStat(StatType type)
        {
            return Stat(type);
        }

        /// <summary>
        /// Returning by ref lets one switch serve both reading and incrementing. This needs the
        /// Profile members to be fields, since a property can't be returned by ref. A StatType
        /// without a case throws for both callers.
        /// </summary>
        private ref int Stat(StatType type)
        {
            switch (type)
            {
                case StatType.FIREBALLS: return ref profile.fireballs;
                case StatType.GAMES_WON_30: return ref profile.gamesWon30;
                case StatType.GAMES_WON_75: return ref profile.gamesWon75;
                case StatType.GAMES_WON_80: return ref profile.gamesWon80;
                case StatType.GAMES_WON_90: return ref profile.gamesWon90;
                case StatType.GAMES_MISCALLED: return ref profile.gamesMiscalled;
                case StatType.GAMES_PLAYED_30: return ref profile.gamesPlayed30;
                case StatType.GAMES_PLAYED_75: return ref profile.gamesPlayed75;
                case StatType.GAMES_PLAYED_80: return ref profile.gamesPlayed80;
                case StatType.GAMES_PLAYED_90: return ref profile.gamesPlayed90;
                case StatType.CARDS_PLAYED: return ref profile.cardsPlayed;
                default: throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Brings the unlocked counts up to the stats. The UNLOCKABLE_* arrays hold, per item in
        /// enum order, the total that unlocks it (0: unlocked from the start): marks by games
        /// played, tables by cards played, inks by games won, frames by fireballs.
        /// </summary>
        /// <returns>True if an item was unlocked.</returns>
        private bool Unlock()
        {
            // Marks and inks unlock on totals over all four card types, not per type.
            int played = profile.gamesPlayed30 + profile.gamesPlayed75 + profile.gamesPlayed80 + profile.gamesPlayed90;
            int won = profile.gamesWon30 + profile.gamesWon75 + profile.gamesWon80 + profile.gamesWon90;

            // The single | evaluates all four calls, so every category is brought up to date even
            // after an earlier one reports an unlock; || would skip the rest.
            return Unlock(ref profile.unlockedMark, Constants.UNLOCKABLE_MARK, played)
                | Unlock(ref profile.unlockedTable, Constants.UNLOCKABLE_TABLE, profile.cardsPlayed)
                | Unlock(ref profile.unlockedInk, Constants.UNLOCKABLE_INK, won)
                | Unlock(ref profile.unlockedFrame, UNLOCKABLE_FRAME, profile.fireballs);
        }

        private static bool Unlock(ref byte unlocked, int[] thresholds, int total)
        {
            byte count = 0;
            // Counts the leading thresholds that the total reaches and stops at the first one
            // above it, so the arrays must ascend. Example: thresholds { 0, 5, 10 } with a total
            // of 7 give 2.
            while (count < thresholds.Length && thresholds[count] <= total)
            {
                count++;
            }

            // An equal or smaller count changes nothing, so this method never lowers the unlocked
            // count, even if a stat is lower.
            if (count <= unlocked)
            {
                return false;
            }

            unlocked = count;
            return true;
        }

        #endregion // Stats

        #region Unlockables

        public List<Mark> GetUnlockedMarks()
        {
            List<Mark> marks = new List<Mark>();
            // The unlocked items are the first unlockedMark members in enum order: item x is
            // unlocked exactly when x < unlockedMark.
            for (int x = 0; x < profile.unlockedMark; x++)
            {
                marks.Add(CreateMark((MarkType)x));
            }
            return marks;
        }

        public List<Table> GetUnlockedTables()
        {
            List<Table> tables = new List<Table>();
            for (int x = 0; x < profile.unlockedTable; x++)
            {
                tables.Add((Table)x);
            }
            return tables;
        }

        public List<ParticleType> GetUnlockedFrames()
        {
            List<ParticleType> frames = new List<ParticleType>();
            for (int x = 0; x < profile.unlockedFrame; x++)
            {
                frames.Add((ParticleType)x);
            }
            return frames;
        }

        public List<InkColor> GetUnlockedInkColors()
        {
            List<InkColor> colors = new List<InkColor>();
            for (int x = 0; x < profile.unlockedInk; x++)
            {
                colors.Add((InkColor)x);
            }
            return colors;
        }

        /// <summary>
        /// Every call gives a new Mark, tinted with the current ink, so a menu preview that
        /// re-tints its own marks leaves the marks on the cards alone.
        /// </summary>
        private Mark CreateMark(MarkType type)
        {
            // Every mark shares the spot model and differs only by the textures it is drawn with.
            Model model = asset.LoadModel(AssetManager.MODEL_SPOT);

            // Disc and crystal have an untinted rim/edge under the inked part
            TextureModel plain = null;
            if (type == MarkType.MARK_DISC)
            {
                plain = new TextureModel(projMatrix, model, asset.LoadTexture(AssetManager.TEXTURE_MARK_RIM));
            }
            else if (type == MarkType.MARK_CRYSTAL)
            {
                plain = new TextureModel(projMatrix, model, asset.LoadTexture(AssetManager.TEXTURE_MARK_CRYSTAL));
            }

            // plain stays null for every mark type except disc and crystal.
            Mark mark = new Mark(type, plain, new TextureModel(projMatrix, model, asset.LoadMarkTexture(type)));
            // INK_COLOR is indexed by the InkColor value, so its entries must follow the enum's
            // order.
            mark.color = Constants.INK_COLOR[(int)profile.inkColor];
            return mark;
        }

        #endregion // Unlockables

        #region Current Choices

        public Mark GetCurrentMark()
        {
            // Gives a new Mark on each call, tinted with the ink chosen at the time of the call; a
            // later SetCurrentInkColor does not retint it.
            return CreateMark(profile.markType);
        }

        public Table GetCurrentTable()
        {
            return profile.tableType;
        }

        public ParticleType GetCurrentFrame()
        {
            return profile.frameType;
        }

        public InkColor GetCurrentInkColor()
        {
            return profile.inkColor;
        }

        public void SetCurrentMark(MarkType mark)
        {
            // The setters accept any value, unlocked or not, and change only the in-memory profile
            // until SaveProfile.
            profile.markType = mark;
        }

        public void SetCurrentTable(Table type)
        {
            profile.tableType = type;
        }

        public void SetCurrentFrame(ParticleType type)
        {
            profile.frameType = type;
        }

        public void SetCurrentInkColor(InkColor color)
        {
            profile.inkColor = color;
        }

        #endregion // Current Choices
    }
}
