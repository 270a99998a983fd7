/*
 * Enumerates four play modes, numbered from zero in declaration order.
 */
namespace GameStateManagement
{
    public enum GameMode
    {
        Aracde,
        Survival,
        Blitz,
        SurvivalBlitz,
    }
}
