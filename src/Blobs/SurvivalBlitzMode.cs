/*
 * A Blitz variant with no end after a level: finishing one calls LevelUp directly, which in
 * BlitzMode also restarts the shorter clock, and it reports its own survival game mode IDs for
 * each difficulty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Blobs
{
    public class SurvivalBlitzMode : BlitzMode
    {
        public SurvivalBlitzMode(Game game, Diffuclty diffuclty)
            : base(game, diffuclty)
        {

        }


        protected override void LevelFinished()
        {
            // Going through BlitzMode.LevelUp resets the clock and the panic state along with the
            // level.
            LevelUp();
            startingNum = 1;//have to restart it becasue levelup gets called after the super class gets update
        }

        protected override void GameModeSetup()
        {
            // The base sets the Blitz IDs first, and the branches below replace them.
            base.GameModeSetup();

            if (diffuclty == Diffuclty.Easy)
            {
                gameModeID = (int)Blobs.GameModeID.Blitz_Survival_Easy;
            }
            else if (diffuclty == Diffuclty.Medium)
            {
                gameModeID = (int)Blobs.GameModeID.Blitz_Survival_Medium;
            }
            else if (diffuclty == Diffuclty.Hard)
            {
                gameModeID = (int)Blobs.GameModeID.Blitz_Survival_Hard;
            }         
        }
    }
}
