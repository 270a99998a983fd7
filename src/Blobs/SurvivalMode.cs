/*
 * A Gameplay mode with no end after a level: finishing one calls LevelUp directly and resets
 * startingNum, and setup records the survival game mode ID that matches the chosen difficulty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Blobs
{
    public class SurvivalMode : Gameplay
    {
        public SurvivalMode(Game game, Diffuclty diffuclty)
            : base(game, diffuclty)
        {

        }

           
        protected override void LevelFinished()
        {
            // LevelUp runs first, and startingNum is set after it so that it ends up at 1.
            LevelUp();
            startingNum = 1;//have to restart it because levelup gets called after the super class gets update            
        }

        protected override void GameModeSetup()
        {
            // Base setup runs first, so the ID set here is the one that stays.
            base.GameModeSetup();

            if (diffuclty == Diffuclty.Easy)
            {
                gameModeID = (int)Blobs.GameModeID.Survival_Easy;
            }
            else if (diffuclty == Diffuclty.Medium)
            {
                gameModeID = (int)Blobs.GameModeID.Survival_Medium;
            }
            else if (diffuclty == Diffuclty.Hard)
            {
                gameModeID = (int)Blobs.GameModeID.Survival_Hard;
            }         
        }
    }
}
