/*
 * Holds the game's shared player state and persists it as three indented XML files: volume
 * settings, the player's name with one personal best and sent flag per game ID, and up to ten
 * leaderboard rows per game ID. The twelve game IDs, 1 to 12, tie these together. AddNewScore uses
 * a row's mode to pick one of twelve lists and keeps that list sorted from highest to lowest.
 * SaveHighScores writes each list's top ten, and LoadHighScores empties the lists and feeds every
 * stored row back through AddNewScore. LoadData and SaveData run the loaders or savers in the
 * order user, options, scores. The loaders swallow any exception raised while reading and keep
 * whatever was set before it, while the savers let write errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Helper
{
    /// <summary>
    /// One int for each combination of the four modes and three difficulties, the same twelve slots
    /// as the game IDs and personal-best fields of Global.
    /// </summary>
    public struct HighScoreInfo
    {
        public int ArcadeEasyScore;
        public int ArcadeMediumScore;
        public int ArcadeHardScore;

        public int SurvivalEasyScore;
        public int SurvivalMediumScore;
        public int SurvivalHardScore;

        public int BlitzEasyScore;
        public int BlitzMediumScore;
        public int BlitzHardScore;

        public int SurvivalBlitzEasyScore;
        public int SurvivalBlitzMediumScore;
        public int SurvivalBlitzHardScore;
    }

    /// <summary>
    /// One leaderboard row. mode holds a game ID from 1 to 12 and decides which list AddNewScore
    /// puts the row in; name is cut to nameSizeLimit characters only when rows are read back from
    /// disk.
    /// </summary>
    public struct Score
    {
        public int score;
        public int mode;
        public string name;
    }
    public static class Global
    {
        //API keys for scorehoid.
        public static Sce.PlayStation.HighLevel.JsonHelper.NetworkResponseData ScoreboardData = null;
        public static string AppToken = "YOUR_APP_TOKEN";
        public static string ScoreToken = "YOUR_SCORE_TOKEN";

        /// <summary>
        /// Longest name kept when a name is read back from the user or score file. LoadUser and
        /// LoadHighScores cut longer names to their first 16 characters, while the save methods
        /// write names at whatever length they have.
        /// </summary>
        public static int nameSizeLimit = 16;
        
        /// <summary>
        /// The three files carry a .bin name but hold indented XML text written by XmlWriter, and
        /// each save replaces the whole file.
        /// </summary>
        private static readonly string optionsFileName =  "/Documents/Settings.bin";
        private static readonly string userFileName =  "/Documents/User.bin";
        private static readonly string scoreFileName = "/Documents/Scores.bin";
        
        /// <summary>
        /// Game IDs, one per mode and difficulty. AddNewScore switches on them to pick a list, they
        /// are stored as each row's mode attribute, and the score service receives them as the
        /// difficulty parameter, so renumbering one would misfile rows already saved or posted.
        /// </summary>
        public const int ArcadeEasyGameID = 1;
        public const int ArcadeMediumGameID = 2;
        public const int ArcadeHardGameID = 3;

        public const int SurvivalEasyGameID = 4;
        public const int SurvivalMediumGameID = 5;
        public const int SurvivalHardGameID = 6;

        public const int BlitzEasyGameID = 7;
        public const int BlitzMediumGameID = 8;
        public const int BlitzHardGameID = 9;


        //blitz survival
        public const int SurvivalBlitzEasyGameID = 10;
        public const int SurvivalBlitzMediumGameID = 11;
        public const int SurvivalBlitzHardGameID = 12;

                                               
        /// <summary>
        /// Leaderboard lists, one per game ID, each kept in descending score order by AddNewScore.
        /// ResetScores and LoadHighScores replace them with new list objects, so code that kept a
        /// reference to an old list does not see later changes.
        /// </summary>
        public static List<Score> arcadeEasyScores = new List<Score>();
        public static List<Score> arcadeMediumScores = new List<Score>();
        public static List<Score> arcadeHardScores = new List<Score>();

        public static List<Score> survivalEasyScores = new List<Score>();
        public static List<Score> survivalMediumScores = new List<Score>();
        public static List<Score> survivalHardScores = new List<Score>();

        public static List<Score> blitzEasyScores = new List<Score>();
        public static List<Score> blitzMediumScores= new List<Score>();
        public static List<Score> blitzHardScores = new List<Score>();

        public static List<Score> survivalBlitzEasyScores = new List<Score>();
        public static List<Score> survivalBlitzMediumScores = new List<Score>();
        public static List<Score> survivalBlitzHardScores = new List<Score>();

                                                                    
        /// <summary>
        /// An empty or null name means not signed in, per SignedIn. LoadUser only overwrites this
        /// when the stored Player element has a Version of 1.1 or later.
        /// </summary>
        public static string UserName = "";

        /// <summary>
        /// The player's best score for each game ID, paired with a flag telling whether that best
        /// has been sent online. SaveUser writes each pair as Score and Sent attributes, and
        /// LoadUser restores them by element name.
        /// </summary>
        public static int ArcadeEasyHighScore = 0; public static bool ArcadeEasyHighScoreSent = false;
        public static int ArcadeMediumHighScore = 0; public static bool ArcadeMediumHighScoreSent = false;
        public static int ArcadeHardHighScore = 0; public static bool ArcadeHardHighScoreSent = false;

        public static int SurvivalEasyHighScore = 0; public static bool SurvivalEasyHighScoreSent = false;
        public static int SurvivalMediumHighScore = 0; public static bool SurvivalMediumHighScoreSent = false;
        public static int SurvivalHardHighScore = 0; public static bool SurvivalHardHighScoreSent = false;

        public static int BlitzEasyHighScore = 0; public static bool BlitzEasyHighScoreSent = false;
        public static int BlitzMediumHighScore = 0; public static bool BlitzMediumHighScoreSent = false;
        public static int BlitzHardHighScore = 0; public static bool BlitzHardHighScoreSent = false;

        public static int SurvivalBlitzEasyHighScore = 0; public static bool SurvivalBlitzEasyHighScoreSent = false;
        public static int SurvivalBlitzMediumHighScore = 0; public static bool SurvivalBlitzMediumHighScoreSent = false;
        public static int SurvivalBlitzHardHighScore = 0; public static bool SurvivalBlitzHardHighScoreSent = false;

        /// <summary>
        /// Returns true for any non-null, non-empty name, including one made only of spaces.
        /// </summary>
        public static bool SignedIn()
        {
            //player is signed in if their username is not null or empty
            if (UserName != null && UserName != "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a Settings root with SFX and Music children, each holding the current SoundPlayer
        /// volume in a Vol attribute. Nothing here catches, so a failed create or write throws to
        /// the caller.
        /// </summary>
        public static void SaveOptions()
        {

            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            // XmlWriter.Create replaces any existing file at this path.
            XmlWriter settingsXML = XmlWriter.Create(optionsFileName, xmlSettings);
            settingsXML.WriteStartDocument();
            settingsXML.WriteStartElement("Settings");
            
            settingsXML.WriteStartElement("SFX");
            // The float is formatted with the current culture, and LoadOptions parses it with
            // Convert.ToDecimal under the current culture, so the value reads back as written only
            // when both run with the same decimal separator.
            settingsXML.WriteAttributeString("Vol", SoundPlayer.GetSFXVolume().ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("Music");
            settingsXML.WriteAttributeString("Vol", SoundPlayer.GetMusicVolume().ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteEndElement();
            settingsXML.WriteEndDocument();
            // Close ends the writer and releases the file so a later load or save can open it.
            settingsXML.Flush();
            settingsXML.Close();
        }

        /// <summary>
        /// Writes a User root holding a Player element and one element per game ID, named after the
        /// matching personal-best field, with Score and Sent attributes. Each element name must
        /// stay equal to the string LoadUser matches, or that value keeps its old value on load.
        /// </summary>
        public static void SaveUser()
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            XmlWriter settingsXML = XmlWriter.Create(userFileName, xmlSettings);
            settingsXML.WriteStartDocument();
            settingsXML.WriteStartElement("User");

            //write user name
            settingsXML.WriteStartElement("Player");
            settingsXML.WriteAttributeString("Name", UserName);
            // LoadUser ignores the Name of any Player element whose Version is missing or below
            // 1.1, so this value must stay at 1.1 or higher for the name to come back.
            settingsXML.WriteAttributeString("Version", "1.1");
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("ArcadeEasyHighScore");
            settingsXML.WriteAttributeString("Score", ArcadeEasyHighScore.ToString());
            // bool.ToString gives True or False; LoadUser lowercases the text before comparing it
            // with true.
            settingsXML.WriteAttributeString("Sent", ArcadeEasyHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("ArcadeMediumHighScore");
            settingsXML.WriteAttributeString("Score", ArcadeMediumHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", ArcadeMediumHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("ArcadeHardHighScore");
            settingsXML.WriteAttributeString("Score", ArcadeHardHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", ArcadeHardHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("SurvivalEasyHighScore");
            settingsXML.WriteAttributeString("Score", SurvivalEasyHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", SurvivalEasyHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("SurvivalMediumHighScore");
            settingsXML.WriteAttributeString("Score", SurvivalMediumHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", SurvivalMediumHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("SurvivalHardHighScore");
            settingsXML.WriteAttributeString("Score", SurvivalHardHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", SurvivalHardHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("BlitzEasyHighScore");
            settingsXML.WriteAttributeString("Score", BlitzEasyHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", BlitzEasyHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("BlitzMediumHighScore");
            settingsXML.WriteAttributeString("Score", BlitzMediumHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", BlitzMediumHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("BlitzHardHighScore");
            settingsXML.WriteAttributeString("Score", BlitzHardHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", BlitzHardHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("SurvivalBlitzEasyHighScore");
            settingsXML.WriteAttributeString("Score", SurvivalBlitzEasyHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", SurvivalBlitzEasyHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("SurvivalBlitzMediumHighScore");
            settingsXML.WriteAttributeString("Score", SurvivalBlitzMediumHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", SurvivalBlitzMediumHighScoreSent.ToString());
            settingsXML.WriteEndElement();

            settingsXML.WriteStartElement("SurvivalBlitzHardHighScore");
            settingsXML.WriteAttributeString("Score", SurvivalBlitzHardHighScore.ToString());
            settingsXML.WriteAttributeString("Sent", SurvivalBlitzHardHighScoreSent.ToString());
            settingsXML.WriteEndElement();


            settingsXML.WriteEndElement();
            settingsXML.WriteEndDocument();
            settingsXML.Flush();
            settingsXML.Close();
        }

        /// <summary>
        /// Runs the three savers in order. None of them catches, so an exception in SaveUser skips
        /// the options and score files.
        /// </summary>
        public static void SaveData()
        {
            SaveUser();
            SaveOptions();
            SaveHighScores();
        }

        /// <summary>
        /// Scans every element of the settings file and applies the Vol attribute of each Music and
        /// SFX element to SoundPlayer. Element order does not matter, and a later duplicate
        /// overrides an earlier one. A missing file or text that does not parse ends the read in
        /// the empty catch, keeping any volume already applied and leaving the other unchanged.
        /// </summary>
        public static void LoadOptions()
        {
            XmlReader settingsXML = null;
            try
            {
                settingsXML = XmlReader.Create(optionsFileName);

                // Read visits every node in document order, so Music and SFX are found wherever
                // they sit in the tree.
                while (settingsXML.Read())
                {
                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "Music")
                    {
                        // Convert.ToDecimal returns 0 for a null string, so a Music element with
                        // no Vol attribute sets the music volume to 0 instead of failing.
                        SoundPlayer.SetMusicVolume((float)Convert.ToDecimal(settingsXML.GetAttribute("Vol")));

                    }
                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SFX")
                    {
                        SoundPlayer.SetSFXVolume((float)Convert.ToDecimal(settingsXML.GetAttribute("Vol")));
                    }
                }
                settingsXML.Close();
            }
            catch
            {
            }
            finally
            {
                // A failed read still releases the file.
                if (settingsXML != null)
                    settingsXML.Close();
            }
        }

        /// <summary>
        /// Walks every element of the user file, and for each element whose name matches a
        /// personal-best field it sets that score and its Sent flag. The matches are independent,
        /// so element order does not matter and a repeated element overwrites the earlier one. Any
        /// exception, including a missing file, ends the walk silently and keeps the fields set so
        /// far.
        /// </summary>
        public static void LoadUser()
        {
            XmlReader settingsXML = null;
            try
            {
                settingsXML = XmlReader.Create(userFileName);
                while (settingsXML.Read())
                {
                    //only load the username if it's the latest version (hacky way to handle name limit)
                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "Player")
                    {
                        string version = settingsXML.GetAttribute("Version");
                        if (version != null && version != "" && Convert.ToDouble(version) >= 1.1)
                        {
                            // A Player element without a Name attribute gives null here, and the
                            // Length check below then throws, which ends the whole load. Example:
                            // a stored 20-character name is cut to its first 16 characters.
                            UserName = settingsXML.GetAttribute("Name");
                            if (UserName.Length > nameSizeLimit) UserName = UserName.Substring(0, nameSizeLimit);
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "ArcadeEasyHighScore")
                    {
                        // Convert.ToInt32 turns a missing Score attribute into 0. A missing Sent
                        // attribute makes ToLower throw instead, which stops the load, so no later
                        // element is read; the same holds for every block below.
                        ArcadeEasyHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        // Only the text true, in any letter case, sets the flag. Any other value,
                        // such as False or yes, clears it.
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            ArcadeEasyHighScoreSent = true;
                        }
                        else
                        {
                            ArcadeEasyHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "ArcadeMediumHighScore")
                    {
                        ArcadeMediumHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            ArcadeMediumHighScoreSent = true;
                        }
                        else
                        {
                            ArcadeMediumHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "ArcadeHardHighScore")
                    {
                        ArcadeHardHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            ArcadeHardHighScoreSent = true;
                        }
                        else
                        {
                            ArcadeHardHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SurvivalEasyHighScore")
                    {
                        SurvivalEasyHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            SurvivalEasyHighScoreSent = true;
                        }
                        else
                        {
                            SurvivalEasyHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SurvivalMediumHighScore")
                    {
                        SurvivalMediumHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            SurvivalMediumHighScoreSent = true;
                        }
                        else
                        {
                            SurvivalMediumHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SurvivalHardHighScore")
                    {
                        SurvivalHardHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            SurvivalHardHighScoreSent = true;
                        }
                        else
                        {
                            SurvivalHardHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "BlitzEasyHighScore")
                    {
                        BlitzEasyHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            BlitzEasyHighScoreSent = true;
                        }
                        else
                        {
                            BlitzEasyHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "BlitzMediumHighScore")
                    {
                        BlitzMediumHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            BlitzMediumHighScoreSent = true;
                        }
                        else
                        {
                            BlitzMediumHighScoreSent = false;
                        }
                    }

                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "BlitzHardHighScore")
                    {
                        BlitzHardHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            BlitzHardHighScoreSent = true;
                        }
                        else
                        {
                            BlitzHardHighScoreSent = false;
                        }
                    }

                    //blitz survival
                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SurvivalBlitzEasyHighScore")
                    {
                        SurvivalBlitzEasyHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            SurvivalBlitzEasyHighScoreSent = true;
                        }
                        else
                        {
                            SurvivalBlitzEasyHighScoreSent = false;
                        }
                    }

                    //blitz survival
                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SurvivalBlitzMediumHighScore")
                    {
                        SurvivalBlitzMediumHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            SurvivalBlitzMediumHighScoreSent = true;
                        }
                        else
                        {
                            SurvivalBlitzMediumHighScoreSent = false;
                        }
                    }

                    //blitz survival
                    if (settingsXML.NodeType == XmlNodeType.Element && settingsXML.Name == "SurvivalBlitzHardHighScore")
                    {
                        SurvivalBlitzHardHighScore = Convert.ToInt32(settingsXML.GetAttribute("Score"));
                        if (settingsXML.GetAttribute("Sent").ToLower() == "true")
                        {
                            SurvivalBlitzHardHighScoreSent = true;
                        }
                        else
                        {
                            SurvivalBlitzHardHighScoreSent = false;
                        }
                    }

                }
                settingsXML.Close();

            }
            catch
            {
            }
            finally
            {
                // A failed read still releases the file.
                if (settingsXML != null)
                    settingsXML.Close();
            }

        }


        /// <summary>
        /// Points all twelve list fields at new empty lists instead of clearing the old ones, so
        /// references taken earlier keep their rows. Nothing is written to disk, but a
        /// SaveHighScores called afterwards writes a Scores root with no rows.
        /// </summary>
        public static void ResetScores()
        {
            arcadeEasyScores = new List<Score>();
            arcadeMediumScores = new List<Score>();
            arcadeHardScores = new List<Score>();

            survivalEasyScores = new List<Score>();
            survivalMediumScores = new List<Score>();
            survivalHardScores = new List<Score>();

            blitzEasyScores = new List<Score>();
            blitzMediumScores = new List<Score>();
            blitzHardScores = new List<Score>();

            survivalBlitzEasyScores = new List<Score>();
            survivalBlitzMediumScores = new List<Score>();
            survivalBlitzHardScores = new List<Score>();
        }

        /// <summary>
        /// Rebuilds the twelve leaderboards from the score file. Starting from empty lists means
        /// that loading twice does not duplicate rows, and feeding each row through AddNewScore
        /// sorts it into the right list whatever order the file holds. A missing file, a number
        /// that does not parse, a row without a name, or a mode outside 1 to 12 throws into the
        /// empty catch and ends the read, keeping the rows added before it.
        /// </summary>
        public static void LoadHighScores()
        {
            // The same reset as ResetScores, done before the try so that the lists end up empty
            // even when the file cannot be opened.
            arcadeEasyScores = new List<Score>();
            arcadeMediumScores = new List<Score>();
            arcadeHardScores = new List<Score>();

            survivalEasyScores = new List<Score>();
            survivalMediumScores = new List<Score>();
            survivalHardScores = new List<Score>();

            blitzEasyScores = new List<Score>();
            blitzMediumScores = new List<Score>();
            blitzHardScores = new List<Score>();

            survivalBlitzEasyScores = new List<Score>();
            survivalBlitzMediumScores = new List<Score>();
            survivalBlitzHardScores = new List<Score>();

            
            XmlReader scoreXML = null;
            try
            {
                scoreXML = XmlReader.Create(scoreFileName);

                while (scoreXML.Read())
                {
                    if (scoreXML.NodeType == XmlNodeType.Element && scoreXML.Name == "Score")
                    {
                        int score = Convert.ToInt32(scoreXML.GetAttribute("score"));
                        int mode = Convert.ToInt32(scoreXML.GetAttribute("mode"));
                        string name = scoreXML.GetAttribute("name");
                        // Names are cut to nameSizeLimit characters. A row with no name attribute
                        // gives null here, and the Length check then throws.
                        if (name.Length > nameSizeLimit) name = name.Substring(0, nameSizeLimit);

                        // The returned rank is not needed here; only the sorted insertion into the
                        // list matters.
                        AddNewScore(score, mode, name);

                    }
                }
                scoreXML.Close();

                
            }
            catch
            {
            }
            finally
            {
                // A failed read still releases the file.
                if (scoreXML != null)
                    scoreXML.Close();
            }
        }

        /// <summary>
        /// Writes all twelve lists under one Scores root, one Score element per row with score,
        /// mode and name attributes, in list order so each list's highest rows come first. count is
        /// reset before each list and each loop stops after ten rows. Rows ranked eleventh or lower
        /// stay in memory but are not saved, so they are gone after the next LoadHighScores.
        /// Example: a list holding 13 rows writes its first 10, and an empty list writes nothing.
        /// </summary>
        public static void SaveHighScores()
        {

            int count = 0;
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            XmlWriter scoreXML = XmlWriter.Create(scoreFileName, xmlSettings);
            scoreXML.WriteStartDocument();
            scoreXML.WriteStartElement("Scores");

            foreach (Score s in arcadeEasyScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                // All rows share one flat element list, so the mode attribute is the only thing
                // LoadHighScores has to route a row back to its list.
                scoreXML.WriteAttributeString("mode", s.mode.ToString()  );
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                // Stops after the tenth row.
                if (count >= 10) break;
            }

            // Reset so that each list gets its own ten-row cap.
            count = 0;
            foreach (Score s in arcadeMediumScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in arcadeHardScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in survivalEasyScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in survivalMediumScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in survivalHardScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in blitzEasyScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in blitzMediumScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in blitzHardScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in survivalBlitzEasyScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in survivalBlitzMediumScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            count = 0;
            foreach (Score s in survivalBlitzHardScores)
            {
                scoreXML.WriteStartElement("Score");
                scoreXML.WriteAttributeString("score", s.score.ToString());
                scoreXML.WriteAttributeString("mode", s.mode.ToString());
                scoreXML.WriteAttributeString("name", s.name);
                scoreXML.WriteEndElement();

                count += 1;
                if (count >= 10) break;
            }

            scoreXML.WriteEndElement();
            scoreXML.WriteEndDocument();
            scoreXML.Flush();
            scoreXML.Close();

        }


        //insert the score into a sorted list and return the position in the list
        public static int AddNewScore(int score, int mode, string name)
        {
            // Holds the 0-based rank of the new row, so a result below 10 means SaveHighScores
            // will write it. Example: with scores 900, 500 and 200, adding 500 returns 1 and
            // adding 100 returns 3.
            int index = -1;

            List<Score> scoreList = null;

            //find score list based on mode
            switch (mode)
            {
                case ArcadeEasyGameID: scoreList = arcadeEasyScores; break;
                case ArcadeMediumGameID: scoreList = arcadeMediumScores; break;
                case ArcadeHardGameID: scoreList = arcadeHardScores; break;
                case SurvivalEasyGameID: scoreList = survivalEasyScores; break;
                case SurvivalMediumGameID: scoreList = survivalMediumScores; break;
                case SurvivalHardGameID: scoreList = survivalHardScores; break;
                case BlitzEasyGameID: scoreList = blitzEasyScores; break;
                case BlitzMediumGameID: scoreList = blitzMediumScores; break;
                case BlitzHardGameID: scoreList = blitzHardScores; break;
                case SurvivalBlitzEasyGameID: scoreList = survivalBlitzEasyScores; break;
                case SurvivalBlitzMediumGameID: scoreList = survivalBlitzMediumScores; break;
                case SurvivalBlitzHardGameID: scoreList = survivalBlitzHardScores; break;
            }

            //insert score
            bool inserted = false;
            // A mode outside 1 to 12 matches no case and leaves scoreList null, and reading Count
            // then throws a NullReferenceException to the caller. An empty list skips the loop, so
            // the row is appended at index 0.
            for (int i = 0; i < scoreList.Count; i++)
            {
                // The new row goes in front of the first row whose score is less than or equal to
                // it. This keeps the list in descending order and places a tie above older equal
                // scores. Example: adding 500 to 900, 500, 200 inserts at index 1, giving 900, new
                // 500, old 500, 200.
                if (score >= scoreList[i].score)
                {
                    inserted = true;
                    index = i;
                    Score newScore = new Score();
                    newScore.score = score;
                    newScore.name = name;
                    newScore.mode = mode;
                    scoreList.Insert(i, newScore);
                    break;
                }

            }

            //insert at last place if the score hasn't been inserted yet (it was less than all other scores)
            if (inserted == false)
            {
                Score newScore = new Score();
                newScore.score = score;
                newScore.name = name;
                newScore.mode = mode;
                scoreList.Add(newScore);
                // An appended row ranks last, so its index is Count minus 1 after the Add.
                index = scoreList.Count - 1;
            }

            return index;
        }

        /// <summary>
        /// Loads user, options and scores in that order. Each loader swallows its own errors, so a
        /// missing or broken file does not stop the others.
        /// </summary>
        public static void LoadData()
        {
            LoadUser();
            LoadOptions();
            LoadHighScores();
        }
    }
}
