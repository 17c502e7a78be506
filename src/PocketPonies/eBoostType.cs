/*
 * Names the boost kinds; their declared order indexes a pack's boost amounts, so reordering them
 * remaps those amounts.
 */
namespace PocketPonies
{
    public enum eBoostType
    {
        HP,
        POWER,
        PROJECTILE
    }
}
