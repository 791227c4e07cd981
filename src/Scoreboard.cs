/*
 * Holds one bingo session's draw order and draws the board of called numbers. NewGame seeds a
 * Random and shuffles the numbers 1 to ballCount into callList. CallNumber then walks that list
 * one call at a time, marking balls and tracking the current and previous numbers. Draw lays out
 * one spot per number, highlighting the current call with a blink and the previous one in red. The
 * spot textures are static and built by the first instance, so every scoreboard shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class Scoreboard
    {
        /// <summary>
        /// Counts Draw calls for the blink of the current number and wraps at 40.
        /// </summary>
        public int flashCount;
        public int seed; //random seed used for this session
        public bool[] balls; //flags for all selected numbers
        public CardType cardType; //style of bingo card
        /// <summary>
        /// Shuffled draw order; callIndex is the position of the next call.
        /// </summary>
        public byte[] callList;
        public int callIndex;
        public int ballCount;
        public byte lastNumber;
        public byte currentNumber;
        public int width;
        public int height;
        public MenuOption model;
        public Vector3 position;
        public Random rand;
        public Random fireRand;
        public int fireBall;

        private Vector3 offset;
        private TextureModel boardTexture;
        /// <summary>
        /// Static caches of 91 spot models each: yellow for normal spots, red for the previous call
        /// and blue for the current call. They are filled once by whichever Scoreboard is
        /// constructed first, so later instances' projMatrix and asset are not used for them.
        /// </summary>
        private static TextureModel[] textures;
        private static TextureModel[] current;
        private static TextureModel[] last;

        public Scoreboard(Matrix projMatrix, CardType newType, TextureModel newTexture, Vector3 newPosition, IAssetInterface asset)
        {
            boardTexture = newTexture;

            if (textures == null)
            {
                textures = new TextureModel[91];
                last = new TextureModel[91];
                current = new TextureModel[91];
                for (int x = 0; x < 91; x++)
                {
                    // Entry x shows number x + 1, so indices 0 to 89 cover the largest card of 90
                    // balls.
                    textures[x] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadSpotTexture(x + 1, Color.Yellow));
                    last[x] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadSpotTexture(x + 1, Color.Red));
                    current[x] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadSpotTexture(x + 1, Color.Blue));
                }
            }

            cardType = newType;
            flashCount = 0;
            ballCount = 0;
            lastNumber = 0;
            currentNumber = 0;
            position = newPosition;
            fireRand = new Random();

            //calculate range of numbers, width, height and offset
            switch (cardType)
            {
                case CardType.BALLS_30:
                    width = 10;
                    height = 3;
                    ballCount = 30;
                    // Offsets centre the grid on position. Spots are 6.5 apart across and 6 apart
                    // down, so for 30 balls the half-extents are 9 × 6.5 / 2 = 29.25 and 2 × 6 / 2
                    // = 6.
                    offset = new Vector3(-29.25f, 0f, -6f);
                    break;
                case CardType.BALLS_75:
                    width = 15;
                    height = 5;
                    ballCount = 75;
                    offset = new Vector3(-45.5f, 0f, -12f);
                    break;
                case CardType.BALLS_80:
                    width = 20;
                    height = 4;
                    ballCount = 80;
                    offset = new Vector3(-61.75f, 0f, -9f);
                    break;
                case CardType.BALLS_90:
                    width = 18;
                    height = 5;
                    ballCount = 90;
                    offset = new Vector3(-55.25f, 0f, -12f);
                    break;
                // An unlisted card type leaves width, height and ballCount at 0, giving an empty
                // board and an empty callList.
                default:
                    break;
            }
            // One extra slot lets balls be indexed by the number itself, 1 to ballCount, leaving
            // index 0 unused.
            balls = new bool[ballCount + 1];
            callList = new byte[ballCount];
        }

        public void NewGame(int newSeed)
        {
            seed = newSeed;
            // Equal seeds give the same call order and fire ball, because Random with a fixed seed
            // repeats its sequence.
            rand = new Random(seed);
            Randomize();
        }

        private void Randomize()
        {
            //reset call balls
            for (var x = 0; x < balls.Length; x++)
            {
                balls[x] = false;
            }

            //populate temporary call list
            List<byte> tempList = new List<byte>();
            callIndex = 0;
            for (var x = 0; x < ballCount; x++)
            {
                tempList.Add((byte)(x + 1));
            }

            //populate call list using random swaps
            int rndNumber = 0;
            // Each step takes a random remaining number and places it from the end backwards,
            // producing every number from 1 to ballCount once, in random order.
            for (int x = tempList.Count - 1; x >= 0; x--)
            {
                rndNumber = rand.Next(tempList.Count);
                callList[x] = tempList[rndNumber];
                tempList.RemoveAt(rndNumber);
            }

            //grab random fire number from after the first five calls
            fireBall = callList[rand.Next(5, callList.Length)];
        }

        public bool GameOver()
        {
            return callIndex >= ballCount;
        }

        public byte CallNumber()
        {
            if (callIndex < ballCount)
            {
                balls[callList[callIndex]] = true;
                lastNumber = currentNumber;
                currentNumber = callList[callIndex];
                return callList[callIndex++];
            }
            // 255 signals that every number has been called; real numbers never exceed 90.
            return 255;
        }

        public void Draw(Matrix viewMatrix, Matrix projMatrix)
        {
            //setup scoreboard matrix
            boardTexture.Draw(ref viewMatrix, position, 1f);

            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    // i = x * height + y visits every index from 0 to width * height - 1 once.
                    // Number i + 1 is placed at column i % width and row i / width, so the board
                    // reads in rows; for 75 balls, number 17 has i = 16 and lands at column 1, row
                    // 1.
                    if (balls[x * height + y + 1])
                    {
                        if (x * height + y + 1 == currentNumber)
                        {
                            // The current number is drawn only in the first 20 of every 40 Draw
                            // calls, so it blinks.
                            if (flashCount < 20)
                            {
                                current[x * height + y].Draw(ref viewMatrix, position + offset + new Vector3((x * height + y) % width * 6.5f, Constants.SPOT_TEXT_LAYER, (x * height + y) / width * 6f), 1f);
                            }
                        }
                        else if (x * height + y + 1 == lastNumber)
                        {
                            last[x * height + y].Draw(ref viewMatrix, position + offset + new Vector3((x * height + y) % width * 6.5f, Constants.SPOT_TEXT_LAYER, (x * height + y) / width * 6f), 1f);
                        }
                        else
                        {
                            textures[x * height + y].Draw(ref viewMatrix, position + offset + new Vector3((x * height + y) % width * 6.5f, Constants.SPOT_TEXT_LAYER, (x * height + y) / width * 6f), 1f);
                        }
                    }
                    else
                    {
                        // Uncalled numbers use the yellow spot with 0.25 passed in place of 1.
                        textures[x * height + y].Draw(ref viewMatrix, position + offset + new Vector3((x * height + y) % width * 6.5f, Constants.SPOT_TEXT_LAYER, (x * height + y) / width * 6f), 0.25f);
                    }
                }
            }

            flashCount++;
            if (flashCount >= 40)
            {
                flashCount = 0;
            }
        }
    }
}
