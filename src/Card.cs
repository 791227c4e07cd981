using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BingoParty
{
    //Card class that should hold the basic card functions
    public class Card
    {
        public int id; //Only relevant if more than one card is being used by the player at the same time

        public CardType type; //30, 75, 80, 90

        public Scoreboard board; //Pointer to the scoreboard this card is on

        public byte[] spots; //The actual spot values
        public bool[] marks; //Priority check marks

        public int number; //Seed given at start to ensure better brute force defense
        public int width, height; //Dimensions of the card

        public Vector3 position; //Position of the card
        public MenuOption model; //The Bingo Card
        public int free; //0 for 30,80 and 90; Center spot value for the 75
        public int cardCount; //How many cards are shown at once for the 90 card type

        public Vector3 offset; //Offset to start drawing
        public Cursor cursor; //Cursor soon to be obsolete
        public Mark mark; //Mark for checking off spots
        protected static TextureModel[] textures; //List of textures for all the numbers
        protected static TextureModel freeSpot; //Textured square used for free spot
        protected static TextureModel emptySpot; //Textured square used for non occupied spot

        protected GraphicsDevice graphics;


        public Card(GraphicsDevice newGraphics, Matrix projMatrix, Scoreboard newBoard, Cursor newCursor, Mark newMark, int newID, int seed, IAssetInterface asset, Vector3 newPosition)
            : this(newGraphics, projMatrix, newBoard, newCursor, newMark, newID, seed, asset, newPosition, 1)
        {
          
        }

        public Card(GraphicsDevice newGraphics, Matrix projMatrix, Scoreboard newBoard, Cursor newCursor, Mark newMark, int newID, int seed, IAssetInterface asset, Vector3 newPosition, int newCount)
        {
            graphics = newGraphics;
            cursor = newCursor;
            mark = newMark;
            id = newID;
            cardCount = newCount;

            if (textures == null)
            {
                freeSpot = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadTexture(AssetManager.TEXTURE_FREE_SPOT));
                emptySpot = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadTexture(AssetManager.TEXTURE_BLANK_WHITE));
          
                textures = new TextureModel[90];
                for (int i = 0; i < 90; i++)
                {
                    textures[i] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadSpotTexture(i+1, Color.Black));
                }
            }


            position = newPosition;

            board = newBoard;

            type = board.cardType;

            switch (type)
            {
                case CardType.BALLS_30:
                    width = 3;
                    height = 3;
                    model = new MenuOption(asset.LoadModel(AssetManager.MODEL_CARD_30), asset.LoadTexture(AssetManager.TEXTURE_CARD_30), Vector3.Zero, asset);
                    offset = new Vector3(-7.5f, 0, -7.5f);
                    break;
                case CardType.BALLS_75:
                    width = 5;
                    height = 5;
                    model = new MenuOption(asset.LoadModel(AssetManager.MODEL_CARD_75), asset.LoadTexture(AssetManager.TEXTURE_CARD_75), Vector3.Zero, asset);
                    offset = new Vector3(-15f, 0, -15f);
                    break;
                case CardType.BALLS_80:
                    width = 4;
                    height = 4;
                    model = new MenuOption(asset.LoadModel(AssetManager.MODEL_CARD_80), asset.LoadTexture(AssetManager.TEXTURE_CARD_80), Vector3.Zero, asset);
                    offset = new Vector3(-11.25f, 0, -11.25f);
                    break;
                case CardType.BALLS_90:
                    width = 9;
                    height = 18;
                    model = new MenuOption(asset.LoadModel(AssetManager.MODEL_CARD_90), asset.LoadTexture(AssetManager.TEXTURE_CARD_90), Vector3.Zero, asset);
                    offset = new Vector3(-30f, 0, -7.5f);
                    break;
            }

            spots = new byte[width * height];
            marks = new bool[spots.Length];

            free = 0;
            number = seed;
            ResetCard(seed);
        }

        //Determines if a spot has been called by the announcer
        public void MarkSpotIfCalled(int subCard, int spotX, int spotY, Pattern maskPattern)
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    if (board.balls[spots[spotX * width + spotY]] && (maskPattern == null || maskPattern.spots[spotY * width + spotX]))
                    {
                        marks[spotX * width + spotY] = !marks[spotX * width + spotY];
                    }
                    break;
                case CardType.BALLS_75:
                    if (((spotX == 2 && spotY == 2) || board.balls[spots[spotX * height + spotY]]) && (maskPattern == null || maskPattern.spots[spotY * width + spotX]))
                    {
                        marks[spotX * height + spotY] = !marks[spotX * height + spotY];
                    }
                    break;
                case CardType.BALLS_80:
                    if (board.balls[spots[spotX * height + spotY]] && (maskPattern == null || maskPattern.spots[spotY * width + spotX]))
                    {
                        marks[spotX * height + spotY] = !marks[spotX * height + spotY];
                    }
                    break;
                case CardType.BALLS_90:
                    if (board.balls[spots[subCard * 3 + spotX * height + spotY]])
                    {
                        marks[subCard * 3 + spotX * height + spotY] = !marks[subCard * 3 + spotX * height + spotY];
                    }
                    break;
            }
        }

        //marks a spot as called by the player
        public void MarkSpot(int subCard, int spotX, int spotY)
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    marks[spotX * width + spotY] = !marks[spotX * width + spotY];
                    break;
                case CardType.BALLS_75:
                    marks[spotX * height + spotY] = !marks[spotX * height + spotY];
                    break;
                case CardType.BALLS_80:
                    marks[spotX * width + spotY] = !marks[spotX * width + spotY];
                    break;
                case CardType.BALLS_90:
                    marks[subCard * 3 + spotX * height + spotY] = !marks[subCard * 3 + spotX * height + spotY];
                    break;
            }
        }

        //Chooses between the different card type draw functions
        public void Draw(Matrix viewMatrix, Matrix projMatrix, int subCard, int spotX, int spotY, Pattern showPattern)
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    Draw30(viewMatrix, projMatrix, subCard, spotX, spotY, showPattern);
                    break;
                case CardType.BALLS_75:
                    Draw75(viewMatrix, projMatrix, subCard, spotX, spotY, showPattern);
                    break;
                case CardType.BALLS_80:
                    Draw80(viewMatrix, projMatrix, subCard, spotX, spotY, showPattern);
                    break;
                case CardType.BALLS_90:
                    Draw90(viewMatrix, projMatrix, subCard, spotX, spotY);
                    break;
            }
        }

        //30 draw function
        public void Draw30(Matrix viewMatrix, Matrix projMatrix, int subCard, int spotX, int spotY, Pattern showPattern)
        {
            //Start by drawing the model for this card 
            float scale = 1.0f;
            if (subCard != id)
                scale = 0.5f;
            model.Draw(viewMatrix, projMatrix, position, scale);

            //Then we draw all of the spots on the card
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    emptySpot.Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_LAYER, x * 7.5f), scale);
                    if (subCard == id && y == spotX && x == spotY)
                    {
                        cursor.Draw(viewMatrix, position + offset + new Vector3(spotX * 7.5f, Constants.CURSOR_LAYER, spotY * 7.5f));
                    }
                    if ((showPattern != null && showPattern.spots[x * width + y]) || showPattern == null)
                    {
                        textures[spots[y * width + x] - 1].Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_TEXT_LAYER, x * 7.5f), 1.0f);
                    }
                    if (marks[y * width + x])
                    {
                        mark.Draw(viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.MARK_LAYER, x * 7.5f));
                    }
                }
            }
        }

        //75 draw function
        public void Draw75(Matrix viewMatrix, Matrix projMatrix, int subCard, int spotX, int spotY, Pattern showPattern)
        {
            //Start by drawing the model for this card 
            float scale = 1.0f;
            if (subCard != id)
                scale = 0.5f;
            model.Draw(viewMatrix, projMatrix, position, scale);


            //Then we draw all of the spots on the card
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    emptySpot.Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_LAYER, x * 7.5f), scale);
                    if (subCard == id && y == spotX && x == spotY)
                    {
                        cursor.Draw(viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.CURSOR_LAYER, x * 7.5f));
                    }
                    if ((showPattern != null && showPattern.spots[x * width + y]) || showPattern == null)
                    {
                        if (spots[y * width + x] == free)
                        {
                            freeSpot.Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_TEXT_LAYER, x * 7.5f), 1.0f);
                        }
                        else
                        {
                            textures[spots[y * width + x] - 1].Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_TEXT_LAYER, x * 7.5f), 1.0f);
                        }
                    }
                    if (marks[y * width + x])
                    {
                        mark.Draw(viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.MARK_LAYER, x * 7.5f));
                    }
                }
            }
        }

        //80 draw function
        public void Draw80(Matrix viewMatrix, Matrix projMatrix, int subCard, int spotX, int spotY, Pattern showPattern)
        {
            //Start by drawing the model for this card 
            float scale = 1.0f;
            if (subCard != id)
                scale = 0.5f;
            model.Draw(viewMatrix, projMatrix, position, scale);

            //Then we draw all of the spots on the card
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    emptySpot.Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_LAYER, x * 7.5f), scale);
                    if (subCard == id && y == spotX && x == spotY)
                    {
                        cursor.Draw(viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.CURSOR_LAYER, x * 7.5f));
                    }
                    if ((showPattern != null && showPattern.spots[x * width + y]) || showPattern == null)
                    {
                        textures[spots[y * width + x] - 1].Draw(ref viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.SPOT_TEXT_LAYER, x * 7.5f), 1.0f);
                    }
                    if (marks[y * width + x])
                    {
                        mark.Draw(viewMatrix, position + offset + new Vector3(y * 7.5f, Constants.MARK_LAYER, x * 7.5f));
                    }
                }
            }
        }

        //90 draw function - if we want to change the amount of cards showing at one point then we need to change this function
        public void Draw90(Matrix viewMatrix, Matrix projMatrix, int subCard, int spotX, int spotY)
        {
            //Start by drawing the model for each card, wiht scale set to 0.5 if it is not the current card
            for (int i = 0; i < cardCount; i++)
            {
                if (i == subCard)
                    model.Draw(viewMatrix, projMatrix, Constants.CARD_POSITION_90[i], 1.0f);
                else
                    model.Draw(viewMatrix, projMatrix, Constants.CARD_POSITION_90[i], 0.5f);
            }

            //Then we draw the mat in which to plce the spots from the 90s cards
            for (int j = 0; j < cardCount * 3; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    //Scale the spot image depending on what card we are rendering
                    if (j / 3 % 6 == subCard)
                        emptySpot.Draw(ref viewMatrix, Constants.CARD_POSITION_90[j / 3 % 6] + offset + new Vector3(i * 7.5f, Constants.SPOT_LAYER, (j % 3) * 7.5f), 1.0f);
                    else
                        emptySpot.Draw(ref viewMatrix, Constants.CARD_POSITION_90[j / 3 % 6] + offset + new Vector3(i * 7.5f, Constants.SPOT_LAYER, (j % 3) * 7.5f), 0.5f);
                }
            }

            //Last we draw all of the spots on the cards
            for (int z = 0; z < cardCount * 3; z++)
            {
                for (int i = 0; i < width; i++)
                {
                    if ((subCard == z / 3 % 6) && (i % width == spotX) && (z % 3 == spotY))
                    {
                        cursor.Draw(viewMatrix, Constants.CARD_POSITION_90[z / 3 % 6] + offset + new Vector3(i * 7.5f, Constants.CURSOR_LAYER, (z % 3) * 7.5f));
                    }
                    if (spots[i * height + z] != 0)
                    {
                        textures[spots[i * height + z] - 1].Draw(ref viewMatrix, Constants.CARD_POSITION_90[z / 3 % 6] + offset + new Vector3(i * 7.5f, Constants.SPOT_TEXT_LAYER, (z % 3) * 7.5f), 1.0f);
                    }
                    if (marks[i * height + z])
                    {
                        mark.Draw(viewMatrix, Constants.CARD_POSITION_90[z / 3 % 6] + offset + new Vector3(i * 7.5f, Constants.MARK_LAYER, (z % 3) * 7.5f));
                    }
                }
            }
        }

        //resets all marks by marking them as do not check
        public void ResetMarks()
        {
            for (int i = 0; i < marks.Length; i++)
            {
                marks[i] = false;
            }
        }

        //resets the card by choosing a new card number to pair by
        //decides which card type function to use to generate a new card
        public void ResetCard(int seed)
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    ResetCardSquare(seed, 10);
                    break;
                case CardType.BALLS_75:
                    ResetCardSquare(seed, 15);
                    free = spots[(width / 2) * height + (height / 2)];
                    break;
                case CardType.BALLS_80:
                    ResetCardSquare(seed, 20);
                    break;
                case CardType.BALLS_90:
                    ResetCard90(seed);
                    break;
            }
            ResetMarks();
        }

        //resets the 30, 75 and 80 card type
        public void ResetCardSquare(int seed, int step)
        {
            number = seed;
            //Number of squares
            Random rand = new Random(seed);
            bool repeat = false;
            int offset = 0;
            for (int y = 0; y < height; y++)
            {
                offset = y * width;
                for (int x = 0; x < width; x++)
                {
                    //random number in this spot within step of what the bingo column is supposed to be
                    spots[offset + x] = (byte)rand.Next(y * step + 1, (y + 1) * step + 1);

                    //check to see if number has been used before
                    do
                    {
                        repeat = false;
                        for (int z = x - 1; z >= 0; z--)
                        {
                            if (spots[offset + x] == spots[offset + z])
                            {
                                repeat = true;
                                break;
                            }
                        }
                        //if card has been repeated reselect spot
                        if (repeat)
                            spots[offset + x] = (byte)rand.Next(y * step + 1, (y + 1) * step + 1);
                    }
                    while (repeat); //keep going until we have found a nonduplicate
                }
            }
        }

        //resets the 90 card type
        public void ResetCard90(int seed)
        {
            int i;
            for (i = 0; i < spots.Length; i++)
            {
                spots[i] = 0;
            }
            number = seed;
            //Number of squares

            Random rand = new Random(seed);
            int offset = 0;
            int row = 0;

            int[] rowCount = new int[height];
            for (i = 0; i < height; i++)
            {
                rowCount[i] = 0;
            }

            int j;
            for (i = 0; i < width; i++)
            {
                offset = i * height;
                for (j = 0; j < 10; j++)
                {
                    row = rand.Next(0, 17);
                    while (spots[row + offset] != 0)
                    {
                        row++;
                        if (row > 17)
                            row = 0;
                    }
                    rowCount[row]++;
                    spots[row + offset] = (byte)((i * 10) + j + 1);
                }
            }
            int[] rowIndex = new int[height];
            int[] sort = new int[height];
            for (i = 0; i < height; i++)
            {
                rowIndex[i] = i;
                sort[i] = rowCount[i];
            }
            for (i = 0; i < height - 1; i++)
            {
                for (j = i; j < height; j++)
                {
                    if (sort[j] > sort[i])
                    {
                        int temp = sort[i];
                        sort[i] = sort[j];
                        sort[j] = temp;

                        temp = rowIndex[i];
                        rowIndex[i] = rowIndex[j];
                        rowIndex[j] = temp;
                    }
                }
            }
            int min = 0;
            int max = height - 1;
            while (min < max)
            {
                if (sort[min] == 5)
                {
                    min++;
                }
                else if (sort[max] == 5)
                {
                    max--;
                }
                else
                {
                    for (int k = 0; k < width; k++)
                    {
                        if (spots[rowIndex[min] + k * height] != 0 && spots[rowIndex[max] + k * height] == 0)
                        {
                            spots[rowIndex[max] + k * height] = spots[rowIndex[min] + k * height];
                            spots[rowIndex[min] + k * height] = 0;
                            break;
                        }
                    }
                    sort[min] = sort[min] - 1;
                    sort[max] = sort[max] + 1;

                }
            }
        }

        //Functions for determining if a pattern or meta pattern was accepted
        //These functions will generally be called from the game state depending on if someone had recently called bingo or not

        //Returns whether or not a FULL HOUSE was made
        public bool FullHouse(int subCard)
        {
            if (LineHorizontal(subCard * 3 + 0) && LineHorizontal(subCard * 3 + 1) && LineHorizontal(subCard * 3 + 2))
            {
                return true;
            }
            return false;
        }

        //Returns whether or not card contains TWO LINES
        public bool TwoLines(int subCard)
        {
            bool line1 = LineHorizontal(subCard * 3 + 0);
            bool line2 = LineHorizontal(subCard * 3 + 1);
            bool line3 = LineHorizontal(subCard * 3 + 2);
            if ((line1 && line2) || (line1 && line3) || (line2 && line3))
            {
                return true;
            }
            return false;
        }

        //Returns whether or not the line was found in this given card
        public bool OneLine(int subCard)
        {
            bool line1 = LineHorizontal(subCard * 3 + 0);
            bool line2 = LineHorizontal(subCard * 3 + 1);
            bool line3 = LineHorizontal(subCard * 3 + 2);
            if (line1 || line2 || line3)
            {
                return true;
            }
            return false;
        }

        //General function to check and see if an arbitrary pattern on a card is in place
        //Returns whether or not that pattern was found in the given card
        //DOES NOT check for win
        public bool MatchPattern(Pattern pattern)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (spots[y * width + x] != free && pattern.spots[y * width + x])
                        if (!marks[x * height + y] || !board.balls[spots[x * height + y]])
                        {
                            return false;
                        }
                }
            }
            return true;
        }

        //Returns whether or not a CARD FILLED was found in this given card
        public bool CoverAll()
        {
            for (int i = 0; i < marks.Length; i++)
            {
                if (spots[i] != free)
                    if (!marks[i] || !board.balls[spots[i]])
                    {
                        return false;
                    }
            }
            return true;
        }

        //Returns whether or not both diagonals were made
        public bool BothDiagonals()
        {
            if (LineDiagonal(true) && LineDiagonal(false))
            {
                return true;
            }
            return false;
        }

        //Determines if there is a line on the card, but NOT which line is present
        //Returns the line that was found
        public int AnyLine()
        {
            int ret = AnyHorizontal();
            if (ret == -1)
                ret = AnyVertical();
            if(ret == -1)
                ret = AnyDiagonal();
            return ret;
        }
        //returns if there is any two lines on the card
        public bool AnyTwoLines()
        {
            if (type != CardType.BALLS_90 && LineCount() >= 2)
                return true;
            return false;
        }
        //returns if there is any three lines on the card
        public bool AnyThreeLines()
        {
            if (type != CardType.BALLS_90 && LineCount() >= 3)
                return true;
            return false;
        }
        //returns if there is any four lines on the card
        public bool AnyFourLines()
        {
            if (type != CardType.BALLS_90 && LineCount() >= 4)
                return true;
            return false;
        }

        //Returns the number of lines a card has
        public int LineCount()
        {
            int count = 0;
            for (int y = 0; y < height; y++)
            {
                if (LineHorizontal(y))
                    count++;
            }
            for (int x = 0; x < width; x++)
            {
                if (LineVertical(x))
                    count++;
            }
            if (LineDiagonal(true))
                count++;

            if (LineDiagonal(false))
                count++;

            return count;
        }

        //Returns whether or not a TRIPLE BINGO was found on this card
        public bool TripleBingo()
        {
            if (AnyHorizontal() != -1 && AnyVertical() != -1 && AnyDiagonal() != -1)
                return true;
            return false;
        }

        //Determines if there is a horizontal line on the card, but NOT which horizontal line is present
        //Returns the line that was found
        public int AnyHorizontal()
        {
            for (int i = 0; i < height; i++)
            {
                if (LineHorizontal(i))
                    return 9 + i;
            }
            return -1;
        }

        //Determines if there is a vertical line on the card, but NOT which vertical line is present
        //Returns the line that was found
        public int AnyVertical()
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    for (int i = 0; i < height; i++)
                    {
                        if (LineVertical(i))
                            return i;
                    }
                    break;
                case CardType.BALLS_75:
                    for (int i = 0; i < height; i++)
                    {
                        if (LineVertical(i))
                            return i;
                    }
                    break;
                case CardType.BALLS_80:
                    for (int i = 0; i < height; i++)
                    {
                        if (LineVertical(i))
                            return i;
                    }
                    break;
            }
            return -1;
        }

        //Determines if there is a diagonal line on the card, but NOT which diagonal line is present
        //Returns the line that was found
        public int AnyDiagonal()
        {
            if (type == CardType.BALLS_90)
                return -1;
            if (LineDiagonal(true))
                return 27;
            if (LineDiagonal(false))
                return 28;
            return -1;
        }

        //Returns which corner a POSTAGE STAMP was achieved or -1
        public int PostageStamp()
        {
            int ret = -1;
            //logic to determine which corner of the pattern has been made
            //Makes sure that the card has, does have, those spots checked
            //Top left corner
            if (marks[0] && board.balls[spots[0]] && marks[1] && board.balls[spots[1]] && 
                marks[height] && board.balls[spots[height]] && 
                marks[height + 1] && board.balls[spots[height + 1]])
            {
                ret = 0;
            }
            //Top right corner
            else if (marks[height - 2] && board.balls[spots[height - 2]] && marks[height - 1] && board.balls[spots[height - 1]] && marks[height * 2 - 2] && 
                board.balls[spots[height * 2 - 2]] && marks[height * 2 - 1] && board.balls[spots[height * 2 - 1]])
            {
                ret = 1;
            }
            //Bottom left corner
            else if (marks[width * (height - 2)] && board.balls[spots[width * (height - 2)]] && marks[width * (height - 2) + 1] && 
                board.balls[spots[width * (height - 2) + 1]] && marks[width * (height - 1)] && 
                board.balls[spots[width * (height - 1)]] && marks[width * (height - 1) + 1] && board.balls[spots[width * (height - 1) + 1]])
            {
                ret = 2;
            }
            //Bottom right corner
            else if (marks[width * (height - 1) - 2] && board.balls[spots[width * (height - 1) - 2]] && marks[width * (height - 1) - 1] && 
                board.balls[spots[width * (height - 1) - 1]] && marks[width * height - 2] && board.balls[spots[width * height - 2]] && 
                marks[width * height - 1] && board.balls[spots[width * height - 1]])
            {
                ret = 3;
            }
            return ret;
        }

        //Functions that are called in the above functions
        //They return whether or not the CURRENT CARD had that specific line

        //Line will be the line going from left to right
        public bool LineVertical(int line)
        {
            for (int i = 0; i < width; i++)
            {
                if (!marks[line * height + i] || (spots[line * height + i] != free && !board.balls[spots[line * height + i]]))
                    return false;
            }
            return true;
        }

        //Line will be the line going from up to down
        public bool LineHorizontal(int line)
        {
            for (int i = 0; i < width; i++)
            {
                if (spots[i * height + line] != 0)
                {
                    if (!marks[i * height + line] || (spots[i * height + line] != free && !board.balls[spots[i * height + line]]))
                        return false;
                }
            }
            return true;
        }

        //Line should be true for left to right and false for right to left
        public bool LineDiagonal(bool left)
        {
            if (left)
            {
                for (int i = 0; i < width; i++)
                {
                    if (!marks[i * height + i] || (spots[i * height + i] != free && !board.balls[spots[i * height + i]]))
                        return false;
                }
            }
            else
            {
                for (int i = 0; i < width; i++)
                {
                    if (!marks[(i + 1) * height - (i + 1)] || (spots[(i + 1) * height - (i + 1)] != free && !board.balls[spots[(i + 1) * height - (i + 1)]]))
                        return false;
                }
            }
            return true;
        }

        public void DebugPrint()
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    DebugPrint30();
                    break;
                case CardType.BALLS_75:
                    DebugPrint75();
                    break;
                case CardType.BALLS_80:
                    DebugPrint80();
                    break;
                case CardType.BALLS_90:
                    DebugPrint90();
                    break;
            }
        }

        //Prints card to the console
        public void DebugPrintWithMarks()
        {
            switch (type)
            {
                case CardType.BALLS_30:
                    DebugPrintWithMarks30();
                    break;
                case CardType.BALLS_75:
                    DebugPrintWithMarks75();
                    break;
                case CardType.BALLS_80:
                    DebugPrintWithMarks80();
                    break;
                case CardType.BALLS_90:
                    DebugPrintWithMarks90();
                    break;
            }
        }

        private void DebugPrint30()
        {
            System.Diagnostics.Trace.WriteLine("Card (30) #" + number);
            for (int y = 0; y < 3; y++)
            {
                for (int x = 0; x < 3; x++)
                {
                    System.Diagnostics.Trace.Write(this.spots[x * width + y] + "\t");
                }
                System.Diagnostics.Trace.Write("\n");
            }


        }

        private void DebugPrint75()
        {
            System.Diagnostics.Trace.WriteLine("Card (75) #" + number);
            for (int y = 0; y < 5; y++)
            {
                for (int x = 0; x < 5; x++)
                {
                    System.Diagnostics.Trace.Write(this.spots[x * height + y] + "\t");
                }
                System.Diagnostics.Trace.Write("\n");
            }


        }

        private void DebugPrint80()
        {
            System.Diagnostics.Trace.WriteLine("Card (80) #" + number);
            for (int y = 0; y < 4; y++)
            {
                for (int x = 0; x < 4; x++)
                {
                    System.Diagnostics.Trace.Write(this.spots[x * width + y] + "\t");
                }
                System.Diagnostics.Trace.Write("\n");
            }
        }

        private void DebugPrint90()
        {
            System.Diagnostics.Trace.WriteLine("Card (90) #" + number);
            for (int y = 0; y < 18; y++)
            {
                for (int x = 0; x < 9; x++)
                {
                    if (spots[x * height + y] == 0)
                    {
                        System.Diagnostics.Trace.Write("__\t");
                    }
                    else
                    {
                        System.Diagnostics.Trace.Write(spots[x * height + y] + "\t");
                    }
                }
                if (y % 3 == 2)
                {
                    System.Diagnostics.Trace.Write("\n");
                }
                System.Diagnostics.Trace.Write("\n");
            }
        }

        public void DebugPrintWithMarks30()
        {
            System.Diagnostics.Trace.WriteLine("Card (30) #" + number);
            for (int y = 0; y < 3; y++)
            {
                for (int x = 0; x < 3; x++)
                {
                    if (marks[x * width + y])
                    {
                        System.Diagnostics.Trace.Write("[x]\t");
                    }
                    else
                        System.Diagnostics.Trace.Write(spots[x * width + y] + "\t");
                }
                System.Diagnostics.Trace.Write("\n");
            }
        }

        public void DebugPrintWithMarks75()
        {
            System.Diagnostics.Trace.WriteLine("Card (75) #" + number);
            for (int y = 0; y < 5; y++)
            {
                for (int x = 0; x < 5; x++)
                {
                    if (marks[x * height + y])
                    {
                        System.Diagnostics.Trace.Write("[x]\t");
                    }
                    else
                        System.Diagnostics.Trace.Write(spots[x * height + y] + "\t");
                }
                System.Diagnostics.Trace.Write("\n");
            }
        }

        public void DebugPrintWithMarks80()
        {
            System.Diagnostics.Trace.WriteLine("Card (80) #" + number);
            for (int y = 0; y < 4; y++)
            {
                for (int x = 0; x < 4; x++)
                {
                    if (marks[x * width + y])
                    {
                        System.Diagnostics.Trace.Write("[x]\t");
                    }
                    else
                        System.Diagnostics.Trace.Write(spots[x * width + y] + "\t");
                }
                System.Diagnostics.Trace.Write("\n");
            }
        }

        public void DebugPrintWithMarks90()
        {
            System.Diagnostics.Trace.WriteLine("Card (90) #" + number);
            for (int y = 0; y < 18; y++)
            {
                for (int x = 0; x < 9; x++)
                {
                    if (marks[x * height + y])
                    {
                        System.Diagnostics.Trace.Write("[x]\t");
                    }
                    else if (spots[x * height + y] == 0)
                    {
                        System.Diagnostics.Trace.Write("__\t");
                    }
                    else
                    {
                        System.Diagnostics.Trace.Write(spots[x * height + y] + "\t");
                    }
                }
                if (y % 3 == 2)
                {
                    System.Diagnostics.Trace.Write("\n");
                }
                System.Diagnostics.Trace.Write("\n");
            }
        }
    }
}
