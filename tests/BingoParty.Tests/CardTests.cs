using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace BingoParty.Tests
{
    /// <summary>
    /// The win rules of Card and Pattern for each game type, driven as GameState drives them: a card dealt
    /// on a scoreboard, numbers called in the board's order, spots marked by (column, row) as the cursor does
    /// (Casual: MarkSpotIfCalled with the pattern's mask; Relaxed and Strict: MarkSpot), then the win check.
    /// </summary>
    public class CardTests : IClassFixture<CardTests.Device>
    {
        /// <summary>One game started for its graphics device and asset manager, which cards are made with.</summary>
        public sealed class Device : IDisposable
        {
            public readonly Play Play = new Play();

            public void Dispose() { Play.Dispose(); }
        }

        readonly Game1 game;

        public CardTests(Device device)
        {
            game = device.Play.Game;
        }

        /// <summary>A card dealt as GameState deals it, on a new board with nothing called yet.</summary>
        Card Deal(CardType type, int seed)
        {
            IAssetInterface asset = (IAssetInterface)game.Services.GetService(typeof(IAssetInterface));
            Scoreboard board = new Scoreboard(Matrix.Identity, type, null, Vector3.Zero, asset);
            board.NewGame(seed);
            if (type == CardType.BALLS_90)
                return new Card(game.GraphicsDevice, Matrix.Identity, board, null, null, 0, seed, asset, Vector3.Zero, 6);
            return new Card(game.GraphicsDevice, Matrix.Identity, board, null, null, 0, seed, asset, Vector3.Zero);
        }

        /// <summary>The number at a spot; sub is the ticket of a 90-ball card (rows 0-2 of that ticket).</summary>
        static int Number(Card card, int column, int row, int sub = 0)
        {
            return card.spots[column * card.height + sub * 3 + row];
        }

        /// <summary>Calls numbers in the board's order until all those spots' numbers are called, or all but the last one.</summary>
        static void Call(Card card, List<int[]> spots, bool allButLast = false, int sub = 0)
        {
            List<int> numbers = spots.Select(s => Number(card, s[0], s[1], sub)).Where(n => n != card.free || card.free == 0).ToList();
            int left = numbers.Count(n => !card.board.balls[n]);
            while (left > (allButLast ? 1 : 0))
            {
                if (numbers.Contains(card.board.CallNumber())) left--;
            }
        }

        static List<int[]> Row(Card card, int row)
        {
            int width = card.type == CardType.BALLS_90 ? 9 : card.width;
            return Enumerable.Range(0, width).Where(c => card.type != CardType.BALLS_90 || Number(card, c, row % 3, row / 3) != 0)
                .Select(c => new[] { c, row }).ToList();
        }

        static List<int[]> Spots(Pattern pattern, int width)
        {
            return Enumerable.Range(0, pattern.spots.Length).Where(x => pattern.spots[x]).Select(x => new[] { x % width, x / width }).ToList();
        }

        [Theory]
        [InlineData(CardType.BALLS_30)]
        [InlineData(CardType.BALLS_75)]
        [InlineData(CardType.BALLS_80)]
        public void ALineWinsOnlyWhenEverySpotIsCalledAndMarked(CardType type)
        {
            // The middle row: on the 75-ball card it runs through the free spot, which is marked but never called.
            Card card = Deal(type, 7);
            List<int[]> line = Row(card, card.height / 2);

            Call(card, line);
            foreach (int[] spot in line.Take(line.Count - 1)) card.MarkSpotIfCalled(0, spot[0], spot[1], null);
            Assert.Equal(-1, card.AnyLine());                    // near miss: the last spot is not marked
            card.MarkSpotIfCalled(0, line.Last()[0], line.Last()[1], null);
            Assert.Equal(9 + card.height / 2, card.AnyLine());   // bingo on that row
            Assert.Equal(9 + card.height / 2, card.AnyHorizontal());
            Assert.Equal(-1, card.AnyVertical());
            Assert.Equal(-1, card.AnyDiagonal());

            // A false claim: in Relaxed every spot of a column may be marked, but one of them is not called.
            card = Deal(type, 8);
            List<int[]> column = Enumerable.Range(0, card.height).Select(r => new[] { 0, r }).ToList();
            Call(card, column, allButLast: true);
            foreach (int[] spot in column) card.MarkSpot(0, spot[0], spot[1]);
            Assert.Equal(-1, card.AnyVertical());
            Call(card, column);
            Assert.Equal(0, card.AnyVertical());
        }

        [Theory]
        [InlineData(CardType.BALLS_30, PatternType.PLUS)]
        [InlineData(CardType.BALLS_75, PatternType.LUCKY_SEVEN)]
        [InlineData(CardType.BALLS_80, PatternType.FOUR_CORNERS)]
        public void AShapeWinsWhenItsSpotsAreCalledAndMarked(CardType type, PatternType shape)
        {
            Card card = Deal(type, 11);
            Pattern pattern = Pattern.GetPattern(type, shape);
            List<int[]> spots = Spots(pattern, card.width);

            // Casual: before a number is called its spot can't be marked, nor a called spot outside the pattern.
            card.MarkSpotIfCalled(0, spots[0][0], spots[0][1], pattern);
            Assert.DoesNotContain(true, card.marks);
            int outside = Array.IndexOf(pattern.spots, false);
            while (!card.board.GameOver()) card.board.CallNumber();
            card.MarkSpotIfCalled(0, outside % card.width, outside / card.width, pattern);
            Assert.DoesNotContain(true, card.marks);

            foreach (int[] spot in spots.Skip(1)) card.MarkSpotIfCalled(0, spot[0], spot[1], pattern);
            Assert.False(card.MatchPattern(pattern));            // near miss: one spot of the shape unmarked
            card.MarkSpotIfCalled(0, spots[0][0], spots[0][1], pattern);
            Assert.True(card.MatchPattern(pattern));

            // A false claim: Relaxed marks the whole shape on a new card, where one of its numbers is not called.
            card = Deal(type, 12);
            Call(card, spots, allButLast: true);
            foreach (int[] spot in spots) card.MarkSpot(0, spot[0], spot[1]);
            Assert.False(card.MatchPattern(pattern));
        }

        [Fact]
        public void CoverAllOnThe75BallCardNeedsAllButTheFreeSpot()
        {
            Card card = Deal(CardType.BALLS_75, 21);
            List<int[]> all = Enumerable.Range(0, 25).Select(x => new[] { x % 5, x / 5 }).ToList();
            Call(card, all, allButLast: true);
            foreach (int[] spot in all.Where(s => s[0] != 2 || s[1] != 2)) card.MarkSpot(0, spot[0], spot[1]);
            Assert.False(card.CoverAll());                        // false claim: one number still to come
            Call(card, all);
            Assert.True(card.CoverAll());
            card.MarkSpot(0, 4, 4);
            Assert.False(card.CoverAll());                        // near miss: a mark taken off again
        }

        [Fact]
        public void PostageStampOnThe80BallCardIsAnyCornerSquare()
        {
            Card card = Deal(CardType.BALLS_80, 31);
            List<int[]> stamp = new List<int[]> { new[] { 2, 2 }, new[] { 3, 2 }, new[] { 2, 3 }, new[] { 3, 3 } };
            Call(card, stamp);
            foreach (int[] spot in stamp.Take(3)) card.MarkSpotIfCalled(0, spot[0], spot[1], null);
            card.MarkSpotIfCalled(0, 1, 3, null);
            Assert.Equal(-1, card.PostageStamp());                // near miss: three of the square and one beside it
            card.MarkSpotIfCalled(0, 3, 3, null);
            Assert.Equal(3, card.PostageStamp());
        }

        [Fact]
        public void The90BallTicketsWinByTheirOwnRows()
        {
            Card card = Deal(CardType.BALLS_90, 41);
            const int ticket = 4;

            // Every row of every ticket holds five numbers; the six tickets hold 1-90 once.
            for (int row = 0; row < 18; row++) Assert.Equal(5, Row(card, row).Count);
            Assert.Equal(Enumerable.Range(1, 90), card.spots.Where(n => n != 0).Select(n => (int)n).OrderBy(n => n));

            List<int[]>[] rows = Enumerable.Range(0, 3).Select(r => Row(card, ticket * 3 + r).Select(s => new[] { s[0], r }).ToList()).ToArray();
            foreach (List<int[]> row in rows) Call(card, row, sub: ticket);
            foreach (int[] spot in rows[0].Concat(rows[1]).Concat(rows[2].Skip(1))) card.MarkSpotIfCalled(ticket, spot[0], spot[1], null);
            Assert.True(card.OneLine(ticket));
            Assert.True(card.TwoLines(ticket));
            Assert.False(card.FullHouse(ticket));                 // near miss: one number of the third row unmarked
            Assert.False(card.OneLine(ticket - 1));               // the ticket beside it has nothing
            card.MarkSpotIfCalled(ticket, rows[2][0][0], rows[2][0][1], null);
            Assert.True(card.FullHouse(ticket));

            // A false claim: a row marked in Relaxed before its last number is called.
            card = Deal(CardType.BALLS_90, 42);
            List<int[]> line = Row(card, 0);
            Call(card, line, allButLast: true);
            foreach (int[] spot in line) card.MarkSpot(0, spot[0], spot[1]);
            Assert.False(card.OneLine(0));
        }
    }
}
