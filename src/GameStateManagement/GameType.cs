/*
 * Enumerates four game types, numbered from zero in declaration order.
 */
namespace GameStateManagement
{
    public enum GameType
    {
        Arcade,
        Survival,
        Blitz,
        SurvivalBlitz,
    }
}
